/*
 * Keeps a tree of unit groups loaded from an XML groups file, shows it in GroupsTreeView, and lets
 * the user add, edit, delete, connect and configure units and groups. The order is always the
 * same: a change goes to the MXWatcherGroups model first, then to the tree, then SaveUnitsToXML
 * writes the file. Selecting a node runs ReloadUIUnit or ReloadUIGroup to fill DataPanel and the
 * tab control, with UILocker and UnderConnection keeping tab events quiet during a rebuild. A 1200
 * ms timer refreshes unit and group icons, runs the redundancy check when it is enabled, and
 * passes pending refresh flags on the status pack to the tab on show. The form can also chart an
 * LNB status log read from a text file.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using MXFramework;
using MXUnit = MXFramework.MXUnit;
using MXDecoder = MXFramework.MXDecoder;
using BasicDataNode;
using System.Collections.Generic;
using System.IO;
using MXMessageClasses.DataPacks;
using MXMessageClasses;
using System.Threading;


namespace MXWatcher
{
	/// <summary>
	/// Each tree node's Tag holds either an MXUnit or an MXGroup. Most handlers cast
	/// SelectedNode.Tag straight to one of these types, so each handler needs a selected node of
	/// the matching kind.
	/// </summary>
	public class MXWatcherForm : System.Windows.Forms.Form,MXFramework.IConnectionLossHandler
	{
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.ContextMenu UnitsListContextMenu;
		private System.Windows.Forms.MenuItem DeleteUnitMenuItem;
		private System.Windows.Forms.MenuItem SetLocalIPMenuItem;
		private System.Windows.Forms.MenuItem ConnectMenuItem;
		private System.Windows.Forms.MenuItem SaveConfigurationMenuItem;
		private System.Windows.Forms.MenuItem LoadConfigurationMenuItem;
		private System.Windows.Forms.MainMenu MXWactherMainMenu;
		private System.Windows.Forms.MenuItem EditUnitMenuItem;
		private System.Windows.Forms.MenuItem AboutMXWatcherMenuItem;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set only through CurrUnit, so the menu items and the info panel stay in step with the
		/// unit shown.
		/// </summary>
		private MXUnit m_CurrUnit;
		private MXDecoder m_CurrDecoder;
		private System.Windows.Forms.ContextMenu GroupsListContextMenu;
		private System.Windows.Forms.MenuItem AddGroup;
		private System.Windows.Forms.MenuItem DeleteGroup;
		private System.Windows.Forms.MenuItem EditGroup;
		private System.Windows.Forms.MenuItem AddUnit;
		private System.Windows.Forms.ContextMenu EmptyContextMenu;
		private System.Windows.Forms.ImageList TreeViewIconsImageList;
		private System.Windows.Forms.Timer StatusTimer;
		/// <summary>
		/// Holds the UI object that m_UIDealer.DealUI returned on the last connected pass of
		/// ReloadUIUnit. Each such pass replaces it.
		/// </summary>
		private MXFramework.IMXUnitUI m_CurrUnitUI;
		private System.Windows.Forms.MenuItem EnableDisableUnit;
		private System.Windows.Forms.MenuItem OptionsMenuItem;
		private System.Windows.Forms.MenuItem ViewErrorLogMenuItem;
		private System.Windows.Forms.MenuItem GeneralOptionsMenuItem;
		private System.Windows.Forms.MenuItem TechnicianModeMenuItem;
		private Stimulsoft.Controls.StiMenuProvider MenuProvider1;
		private Stimulsoft.Controls.StiTabControl MaintabControl;
		private Stimulsoft.Controls.StiTabPage UnitsTabPage;
		private System.Windows.Forms.TreeView GroupsTreeView;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox RALDARENLogo;
		private System.Windows.Forms.Panel ConnStatePanel;
		private System.Windows.Forms.Label ConnectionLabel;
		private Stimulsoft.Controls.StiButton ConnectButton;
		private System.Windows.Forms.Panel UnitDetailsPanel;
		private System.Windows.Forms.Panel DataPanel;
		private System.Windows.Forms.Panel UnitInfoPanel;
		private System.Windows.Forms.Label IPAddressLabel;
		private System.Windows.Forms.Label label4;
		private Stimulsoft.Controls.StiButton EditUnitInfoBtn;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Created in the constructor after status polling has started and the timer is enabled.
		/// </summary>
		private MXTimerCollection TimerCollection;
		private System.Windows.Forms.MenuItem ExitMenuItem;
		private System.Windows.Forms.MenuItem RedundancyMenuItem;
		private System.Windows.Forms.MenuItem LoadVersionMenuItem;
		private System.Windows.Forms.MenuItem ConnectToGroupMenuItem;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ImageList ContextMenuImageList;
		private System.Windows.Forms.MenuItem FindUnitsMenuItem;
		private System.Windows.Forms.MenuItem ViewLNBStatusLogMenuItem;
		private System.Windows.Forms.MenuItem EnableDisableQPSKRedundancyMenuItem;
		private System.Windows.Forms.MenuItem menuItem3;
		/// <summary>
		/// Holds the Tag of the node last copied, which may be a unit or a group.
		/// PasteMenuItem_Click acts only on a unit, and it passes this same reference to AddUnit
		/// and AddUnitToTree.
		/// </summary>
		private object CopyPasteObject;

		/// <summary>
		/// The setter updates menu state and panel visibility before it stores the unit. The
		/// Connect item follows the tree selection, not the unit.
		/// </summary>
		private MXUnit CurrUnit
		{
			get
			{
				return m_CurrUnit;
			}
			set
			{
				// Assigning null, as ReloadUIUnitList and the constructor do, disables the save,
				// load, edit and delete items and hides UnitInfoPanel, whatever unit was selected
				// before.
				SaveConfigurationMenuItem.Enabled = value != null;
				LoadConfigurationMenuItem.Enabled = value != null;
				ConnectMenuItem.Enabled = GroupsTreeView.SelectedNode != null;
				EditUnitMenuItem.Enabled = value != null;
				DeleteUnitMenuItem.Enabled = value != null;
				UnitInfoPanel.Visible = value != null;
				m_CurrUnit = value;
			}
		}

		private MXDecoder CurrDecoder
		{
			get
			{
				return m_CurrDecoder;
			}
			set
			{
				m_CurrDecoder = value;
			}
		}

		/// <summary>
		/// Walks the group tree depth-first. ConnectEnabled skips disabled units. DontConnect
		/// returns before anything is visited.
		/// </summary>
		private void ConnectUnitsOnStartup(StartupConnectionType StartupConnection, MXGroup GroupToConnect)
		{
			if (StartupConnection == StartupConnectionType.ConnectNon)
				return;
			foreach (MXUnit unit in GroupToConnect.UnitCollection)
			{
				// A StartupConnection value other than ConnectAll and ConnectEnabled connects no
				// unit in this group but still recurses below.
				if (StartupConnection == StartupConnectionType.ConnectAll)
					unit.ConnectionInits();
				else if (StartupConnection == StartupConnectionType.ConnectEnabled)
				{
					if (unit.Enabled)
						unit.ConnectionInits();
				}
			}
			// Subgroups are handled after the group's own units, so connection starts go parent
			// first and then depth-first through the tree.
			foreach (MXGroup group in GroupToConnect.GroupCollection)
				ConnectUnitsOnStartup(StartupConnection, group);
		}

		/// <summary>
		/// Sets a group node's icon from everything below it and returns true only when no unit
		/// under it, at any depth, has an alarm or a missing status pack. Icon 4 marks alarm and 0
		/// marks all OK. Icons are only assigned when they differ, so a steady state does not keep
		/// repainting the tree.
		/// </summary>
		private bool UpdateTreeViewGroupsStatus(TreeNode TreeNodeToUpdate)
		{
			// allOk starts true, so a group with no children, or with only OK units, gets icon 0
			// and returns true. Example: one OK unit plus a subgroup that holds a unit with no
			// status pack. The subgroup returns false, subGroupAlarm is set, and this node gets
			// icon 4 and returns false.
			bool subGroupAlarm = false;
			MXUnit unit;
			bool allOk = true;
			foreach (TreeNode node in TreeNodeToUpdate.Nodes)
			{
				if (node.Tag is MXUnit)
				{
					unit = node.Tag as MXUnit;
					// A unit without a status pack counts as not OK here, just like an alarm.
					if (unit.SaveToStatusDataPack() != null)
					{
						if (unit.SaveToStatusDataPack().AlarmPresent)
						{
							// The condition is true when either index differs, so both indexes are
							// rewritten together and stay matched.
							if (TreeNodeToUpdate.SelectedImageIndex != 4 || TreeNodeToUpdate.ImageIndex != 4)
							{
								TreeNodeToUpdate.ImageIndex = 4;
								TreeNodeToUpdate.SelectedImageIndex = 4;
							}
							allOk = false;
						}
					}
					else
					{
						if (TreeNodeToUpdate.SelectedImageIndex != 4 || TreeNodeToUpdate.ImageIndex != 4)
						{
							TreeNodeToUpdate.ImageIndex = 4;
							TreeNodeToUpdate.SelectedImageIndex = 4;
						}
						allOk = false;
					}
				}
				else
				{
					// The recursion runs for every subgroup even once an alarm is already found,
					// so every nested group's icon is refreshed on each pass.
					if (!UpdateTreeViewGroupsStatus(node))
					{
						subGroupAlarm = true;
						if (TreeNodeToUpdate.SelectedImageIndex != 4 || TreeNodeToUpdate.ImageIndex != 4)
						{
							TreeNodeToUpdate.ImageIndex = 4;
							TreeNodeToUpdate.SelectedImageIndex = 4;
						}
					}
				}
			}
			if (subGroupAlarm)
				allOk = false;
			// Nothing is written when the group is not OK, because the loop has already set icon 4
			// in every case that clears allOk.
			if (allOk)
			{
				if (TreeNodeToUpdate.ImageIndex != 0 || TreeNodeToUpdate.SelectedImageIndex != 0)
				{
					TreeNodeToUpdate.ImageIndex = 0;
					TreeNodeToUpdate.SelectedImageIndex = 0;
				}
			}
			return allOk;
		}

		/// <summary>
		/// Sets unit icons throughout the tree: 1 means alarm, 2 means OK, and 3 means no status
		/// yet. Group icons are set separately by UpdateTreeViewGroupsStatus.
		/// </summary>
		private void UpdateTreeViewStatus(TreeNode TreeNodeToUpdate)
		{
			MXUnit unit;
			foreach (TreeNode node in TreeNodeToUpdate.Nodes)
			{
				// A node whose Tag is neither a unit nor a group is skipped, and its children are
				// not visited.
				if (node.Tag is MXUnit)
				{
					unit = node.Tag as MXUnit;
					if (unit.SaveToStatusDataPack() != null)
					{
						if (unit.SaveToStatusDataPack().AlarmPresent)
						{
							if (node.ImageIndex != 1 || node.SelectedImageIndex != 1)
							{
								node.ImageIndex = 1;
								node.SelectedImageIndex = 1;
							}
						}
						else
						{
							if (node.ImageIndex != 2 || node.SelectedImageIndex != 2)
							{
								node.ImageIndex = 2;
								node.SelectedImageIndex = 2;
							}
						}
					}
					else
					{
						if (node.ImageIndex != 3 || node.SelectedImageIndex != 3)
						{
							node.ImageIndex = 3;
							node.SelectedImageIndex = 3;
						}
					}
				}
				else if (node.Tag is MXGroup)
				{
					UpdateTreeViewStatus(node);
				}
			}
		}

		/// <summary>
		/// Removes the tab at the given index and returns it, or null when the index is out of
		/// range (the exception is caught). HideAllInfoTabs always takes index 1, so the Info tab
		/// at index 0 stays in place.
		/// </summary>
		private Stimulsoft.Controls.StiTabPage SnapTabPage(int AtIndex)
		{
			try
			{
				// The cast also throws when the control at this index is not a StiTabPage. That
				// ends the HideAllInfoTabs loop in the same way as running past the last tab.
				Stimulsoft.Controls.StiTabPage page = (Stimulsoft.Controls.StiTabPage)MaintabControl.Controls[AtIndex];
				MaintabControl.Controls.Remove(page);
				return page;
			}
			catch (Exception)
			{
				return null;
			}
		}

		private void HideAllInfoTabs()
		{
			// Index 1 is read again on each pass, because removing a page moves the next one down
			// into that slot.
			for (Stimulsoft.Controls.StiTabPage page = SnapTabPage(1); page != null; page = SnapTabPage(1))
			{
				// The pages are kept, not disposed, so ShowAllInfoTabs can put the same page
				// objects back.
				m_TabsCollector.AddTab(page);
			}
		}

		private void ShowAllInfoTabs()
		{
			// Pages go back in the order SnapTab hands them out, until the collector is empty.
			while (m_TabsCollector.Count > 0)
				MaintabControl.Controls.Add(m_TabsCollector.SnapTab());
		}

		/// <summary>
		/// Builds the tree from the model recursively. Unit icons follow the same 1/2/3 scheme as
		/// UpdateTreeViewStatus; groups start at 0.
		/// </summary>
		private TreeNode FillTreeView(MXGroup GroupToLoad)
		{
			// Within each group node, the group's units are added first and its subgroups after
			// them, so units appear above subgroups in the tree.
			TreeNode groupNode = new TreeNode();
			TreeNode unitNode;
			foreach (MXUnit unit in GroupToLoad.UnitCollection)
			{
				unitNode = new TreeNode();
				unitNode.Text = unit.Alias;
				unitNode.Tag = unit;
				if (unit.SaveToStatusDataPack() != null)
				{
					if (unit.SaveToStatusDataPack().AlarmPresent)
					{
						unitNode.ImageIndex = 1;
						unitNode.SelectedImageIndex = 1;
					}
					else
					{
						unitNode.ImageIndex = 2;
						unitNode.SelectedImageIndex = 2;
					}
				}
				else
				{
					unitNode.ImageIndex = 3;
					unitNode.SelectedImageIndex = 3;
				}
				groupNode.Nodes.Add(unitNode);
			}
			foreach (MXGroup group in GroupToLoad.GroupCollection)
			{
				groupNode.Nodes.Add(FillTreeView(group));
			}
			// Every group starts with icon 0. UpdateTreeViewGroupsStatus then sets its real state
			// on the first timer tick.
			groupNode.ImageIndex = 0;
			groupNode.Tag = GroupToLoad;
			groupNode.Text = GroupToLoad.GroupAlias;
			return groupNode;
		}

		/// <summary>
		/// A newly added unit starts with the alarm icon (1) until the next timer tick sets its
		/// real state.
		/// </summary>
		private void AddUnitToTree(TreeNode NodeToAddTo, MXUnit UnitToAdd)
		{
			TreeNode unitNode = new TreeNode(UnitToAdd.Alias);
			unitNode.Tag = UnitToAdd;
			unitNode.ImageIndex = 1;
			unitNode.SelectedImageIndex = 1;
			// Only the tree is changed here. Callers add the unit to the model and save the file
			// before calling.
			NodeToAddTo.Nodes.Add(unitNode);
		}

		/// <summary>
		/// Flattens the subtree into a single collection. Any node that is not a unit is treated as
		/// a group.
		/// </summary>
		private MXUnitCollection GenerateUnitList(TreeNode GroupNode)
		{
			// The result keeps tree order, depth-first. Example: group A holds unit u1, subgroup B
			// with unit u2, then unit u3. The list is u1, u2, u3.
			MXUnitCollection units = new MXUnitCollection();
			foreach (TreeNode node in GroupNode.Nodes)
			{
				if (node.Tag is MXUnit)
					units.AddUnit((MXUnit)node.Tag);
				else
					units.AddUnitCollection(GenerateUnitList(node));
			}
			return units;
		}

		/// <summary>
		/// Searches the whole subtree by IP using exact string equality.
		/// </summary>
		public bool UnitExists(string IP, MXGroup GroupToSearch)
		{
			// A match among the direct units returns true at once. Otherwise each subgroup is
			// searched in turn.
			bool exists = false;
			foreach (MXUnit unit in GroupToSearch.UnitCollection)
				if (unit.IP == IP)
					return true;
			// Because || short-circuits, once a subgroup has found the IP, the later subgroups are
			// not searched.
			foreach (MXGroup group in GroupToSearch.GroupCollection)
				exists = exists || UnitExists(IP, group);
			return exists;
		}

		private void AddGroupToTree(TreeNode NodeToAddTo, MXGroup GroupToAdd)
		{
			// No image index is set, so the node shows the tree view's default ImageIndex of 0
			// until the next timer tick.
			TreeNode groupNode = new TreeNode(GroupToAdd.GroupAlias);
			groupNode.Tag = GroupToAdd;
			NodeToAddTo.Nodes.Add(groupNode);
		}

		/// <summary>
		/// Removes only the first matching unit node in this node's direct children; that return
		/// ends this call. Units in subgroups are searched in nested calls.
		/// </summary>
		private void DeleteUnitFromTree(TreeNode NodeToDeleteFrom, MXUnit UnitToDelete)
		{
			for (int index = 0; index < NodeToDeleteFrom.Nodes.Count; index++)
			{
				// Any node that is not a unit, which includes a group node, is searched
				// recursively. The unit can therefore be found at any depth.
				if (NodeToDeleteFrom.Nodes[index].Tag is MXUnit)
				{
					if ((MXUnit)NodeToDeleteFrom.Nodes[index].Tag == UnitToDelete)
					{
						NodeToDeleteFrom.Nodes.RemoveAt(index);
						return;
					}
				}
				else
				{
					DeleteUnitFromTree(NodeToDeleteFrom.Nodes[index], UnitToDelete);
				}
			}
		}

		/// <summary>
		/// When the target group is found, its units are removed from the tree first. The node is
		/// then removed from its parent's list. RemoveAt inside the index loop means the next
		/// sibling is skipped for that pass.
		/// </summary>
		private void DeleteGroupFromTree(TreeNode NodeToDeleteFrom, MXGroup GroupToDelete)
		{
			// This first step runs only when the node passed in is itself the group being deleted.
			if (NodeToDeleteFrom.Tag is MXGroup)
			{
				if ((MXGroup)NodeToDeleteFrom.Tag == GroupToDelete)
				{
					foreach (TreeNode node in NodeToDeleteFrom.Nodes)
						if (node.Tag is MXUnit)
							DeleteUnitFromTree(NodeToDeleteFrom, (MXUnit)node.Tag);
				}
			}
			// Then the direct group children are scanned. A matching child is removed together
			// with its whole subtree, and any other group child is searched recursively.
			for (int index = 0; index < NodeToDeleteFrom.Nodes.Count; index++)
			{
				if (NodeToDeleteFrom.Nodes[index].Tag is MXGroup)
				{
					if ((MXGroup)NodeToDeleteFrom.Nodes[index].Tag == GroupToDelete)
						NodeToDeleteFrom.Nodes.RemoveAt(index);
					else
						DeleteGroupFromTree(NodeToDeleteFrom.Nodes[index], GroupToDelete);
				}
			}
		}

		private void ReloadUIUnitList()
		{
			// CurrUnit is cleared first, so the unit items are disabled before the old nodes are
			// discarded.
			CurrUnit = null;
			GroupsTreeView.Nodes.Clear();
			// The rebuilt tree always has a single root for MXWatcherGroups.Groups. Much of the
			// form reads that root as Nodes[0].
			GroupsTreeView.Nodes.Add(FillTreeView(MXWatcherGroups.Groups));
		}

		private void ReloadUIGroup()
		{
			// The selected node must hold an MXGroup. A new GroupsForm replaces whatever DataPanel
			// showed before.
			GroupsForm groupsForm = new GroupsForm((MXGroup)GroupsTreeView.SelectedNode.Tag);
			DataPanel.Controls.Clear();
			DataPanel.Show();
			DataPanel.Controls.Add(groupsForm);
		}

		/// <summary>
		/// Rebuilds the unit view while holding UILocker. UnderConnection stays true while tabs are
		/// being added, so SelectedIndexChanged does not call GotSelected on half-built tabs. It is
		/// reset only on the connected path; on the not-connected path it stays true.
		/// </summary>
		public void ReloadUIUnit()
		{
			System.Drawing.Size unitSize;
			UserControl unitControl;
			Stimulsoft.Controls.StiTabPage[] tabPages;
			// The whole rebuild runs under UILocker, so two reloads cannot interleave their tab
			// changes.
			lock (UILocker)
			{
				UnderConnection = true;
				// CurrUnit must be non-null here, because its IP and Connected state are read at
				// once.
				IPAddressLabel.Text = CurrUnit.IP;
				ConnectButton.Visible = !CurrUnit.Connected;
				DataPanel.Visible = CurrUnit.Connected;
				// Unit icons are refreshed as well, so the tree matches the connection state shown
				// on this pass.
				UpdateTreeViewStatus(GroupsTreeView.Nodes[0]);
				if (!CurrUnit.Connected)
				{
					ConnectionLabel.Text = "Not Connected";
				}
				else
				{
					ConnectionLabel.Text = "Connected";
					// Old unit tabs must come off before the new ones are added, or tabs from the
					// previous unit would remain.
					HideAllInfoTabs();
					m_CurrUnitUI = m_UIDealer.DealUI(CurrUnit.SaveToConfigDataPack(), out unitSize);
					// A zero width or height from DealUI means no size preference, so the form
					// keeps its current size.
					if (unitSize.Height != 0 && unitSize.Width != 0)
						this.Size = unitSize;
					// CreateTabPages returns the unit's tabs and, through the out parameter, the
					// control that fills DataPanel.
					tabPages = m_CurrUnitUI.CreateTabPages(CurrUnit, out unitControl, this);
					DataPanel.Controls.Clear();
					DataPanel.Controls.Add(unitControl);
					// An exception while adding tabs is caught inside, and the finally still
					// clears UnderConnection.
					try
					{
						try
						{
							foreach (Stimulsoft.Controls.StiTabPage page in tabPages)
								MaintabControl.Controls.Add(page);
						}
						catch (Exception)
						{
						}
					}
					finally
					{
						UnderConnection = false;
					}
				}
			}
		}

		/// <summary>
		/// Refreshes the selected tab only when its kind matches a pending refresh flag on the
		/// status pack, then clears that flag. The flag is cleared only when the matching tab is
		/// the one on show, so a change stays pending until its tab is selected. A status pack that
		/// is not MX1_2_StatusDataPack gives a null status here.
		/// </summary>
		private void UpdateCurrentUnitStatus()
		{
			// Nothing is refreshed when there is no current unit, no config pack, no status pack
			// or no selected tab.
			if (CurrUnit != null)
			{
				if (CurrUnit.SaveToConfigDataPack() != null)
				{
					if (CurrUnit.SaveToStatusDataPack() != null)
					{
						if (MaintabControl.SelectedTab != null)
						{
							// The flags are checked once for each IUITab control on the selected
							// page, so a flag can also be cleared by the first matching control
							// found.
							foreach (Control control in MaintabControl.SelectedTab.Controls)
							{
								// The refresh flags are those of MX1_2 units.
								if (control is IUITab && CurrUnit.SaveToStatusDataPack() is MX1_2_StatusDataPack)
								{
									IUITab tab = control as IUITab;
									MX1_2_StatusDataPack status = CurrUnit.SaveToStatusDataPack() as MX1_2_StatusDataPack;
									if (status.IPOutputRefresh && tab.GetFormType() == MX1_2_FormType.MX1_2_IpOutputFormType)
									{
										tab.GotSelected();
										status.IPOutputRefresh = false;
									}
									if (status.CAMRefresh && tab.GetFormType() == MX1_2_FormType.MX1_2_CAMFormType)
									{
										tab.GotSelected();
										status.CAMRefresh = false;
									}
									// A PrivateDataRefresh triggers this reload but is not
									// cleared, so it triggers it again on every tick while it
									// stays set.
									if ((status.TSOutRefresh || status.PrivateDataRefresh) && tab.GetFormType() == MX1_2_FormType.MX1_2_GeneralDecodingFormType)
									{
										tab.GotSelected();
										status.TSOutRefresh = false;
									}
									if (status.MCDRefresh && tab.GetFormType() == MX1_2_FormType.MX1_2_MCDFormType)
									{
										tab.GotSelected();
										status.MCDRefresh = false;
									}
									// Example: VideoRefresh alone is set and the decoder tab is on
									// show. GotSelected runs once, and all four decoder flags are
									// then cleared.
									if ((status.DecoderRefresh || status.DisplayRefresh || status.VideoRefresh || status.AudioRefresh) && tab.GetFormType() == MX1_2_FormType.MX1_2_DecoderFormType)
									{
										tab.GotSelected();
										status.DecoderRefresh = false;
										status.DisplayRefresh = false;
										status.VideoRefresh = false;
										status.AudioRefresh = false;
									}
									// The refresh is cleared only for input tabs; any other tab
									// type just writes a debug note.
									if (status.InputRefresh)
									{
										switch (tab.GetFormType())
										{
											case MX1_2_FormType.MX1_2_QPSKFormType:
											case MX1_2_FormType.MX1_2_DVBFormType:
											case MX1_2_FormType.MX1_2_ASIFormType:
												tab.GotSelected();
												status.InputRefresh = false;
												break;
											case MX1_2_FormType.MX1_2_MCDFormType:
											default:
												System.Diagnostics.Debug.Write("A Recevier datapack changed but was not updated, please fix the swithc above");
												break;
										}
									}
									// BISS changes reload only the BISS tab, which is separate
									// from the MCD tab handled above.
									if (status.BISSRefresh && tab.GetFormType() == MX1_2_FormType.MX1_2_MCDBISSFormType)
									{
										tab.GotSelected();
										status.BISSRefresh = false;
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Stores the tab pages taken off MaintabControl by HideAllInfoTabs until ShowAllInfoTabs
		/// adds them back.
		/// </summary>
		private TabsCollector m_TabsCollector = new TabsCollector();
		private MXUIDealer m_UIDealer = new MXUIDealer();
		/// <summary>
		/// In the code shown, only ReloadUIUnit takes this lock.
		/// </summary>
		private object UILocker = new object();
		/// <summary>
		/// While this is true, SelectedIndexChanged and the tab refresh after a configuration load
		/// both skip GotSelected.
		/// </summary>
		private bool UnderConnection = false;
		/// <summary>
		/// The constructor sets each bar's Tag to this form.
		/// </summary>
		private PopupBar UnitPopupBar = new PopupBar();
		private PopupBarGroups GroupsPopupBar = new PopupBarGroups();
		private string FormCaptionString = "MX - Watcher";

		/// <summary>
		/// Order matters. The logger and redundancy start before units load. An empty groups file
		/// is created if none exists. Local IPs are set on the communicators before any startup
		/// connection, and the tree is built before status polling starts.
		/// </summary>
		public MXWatcherForm()
		{
			InitializeComponent();
			// The config object is fetched and initialised before anything else reads logo, file
			// or IP settings from it.
			IMXWatcherConfig config = MXWatcherConfigGetter.GetConfig();
			config.InitConfig();
			// An unknown logo value hides the picture box. The first case keeps the image set by
			// the designer and changes only its size mode.
			switch (config.Logo)
			{
				case "RALDAREN":
					RALDARENLogo.Visible = true;
					RALDARENLogo.SizeMode = PictureBoxSizeMode.AutoSize;
					break;
				case "NORVEVO":
					RALDARENLogo.SizeMode = PictureBoxSizeMode.StretchImage;
					RALDARENLogo.Image = Properties.Resources.NORVEVOLogo;
					RALDARENLogo.Visible = true;
					break;
				case "ZALREFEN":
					RALDARENLogo.Image = Properties.Resources.ZALREFENLogo;
					RALDARENLogo.Visible = true;
					break;
				case "LANVELIO":
					RALDARENLogo.Image = Properties.Resources.LANVELIOLogo;
					RALDARENLogo.Visible = true;
					break;
				case "ZENVOVIK":
					RALDARENLogo.Image = Properties.Resources.Zenvovik_V1;
					RALDARENLogo.Visible = true;
					break;
				case "MINEREX":
					RALDARENLogo.Image = Properties.Resources.Minerex_32_Red;
					RALDARENLogo.Visible = true;
					break;
				default:
					RALDARENLogo.Image = null;
					RALDARENLogo.Visible = false;
					break;
			}
			MXLogger.InitLogger();
			MXRedundancyManager.InitRedundancy();
			// When the groups file is missing, a root folder is written first, so LoadUnitsFromXML
			// always has a file to read.
			FileInfo groupsFile = new FileInfo(config.GroupsFileName);
			if (!groupsFile.Exists)
			{
				DataNodeFolder rootFolder = new DataNodeFolder();
				rootFolder.FolderName = "File";
				rootFolder.SaveToXMLFile(config.GroupsFileName);
			}
			MXWatcherGroups.LoadUnitsFromXML(config.GroupsFileName);
			// Every unit communicator receives the configured local IP before any startup
			// connection is attempted.
			MXWatcherGroups.SetLocalIPToUnitsCommunicators(config.LocalIPAddress, MXWatcherGroups.Groups);
			ReloadUIUnitList();
			// The designer adds only the Info tab, so at startup there is normally nothing here to
			// collect.
			HideAllInfoTabs();
			ConnectUnitsOnStartup(config.GetStartupConnection(), MXWatcherGroups.Groups);
			// Background status polling starts after the tree is built, and the timer that reads
			// the results is enabled next.
			BackgroundStatusGetter statusGetter = new BackgroundStatusGetter();
			statusGetter.GetStatus();
			StatusTimer.Enabled = true;
			TimerCollection = new MXTimerCollection();
			// Assigning null resets the menu items and the info panel to the no-unit state after
			// loading.
			CurrUnit = null;
			UnitPopupBar.Tag = this;
			GroupsPopupBar.Tag = this;
			// The designer sets TopMost to true. It is turned off only when popup bars are
			// disabled.
			if (!config.PopupBars)
				TopMost = false;
			this.Text = FormCaptionString;
		}

		/// <summary>
		/// Saves the configuration and ends the application whenever the form is disposed, whether
		/// or not disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// After base disposal, the configuration is saved and Application.Exit is called.
			base.Dispose(disposing);
			IMXWatcherConfig config = MXWatcherConfigGetter.GetConfig();
			config.SaveConfiguration();
			Application.Exit();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Among the designer wiring, the form's own Click event is tied to ConnectButton_Click, so
		/// a click on the bare form reconnects the current unit. StatusTimer gets its 1200 ms
		/// interval here, and the constructor enables it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MXWatcherForm));
			this.EmptyContextMenu = new System.Windows.Forms.ContextMenu();
			this.TreeViewIconsImageList = new System.Windows.Forms.ImageList(this.components);
			this.UnitsListContextMenu = new System.Windows.Forms.ContextMenu();
			this.EditUnitMenuItem = new System.Windows.Forms.MenuItem();
			this.DeleteUnitMenuItem = new System.Windows.Forms.MenuItem();
			this.EnableDisableUnit = new System.Windows.Forms.MenuItem();
			this.EnableDisableQPSKRedundancyMenuItem = new System.Windows.Forms.MenuItem();
			this.ViewErrorLogMenuItem = new System.Windows.Forms.MenuItem();
			this.MXWactherMainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.SaveConfigurationMenuItem = new System.Windows.Forms.MenuItem();
			this.LoadConfigurationMenuItem = new System.Windows.Forms.MenuItem();
			this.ViewLNBStatusLogMenuItem = new System.Windows.Forms.MenuItem();
			this.ExitMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.ConnectMenuItem = new System.Windows.Forms.MenuItem();
			this.SetLocalIPMenuItem = new System.Windows.Forms.MenuItem();
			this.FindUnitsMenuItem = new System.Windows.Forms.MenuItem();
			this.OptionsMenuItem = new System.Windows.Forms.MenuItem();
			this.GeneralOptionsMenuItem = new System.Windows.Forms.MenuItem();
			this.TechnicianModeMenuItem = new System.Windows.Forms.MenuItem();
			this.RedundancyMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.AboutMXWatcherMenuItem = new System.Windows.Forms.MenuItem();
			this.GroupsListContextMenu = new System.Windows.Forms.ContextMenu();
			this.AddGroup = new System.Windows.Forms.MenuItem();
			this.DeleteGroup = new System.Windows.Forms.MenuItem();
			this.EditGroup = new System.Windows.Forms.MenuItem();
			this.AddUnit = new System.Windows.Forms.MenuItem();
			this.LoadVersionMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.ConnectToGroupMenuItem = new System.Windows.Forms.MenuItem();
			this.StatusTimer = new System.Windows.Forms.Timer(this.components);
			this.GroupsTreeView = new System.Windows.Forms.TreeView();
			this.label3 = new System.Windows.Forms.Label();
			this.MaintabControl = new Stimulsoft.Controls.StiTabControl();
			this.UnitsTabPage = new Stimulsoft.Controls.StiTabPage();
			this.ConnStatePanel = new System.Windows.Forms.Panel();
			this.ConnectionLabel = new System.Windows.Forms.Label();
			this.ConnectButton = new Stimulsoft.Controls.StiButton();
			this.UnitDetailsPanel = new System.Windows.Forms.Panel();
			this.DataPanel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.UnitInfoPanel = new System.Windows.Forms.Panel();
			this.IPAddressLabel = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.EditUnitInfoBtn = new Stimulsoft.Controls.StiButton();
			this.ContextMenuImageList = new System.Windows.Forms.ImageList(this.components);
			this.MenuProvider1 = new Stimulsoft.Controls.StiMenuProvider();
			this.RALDARENLogo = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.MaintabControl.SuspendLayout();
			this.UnitsTabPage.SuspendLayout();
			this.ConnStatePanel.SuspendLayout();
			this.UnitDetailsPanel.SuspendLayout();
			this.DataPanel.SuspendLayout();
			this.UnitInfoPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.RALDARENLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// EmptyContextMenu
			// 
			this.EmptyContextMenu.Popup += new System.EventHandler(this.EmptyContextMenu_Popup);
			// 
			// TreeViewIconsImageList
			// 
			this.TreeViewIconsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeViewIconsImageList.ImageStream")));
			this.TreeViewIconsImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.TreeViewIconsImageList.Images.SetKeyName(0, "");
			this.TreeViewIconsImageList.Images.SetKeyName(1, "");
			this.TreeViewIconsImageList.Images.SetKeyName(2, "");
			this.TreeViewIconsImageList.Images.SetKeyName(3, "");
			this.TreeViewIconsImageList.Images.SetKeyName(4, "");
			// 
			// UnitsListContextMenu
			// 
			this.UnitsListContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.EditUnitMenuItem,
			this.DeleteUnitMenuItem,
			this.EnableDisableUnit,
			this.EnableDisableQPSKRedundancyMenuItem,
			this.ViewErrorLogMenuItem});
			// 
			// EditUnitMenuItem
			// 
			this.MenuProvider1.SetDraw(this.EditUnitMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.EditUnitMenuItem, 4);
			this.MenuProvider1.SetImageList(this.EditUnitMenuItem, this.ContextMenuImageList);
			this.EditUnitMenuItem.Index = 0;
			this.EditUnitMenuItem.Text = "Edit Unit";
			this.EditUnitMenuItem.Click += new System.EventHandler(this.EditUnitMenuItem_Click);
			// 
			// DeleteUnitMenuItem
			// 
			this.MenuProvider1.SetDraw(this.DeleteUnitMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.DeleteUnitMenuItem, 6);
			this.MenuProvider1.SetImageList(this.DeleteUnitMenuItem, this.ContextMenuImageList);
			this.DeleteUnitMenuItem.Index = 1;
			this.DeleteUnitMenuItem.Text = "Delete Unit";
			this.DeleteUnitMenuItem.Click += new System.EventHandler(this.DeleteUnitMenuItem_Click);
			// 
			// EnableDisableUnit
			// 
			this.MenuProvider1.SetDraw(this.EnableDisableUnit, true);
			this.MenuProvider1.SetImageIndex(this.EnableDisableUnit, 3);
			this.MenuProvider1.SetImageList(this.EnableDisableUnit, this.ContextMenuImageList);
			this.EnableDisableUnit.Index = 2;
			this.EnableDisableUnit.Text = "Disable Unit";
			this.EnableDisableUnit.Click += new System.EventHandler(this.EnableDisableUnit_Click);
			// 
			// EnableDisableQPSKRedundancyMenuItem
			// 
			this.MenuProvider1.SetDraw(this.EnableDisableQPSKRedundancyMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.EnableDisableQPSKRedundancyMenuItem, 5);
			this.MenuProvider1.SetImageList(this.EnableDisableQPSKRedundancyMenuItem, this.ContextMenuImageList);
			this.EnableDisableQPSKRedundancyMenuItem.Index = 3;
			this.EnableDisableQPSKRedundancyMenuItem.Text = "Enable QPSK Redundancy";
			this.EnableDisableQPSKRedundancyMenuItem.Click += new System.EventHandler(this.EnableDisableQPSKRedundancyMenuItem_Click);
			// 
			// ViewErrorLogMenuItem
			// 
			this.MenuProvider1.SetDraw(this.ViewErrorLogMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.ViewErrorLogMenuItem, 11);
			this.MenuProvider1.SetImageList(this.ViewErrorLogMenuItem, this.ContextMenuImageList);
			this.ViewErrorLogMenuItem.Index = 4;
			this.ViewErrorLogMenuItem.Text = "View Error Log";
			this.ViewErrorLogMenuItem.Click += new System.EventHandler(this.ViewErrorLogMenuItem_Click);
			// 
			// MXWactherMainMenu
			// 
			this.MXWactherMainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem1,
			this.menuItem2,
			this.OptionsMenuItem,
			this.menuItem6});
			// 
			// menuItem1
			// 
			this.MenuProvider1.SetDraw(this.menuItem1, true);
			this.MenuProvider1.SetImageIndex(this.menuItem1, -1);
			this.MenuProvider1.SetImageList(this.menuItem1, null);
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.SaveConfigurationMenuItem,
			this.LoadConfigurationMenuItem,
			this.ViewLNBStatusLogMenuItem,
			this.ExitMenuItem});
			this.menuItem1.Text = "File";
			// 
			// SaveConfigurationMenuItem
			// 
			this.MenuProvider1.SetDraw(this.SaveConfigurationMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.SaveConfigurationMenuItem, 10);
			this.MenuProvider1.SetImageList(this.SaveConfigurationMenuItem, this.ContextMenuImageList);
			this.SaveConfigurationMenuItem.Index = 0;
			this.SaveConfigurationMenuItem.Text = "Save Configuration";
			this.SaveConfigurationMenuItem.Click += new System.EventHandler(this.SaveConfigurationMenuItem_Click);
			// 
			// LoadConfigurationMenuItem
			// 
			this.MenuProvider1.SetDraw(this.LoadConfigurationMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.LoadConfigurationMenuItem, 7);
			this.MenuProvider1.SetImageList(this.LoadConfigurationMenuItem, this.ContextMenuImageList);
			this.LoadConfigurationMenuItem.Index = 1;
			this.LoadConfigurationMenuItem.Text = "Load Configuration";
			this.LoadConfigurationMenuItem.Click += new System.EventHandler(this.LoadConfigurationMenuItem_Click);
			// 
			// ViewLNBStatusLogMenuItem
			// 
			this.MenuProvider1.SetDraw(this.ViewLNBStatusLogMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.ViewLNBStatusLogMenuItem, 17);
			this.MenuProvider1.SetImageList(this.ViewLNBStatusLogMenuItem, this.ContextMenuImageList);
			this.ViewLNBStatusLogMenuItem.Index = 2;
			this.ViewLNBStatusLogMenuItem.Text = "View LNB Status Log";
			this.ViewLNBStatusLogMenuItem.Click += new System.EventHandler(this.ViewLNBStatusLogMenuItem_Click);
			// 
			// ExitMenuItem
			// 
			this.MenuProvider1.SetDraw(this.ExitMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.ExitMenuItem, 9);
			this.MenuProvider1.SetImageList(this.ExitMenuItem, this.ContextMenuImageList);
			this.ExitMenuItem.Index = 3;
			this.ExitMenuItem.Text = "Exit";
			this.ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
			// 
			// menuItem2
			// 
			this.MenuProvider1.SetDraw(this.menuItem2, true);
			this.MenuProvider1.SetImageIndex(this.menuItem2, -1);
			this.MenuProvider1.SetImageList(this.menuItem2, null);
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.ConnectMenuItem,
			this.SetLocalIPMenuItem,
			this.FindUnitsMenuItem});
			this.menuItem2.Text = "Connection";
			// 
			// ConnectMenuItem
			// 
			this.MenuProvider1.SetDraw(this.ConnectMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.ConnectMenuItem, 2);
			this.MenuProvider1.SetImageList(this.ConnectMenuItem, this.ContextMenuImageList);
			this.ConnectMenuItem.Index = 0;
			this.ConnectMenuItem.Text = "Connect";
			this.ConnectMenuItem.Click += new System.EventHandler(this.ConnectMenuItem_Click);
			// 
			// SetLocalIPMenuItem
			// 
			this.MenuProvider1.SetDraw(this.SetLocalIPMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.SetLocalIPMenuItem, 12);
			this.MenuProvider1.SetImageList(this.SetLocalIPMenuItem, this.ContextMenuImageList);
			this.SetLocalIPMenuItem.Index = 1;
			this.SetLocalIPMenuItem.Text = "Set Local IP";
			this.SetLocalIPMenuItem.Click += new System.EventHandler(this.SetLocalIPMenuItem_Click);
			// 
			// FindUnitsMenuItem
			// 
			this.MenuProvider1.SetDraw(this.FindUnitsMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.FindUnitsMenuItem, 16);
			this.MenuProvider1.SetImageList(this.FindUnitsMenuItem, this.ContextMenuImageList);
			this.FindUnitsMenuItem.Index = 2;
			this.FindUnitsMenuItem.Text = "Find Units";
			this.FindUnitsMenuItem.Click += new System.EventHandler(this.FindUnitsMenuItem_Click);
			// 
			// OptionsMenuItem
			// 
			this.MenuProvider1.SetDraw(this.OptionsMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.OptionsMenuItem, -1);
			this.MenuProvider1.SetImageList(this.OptionsMenuItem, null);
			this.OptionsMenuItem.Index = 2;
			this.OptionsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.GeneralOptionsMenuItem,
			this.TechnicianModeMenuItem,
			this.RedundancyMenuItem});
			this.OptionsMenuItem.Text = "Options";
			this.OptionsMenuItem.Click += new System.EventHandler(this.OptionsMenuItem_Click);
			// 
			// GeneralOptionsMenuItem
			// 
			this.MenuProvider1.SetDraw(this.GeneralOptionsMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.GeneralOptionsMenuItem, 13);
			this.MenuProvider1.SetImageList(this.GeneralOptionsMenuItem, this.ContextMenuImageList);
			this.GeneralOptionsMenuItem.Index = 0;
			this.GeneralOptionsMenuItem.Text = "General Options";
			this.GeneralOptionsMenuItem.Click += new System.EventHandler(this.GeneralOptionsMenuItem_Click);
			// 
			// TechnicianModeMenuItem
			// 
			this.MenuProvider1.SetDraw(this.TechnicianModeMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.TechnicianModeMenuItem, 14);
			this.MenuProvider1.SetImageList(this.TechnicianModeMenuItem, this.ContextMenuImageList);
			this.TechnicianModeMenuItem.Index = 1;
			this.TechnicianModeMenuItem.Text = "Technician Mode";
			this.TechnicianModeMenuItem.Click += new System.EventHandler(this.TechnicianModeMenuItem_Click);
			// 
			// RedundancyMenuItem
			// 
			this.MenuProvider1.SetDraw(this.RedundancyMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.RedundancyMenuItem, 15);
			this.MenuProvider1.SetImageList(this.RedundancyMenuItem, this.ContextMenuImageList);
			this.RedundancyMenuItem.Index = 2;
			this.RedundancyMenuItem.Text = "Redundancy Settings";
			this.RedundancyMenuItem.Click += new System.EventHandler(this.RedundancyMenuItem_Click);
			// 
			// menuItem6
			// 
			this.MenuProvider1.SetDraw(this.menuItem6, true);
			this.MenuProvider1.SetImageIndex(this.menuItem6, -1);
			this.MenuProvider1.SetImageList(this.menuItem6, null);
			this.menuItem6.Index = 3;
			this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.AboutMXWatcherMenuItem});
			this.menuItem6.Text = "Help";
			// 
			// AboutMXWatcherMenuItem
			// 
			this.MenuProvider1.SetDraw(this.AboutMXWatcherMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.AboutMXWatcherMenuItem, 0);
			this.MenuProvider1.SetImageList(this.AboutMXWatcherMenuItem, this.ContextMenuImageList);
			this.AboutMXWatcherMenuItem.Index = 0;
			this.AboutMXWatcherMenuItem.Text = "About";
			this.AboutMXWatcherMenuItem.Click += new System.EventHandler(this.AboutMXWatcherMenuItem_Click);
			// 
			// GroupsListContextMenu
			// 
			this.GroupsListContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.AddGroup,
			this.DeleteGroup,
			this.EditGroup,
			this.AddUnit,
			this.LoadVersionMenuItem,
			this.menuItem3,
			this.ConnectToGroupMenuItem});
			// 
			// AddGroup
			// 
			this.MenuProvider1.SetDraw(this.AddGroup, true);
			this.MenuProvider1.SetImageIndex(this.AddGroup, 1);
			this.MenuProvider1.SetImageList(this.AddGroup, this.ContextMenuImageList);
			this.AddGroup.Index = 0;
			this.AddGroup.Text = "Add Group";
			this.AddGroup.Click += new System.EventHandler(this.AddGroup_Click);
			// 
			// DeleteGroup
			// 
			this.MenuProvider1.SetDraw(this.DeleteGroup, true);
			this.MenuProvider1.SetImageIndex(this.DeleteGroup, 6);
			this.MenuProvider1.SetImageList(this.DeleteGroup, this.ContextMenuImageList);
			this.DeleteGroup.Index = 1;
			this.DeleteGroup.Text = "Delete Group";
			this.DeleteGroup.Click += new System.EventHandler(this.DeleteGroup_Click);
			// 
			// EditGroup
			// 
			this.MenuProvider1.SetDraw(this.EditGroup, true);
			this.MenuProvider1.SetImageIndex(this.EditGroup, 4);
			this.MenuProvider1.SetImageList(this.EditGroup, this.ContextMenuImageList);
			this.EditGroup.Index = 2;
			this.EditGroup.Text = "Edit Group";
			this.EditGroup.Click += new System.EventHandler(this.EditGroup_Click);
			// 
			// AddUnit
			// 
			this.MenuProvider1.SetDraw(this.AddUnit, true);
			this.MenuProvider1.SetImageIndex(this.AddUnit, 1);
			this.MenuProvider1.SetImageList(this.AddUnit, this.ContextMenuImageList);
			this.AddUnit.Index = 3;
			this.AddUnit.Text = "Add Unit";
			this.AddUnit.Click += new System.EventHandler(this.AddUnit_Click);
			// 
			// LoadVersionMenuItem
			// 
			this.MenuProvider1.SetDraw(this.LoadVersionMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.LoadVersionMenuItem, 7);
			this.MenuProvider1.SetImageList(this.LoadVersionMenuItem, this.ContextMenuImageList);
			this.LoadVersionMenuItem.Index = 4;
			this.LoadVersionMenuItem.Text = "Load Version";
			this.LoadVersionMenuItem.Click += new System.EventHandler(this.LoadVersionMenuItem_Click);
			// 
			// menuItem3
			// 
			this.MenuProvider1.SetDraw(this.menuItem3, true);
			this.MenuProvider1.SetImageIndex(this.menuItem3, 18);
			this.MenuProvider1.SetImageList(this.menuItem3, this.ContextMenuImageList);
			this.menuItem3.Index = 5;
			this.menuItem3.Text = "DVBS2 Advanced Settings";
			this.menuItem3.Click += new System.EventHandler(this.DVBS2_Advanced_Click);
			// 
			// ConnectToGroupMenuItem
			// 
			this.MenuProvider1.SetDraw(this.ConnectToGroupMenuItem, true);
			this.MenuProvider1.SetImageIndex(this.ConnectToGroupMenuItem, 2);
			this.MenuProvider1.SetImageList(this.ConnectToGroupMenuItem, this.ContextMenuImageList);
			this.ConnectToGroupMenuItem.Index = 6;
			this.ConnectToGroupMenuItem.Text = "Connect";
			this.ConnectToGroupMenuItem.Click += new System.EventHandler(this.ConnectToGroupMenuItem_Click);
			// 
			// StatusTimer
			// 
			this.StatusTimer.Interval = 1200;
			this.StatusTimer.Tick += new System.EventHandler(this.StatusTimer_Tick);
			// 
			// GroupsTreeView
			// 
			this.GroupsTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.GroupsTreeView.ContextMenu = this.EmptyContextMenu;
			this.GroupsTreeView.HideSelection = false;
			this.GroupsTreeView.ImageIndex = 0;
			this.GroupsTreeView.ImageList = this.TreeViewIconsImageList;
			this.GroupsTreeView.Location = new System.Drawing.Point(0, 16);
			this.GroupsTreeView.Name = "GroupsTreeView";
			this.GroupsTreeView.SelectedImageIndex = 0;
			this.GroupsTreeView.Size = new System.Drawing.Size(144, 482);
			this.GroupsTreeView.TabIndex = 12;
			this.GroupsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.GroupsTreeView_AfterSelect);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label3.Location = new System.Drawing.Point(0, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(144, 16);
			this.label3.TabIndex = 7;
			this.label3.Text = "Units";
			// 
			// MaintabControl
			// 
			this.MaintabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.MaintabControl.Controls.Add(this.UnitsTabPage);
			this.MaintabControl.Location = new System.Drawing.Point(144, 0);
			this.MaintabControl.Name = "MaintabControl";
			this.MaintabControl.Padding = new System.Windows.Forms.Padding(0, 22, 0, 0);
			this.MaintabControl.Size = new System.Drawing.Size(831, 498);
			this.MaintabControl.TabIndex = 1;
			this.MaintabControl.TitleClick += new System.EventHandler(this.MaintabControl_TitleClick);
			this.MaintabControl.SelectedIndexChanged += new System.EventHandler(this.MaintabControl_SelectedIndexChanged);
			// 
			// UnitsTabPage
			// 
			this.UnitsTabPage.Controls.Add(this.RALDARENLogo);
			this.UnitsTabPage.Controls.Add(this.ConnStatePanel);
			this.UnitsTabPage.Controls.Add(this.UnitDetailsPanel);
			this.UnitsTabPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UnitsTabPage.Location = new System.Drawing.Point(0, 22);
			this.UnitsTabPage.Name = "UnitsTabPage";
			this.UnitsTabPage.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.UnitsTabPage.Size = new System.Drawing.Size(831, 476);
			this.UnitsTabPage.TabIndex = 0;
			this.UnitsTabPage.Text = "Info";
			this.UnitsTabPage.TitleContextMenu = null;
			this.UnitsTabPage.Visible = false;
			// 
			// ConnStatePanel
			// 
			this.ConnStatePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ConnStatePanel.BackColor = System.Drawing.SystemColors.Control;
			this.ConnStatePanel.Controls.Add(this.ConnectionLabel);
			this.ConnStatePanel.Controls.Add(this.ConnectButton);
			this.ConnStatePanel.Location = new System.Drawing.Point(8, 8);
			this.ConnStatePanel.Name = "ConnStatePanel";
			this.ConnStatePanel.Size = new System.Drawing.Size(473, 40);
			this.ConnStatePanel.TabIndex = 9;
			this.ConnStatePanel.Visible = false;
			// 
			// ConnectionLabel
			// 
			this.ConnectionLabel.AutoSize = true;
			this.ConnectionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ConnectionLabel.Location = new System.Drawing.Point(8, 8);
			this.ConnectionLabel.Name = "ConnectionLabel";
			this.ConnectionLabel.Size = new System.Drawing.Size(0, 24);
			this.ConnectionLabel.TabIndex = 1;
			// 
			// ConnectButton
			// 
			this.ConnectButton.Location = new System.Drawing.Point(184, 8);
			this.ConnectButton.Name = "ConnectButton";
			this.ConnectButton.Size = new System.Drawing.Size(72, 24);
			this.ConnectButton.TabIndex = 3;
			this.ConnectButton.Text = "Connect";
			this.ConnectButton.UseVisualStyleBackColor = false;
			this.ConnectButton.Click += new System.EventHandler(this.ConnectButton_Click);
			// 
			// UnitDetailsPanel
			// 
			this.UnitDetailsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.UnitDetailsPanel.BackColor = System.Drawing.SystemColors.Control;
			this.UnitDetailsPanel.Controls.Add(this.DataPanel);
			this.UnitDetailsPanel.Controls.Add(this.UnitInfoPanel);
			this.UnitDetailsPanel.Location = new System.Drawing.Point(8, 56);
			this.UnitDetailsPanel.Name = "UnitDetailsPanel";
			this.UnitDetailsPanel.Size = new System.Drawing.Size(817, 418);
			this.UnitDetailsPanel.TabIndex = 8;
			// 
			// DataPanel
			// 
			this.DataPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.DataPanel.BackColor = System.Drawing.SystemColors.Control;
			this.DataPanel.Controls.Add(this.pictureBox2);
			this.DataPanel.Controls.Add(this.label1);
			this.DataPanel.Location = new System.Drawing.Point(8, 40);
			this.DataPanel.Name = "DataPanel";
			this.DataPanel.Size = new System.Drawing.Size(801, 370);
			this.DataPanel.TabIndex = 6;
			this.DataPanel.Visible = false;
			this.DataPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.DataPanel_Paint);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(496, 344);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(144, 32);
			this.label1.TabIndex = 12;
			this.label1.Text = "All Rights Reserved to    RALDAREN Video Technologies ©";
			this.label1.Visible = false;
			// 
			// UnitInfoPanel
			// 
			this.UnitInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.UnitInfoPanel.Controls.Add(this.IPAddressLabel);
			this.UnitInfoPanel.Controls.Add(this.label4);
			this.UnitInfoPanel.Controls.Add(this.EditUnitInfoBtn);
			this.UnitInfoPanel.Location = new System.Drawing.Point(8, 8);
			this.UnitInfoPanel.Name = "UnitInfoPanel";
			this.UnitInfoPanel.Size = new System.Drawing.Size(801, 32);
			this.UnitInfoPanel.TabIndex = 5;
			this.UnitInfoPanel.Visible = false;
			// 
			// IPAddressLabel
			// 
			this.IPAddressLabel.Location = new System.Drawing.Point(72, 8);
			this.IPAddressLabel.Name = "IPAddressLabel";
			this.IPAddressLabel.Size = new System.Drawing.Size(104, 16);
			this.IPAddressLabel.TabIndex = 3;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(64, 16);
			this.label4.TabIndex = 2;
			this.label4.Text = "IP Address:";
			// 
			// EditUnitInfoBtn
			// 
			this.EditUnitInfoBtn.Location = new System.Drawing.Point(182, 3);
			this.EditUnitInfoBtn.Name = "EditUnitInfoBtn";
			this.EditUnitInfoBtn.Size = new System.Drawing.Size(72, 24);
			this.EditUnitInfoBtn.TabIndex = 0;
			this.EditUnitInfoBtn.Text = "Unit Info";
			this.EditUnitInfoBtn.UseVisualStyleBackColor = false;
			this.EditUnitInfoBtn.Click += new System.EventHandler(this.EditUnitInfoBtn_Click);
			// 
			// ContextMenuImageList
			// 
			this.ContextMenuImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ContextMenuImageList.ImageStream")));
			this.ContextMenuImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.ContextMenuImageList.Images.SetKeyName(0, "");
			this.ContextMenuImageList.Images.SetKeyName(1, "");
			this.ContextMenuImageList.Images.SetKeyName(2, "");
			this.ContextMenuImageList.Images.SetKeyName(3, "");
			this.ContextMenuImageList.Images.SetKeyName(4, "");
			this.ContextMenuImageList.Images.SetKeyName(5, "");
			this.ContextMenuImageList.Images.SetKeyName(6, "");
			this.ContextMenuImageList.Images.SetKeyName(7, "");
			this.ContextMenuImageList.Images.SetKeyName(8, "");
			this.ContextMenuImageList.Images.SetKeyName(9, "");
			this.ContextMenuImageList.Images.SetKeyName(10, "");
			this.ContextMenuImageList.Images.SetKeyName(11, "");
			this.ContextMenuImageList.Images.SetKeyName(12, "");
			this.ContextMenuImageList.Images.SetKeyName(13, "");
			this.ContextMenuImageList.Images.SetKeyName(14, "");
			this.ContextMenuImageList.Images.SetKeyName(15, "");
			this.ContextMenuImageList.Images.SetKeyName(16, "");
			this.ContextMenuImageList.Images.SetKeyName(17, "graph.gif");
			this.ContextMenuImageList.Images.SetKeyName(18, "SecurityIcon.gif");
			// 
			// MenuProvider1
			// 
			this.MenuProvider1.Font = new System.Drawing.Font("Arial", 8F);
			// 
			// RALDARENLogo
			// 
			this.RALDARENLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.RALDARENLogo.BackColor = System.Drawing.Color.Transparent;
			this.RALDARENLogo.Image = global::MXWatcher.Properties.Resources.RaldarenLogo3;
			this.RALDARENLogo.InitialImage = null;
			this.RALDARENLogo.Location = new System.Drawing.Point(486, 5);
			this.RALDARENLogo.Name = "RALDARENLogo";
			this.RALDARENLogo.Size = new System.Drawing.Size(343, 100);
			this.RALDARENLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.RALDARENLogo.TabIndex = 10;
			this.RALDARENLogo.TabStop = false;
			this.RALDARENLogo.Visible = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(8, 314);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(64, 56);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox2.TabIndex = 11;
			this.pictureBox2.TabStop = false;
			// 
			// MXWatcherForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(975, 499);
			this.Controls.Add(this.MaintabControl);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.GroupsTreeView);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.MXWactherMainMenu;
			this.Name = "MXWatcherForm";
			this.Text = "MX - Watcher";
			this.TopMost = true;
			this.TransparencyKey = System.Drawing.Color.DimGray;
			this.Click += new System.EventHandler(this.ConnectButton_Click);
			this.Move += new System.EventHandler(this.MXWatcherForm_Move);
			this.MaintabControl.ResumeLayout(false);
			this.UnitsTabPage.ResumeLayout(false);
			this.ConnStatePanel.ResumeLayout(false);
			this.ConnStatePanel.PerformLayout();
			this.UnitDetailsPanel.ResumeLayout(false);
			this.DataPanel.ResumeLayout(false);
			this.UnitInfoPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.RALDARENLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread, for example for the
		/// file dialogs used below.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.DoEvents();
			Application.Run(new MXWatcherForm());
		}

		/// <summary>
		/// Meets the IConnectionLossHandler interface. A call takes no action in this form.
		/// </summary>
		public void HandleConnectionLoss()
		{
		}

		/// <summary>
		/// Tries to post the file straight to the unit first. If that throws, it falls back to
		/// loading the configuration locally and pushing all data packs. Afterwards the UI waits a
		/// fixed 15 s on the UI thread before rebuilding the unit view, presumably so the unit has
		/// time to apply the settings.
		/// </summary>
		private void LoadConfigurationMenuItem_Click(object sender, System.EventArgs e)
		{
			if (CurrUnit == null)
				return;
			OpenFileDialog openDialog = new OpenFileDialog();
			openDialog.Filter = "XML Files (*.XML)|*.xml|All Files (*.*)|*.*";
			openDialog.Title = "Load Configuration from file";
			openDialog.Multiselect = false;
			if (openDialog.ShowDialog() == DialogResult.OK)
			{
				// Other code that locks the same unit object waits until the load finishes.
				lock (CurrUnit)
				{
					try
					{
						try
						{
							// The file is first posted straight to the unit's IP with an empty
							// second argument.
							XMLUtils.PostXmlFile(CurrUnit.IP, "", openDialog.FileName);
						}
						catch
						{
							// The fallback reads the file into a DataNodeFolder, applies it to the
							// unit's local configuration, and then sends all data packs.
							DataNodeFolder configFolder = new DataNodeFolder(openDialog.FileName);
							// A failure in the fallback is swallowed as well, so the tab refresh
							// and the wait below still happen.
							try
							{
								CurrUnit.LoadConfigurationFromDataNode(configFolder, openDialog.FileName);
								CurrUnit.SetAllUnitDataPacks();
							}
							catch
							{
							}
						}
					}
					finally
					{
						// Tabs are refreshed only when no rebuild is under way, the same guard
						// used in SelectedIndexChanged.
						if (!UnderConnection)
						{
							// The guard uses the same pattern as
							// MaintabControl_SelectedIndexChanged: GotSelected is called on each
							// IUITab control on the selected page.
							if (MaintabControl.SelectedTab != null)
							{
								foreach (Control control in MaintabControl.SelectedTab.Controls)
									if (control is IUITab)
										(control as IUITab).GotSelected();
							}
						}
					}
				}
				// The wait form is shown outside the lock, so the unit is no longer locked during
				// the 15 s wait.
				UPleaseWaitForm waitForm = new UPleaseWaitForm();
				waitForm.Show();
				// DoEvents lets the wait form paint before Thread.Sleep blocks the UI thread,
				// which stops timer ticks and repaints for that time.
				Application.DoEvents();
				Thread.Sleep(15000);
				waitForm.Hide();
				ReloadUIUnit();
			}
		}

		/// <summary>
		/// Saves the unit's own config.xml over HTTP when it can. If that fails, it builds the file
		/// from the locally held configuration instead.
		/// </summary>
		private void SaveConfigurationMenuItem_Click(object sender, System.EventArgs e)
		{
			if (CurrUnit == null)
				return;
			SaveFileDialog saveDialog = new SaveFileDialog();
			saveDialog.Filter = "XML Files (*.XML)|*.xml|All Files (*.*)|*.*";
			saveDialog.Title = "Save Configuration";
			if (saveDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// Reads config.xml from the unit over HTTP and saves it as is.
					System.Xml.XmlDocument configDocument = XMLUtils.GetHttpFile(CurrUnit.IP, "config.xml");
					configDocument.Save(saveDialog.FileName);
					// This return skips the local fallback once the unit's own file has been
					// saved.
					return;
				}
				catch (Exception)
				{
				}
				// Any failure of the HTTP path, including a failed save, falls through to this
				// branch. Only a failure here is reported to the user.
				try
				{
					DataNodeFolder configFolder = CurrUnit.SaveConfigurationToDataNode(saveDialog.FileName);
					configFolder.SaveToXMLFile(saveDialog.FileName);
				}
				catch (Exception ex)
				{
					MessageBox.Show("Save to XML file failed: " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Does the same as the context menu's Edit Unit item.
		/// </summary>
		private void MainEditUnitMenuItem_Click(object sender, System.EventArgs e)
		{
			EditUnitMenuItem_Click(sender, e);
		}

		private void MainDeleteUnitMenuItem_Click(object sender, System.EventArgs e)
		{
			DeleteUnitMenuItem_Click(sender, e);
		}

		/// <summary>
		/// The order matters: pick the IP, push it to every unit communicator, then save the config
		/// so the choice holds at the next start.
		/// </summary>
		private void SetLocalIPMenuItem_Click(object sender, System.EventArgs e)
		{
			IMXWatcherConfig config = MXWatcherConfigGetter.GetConfig();
			config.SelectLocalHostIP();
			MXWatcherGroups.SetLocalIPToUnitsCommunicators(config.LocalIPAddress, MXWatcherGroups.Groups);
			config.SaveConfiguration();
		}

		/// <summary>
		/// ConnectMenuItem is enabled only while a node is selected, which the CurrUnit setter
		/// checks.
		/// </summary>
		private void ConnectMenuItem_Click(object sender, System.EventArgs e)
		{
			MaintabControl.TabIndex = 0;
			// Routes by node kind. A unit reconnects through ConnectButton_Click, and a group
			// connects each unit beneath it through ConnectToGroupMenuItem_Click.
			if (GroupsTreeView.SelectedNode.Tag is MXUnit)
				ConnectButton_Click(this, new EventArgs());
			else
				ConnectToGroupMenuItem_Click(this, new EventArgs());
		}

		private void AboutMXWatcherMenuItem_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("About " + FormCaptionString + " V4.10-Pack.04", "About");
		}

		private void EditUnitMenuItem_Click(object sender, System.EventArgs e)
		{
			EditUnitInfoBtn_Click(sender, e);
		}

		/// <summary>
		/// Removes the unit from the group model, then from the tree, and saves. The selected node
		/// is read again after the model change, so the model deletion must not change the
		/// selection.
		/// </summary>
		public void DeleteUnitMenuItem_Click(object sender, System.EventArgs e)
		{
			MXWatcherGroups.DeleteUnit((MXUnit)GroupsTreeView.SelectedNode.Tag, MXWatcherGroups.Groups);
			DeleteUnitFromTree(GroupsTreeView.Nodes[0], (MXUnit)GroupsTreeView.SelectedNode.Tag);
			MXWatcherGroups.SaveUnitsToXML();
		}

		/// <summary>
		/// With no current unit this does nothing. That also covers clicks that come from the
		/// form's own Click event.
		/// </summary>
		private void ConnectButton_Click(object sender, System.EventArgs e)
		{
			if (CurrUnit != null)
			{
				CurrUnit.ConnectionInits();
				ReloadUIUnit();
			}
		}

		/// <summary>
		/// When the IP changes, it must be unique across the whole tree. The redundancy links tied
		/// to the old IP are dropped before the unit takes its new address.
		/// </summary>
		public void EditUnitInfoBtn_Click(object sender, System.EventArgs e)
		{
			if (CurrUnit == null)
				return;
			// The dialog starts filled with the unit's current alias and IP.
			UEditUnitForm editForm = new UEditUnitForm(CurrUnit.Alias, CurrUnit.IP);
			if (editForm.ShowDialog() == DialogResult.OK)
			{
				// An unchanged IP skips both the uniqueness check and the redundancy clean-up.
				if (CurrUnit.IP != editForm.UnitIPAddress)
				{
					if (UnitExists(editForm.UnitIPAddress, (MXGroup)GroupsTreeView.Nodes[0].Tag))
					{
						MessageBox.Show("Unit with such IP already exists", "Error!");
						return;
					}
					// Redundancy links are removed while CurrUnit.IP still holds the old address
					// they were keyed by.
					MXRedundancyManager.RemoveAllRelated(CurrUnit.IP);
				}
				CurrUnit.Alias = editForm.UnitAlias;
				CurrUnit.IP = editForm.UnitIPAddress;
				// The communicator keeps its own IP, so it has to be set as well as the unit's IP
				// before reconnecting.
				CurrUnit.Communicator.IP = editForm.UnitIPAddress;
				CurrUnit.ConnectionInits();
				// This assumes the selected node belongs to CurrUnit, which AfterSelect sets up
				// when a unit is selected.
				GroupsTreeView.SelectedNode.Text = CurrUnit.Alias;
				ReloadUIUnit();
				MXWatcherGroups.SaveUnitsToXML();
			}
		}

		/// <summary>
		/// Each IUITab control on the newly selected page reloads itself through GotSelected,
		/// unless a rebuild is under way.
		/// </summary>
		private void MaintabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!UnderConnection)
			{
				if (MaintabControl.SelectedTab != null)
				{
					foreach (Control control in MaintabControl.SelectedTab.Controls)
						if (control is IUITab)
							(control as IUITab).GotSelected();
				}
			}
		}

		/// <summary>
		/// The bar's end point is set to the form's left X plus the bar's width. Ending and Hiding
		/// are set before StartMovement begins the slide.
		/// </summary>
		private void HideUnitsPopupBar()
		{
			UnitPopupBar.EndXPoint = Location.X + UnitPopupBar.Size.Width;
			UnitPopupBar.Ending = true;
			UnitPopupBar.Hiding = true;
			UnitPopupBar.StartMovement();
		}

		/// <summary>
		/// Slides the bar out only when it is not already docked at the left edge of the form. Its
		/// top sits 18 px above the tree's screen position.
		/// </summary>
		private void ShowUnitsPopupBar()
		{
			// The unit and tree are passed in before Show, so the bar acts on the unit now
			// selected.
			UnitPopupBar.Unit = CurrUnit;
			UnitPopupBar.NTreeView = GroupsTreeView;
			UnitPopupBar.Show();
			// Example: the form is at X=300 and the bar is 120 wide, so the resting X is 180. A
			// bar already at 180 is not moved again.
			if (UnitPopupBar.Location.X != Location.X - UnitPopupBar.Size.Width)
			{
				UnitPopupBar.Size = new System.Drawing.Size(UnitPopupBar.Width, GroupsTreeView.Size.Height);
				// The slide starts at the form's left edge and moves out toward EndXPoint, past
				// that edge.
				UnitPopupBar.Location = new Point(Location.X, GroupsTreeView.PointToScreen(GroupsTreeView.Location).Y - 18);
				UnitPopupBar.Refresh();
				UnitPopupBar.EndXPoint = Location.X - UnitPopupBar.Size.Width;
				UnitPopupBar.Ending = false;
				UnitPopupBar.Hiding = false;
				UnitPopupBar.StartMovement();
			}
		}

		private void HideGroupsPopupBar()
		{
			GroupsPopupBar.EndXPoint = Location.X + GroupsPopupBar.Size.Width;
			GroupsPopupBar.Ending = true;
			GroupsPopupBar.Hiding = true;
			GroupsPopupBar.StartMovement();
		}

		/// <summary>
		/// Follows the same steps as ShowUnitsPopupBar, except that the selected node must hold an
		/// MXGroup.
		/// </summary>
		private void ShowGroupsPopupBar()
		{
			GroupsPopupBar.Group = (MXGroup)GroupsTreeView.SelectedNode.Tag;
			GroupsPopupBar.NTreeView = GroupsTreeView;
			GroupsPopupBar.Show();
			if (GroupsPopupBar.Location.X != Location.X - GroupsPopupBar.Size.Width)
			{
				GroupsPopupBar.Size = new System.Drawing.Size(GroupsPopupBar.Width, GroupsTreeView.Size.Height);
				GroupsPopupBar.Location = new Point(Location.X, GroupsTreeView.PointToScreen(GroupsTreeView.Location).Y - 18);
				GroupsPopupBar.Refresh();
				GroupsPopupBar.EndXPoint = Location.X - GroupsPopupBar.Size.Width;
				GroupsPopupBar.Ending = false;
				GroupsPopupBar.Hiding = false;
				GroupsPopupBar.StartMovement();
			}
		}

		public void AddGroup_Click(object sender, System.EventArgs e)
		{
			using (UAddGroupForm addGroupForm = new UAddGroupForm())
			{
				if (addGroupForm.ShowDialog() == DialogResult.OK)
				{
					MXGroup newGroup = new MXGroup();
					newGroup.GroupAlias = addGroupForm.NewGroupText;
					// The new group goes under the selected group in the model and is saved before
					// its tree node is added.
					MXWatcherGroups.AddGroup((MXGroup)GroupsTreeView.SelectedNode.Tag, newGroup);
					MXWatcherGroups.SaveUnitsToXML();
					AddGroupToTree(GroupsTreeView.SelectedNode, newGroup);
				}
			}
		}

		public void AddUnit_Click(object sender, System.EventArgs e)
		{
			using (UEditUnitForm editForm = new UEditUnitForm())
			{
				if (editForm.ShowDialog() == DialogResult.OK)
				{
					try
					{
						// Uniqueness is checked across the whole tree from the root group, not
						// just within the target group.
						if (UnitExists(editForm.UnitIPAddress, (MXGroup)GroupsTreeView.Nodes[0].Tag))
						{
							MessageBox.Show("Unit with such IP already exists", "Error!");
							return;
						}
						MXUnit newUnit = new MXUnit(editForm.UnitAlias, editForm.UnitIPAddress);
						MXWatcherGroups.AddUnit((MXGroup)GroupsTreeView.SelectedNode.Tag, newUnit);
						MXWatcherGroups.SaveUnitsToXML();
						AddUnitToTree(GroupsTreeView.SelectedNode, newUnit);
					}
					catch (Exception ex)
					{
						// Any failure while creating or adding the unit is shown in full, and the
						// tree is left as it was.
						MessageBox.Show(ex.ToString(), "Error!");
					}
				}
			}
		}

		private void GroupsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Tabs from the previous selection come off first. A group selection then shows no
			// unit tabs, and a unit selection rebuilds its own tabs.
			HideAllInfoTabs();
			if (GroupsTreeView.SelectedNode.Tag is MXUnit)
			{
				ConnStatePanel.Visible = true;
				// The CurrUnit setter must run before ReloadUIUnit, which reads CurrUnit.
				CurrUnit = (MXUnit)GroupsTreeView.SelectedNode.Tag;
				this.Text = FormCaptionString + "   [ " + CurrUnit.Alias + " - " + CurrUnit.IP + " ]";
				ReloadUIUnit();
				if (MXWatcherConfigGetter.GetConfig().PopupBars)
				{
					// The groups bar is hidden before the units bar slides out. The group branch
					// does these steps in the opposite order.
					HideGroupsPopupBar();
					ShowUnitsPopupBar();
				}
			}
			else if (GroupsTreeView.SelectedNode.Tag is MXGroup)
			{
				// CurrUnit keeps the last unit while a group is shown. Only its panels are hidden
				// here.
				UnitInfoPanel.Visible = false;
				ConnStatePanel.Visible = false;
				ReloadUIGroup();
				this.Text = FormCaptionString + "   [ Group: " + (GroupsTreeView.SelectedNode.Tag as MXGroup).GroupAlias + " ]";
				if (MXWatcherConfigGetter.GetConfig().PopupBars)
				{
					ShowGroupsPopupBar();
					HideUnitsPopupBar();
				}
			}
		}

		/// <summary>
		/// The tree's context menu is empty. Its Popup event opens the unit or group menu at the
		/// mouse position, and does nothing when no node is selected.
		/// </summary>
		private void EmptyContextMenu_Popup(object sender, System.EventArgs e)
		{
			if (GroupsTreeView.SelectedNode != null)
			{
				if (GroupsTreeView.SelectedNode.Tag is MXUnit)
				{
					if ((GroupsTreeView.SelectedNode.Tag as MXUnit).Enabled)
					{
						EnableDisableUnit.Text = "Disable Unit";
						MenuProvider1.SetImageIndex(EnableDisableUnit, 3);
					}
					else
					{
						EnableDisableUnit.Text = "Enable Unit";
						MenuProvider1.SetImageIndex(EnableDisableUnit, 5);
					}
					if ((GroupsTreeView.SelectedNode.Tag as MXUnit).QPSKRedundancy)
					{
						EnableDisableQPSKRedundancyMenuItem.Text = "Disable QPSK Redundancy";
						MenuProvider1.SetImageIndex(EnableDisableQPSKRedundancyMenuItem, 3);
					}
					else
					{
						EnableDisableQPSKRedundancyMenuItem.Text = "Enable QPSK Redundancy";
						MenuProvider1.SetImageIndex(EnableDisableQPSKRedundancyMenuItem, 5);
					}
					// The toggle texts and icons above are set from the unit's state each time the
					// menu opens, so they always describe the action a click will take.
					UnitsListContextMenu.Show(GroupsTreeView, GroupsTreeView.PointToClient(Control.MousePosition));
				}
				else
					GroupsListContextMenu.Show(GroupsTreeView, GroupsTreeView.PointToClient(Control.MousePosition));
			}
		}

		public void DeleteGroup_Click(object sender, System.EventArgs e)
		{
			// The group is read before the model deletion, so the tree removal matches the same
			// object.
			MXGroup groupToDelete = (MXGroup)GroupsTreeView.SelectedNode.Tag;
			MXWatcherGroups.DeleteGroup(groupToDelete, MXWatcherGroups.Groups);
			DeleteGroupFromTree(GroupsTreeView.Nodes[0], groupToDelete);
			MXWatcherGroups.SaveUnitsToXML();
		}

		public void EditGroup_Click(object sender, System.EventArgs e)
		{
			// The dialog starts with the group's current alias and description. Both are written
			// back on OK.
			using (UAddGroupForm editGroupForm = new UAddGroupForm(((MXGroup)GroupsTreeView.SelectedNode.Tag).GroupAlias, ((MXGroup)GroupsTreeView.SelectedNode.Tag).GroupDescription))
			{
				if (editGroupForm.ShowDialog() == DialogResult.OK)
				{
					((MXGroup)GroupsTreeView.SelectedNode.Tag).GroupAlias = editGroupForm.NewGroupText;
					((MXGroup)GroupsTreeView.SelectedNode.Tag).GroupDescription = editGroupForm.NewGroupDesc;
					GroupsTreeView.SelectedNode.Text = ((MXGroup)GroupsTreeView.SelectedNode.Tag).GroupAlias;
					ReloadUIGroup();
					MXWatcherGroups.SaveUnitsToXML();
				}
			}
		}

		/// <summary>
		/// Runs every 1200 ms. Unit icons are refreshed before group icons, and the redundancy
		/// check runs before the open tab is refreshed, so the tab sees the latest state.
		/// </summary>
		private void StatusTimer_Tick(object sender, System.EventArgs e)
		{
			if (CurrUnit != null)
			{
				// The unit's IP can change outside this form. When it differs from the label, the
				// label is updated and the groups file is saved again.
				if (!string.Equals(IPAddressLabel.Text, CurrUnit.IP))
				{
					IPAddressLabel.Text = CurrUnit.IP;
					MXWatcherGroups.SaveUnitsToXML();
				}
			}
			// Unit icons are set before group icons. Group status is read from the unit packs, not
			// from the unit icons.
			UpdateTreeViewStatus(GroupsTreeView.Nodes[0]);
			UpdateTreeViewGroupsStatus(GroupsTreeView.Nodes[0]);
			// The redundancy check runs only while the Redundancy option is on in the config.
			if (MXWatcherConfigGetter.GetConfig().Redundancy)
				MXRedundancyManager.RedundancyCheck(MXWatcherGroups.Groups);
			UpdateCurrentUnitStatus();
		}

		/// <summary>
		/// Copy only records the selected node's Tag. Nothing changes until a paste.
		/// </summary>
		private void CopyMenuItem_Click(object sender, System.EventArgs e)
		{
			CopyPasteObject = GroupsTreeView.SelectedNode.Tag;
		}

		private void GroupCopyMenuItem_Click(object sender, System.EventArgs e)
		{
			CopyPasteObject = GroupsTreeView.SelectedNode.Tag;
		}

		/// <summary>
		/// Pasting casts the selected node's Tag to MXGroup, so a group node must be selected. A
		/// copied group is ignored.
		/// </summary>
		private void PasteMenuItem_Click(object sender, System.EventArgs e)
		{
			if (CopyPasteObject != null)
			{
				if (CopyPasteObject is MXUnit)
				{
					MXUnit copiedUnit = CopyPasteObject as MXUnit;
					MXWatcherGroups.AddUnit((MXGroup)GroupsTreeView.SelectedNode.Tag, copiedUnit);
					MXWatcherGroups.SaveUnitsToXML();
					AddUnitToTree(GroupsTreeView.SelectedNode, copiedUnit);
				}
			}
		}

		/// <summary>
		/// The flag decides whether ConnectEnabled startup and the DVB-S2 advanced send include
		/// this unit.
		/// </summary>
		private void EnableDisableUnit_Click(object sender, System.EventArgs e)
		{
			(GroupsTreeView.SelectedNode.Tag as MXUnit).Enabled = !(GroupsTreeView.SelectedNode.Tag as MXUnit).Enabled;
			MXWatcherGroups.SaveUnitsToXML();
		}

		private void OptionsMenuItem_Click(object sender, System.EventArgs e)
		{
		}

		public void ViewErrorLogMenuItem_Click(object sender, System.EventArgs e)
		{
			// The alarms are taken from MXLogger for the selected unit.
			MXLogViewer logViewer = new MXLogViewer(MXLogger.GetUnitAlarms(GroupsTreeView.SelectedNode.Tag as MXUnit));
			logViewer.ShowDialog();
		}

		private void GeneralOptionsMenuItem_Click(object sender, System.EventArgs e)
		{
			IMXWatcherConfig config = MXWatcherConfigGetter.GetConfig();
			// The dialog starts from the current settings. MoveToNextUnitTime maps back to
			// TimeToUnitCheckStatus below.
			OptionsForm optionsForm = new OptionsForm(config.GetStartupConnection(), config.TimeToUnitCheckStatus, config.IsDec, config.LogErrors, config.Redundancy, config.PopupBars, config.LogQPSK);
			if (optionsForm.ShowDialog() == DialogResult.OK)
			{
				// Settings are written back only on OK, then saved in a single call.
				config.SetStartupConnection(optionsForm.StartupConnection);
				config.IsDec = optionsForm.IsDec;
				config.TimeToUnitCheckStatus = optionsForm.MoveToNextUnitTime;
				config.LogErrors = optionsForm.LogErrors;
				config.Redundancy = optionsForm.Redundancy;
				config.PopupBars = optionsForm.PopupBars;
				config.LogQPSK = optionsForm.QPSKIsLogging;
				config.SaveConfiguration();
			}
		}

		private void TechnicianModeMenuItem_Click(object sender, System.EventArgs e)
		{
			MXTechnicianModeForm technicianForm = new MXTechnicianModeForm();
			technicianForm.ShowDialog();
		}

		private void ExitMenuItem_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void RedundancyMenuItem_Click(object sender, System.EventArgs e)
		{
			// The redundancy form gets every unit under the root, together with the manager's
			// current collection and stabilisation factor.
			MXRedundancyForm redundancyForm = new MXRedundancyForm(GenerateUnitList(GroupsTreeView.Nodes[0]), MXRedundancyManager.RedundantCollection, MXRedundancyManager.StabilizationFactor);
			redundancyForm.Show();
		}

		public void LoadVersionMenuItem_Click(object sender, System.EventArgs e)
		{
			// Only the units under the selected node are offered, together with the configured
			// local IP.
			MXMultiLoaderForm loaderForm = new MXMultiLoaderForm(MXWatcherConfigGetter.GetConfig().LocalIPAddress, GenerateUnitList(GroupsTreeView.SelectedNode));
			loaderForm.Show();
		}

		public void ConnectToGroupMenuItem_Click(object sender, System.EventArgs e)
		{
			// Units are connected in GenerateUnitList's depth-first order, whether they are
			// enabled or not.
			foreach (MXUnit unit in GenerateUnitList(GroupsTreeView.SelectedNode))
				unit.ConnectionInits();
		}

		private void DataPanel_Paint(object sender, PaintEventArgs e)
		{
		}

		private void FindUnitsMenuItem_Click(object sender, System.EventArgs e)
		{
			// The find form gets the live tree view and the model, so it can act on both.
			MXUnitFindForm findForm = new MXUnitFindForm(GroupsTreeView, MXWatcherGroups.Groups);
			findForm.ShowDialog();
		}

		private void MaintabControl_TitleClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Moving the form snaps both popup bars to their resting places and stops any slide, so
		/// they do not animate against stale coordinates.
		/// </summary>
		private void MXWatcherForm_Move(object sender, System.EventArgs e)
		{
			// With no selected node, a move leaves both bars where they are.
			if (GroupsTreeView.SelectedNode != null)
			{
				if (UnitPopupBar != null && GroupsTreeView.SelectedNode.Tag is MXUnit)
				{
					// For a selected unit, the unit bar rests fully left of the form and the
					// groups bar is tucked at the form's X. The group branch swaps these
					// positions.
					UnitPopupBar.Location = new Point(Location.X - UnitPopupBar.Size.Width, GroupsTreeView.PointToScreen(GroupsTreeView.Location).Y - 18);
					UnitPopupBar.StopMovement();
					GroupsPopupBar.Location = new Point(Location.X, GroupsTreeView.PointToScreen(GroupsTreeView.Location).Y - 18);
					GroupsPopupBar.StopMovement();
				}
				else if (GroupsPopupBar != null && GroupsTreeView.SelectedNode.Tag is MXGroup)
				{
					GroupsPopupBar.Location = new Point(Location.X - GroupsPopupBar.Size.Width, GroupsTreeView.PointToScreen(GroupsTreeView.Location).Y - 18);
					GroupsPopupBar.StopMovement();
					UnitPopupBar.Location = new Point(Location.X, GroupsTreeView.PointToScreen(GroupsTreeView.Location).Y - 18);
					UnitPopupBar.StopMovement();
				}
			}
		}

		/// <summary>
		/// Reads bytes up to a carriage return (13) or end of file, then consumes one more byte,
		/// which assumes CRLF line endings. Each byte becomes one char, so only single-byte text is
		/// read as written.
		/// </summary>
		private string ReadLine(FileStream NewFile)
		{
			if (NewFile.Position < NewFile.Length)
			{
				string line = string.Empty;
				// Example: the bytes "12.5\r\n" give "12.5", and the position ends just after the
				// '\n'.
				for (int current = NewFile.ReadByte(); current != 13 && current != -1; current = NewFile.ReadByte())
				{
					line += ((char)current).ToString();
				}
				// Skips the byte after the carriage return. At end of file ReadByte returns -1 and
				// this is harmless.
				NewFile.ReadByte();
				return line;
			}
			else
				return "";
		}

		private void ViewLNBStatusLogMenuItem_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openDialog = new OpenFileDialog();
			openDialog.Filter = "TXT Files (*.TXT)|*.txt";
			openDialog.Title = "Load LNB Status Log file";
			openDialog.Multiselect = false;
			string line;
			ArrayList values = new ArrayList();
			if (openDialog.ShowDialog() == DialogResult.OK)
			{
				// The file is opened with FileMode.Open, so it must already exist. The
				// OpenFileDialog checks this by default.
				FileStream logFile = new FileStream(openDialog.FileName, FileMode.Open);
				// An empty line ends the read, so a blank line in the middle of the log stops the
				// chart at that point, just as end of file does.
				while ((line = ReadLine(logFile)) != "")
				{
					// Each line gives one value, so the chart's points follow the order of the
					// lines in the file.
					values.Add(GetFloatFromLine(line));
				}
				logFile.Close();
				// The graph receives the list of floats in file order, with -10 wherever a reading
				// was unreadable.
				MX1_2_LNBStatusGraph statusGraph = new MX1_2_LNBStatusGraph(values);
				statusGraph.Show();
			}
		}

		/// <summary>
		/// Parses the number at the end of a log line by scanning backwards: skip trailing
		/// non-digits (stopping at '?'), then collect digits, '.', '?' and '-' until another
		/// character appears. For "LNB: 13.5V" the scan collects "5.31", which is reversed to
		/// "13.5". A line with no digit and no '?' runs the index below zero and throws.
		/// </summary>
		private float GetFloatFromLine(string Line)
		{
			int index;
			string number = string.Empty;
			index = Line.Length - 1;
			// Example: "LNB: ?V". The first loop stops at '?', the second gathers "?", and the
			// method returns -10.
			while ((Line[index] < '0' || Line[index] > '9') && Line[index] != '?')
				index--;
			// '-' is gathered so a sign is kept. For "x -3.2" the token is "2.3-", which reverses
			// to "-3.2".
			while ((Line[index] >= '0' && Line[index] <= '9') || Line[index] == '.' || Line[index] == '?' || Line[index] == '-')
			{
				number += Line[index];
				index--;
			}
			// The characters were gathered from right to left, so they must be reversed before
			// conversion.
			ReverseString(ref number);
			// A '?' anywhere in the collected token marks an unreadable reading; it is charted as
			// -10 rather than parsed.
			if (number.Contains("?"))
				return -10f;
			else
				return (float)Convert.ToDouble(number);
		}

		/// <summary>
		/// Builds a new string from the last character back to the first. For example, "5.31"
		/// becomes "13.5".
		/// </summary>
		private void ReverseString(ref string FloatString)
		{
			string reversed = string.Empty;
			for (int index = FloatString.Length - 1; index >= 0; index--)
				reversed += FloatString[index];
			FloatString = reversed;
		}

		/// <summary>
		/// Flips the flag on the selected unit and saves the groups file. The context menu text
		/// follows on its next popup.
		/// </summary>
		private void EnableDisableQPSKRedundancyMenuItem_Click(object sender, System.EventArgs e)
		{
			(GroupsTreeView.SelectedNode.Tag as MXUnit).QPSKRedundancy = !(GroupsTreeView.SelectedNode.Tag as MXUnit).QPSKRedundancy;
			MXWatcherGroups.SaveUnitsToXML();
		}

		private void stiButton1_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Sends one set of advanced DVB-S2 settings to every enabled unit in the selected group
		/// and its subgroups, with Multicast set. A failed send only writes a debug note.
		/// </summary>
		private void DVBS2_Advanced_Click(object sender, System.EventArgs e)
		{
			// A new, default data pack is shown in the form, so each use starts from defaults
			// rather than from any unit's settings.
			MX1_2_DVBS2AdvancedDataPack advancedDataPack = new MX1_2_DVBS2AdvancedDataPack();
			// No unit or communicator is passed in, because the settings apply to a whole group.
			MXAdvancedDVBS2Form advancedForm = new MXAdvancedDVBS2Form(null, null);
			advancedForm.ProjectDataPackToUI(advancedDataPack);
			if (advancedForm.ShowDialog() == DialogResult.OK)
			{
				advancedForm.SaveUItoDataPack(ref advancedDataPack);
				// Multicast is set after the form's values are saved, so the form cannot clear it.
				advancedDataPack.Multicast = true;
				// The selected node must be a group. Its units are visited in depth-first tree
				// order, and disabled ones are skipped.
				foreach (MXUnit unit in GenerateUnitList(GroupsTreeView.SelectedNode))
				{
					if (unit.Enabled)
						SendDVBS2AdvancedDatapackToUnit(unit, advancedDataPack);
				}
			}
		}

		private void SendDVBS2AdvancedDatapackToUnit(MXUnit ForUnit, MX1_2_DVBS2AdvancedDataPack datapack)
		{
			// The same data pack instance is attached to a new message for each unit.
			DVBS2AdvancedMX1_2_CommandMessage message = new DVBS2AdvancedMX1_2_CommandMessage();
			message.DataPack = datapack;
			// SendMXMessage returns false when the send does not succeed. Only a debug note is
			// written, and the remaining units are still sent to.
			if (!ForUnit.Communicator.SendMXMessage(message, ForUnit.Alias, false))
			{
				System.Diagnostics.Debug.Write("Can not set PLS Setting for" + ForUnit.Alias);
			}
		}
	}
}
