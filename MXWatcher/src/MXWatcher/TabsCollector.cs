/*
 * Holds tab pages in insertion order as a simple queue, where SnapTab removes and returns the
 * oldest page.
 */
using System.Collections;
using Stimulsoft.Controls;
namespace MXWatcher
{
	internal class TabsCollector
	{

		ArrayList m_Tabs = new ArrayList();

		public TabsCollector()
		{

		}

		public void AddTab(StiTabPage TabToAdd)
		{
			m_Tabs.Add(TabToAdd);
		}

		public int Count
		{
			get 
			{
				return m_Tabs.Count;
			}
		}

		public StiTabPage this[int index]
		{
			get
			{
				return (StiTabPage)m_Tabs[index];
			}
		}

		public StiTabPage SnapTab()
		{
			// An empty list returns null rather than throwing.
			if (m_Tabs.Count == 0) return null;
			StiTabPage RetVal = this[0];
			m_Tabs.RemoveAt(0);

			return RetVal;
		}
	}
}
