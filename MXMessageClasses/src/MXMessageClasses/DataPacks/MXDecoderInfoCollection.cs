/*
 * Keeps an ordered, ArrayList-backed list of decoder-info packs. Every add path goes through
 * AddDecoderInfo, which first asks the overridable CanAddDecoderInfo gate; the base gate accepts
 * every pack. The list is saved as a "DecodersInfo" folder with one sub-folder per pack. Loading
 * appends one MX4_16_DecoderInfoDataPack per sub-folder.
 */
using System;
using System.Collections;
using BasicDataNode;

namespace MXMessageClasses.DataPacks
{
    public class MXDecoderInfoCollection : IEnumerable
    {
        public const string KDecoderInfoCollection = "DecodersInfo";

        private ArrayList m_DecoderInfoList;
        public MXDecoderInfoCollection()
        {
            m_DecoderInfoList = new ArrayList();
        }

        #region IEnumerable Members
        public IEnumerator GetEnumerator()
        {
            return m_DecoderInfoList.GetEnumerator();
        }
        #endregion
        
        public MXDecoderInfoDataPack this[int Index]
        {
            // Cast from the untyped ArrayList; an index outside 0..Count-1 throws
            // ArgumentOutOfRangeException.
            get { return (MXDecoderInfoDataPack)m_DecoderInfoList[Index]; }
        }

        /// <summary>
        /// Override to refuse packs; a refused pack is dropped silently, with nothing reported to
        /// the caller.
        /// </summary>
        public virtual bool CanAddDecoderInfo(MXDecoderInfoDataPack DecoderInfoToAdd)
        {
            return true;
        }

        public void AddDecoderInfo(MXDecoderInfoDataPack ToAddDecoderInfo)
        {
            if (CanAddDecoderInfo(ToAddDecoderInfo))
                m_DecoderInfoList.Add(ToAddDecoderInfo);
        }

        /// <summary>
        /// Passing this same collection while any pack is accepted adds to the list during its own
        /// enumeration, which the ArrayList enumerator rejects with InvalidOperationException;
        /// AddDecoderInfoCollection behaves the same.
        /// </summary>
        public void AddDecoderInfos(MXDecoderInfoCollection ToAddDecoderInfos)
        {
            foreach (MXDecoderInfoDataPack DecoderToAdd in ToAddDecoderInfos)
            {
                AddDecoderInfo(DecoderToAdd);
            }
        }

        public void RemoveAtDecoderInfo(int Index)
        {
            m_DecoderInfoList.RemoveAt(Index);
        }

        public void AddDecoderInfoCollection(MXDecoderInfoCollection Collection)
        {
            foreach (MXDecoderInfoDataPack DataPack in Collection)
            {
                AddDecoderInfo(DataPack);
            }
        }

        public int Count
        {
            get { return m_DecoderInfoList.Count; }
        }

        public void Clear()
        {
            m_DecoderInfoList.Clear();
        }

        public DataNodeFolder SaveToDataNode()
        {
            DataNodeFolder FatherFolder = new DataNodeFolder(KDecoderInfoCollection, new DataNodeFolderCollection(), new DataNodeItemCollection());
            // The foreach casts each element, so every held pack must be an
            // MX4_16_DecoderInfoDataPack or saving throws InvalidCastException.
            foreach (MX4_16_DecoderInfoDataPack SubDataPack in m_DecoderInfoList)
            {
                FatherFolder.AddSubFolder(SubDataPack.SaveToDataNode());
            }
            return FatherFolder;
        }

        /// <summary>
        /// Appends to what is already held one pack loaded from each sub-folder; packs refused by
        /// CanAddDecoderInfo are skipped.
        /// </summary>
        public void LoadFromDataNode(DataNodeFolder DataNode)
        {
            for (int i = 0; i < DataNode.SubFolders.Count; i++)
            {
                // Sub-folder names are not checked; every sub-folder is read as decoder info into
                // a fresh pack.
                MX4_16_DecoderInfoDataPack SubDataPack = new MX4_16_DecoderInfoDataPack();
                
                SubDataPack.LoadFromDataNode(DataNode.SubFolders[i]);
                AddDecoderInfo(SubDataPack);
            }
        }
    }
}
