/*
 * Three thin wrappers around ArrayList hold receiver data packs, groups and decoders, with indexed
 * access, add, remove-at, count, clear and enumeration. Items are stored as object and cast back
 * to their type when read through the indexers. The decoder collection also builds snapshots
 * across its decoders: an info collection, an output collection and an alarm array, each filled in
 * list order.
 */
using System;
using System.Collections;

namespace MXFramework
{
	/// <summary>
	/// This class does not declare IEnumerable, but its public GetEnumerator still lets foreach
	/// walk the receivers.
	/// </summary>
	public class MXReceiverCollection 
	{
		private ArrayList m_ReceiverList;

		public MXReceiverCollection()
		{
			m_ReceiverList = new ArrayList();
		}

		public IEnumerator GetEnumerator()
		{
			return m_ReceiverList.GetEnumerator();
		}

		/// <summary>
		/// The setter replaces the entry at an existing position and cannot append, so an index
		/// outside 0 to Count-1 throws for both get and set.
		/// </summary>
		public MXMessageClasses.DataPacks.MXReceiverDataPack this[int index]
		{
			get
			{
				return (MXMessageClasses.DataPacks.MXReceiverDataPack)m_ReceiverList[index];
			}
			set
			{
				m_ReceiverList[index] = value;
			}
		}

		public void AddReceiver(MXMessageClasses.DataPacks.MXReceiverDataPack NewReceiver)
		{
			m_ReceiverList.Add(NewReceiver);
		}

		/// <summary>
		/// Removing shifts every later receiver down by one, so indices held elsewhere stop
		/// matching.
		/// </summary>
		public void RemoveReceiverAt(int ReceiverIndexToRemove)
		{
			m_ReceiverList.RemoveAt(ReceiverIndexToRemove );
		}

		public int Count
		{
			get{ return m_ReceiverList.Count; }
		}

		public void ClearReceiverList()
		{
			m_ReceiverList.Clear();
		}

		/// <summary>
		/// Matching uses Equals, and the result is -1 when the receiver is absent.
		/// </summary>
		public int IndexOf( MXMessageClasses.DataPacks.MXReceiverDataPack ReceiverData )
		{
			return m_ReceiverList.IndexOf( ReceiverData );
		}
	}

	public class MXGroupCollection : IEnumerable
	{
		private ArrayList m_GroupList;

		public MXGroupCollection()
			{
			m_GroupList = new ArrayList();
			}

		public IEnumerator GetEnumerator()
		{
			return m_GroupList.GetEnumerator();
		}

		public MXGroup this[int Index]
		{
		    get{ return (MXGroup)m_GroupList[Index]; }
		}
			
		public void AddGroup(MXGroup ToAddGroup)
		{
			m_GroupList.Add(ToAddGroup);
		}

		public void RemoveAtGroup(int Index)
		{
			m_GroupList.RemoveAt(Index);
		}

		/// <summary>
		/// The groups are appended in the order the other collection enumerates them; passing this
		/// same collection would change the list while it is being enumerated, which ArrayList's
		/// enumerator rejects.
		/// </summary>
		public void AddServiceCollection(MXGroupCollection Collection)
		{
			foreach (MXGroup GroupObj in Collection)
				AddGroup(GroupObj);
		}

		public int Count
		{
			get { return m_GroupList.Count; }
		}

		public void Clear()
		{
			m_GroupList.Clear();
		}
	}

	public class MXDecoderCollection : IEnumerable
	{
		private ArrayList m_DecoderList;

		public MXDecoderCollection()
		{
			m_DecoderList = new ArrayList();
		}

		public IEnumerator GetEnumerator()
		{
			return m_DecoderList.GetEnumerator();
		}

		//indexer
		public MXDecoder this[int index]
		{
			get{ return (MXDecoder)m_DecoderList[index]; }
		}

		public void AddDecoder(MXDecoder NewDecoder)
		{
			m_DecoderList.Add(NewDecoder);
		}

		public void RemoveDecoderAt(int DecoderIndexToRemove)
		{
			m_DecoderList.RemoveAt(DecoderIndexToRemove );
		}

		public int Count
		{
			get{ return m_DecoderList.Count; }
		}
		
		public void ClearDecoderList()
		{
			m_DecoderList.Clear();
		}

		/// <summary>
		/// One info entry is added per decoder, so its position matches the decoder's index here.
		/// </summary>
		public MXMessageClasses.DataPacks.MXDecoderInfoCollection 
				GetDecodersInfoCollection()
		{
			MXMessageClasses.DataPacks.MXDecoderInfoCollection DecodersInfo = 
				new MXMessageClasses.DataPacks.MXDecoderInfoCollection();

			foreach(MXDecoder DecoderObj in m_DecoderList)
				DecodersInfo.AddDecoderInfo(DecoderObj.DecoderInfo);

			return DecodersInfo;
		}

		public MXMessageClasses.DataPacks.MXDecoderOutputCollection 
				GetDecodersOutputCollection()
		{
			MXMessageClasses.DataPacks.MXDecoderOutputCollection DecodersData = 
									new MXMessageClasses.DataPacks.MXDecoderOutputCollection();

			foreach(MXDecoder DecoderObj in m_DecoderList)
				DecodersData.AddDecoderOutput(DecoderObj.DecoderOutput);

			return DecodersData;
		}

		/// <summary>
		/// Row i holds decoder i's Alarms, so three decoders give three rows, and a decoder whose
		/// Alarms is null leaves a null row.
		/// </summary>
		public string[][] GetDecodersAlarms()
		{
			string[][] Alarms = new string[Count][];
			for(int i = 0; i < Count; i++)
				Alarms[i] = this[i].Alarms;

			return Alarms;
		}

	}
}
