/*
 * Keeps an ordered, non-generic list of MXElement objects with add, remove, lookup and stream-type
 * filters, and can fill a ListView with one row per distinct PID. Every add goes through
 * AddElement, which first asks the virtual CanAddElement, so a subclass can reject elements in one
 * place; the base accepts everything, duplicates included. PID lookups compare the decimal text of
 * each PID with the given string. The filter methods return new base collections that share the
 * same MXElement objects.
 */
using System;
using System.Collections.Generic;
using MXMessageClasses.DataPacks;
using System.Collections;
using MXFramework;
using System.Windows.Forms;


namespace MXMessageClasses
{
	public class MXElementCollection : IEnumerable
	{
		#region Members.

		private ArrayList m_ElementList;
		#endregion

		#region Accessors.

        /// <summary>
        /// An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the ArrayList.
        /// </summary>
        public MXElement this[int Index]
		{
			get
			{
				return (MXElement) m_ElementList[Index];
			}
		}

        #endregion

		#region Construction/Destruction.

        public MXElementCollection()
		{
            m_ElementList = new ArrayList();
		}

		#endregion

		#region Operator methods.

        public IEnumerator GetEnumerator()
		{
			return m_ElementList.GetEnumerator();
		}

        /// <summary>
        /// The base accepts every element. An override controls what AddElement, AddElements and
        /// AddElementCollection store on this instance, but not the new base collections the filter
        /// methods return.
        /// </summary>
        public virtual bool CanAddElement(MXElement ElementToAdd)
		{
			return true;
		}

        public void AddElement(MXElement ToAddElement)
		{
            if (CanAddElement(ToAddElement) == true)
			    m_ElementList.Add(ToAddElement);
		}

        /// <summary>
        /// AddElements and AddElementCollection do the same work: each element passes through
        /// AddElement.
        /// </summary>
        public void AddElements(MXElementCollection ToAddElements)
		{
            foreach (MXElement CurrElement in ToAddElements)
                AddElement(CurrElement);
		}

        public void RemoveAtElement(int Index)
		{
			m_ElementList.RemoveAt(Index);
		}

        /// <summary>
        /// Compares decimal text, so "256" matches PID 256 but "0x100" does not. Only the first
        /// match is removed. The break right after Remove is needed because changing an ArrayList
        /// during foreach makes the enumerator throw on its next step.
        /// </summary>
        public void RemoveByPid(string PID)
        {
            foreach (MXElement CurrEle in m_ElementList)
            {
                if (CurrEle.PID.ToString() == PID)
                {
                    m_ElementList.Remove(CurrEle);
                    break;
                }
            }
        }

        public void AddElementCollection(MXElementCollection Collection)
        {
            foreach (MXElement CurrEl in Collection)
                AddElement(CurrEl);
        }

        #endregion

        /// <summary>
        /// The ListView is passed by ref, but only its Items are changed. A row is skipped when a
        /// row with the same PID already exists, so each PID appears once, as the first such
        /// element in list order.
        /// </summary>
        public void FillListViewWithMXElements(ref ListView ListViewToFill, bool IsDec)
        {
            ListViewToFill.Items.Clear();  // Clear all elements.
            
            // Add all new elements to ListView.
            foreach (MXElement CurrEle in m_ElementList)
            {
                if ( ElementExists(CurrEle, ListViewToFill, IsDec) == false )
                    ListViewToFill.Items.Add(CurrEle.CreateMXElementListViewItem(IsDec));
            }
        }

        /// <summary>
        /// Reads the PID column at sub-item index 2 and parses it in the base the rows were written
        /// in. With IsDec false, a cell such as "0x1FF" goes through Convert.ToInt32(s, 16), which
        /// accepts the 0x prefix and gives 511.
        /// </summary>
        private bool ElementExists(MXElement element, ListView ListViewToFill, bool IsDec)
        {
            string tmpPid;
            for (int i = 0 ; i < ListViewToFill.Items.Count ; i++)
            {
                tmpPid = ListViewToFill.Items[i].SubItems[2].Text;
                if (IsDec == true)
                {
                    // The PID is widened to long before it is compared with the parsed int.
                    if ((long)element.PID == Convert.ToInt32(tmpPid))
                        return true;
                }
                else
                {
                    if ((long)element.PID == Convert.ToInt32(tmpPid, 16))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Always returns a new collection, empty when nothing matches and never null.
        /// </summary>
        public MXElementCollection GetAllElementsWithStreamType(MXDataType StreamType)
        {
            MXElementCollection RetColl = new MXElementCollection();

            foreach (MXElement curr in m_ElementList)
            {
                if (curr.StreamType == StreamType)
                    RetColl.AddElement(curr);
            }

            return RetColl;
        }

        public int Count
        {
            get
            {
                return m_ElementList.Count;
            }
        }

        public void Clear()
        {
            m_ElementList.Clear();
        }

        /// <summary>
        /// Returns the first match in list order, or null when no element has that decimal PID
        /// text.
        /// </summary>
        public MXElement GetElementByPID(string PID)
        {
            foreach (MXElement CurrEl in m_ElementList)
            {
                if ( CurrEl.PID.ToString() == PID )
                    return CurrEl;
            }

            return null;
        }

        /// <summary>
        /// Audio here means exactly AC3DolbyAudio, Mpeg1Audio and Mpeg2Audio; any other MXDataType
        /// is left out.
        /// </summary>
        public MXElementCollection GetAllAudioElements()
        {
            MXElementCollection RetColl = new MXElementCollection();
            foreach (MXElement CurrEl in m_ElementList)
            {
                if ((CurrEl.StreamType == MXDataType.AC3DolbyAudio) ||
                    (CurrEl.StreamType == MXDataType.Mpeg1Audio) ||
                    (CurrEl.StreamType == MXDataType.Mpeg2Audio))
                        RetColl.AddElement(CurrEl);
            }
            return RetColl;
        }

        public MXElementCollection GetAllVideoElements()
        {
            MXElementCollection RetColl = new MXElementCollection();
            foreach (MXElement CurrEl in m_ElementList)
            {
                if ((CurrEl.StreamType == MXDataType.Mpeg1Video) ||
                    (CurrEl.StreamType == MXDataType.Mpeg2Video))
                    RetColl.AddElement(CurrEl);
            }
            return RetColl;
        }

        /// <summary>
        /// Same result as GetAllElementsWithStreamType(MXDataType.Teletext).
        /// </summary>
        public MXElementCollection GetAllTTXElements()
        {
            MXElementCollection RetColl = new MXElementCollection();
            foreach (MXElement CurrEl in m_ElementList)
            {
                if ( CurrEl.StreamType == MXDataType.Teletext )
                    RetColl.AddElement(CurrEl);
            }
            return RetColl;
        }


    }
}
