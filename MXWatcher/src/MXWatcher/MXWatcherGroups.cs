using MXFramework;

namespace MXWatcher
{
	/// <summary>
	/// The root of the group tree, kept in the groups file.
	/// </summary>
	public class MXWatcherGroups
	{
		private static MXGroup m_Groups = new MXGroup();
		private static string m_FileName;

		public static MXGroup Groups
		{
			get { return m_Groups; }
		}

		public static void LoadUnitsFromXML(string FileName)
		{
			m_FileName = FileName;
			m_Groups = new MXGroup(FileName);
		}

		/// <summary>
		/// Saves the tree to the file it was loaded from.
		/// </summary>
		public static void SaveUnitsToXML()
		{
			m_Groups.SaveToXMLFile(m_FileName);
		}

		public static void SetLocalIPToUnitsCommunicators(string LocalIP, MXGroup Group)
		{
			Group.UnitCollection.SetLocalIPToUnitsCommunicators(LocalIP);
			foreach (MXGroup SubGroup in Group.GroupCollection)
				SetLocalIPToUnitsCommunicators(LocalIP, SubGroup);
		}

		public static void AddUnit(MXGroup Parent, MXUnit Unit)
		{
			Parent.UnitCollection.AddUnit(Unit);
		}

		public static void AddGroup(MXGroup Parent, MXGroup Group)
		{
			Parent.GroupCollection.AddGroup(Group);
		}

		/// <summary>
		/// Removes the unit from whichever group under Root holds it.
		/// </summary>
		public static void DeleteUnit(MXUnit Unit, MXGroup Root)
		{
			Root.UnitCollection.RemoveUnit(Unit);
			foreach (MXGroup SubGroup in Root.GroupCollection)
				DeleteUnit(Unit, SubGroup);
		}

		/// <summary>
		/// Removes the group, with its units and groups, from whichever group under Root holds it.
		/// </summary>
		public static void DeleteGroup(MXGroup Group, MXGroup Root)
		{
			for (int i = Root.GroupCollection.Count - 1; i >= 0; i--)
			{
				if (Root.GroupCollection[i] == Group)
					Root.GroupCollection.RemoveAtGroup(i);
				else
					DeleteGroup(Group, Root.GroupCollection[i]);
			}
		}
	}
}
