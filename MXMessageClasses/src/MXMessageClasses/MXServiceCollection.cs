/*
 * Keeps MXService objects in an ArrayList in the order they were added, with lookups by numeric or
 * text ID, an error check, indexed access and enumeration. Each lookup scans from the start and
 * returns the first match, or null if none matches.
 */
using System;
using System.Collections;
using MXMessageClasses.DataPacks;
using System.Windows.Forms;


namespace MXMessageClasses
{
	public class MXServiceCollection : IEnumerable
	{
		#region DLL Variables
		private ArrayList m_ServiceList;
		#endregion

		#region Class Handling

		public MXServiceCollection()
		{
			m_ServiceList = new ArrayList();
		}
		public void FillListViewWithMXServices(ref ListView ListViewToFill, bool IsDec)
		{
			// Clears the list view first so it shows only this collection's services.
			ListViewToFill.Items.Clear();
			foreach(MXService m_Service in m_ServiceList)
			{
				ListViewToFill.Items.Add(m_Service.CreateMXServiceListViewItem(IsDec));
			}
		}

		public MXService GetServiceByID(string ServiceID)
		{
			foreach(MXService m_Service in m_ServiceList)
			{
				// Compares the ID's ToString text, so "7" matches ID 7 but "07" does not.
				if(m_Service.ServiceID.ToString() == ServiceID)
					return m_Service;
			}
			return null;
		}

		public MXService GetServiceByID(uint ServiceID)
		{
			foreach(MXService m_Service in m_ServiceList)
			{
				if(m_Service.ServiceID == ServiceID)
					return m_Service;
			}
			return null;
		}

		public bool Errored
		{
			get
			{
				foreach(MXService m_Service in m_ServiceList)
				{
					// Stops at the first service with ServiceFError set; an empty collection
					// yields false.
					if(m_Service.ServiceFError)
						return true;
				}
				return false;
			}
		}

		public IEnumerator GetEnumerator()
		{return m_ServiceList.GetEnumerator();}

		public MXService this[int Index]
		{get{return (MXService)m_ServiceList[Index];}}

		public void AddService(MXService ToAddService)
		{m_ServiceList.Add(ToAddService);}
		/// <summary>
		/// ArrayList throws ArgumentOutOfRangeException for an index outside 0 to Count-1.
		/// </summary>
		public void RemoveAtService(int Index)
		{m_ServiceList.RemoveAt(Index);}

		public void AddServiceCollection(MXServiceCollection Collection)
		{
			// Appends each service after the existing ones without checking for duplicates.
			foreach(MXService m_Service in Collection)
			{
				AddService(m_Service);
			}
		}

		public int Count
		{get{return m_ServiceList.Count;}}
		public void Clear()
		{m_ServiceList.Clear();}
		#endregion
	}
}
