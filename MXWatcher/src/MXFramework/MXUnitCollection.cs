/*
 * Keeps an ordered list of MXUnit objects. The list can be filled one unit at a time, merged from
 * another collection, or built from an XML file in which each top-level folder becomes one unit.
 * SaveUnitsToXML writes the list back in that same layout. The indexer, the enumerator and the
 * lookups all read the same list. SetLocalIPToUnitsCommunicators pushes one local IP to every
 * unit's communicator.
 */
using System;
using System.Collections;
using BasicDataNode;
using MXFramework;


namespace MXFramework
{
    public class MXUnitCollection:IEnumerable, IDisposable
	{
        /// <summary>
        /// Untyped storage, so the indexer casts back to MXUnit; this cast holds because AddUnit
        /// only accepts MXUnit.
        /// </summary>
        ArrayList m_UnitList;

        public MXUnitCollection()
        {
            m_UnitList = new ArrayList();
        }

        public MXUnitCollection(string XmlFileName)
        {
            m_UnitList = new ArrayList();
            LoadUnitsFromXML(XmlFileName);
        }
         //additional enumerators
        public IEnumerator GetEnumerator()
        {
            return m_UnitList.GetEnumerator();
        }

        public MXUnit this[int index]
        {
            get
            {
                // An index below 0 or at or past Count makes the ArrayList throw
                // ArgumentOutOfRangeException.
                return (MXUnit)m_UnitList[index];
            }
        }
            

        //////////////////////////////////////////////////
        public void AddUnit(MXUnit NewUnit)
        {
            m_UnitList.Add(NewUnit);
        }

        public void AddUnitCollection(MXUnitCollection UnitCollection)
        {
            // UnitCollection must not be this collection, because adding to the list while
            // enumerating it throws InvalidOperationException.
            foreach (MXUnit Unit in UnitCollection)
                AddUnit(Unit);
        }

        public void RemoveUnitAt(int UnitIndexToRemove)
        {
            m_UnitList.RemoveAt(UnitIndexToRemove);
        }

        public int Count
        {
            get { return m_UnitList.Count; }
        }

        public void RemoveUnit(MXUnit Unit)
        {
            // Matches by reference identity, not by unit contents.
            for (int i = 0; i < Count; i++)
                if (m_UnitList[i] == Unit)
                    RemoveUnitAt(i);
        }

        public void ClearUnitList()
        {
            m_UnitList.Clear();
        }

        public void LoadUnitsFromXML(string XmlFileName)
        {
            DataNodeFolder DataNode = new DataNodeFolder(XmlFileName);
            DataNodeFolder UnitNode;
            // Units are appended in file order, after any units already in the list.
            foreach (DataNodeFolder TmpUnit in DataNode.SubFolders)
            {
                UnitNode = TmpUnit;
                AddUnit(new MXUnit(UnitNode));
            }
        }

        public void SaveUnitsToXML(string XmlFileName)
        {
            DataNodeFolder DataNode = new DataNodeFolder();
            // Every unit's folder sits under a root named "File", in list order, which is the
            // layout LoadUnitsFromXML reads back.
            DataNode.FolderName = "File";
            foreach (MXUnit Unit in m_UnitList)
            {
               DataNode.AddSubFolder(Unit.SaveToDataNode());                
            }
            DataNode.SaveToXMLFile(XmlFileName);
        }

        public void SetLocalIPToUnitsCommunicators(string NewLocalIP)
        {
            foreach (MXUnit Unit in m_UnitList)
                Unit.Communicator.LocalIP = NewLocalIP;
        }

        public MXUnit GetUnitByIP(string IP)
        {
            // Returns the first unit in list order whose IP matches exactly, using case-sensitive
            // string equality. Returns null when nothing matches or the list is empty.
            foreach (MXUnit Unit in this)
                if (Unit.IP == IP)
                    return Unit;
            return null;
        }

        public void Dispose()
        {
 
        }
    }
}
