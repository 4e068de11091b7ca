using System;
using System.Collections;

using MXFramework;
using BasicDataNode;

namespace MXWatcher
{
	/// <summary>
	/// Holder for one redundancy connection
	/// </summary>
	public class MXRedundant
	{
		/// <summary>
		/// These key names are written into saved lists, so renaming one stops earlier saves from
		/// loading that value.
		/// </summary>
		private const string KPriority = "Priority";
		private const string KOrigIP = "OriginalIP";
		private const string KRedunIP = "RedundantIP";
		private const string KRedundant = "Redundant";

		public byte Priority;
		public string OrigIP;
		public string RedunIP;

		public MXRedundant(string Orig,string Redun,byte Prio)
		{
			OrigIP = Orig;
			Priority = Prio;
			RedunIP = Redun;
		}

		public MXRedundant()
		{
		}

		public MXRedundant(DataNodeFolder LoadFromNode)
		{
			LoadFromDataNode(LoadFromNode);
		}

		public DataNodeFolder SaveToDataNode()
		{
			DataNodeFolder RetVal = new DataNodeFolder();
			RetVal.FolderName = KRedundant;

			RetVal.AddSubItem(new DataNodeItem(KPriority,Priority.ToString()));
			RetVal.AddSubItem(new DataNodeItem(KOrigIP,OrigIP));
			RetVal.AddSubItem(new DataNodeItem(KRedunIP,RedunIP));
			return RetVal;
		}

		public void LoadFromDataNode(DataNodeFolder LoadFromNode)
		{
			// Convert.ToByte throws on non-numeric priority text or a value above 255.
			Priority = Convert.ToByte(LoadFromNode.GetValueOfSubItem(KPriority));
			OrigIP = LoadFromNode.GetValueOfSubItem(KOrigIP);
			RedunIP = LoadFromNode.GetValueOfSubItem(KRedunIP);
		}
	}

	/// <summary>
	/// Holder for all redundancy connections
	/// </summary>
	public class MXRedundantCollection:IEnumerable
	{
		private const string KRedundancyList = "RedundancyList";
		private ArrayList m_RedundantList;

		public MXRedundantCollection()
		{
			m_RedundantList = new ArrayList();
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return m_RedundantList.GetEnumerator ();
		}


		/// <summary>
		/// Indexer for getting the relevant connection
		/// </summary>
		public MXRedundant this[int index]
		{
			get
			{
				return (MXRedundant)m_RedundantList[index];
			}
		}
		#endregion

		/// <summary>
		/// Add a new connection to the list
		/// </summary>
		/// <param name="NewRedundant">The new redundant connection to add</param>
		public void AddRedundant(MXRedundant NewRedundant)
		{
			// Nothing checks for duplicates, so the same address pair can be stored more than
			// once.
			m_RedundantList.Add(NewRedundant);
		}

		/// <summary>
		/// Removes a connection from the list
		/// </summary>
		/// <param name="RedundantIndexToRemove">The index of the item to remove</param>
		public void RemoveRedundantAt(int RedundantIndexToRemove)
		{
			m_RedundantList.RemoveAt(RedundantIndexToRemove);
		}

		/// <summary>
		/// The current amount of connections in the list
		/// </summary>
		public int Count
		{
			get
			{
				return m_RedundantList.Count;
			}
		}

		/// <summary>
		/// Clears all the connections
		/// </summary>
		public void ClearRedundantList()
		{
			m_RedundantList.Clear();
		}

		public void LoadFromDataNode(DataNodeFolder LoadFromFolder)
		{
			// Each subfolder becomes one connection and is appended without clearing, so loading
			// twice duplicates the entries.
			foreach(DataNodeFolder ItemFolder in LoadFromFolder.SubFolders)
			{
				MXRedundant NewRedundant = new MXRedundant(ItemFolder);
				AddRedundant(NewRedundant);
			}
		}

		public DataNodeFolder SaveToDataNode()
		{
			DataNodeFolder RetVal = new DataNodeFolder();
			RetVal.FolderName = KRedundancyList;

			// Items are saved in list order, which is the order they load back in.
			foreach(MXRedundant ItemToSave in this)
				RetVal.AddSubFolder(ItemToSave.SaveToDataNode());

			return RetVal;
		}

		/// <summary>
		/// Both addresses must match exactly, with a case-sensitive comparison. The first match
		/// wins, and null is returned when none matches.
		/// </summary>
		public MXRedundant GetRedundantByRedunIP(string OrigIP,string RedunIP)
		{
			foreach(MXRedundant RedundantToCheck in this)
				if ((RedundantToCheck.OrigIP == OrigIP) && (RedundantToCheck.RedunIP == RedunIP)) return RedundantToCheck;

			return null;
		}
	}
}
