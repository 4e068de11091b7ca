/*
 * A user control that shows and edits the BISS descrambling setup of one channel of an MXUnit: the
 * decoder single service, the descrambler service list, the input source and the enable flag. The
 * data comes from the unit as an array of per-channel MX1_2_MCDBISSDataPack objects, which is kept
 * in m_DataPacks. Setting CurrentChannel requests that channel from the device, stores the reply
 * in the unit, reads the array again and redraws. Edit dialogs and PID selection change only the
 * in-memory pack; ApplyButton_Click adds the input and enable settings and sends the pack as a
 * command. Service list rows are mapped back to DscrSingleService or DscrMcdList entries by their
 * position, so the row order must match the pack layout.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXWatcher
{
	public class MX_Xtream_MCDBISSForm : System.Windows.Forms.UserControl, IMXUnitControl, IUITab
	{
		/// <summary>
		/// Zero-based channel index into m_DataPacks; the label shows it plus one. Writing this
		/// field directly, as the constructor does, sends no request; only the CurrentChannel
		/// setter does.
		/// </summary>
		private int m_CurrentChannel;
		private MXUnit m_Unit;
		/// <summary>
		/// Per-channel packs read from the unit. Dialog edits and PID selections are held here and
		/// reach the device only through ApplyButton_Click, and they are replaced whenever the unit
		/// is reassigned or a channel request succeeds.
		/// </summary>
		private MX1_2_MCDBISSDataPack[] m_DataPacks;
        /// <summary>
        /// Passed unchanged to each MX1_2_BISSForm opened from the service list.
        /// </summary>
        private IConnectionLossHandler m_ConnectionLossHandler;
        private System.Windows.Forms.ListView BISSServicesListView;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ListView BISSPidListView;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private Stimulsoft.Controls.StiButton SelectPidsButton;
		private Stimulsoft.Controls.StiButton ApplyButton;
		private System.Windows.Forms.Label ChannelText;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private Stimulsoft.Controls.StiCheckBox MCDBISSEnabledCheckBox;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private Stimulsoft.Controls.StiComboBox InputComboBox;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Reading only returns the field. Assigning sends a request for that channel, and only a
		/// successful send updates the unit, refreshes m_DataPacks and redraws; after a failed send
		/// the field already holds the new index while the old view stays.
		/// </summary>
		private int CurrentChannel
		{
			get { return m_CurrentChannel; }
			set 
			{
                m_CurrentChannel = value;
				MCDBISSMX1_2_RequestMessage XtRequestMessage = new MCDBISSMX1_2_RequestMessage();
				XtRequestMessage.DataPack.ChannelId = (byte)m_CurrentChannel;
                if (Unit.Communicator.SendMXMessage(XtRequestMessage, Unit.Alias, false))
                {
                    Unit.LoadFromMCDBISSDataPack(XtRequestMessage.DataPack, (byte)m_CurrentChannel);
                    // The unit's array is read again here and kept in m_DataPacks, so edits and the
                    // redraw use what the device just returned.
                    m_DataPacks = Unit.SaveToMCDBISSDataPackArray();
                    ProjectDataPackToUI(m_DataPacks[m_CurrentChannel]);
                }
            }
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The unit must be assigned before m_DataPacks is indexed, because the Unit setter is what
		/// fills the array.
		/// </summary>
		public MX_Xtream_MCDBISSForm(MXUnit NUnit, IConnectionLossHandler ConnectionLossHandler)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            Unit = NUnit;
			m_ConnectionLossHandler = ConnectionLossHandler;

            // Set Current Channel
            for (int i = 1; i < 2; i++)
			{
                // The loop runs only for i = 1: if channel 1 has a pack it becomes current,
                // otherwise m_CurrentChannel keeps its default of 0.
                if (m_DataPacks[i] != null)
				{
					m_CurrentChannel = i;
					break;
				}
			}

            // Every available board input except the one named DESCRAMBLER is offered;
            // ProjectDataPackToUI selects an entry by name, and SaveUIToDataPack maps the chosen
            // text back to an input number.
            InputComboBox.Items.AddRange(Unit.BoardInputs.GetAvailableInputsExluding(new string[] { "DESCRAMBLER" }, null));

			// This uses the getter, so the first view is drawn from the packs already read from
			// the unit, without asking the device.
			ProjectDataPackToUI(m_DataPacks[CurrentChannel]);
		}

		/// <summary>
		/// A null pack leaves all controls unchanged. Rows are rebuilt in a fixed order: the
		/// Decoder row first when a single service exists, then one Descrambler row per MCD slot.
		/// The other handlers rely on that order to find the pack entry for a row.
		/// </summary>
		private void ProjectDataPackToUI(MX1_2_MCDBISSDataPack DataPack)
		{
			if (DataPack != null)
			{
				IMXWatcherConfig Syntax = MXWatcherConfigGetter.GetConfig();
				BISSServicesListView.Items.Clear();
				// ChannelId is zero-based, so channel 0 is shown as Channel 1.
				ChannelText.Text = "Channel " + (DataPack.ChannelId+1);
                MCDBISSEnabledCheckBox.Checked = DataPack.CurrentWorkMode;
                InputComboBox.Text = Unit.BoardInputs.GetInputName(DataPack.InputSrc);

                if (DataPack.DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_SRV_ONLY ||
                    DataPack.DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_AND_MCD)
                {
                    ListViewItem DecoderListItem = new ListViewItem("Decoder");

                    DecoderListItem.SubItems.Add(MX1_2_BISSModeConvertor.MX1_2_BISSModeToString(DataPack.DscrSingleService.EcnrType));
                    DecoderListItem.SubItems.Add(Syntax.DecToStringHexOrDec(DataPack.DscrSingleService.SrvId));
                    BISSServicesListView.Items.Add(DecoderListItem);
                }

                if (DataPack.DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_MCD_ONLY ||
                    DataPack.DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_AND_MCD)                
                {
                    // In the combined mode the single service takes one slot of
                    // MaxDescramblersNum. Example: MaxDescramblersNum 4 with
                    // GUI_DSCR_SINGLE_AND_MCD gives a Decoder row plus 3 Descrambler rows, rows 1
                    // to 3 standing for DscrMcdList 0 to 2; with GUI_DSCR_MCD_ONLY it gives 4 rows
                    // for entries 0 to 3.
                    int MaxServices;
                    if (DataPack.DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_MCD_ONLY)
                    {
                        MaxServices = DataPack.MaxDescramblersNum;
                    }
                    else
                    {
                        MaxServices = DataPack.MaxDescramblersNum - 1;
                    }
                    
                    for (int i = 0; i < MaxServices; i++)
				    {
                        ListViewItem BISSServiceListItem = new ListViewItem("Descrambler");
					    
                        BISSServiceListItem.SubItems.Add(MX1_2_BISSModeConvertor.MX1_2_BISSModeToString(DataPack.DscrMcdList[i].EcnrType));
					    BISSServiceListItem.SubItems.Add(Syntax.DecToStringHexOrDec(DataPack.DscrMcdList[i].SrvId));

					    BISSServicesListView.Items.Add(BISSServiceListItem);
				    }
                }
			}
		}

		/// <summary>
		/// Assigning the property rather than the field sends the request for that channel and
		/// redraws on success.
		/// </summary>
		private void Channel1Button_Click(object sender, System.EventArgs e)
		{
			CurrentChannel = 0;
		}

		private void Channel2Button_Click(object sender, System.EventArgs e)
		{
			CurrentChannel = 1;
		}

		private void Channel3Button_Click(object sender, System.EventArgs e)
		{
			CurrentChannel = 2;
		}

		/// <summary>
		/// The input and enable settings from the UI are written onto the current pack, which
		/// already carries any service and PID edits, and the result is sent as one command.
		/// </summary>
		private void ApplyButton_Click(object sender, System.EventArgs e)
		{												  
			// Set Datapack Details
			MCDBISSMX1_2_CommandMessage Command = new MCDBISSMX1_2_CommandMessage();

			Command.DataPack = m_DataPacks[m_CurrentChannel];
            SaveUIToDataPack(ref Command.DataPack);

			// Send Command
			if (!Unit.Communicator.SendMXMessage(Command, Unit.Alias, false))
			{
				// Error While Sending Dataprocessing Command
			}
			else
			{
				// The unit's copy is updated only after a successful send, so a failed send leaves
				// it unchanged.
				Unit.LoadFromMCDBISSDataPack(Command.DataPack, (byte)m_CurrentChannel);
            }
		}

        /// <summary>
        /// Only the input source and the work mode come from the controls; the service lists are
        /// edited in the pack itself. The input number is cast to byte.
        /// </summary>
        private void SaveUIToDataPack(ref MX1_2_MCDBISSDataPack MCDBISSDataPack)
		{        
            MCDBISSDataPack.InputSrc = (byte)Unit.BoardInputs.GetBoardInput(InputComboBox.Text);
            MCDBISSDataPack.CurrentWorkMode = MCDBISSEnabledCheckBox.Checked;
		}

		/// <summary>
		/// Assigning the same value runs the setter, so each time the tab is selected the current
		/// channel is requested again and redrawn.
		/// </summary>
		public void GotSelected()
		{
			CurrentChannel = CurrentChannel;
		}

		public MX1_2_FormType GetFormType()
		{
			return MX1_2_FormType.MX1_2_MCDBISSFormType;
		}

		/// <summary>
		/// Rebuilds the PID list for the selected service row, adding NumOfEs rows, each showing a
		/// PID in the configured hex or decimal syntax and its type. In the combined mode row 0 is
		/// DscrSingleService and row n is DscrMcdList[n - 1]; for any other capability row n is
		/// read as DscrMcdList[n]. With no selection the PID list is left empty.
		/// </summary>
		private void BISSServicesListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			IMXWatcherConfig Syntax = MXWatcherConfigGetter.GetConfig();
			BISSPidListView.Items.Clear();
			
			if (BISSServicesListView.SelectedIndices.Count > 0)
			{
				if (m_DataPacks[m_CurrentChannel].DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_AND_MCD)
				{
					if (BISSServicesListView.SelectedIndices[0] == 0)
					{
						for (int i = 0; i < m_DataPacks[m_CurrentChannel].DscrSingleService.NumOfEs; i++)
						{
							ListViewItem PidListItem = new ListViewItem(Syntax.DecToStringHexOrDec(m_DataPacks[m_CurrentChannel].DscrSingleService.PidList[i].Pid));
							PidListItem.SubItems.Add(MXDataTypeConvertor.MXDataTypeToString(m_DataPacks[m_CurrentChannel].DscrSingleService.PidList[i].Type));
							BISSPidListView.Items.Add(PidListItem);
						}
					}
					else
					{
						for (int i = 0; i < m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]-1].NumOfEs; i++)
						{
							ListViewItem PidListItem = new ListViewItem(Syntax.DecToStringHexOrDec(m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]-1].PidList[i].Pid));
							PidListItem.SubItems.Add(MXDataTypeConvertor.MXDataTypeToString(m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]-1].PidList[i].Type));
							BISSPidListView.Items.Add(PidListItem);
						}
					}
				}
				else
				{
					for (int i = 0; i < m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]].NumOfEs; i++)
					{
						ListViewItem PidListItem = new ListViewItem(Syntax.DecToStringHexOrDec(m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]].PidList[i].Pid));
						PidListItem.SubItems.Add(MXDataTypeConvertor.MXDataTypeToString(m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]].PidList[i].Type));
						BISSPidListView.Items.Add(PidListItem);
					}
				}
			}
		}

		/// <summary>
		/// Assigning a unit also reloads m_DataPacks from it, which discards any edits that were
		/// not sent.
		/// </summary>
		public MXUnit Unit
		{
			get { return m_Unit; }
			set 
			{
				m_Unit = value;
                // The packs are taken from the unit when the unit is assigned, and again after each
                // successful channel request.
                m_DataPacks = m_Unit.SaveToMCDBISSDataPackArray();			
			}
		}

		/// <summary>
		/// Changes made in the dialog go only into m_DataPacks. The list is then redrawn, which
		/// rebuilds its items and so drops the selection.
		/// </summary>
		private void BISSServicesListView_DoubleClick(object sender, System.EventArgs e)
		{
			// Check if needs to show Edit Dialog
			if (BISSServicesListView.SelectedIndices.Count > 0)
			{
				int Index = BISSServicesListView.SelectedIndices[0];
				// The Decoder row is recognised by the text that ProjectDataPackToUI gives it, so
				// the two strings must stay the same.
				if (BISSServicesListView.SelectedItems[0].Text == "Decoder")
				{
					// Show Edit Dialog
					MX1_2_BISSForm BISSForm = new MX1_2_BISSForm(Unit, 0, m_ConnectionLossHandler, MX1_2_BISSOpenType.BISS_DECODER, m_DataPacks[m_CurrentChannel].DscrSingleService, 21);
					if (BISSForm.ShowDialog() == DialogResult.OK)
					{
						m_DataPacks[m_CurrentChannel].DscrSingleService = BISSForm.DscrList;
					}
				}
				else
				{
					if (m_DataPacks[m_CurrentChannel].DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_MCD_ONLY)
					{
						// Show Edit Dialog
						MX1_2_BISSForm BISSForm = new MX1_2_BISSForm(Unit, 0, m_ConnectionLossHandler, MX1_2_BISSOpenType.BISS_DESCRAMBLER, m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]], 20 + m_CurrentChannel);
						if (BISSForm.ShowDialog() == DialogResult.OK)
						{
							m_DataPacks[m_CurrentChannel].DscrMcdList[Index] = BISSForm.DscrList;
						}
					}
					else if (m_DataPacks[m_CurrentChannel].DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_AND_MCD)
					{
						// Show Edit Dialog
						MX1_2_BISSForm BISSForm = new MX1_2_BISSForm(Unit, 0, m_ConnectionLossHandler, MX1_2_BISSOpenType.BISS_DESCRAMBLER, m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]-1], 20 + m_CurrentChannel);
						if (BISSForm.ShowDialog() == DialogResult.OK)
						{
							// Row Index maps to DscrMcdList[Index - 1] because row 0 is the
							// Decoder row.
							m_DataPacks[m_CurrentChannel].DscrMcdList[Index - 1] = BISSForm.DscrList;
						}
					}
				}
				
				// Update List
				ProjectDataPackToUI(m_DataPacks[m_CurrentChannel]);
			}
		}

		/// <summary>
		/// The service ID is parsed back from the third column of the selected row, using the same
		/// syntax it was written in, and the device's element list for that service is requested.
		/// Elements whose PID is already in the PID list start out selected in the dialog.
		/// </summary>
		private void SelectPidsButton_Click(object sender, System.EventArgs e)
		{
			if (BISSServicesListView.SelectedItems.Count > 0)
			{
				IMXWatcherConfig Syntax = MXWatcherConfigGetter.GetConfig();
				// Get Elements
				ElementMX1_2_RequestMessage Request = new ElementMX1_2_RequestMessage();
				Request.DataPack.DecoderNumber = 20 + m_CurrentChannel;
				Request.DataPack.ServiceID = (int)Syntax.StringHexOrDecToInt(BISSServicesListView.SelectedItems[0].SubItems[2].Text);
				if(!Unit.Communicator.SendMXMessage(Request, Unit.Alias, false))
				{
					MessageBox.Show("Error Loading Elements", "Error");
				}
				else
				{
                    MXElementCollection SelectedElements = new MXElementCollection();
					foreach (ListViewItem Item in BISSPidListView.Items)
					{
						foreach (MXElement Element in Request.DataPack.Elements)
						{
							if (Syntax.StringHexOrDecToInt(Item.Text) == Element.PID)
                                SelectedElements.AddElement(Element);
						}
					}
                    MX1_2_MCDBISSPidSelectionForm SelectionForm = new MX1_2_MCDBISSPidSelectionForm(Request.DataPack.Elements, SelectedElements);
					if (SelectionForm.ShowDialog() == DialogResult.OK)
					{
						// The selection is stored as a count cast to byte, plus a PID and stream
						// type for each index. Rows map to entries as in
						// BISSServicesListView_SelectedIndexChanged.
						if (m_DataPacks[m_CurrentChannel].DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_MCD_ONLY)
						{
							m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]].NumOfEs = (byte)SelectionForm.SelectedElements.Count;

							for (int i = 0; i < SelectionForm.SelectedElements.Count; i++)
							{
								m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]].PidList[i].Pid = (ushort)SelectionForm.SelectedElements[i].PID;
								m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]].PidList[i].Type = SelectionForm.SelectedElements[i].StreamType;
							}
						}
						// In this mode the single service is updated whatever row is selected.
						if (m_DataPacks[m_CurrentChannel].DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_SRV_ONLY)
						{
							m_DataPacks[m_CurrentChannel].DscrSingleService.NumOfEs = (byte)SelectionForm.SelectedElements.Count;

							for (int i = 0; i < SelectionForm.SelectedElements.Count; i++)
							{
								m_DataPacks[m_CurrentChannel].DscrSingleService.PidList[i].Pid = (ushort)SelectionForm.SelectedElements[i].PID;
								m_DataPacks[m_CurrentChannel].DscrSingleService.PidList[i].Type = SelectionForm.SelectedElements[i].StreamType;
							}
						}
						if (m_DataPacks[m_CurrentChannel].DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_AND_MCD)
						{
							if (BISSServicesListView.SelectedIndices[0] == 0)
							{
								m_DataPacks[m_CurrentChannel].DscrSingleService.NumOfEs = (byte)SelectionForm.SelectedElements.Count;

								for (int i = 0; i < SelectionForm.SelectedElements.Count; i++)
								{
									m_DataPacks[m_CurrentChannel].DscrSingleService.PidList[i].Pid = (ushort)SelectionForm.SelectedElements[i].PID;
									m_DataPacks[m_CurrentChannel].DscrSingleService.PidList[i].Type = SelectionForm.SelectedElements[i].StreamType;
								}
							}
							else
							{
								m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]-1].NumOfEs = (byte)SelectionForm.SelectedElements.Count;

								for (int i = 0; i < SelectionForm.SelectedElements.Count; i++)
								{
									m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]-1].PidList[i].Pid = (ushort)SelectionForm.SelectedElements[i].PID;
									m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]-1].PidList[i].Type = SelectionForm.SelectedElements[i].StreamType;
								}
							}
                        }
					}
					// Redraws the PID list from the updated pack; the changes still reach the
					// device only through Apply.
					BISSServicesListView_SelectedIndexChanged(sender, e);
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose, not from a finalizer;
			// the base call runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.BISSServicesListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.BISSPidListView = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.ChannelText = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.MCDBISSEnabledCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.ApplyButton = new Stimulsoft.Controls.StiButton();
            this.SelectPidsButton = new Stimulsoft.Controls.StiButton();
            this.InputComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // BISSServicesListView
            // 
            this.BISSServicesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.BISSServicesListView.FullRowSelect = true;
            this.BISSServicesListView.GridLines = true;
            this.BISSServicesListView.Location = new System.Drawing.Point(216, 89);
            this.BISSServicesListView.MultiSelect = false;
            this.BISSServicesListView.Name = "BISSServicesListView";
            this.BISSServicesListView.Size = new System.Drawing.Size(204, 306);
            this.BISSServicesListView.TabIndex = 4;
            this.BISSServicesListView.UseCompatibleStateImageBehavior = false;
            this.BISSServicesListView.View = System.Windows.Forms.View.Details;
            this.BISSServicesListView.SelectedIndexChanged += new System.EventHandler(this.BISSServicesListView_SelectedIndexChanged);
            this.BISSServicesListView.DoubleClick += new System.EventHandler(this.BISSServicesListView_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Consumer";
            this.columnHeader1.Width = 67;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 55;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Service ID";
            this.columnHeader3.Width = 67;
            // 
            // BISSPidListView
            // 
            this.BISSPidListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5});
            this.BISSPidListView.GridLines = true;
            this.BISSPidListView.Location = new System.Drawing.Point(471, 48);
            this.BISSPidListView.Name = "BISSPidListView";
            this.BISSPidListView.Size = new System.Drawing.Size(91, 87);
            this.BISSPidListView.TabIndex = 5;
            this.BISSPidListView.UseCompatibleStateImageBehavior = false;
            this.BISSPidListView.View = System.Windows.Forms.View.Details;
            this.BISSPidListView.Visible = false;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "PID";
            this.columnHeader4.Width = 66;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Type";
            this.columnHeader5.Width = 63;
            // 
            // ChannelText
            // 
            this.ChannelText.AutoSize = true;
            this.ChannelText.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.ChannelText.Location = new System.Drawing.Point(271, 26);
            this.ChannelText.Name = "ChannelText";
            this.ChannelText.Size = new System.Drawing.Size(82, 22);
            this.ChannelText.TabIndex = 11;
            this.ChannelText.Text = "Channel ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(280, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Service List:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(492, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "PID List:";
            this.label2.Visible = false;
            // 
            // MCDBISSEnabledCheckBox
            // 
            this.MCDBISSEnabledCheckBox.Image = null;
            this.MCDBISSEnabledCheckBox.Location = new System.Drawing.Point(34, 132);
            this.MCDBISSEnabledCheckBox.Name = "MCDBISSEnabledCheckBox";
            this.MCDBISSEnabledCheckBox.Size = new System.Drawing.Size(118, 18);
            this.MCDBISSEnabledCheckBox.TabIndex = 14;
            this.MCDBISSEnabledCheckBox.Text = "MCD BISS Enabled";
            this.MCDBISSEnabledCheckBox.UseVisualStyleBackColor = true;
            // 
            // ApplyButton
            // 
            this.ApplyButton.Location = new System.Drawing.Point(34, 371);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(64, 24);
            this.ApplyButton.TabIndex = 10;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // SelectPidsButton
            // 
            this.SelectPidsButton.Location = new System.Drawing.Point(488, 141);
            this.SelectPidsButton.Name = "SelectPidsButton";
            this.SelectPidsButton.Size = new System.Drawing.Size(74, 24);
            this.SelectPidsButton.TabIndex = 8;
            this.SelectPidsButton.Text = "Select PIDs";
            this.SelectPidsButton.UseVisualStyleBackColor = true;
            this.SelectPidsButton.Visible = false;
            this.SelectPidsButton.Click += new System.EventHandler(this.SelectPidsButton_Click);
            // 
            // InputComboBox
            // 
            this.InputComboBox.Location = new System.Drawing.Point(74, 82);
            this.InputComboBox.Name = "InputComboBox";
            this.InputComboBox.Size = new System.Drawing.Size(96, 21);
            this.InputComboBox.TabIndex = 16;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(34, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 16);
            this.label3.TabIndex = 15;
            this.label3.Text = "Input:";
            // 
            // MX_Xtream_MCDBISSForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.InputComboBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.MCDBISSEnabledCheckBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ChannelText);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.SelectPidsButton);
            this.Controls.Add(this.BISSPidListView);
            this.Controls.Add(this.BISSServicesListView);
            this.Name = "MX_Xtream_MCDBISSForm";
            this.Size = new System.Drawing.Size(580, 440);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
