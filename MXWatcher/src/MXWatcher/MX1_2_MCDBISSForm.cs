/*
 * Shows and edits an MX unit's BISS service setup, one channel at a time. The constructor
 * snapshots the unit's per-channel packs into m_DataPacks, disables buttons for absent channels
 * and draws the first present one. ProjectDataPackToUI turns a pack into services list rows: a
 * "Decoder" row for the single service when the capabilities include it, then "Descrambler" rows.
 * Double-click, PID selection and the checkbox change only the pack in m_DataPacks, and the unit
 * receives it when Apply sends a command message. Switching channel or GotSelected sends a request
 * message and redraws from the answer.
 */
using System;
using System.Text;
using System.Windows.Forms;
using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;


namespace MXWatcher
{
    public partial class MX1_2_MCDBISSForm : UserControl, IMXUnitControl,  IUITab
    {
        /// <summary>
        /// Index into m_DataPacks of the shown channel, 0 to 2 via the buttons; it also forms the
        /// number 20 + channel passed to BISS dialogs and element requests.
        /// </summary>
        private int m_CurrentChannel;
        /// <summary>
        /// Setting Unit also replaces m_DataPacks with a fresh array from the unit, which the
        /// constructor relies on before testing its entries.
        /// </summary>
        public MXUnit Unit
        {
            get { return m_Unit; }
            set
            {
                m_Unit = value;
                m_DataPacks = m_Unit.SaveToMCDBISSDataPackArray();
            }
        }
        private MXUnit m_Unit;
        /// <summary>
        /// One pack per channel, null where the channel is absent. The handlers edit these entries
        /// in place, and Apply sends the current channel's entry.
        /// </summary>
        private MX1_2_MCDBISSDataPack[] m_DataPacks;
        /// <summary>
        /// Only passed on to the BISS dialogs opened from the services list.
        /// </summary>
        private IConnectionLossHandler m_ConnectionLossHandler;
        public MX1_2_MCDBISSForm(MXUnit NUnit, IConnectionLossHandler ConnectionLossHandler)
        {
            InitializeComponent();
            Unit = NUnit;
            m_ConnectionLossHandler = ConnectionLossHandler;
            // These three checks read indices 0 to 2 directly, so the array from the unit needs at
            // least three entries.
            if (m_DataPacks[0] == null) Channel1Button.Enabled = false;
            if (m_DataPacks[1] == null) Channel2Button.Enabled = false;
            if (m_DataPacks[2] == null) Channel3Button.Enabled = false;
            // Picks the first non-null channel; if all are null, m_CurrentChannel stays 0 and
            // ProjectDataPackToUI gets null and draws nothing. Reading the getter below sends no
            // request, unlike assigning CurrentChannel.
            for (int i = 0; i < m_DataPacks.Length; i++) if (m_DataPacks[i] != null)
                {
                    m_CurrentChannel = i;
                    break;
                }
            ProjectDataPackToUI(m_DataPacks[CurrentChannel]);
        }

        /// <summary>
        /// Redraws the channel label, the enable checkbox and the services list from a pack; null
        /// leaves the controls as they are. The PID list is not touched here.
        /// </summary>
        private void ProjectDataPackToUI(MX1_2_MCDBISSDataPack DataPack)
        {
            if (DataPack != null)
            {
                IMXWatcherConfig Config = MXWatcherConfigGetter.GetConfig();
                BISSServicesListView.Items.Clear();
                // ChannelId is zero based, so channel 0 shows as "Channel 1".
                ChannelText.Text = "Channel " + (DataPack.ChannelId + 1).ToString();
                MCDBISSEnabledCheckBox.Checked = DataPack.CurrentWorkMode;

                // Row 0 is the single service whenever the capabilities include it; the row
                // mapping in the selection, double-click and PID handlers depends on this order.
                if (DataPack.DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_SRV_ONLY || DataPack.DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_AND_MCD)
                {
                    ListViewItem TempItem = new ListViewItem("Decoder");
                    TempItem.SubItems.Add(MX1_2_BISSModeConvertor.MX1_2_BISSModeToString(DataPack.DscrSingleService.EcnrType));
                    TempItem.SubItems.Add(Config.DecToStringHexOrDec(DataPack.DscrSingleService.SrvId));
                    BISSServicesListView.Items.Add(TempItem);
                }


                int Num = 0;
                if (DataPack.DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_AND_MCD || DataPack.DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_MCD_ONLY)
                {

                    // With single and MCD, one descrambler slot goes to the single service:
                    // MaxDescramblersNum 4 gives one Decoder row and 3 Descrambler rows, while MCD
                    // only gives 4 Descrambler rows.
                    if (DataPack.DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_MCD_ONLY) Num = DataPack.MaxDescramblersNum; else Num = DataPack.MaxDescramblersNum - 1;

                    for (int i = 0; i < Num; i++)
                    {
                        ListViewItem TempItem = new ListViewItem("Descrambler");
                        TempItem.SubItems.Add(MX1_2_BISSModeConvertor.MX1_2_BISSModeToString(DataPack.DscrMcdList[i].EcnrType));
                        TempItem.SubItems.Add(Config.DecToStringHexOrDec(DataPack.DscrMcdList[i].SrvId));
                        BISSServicesListView.Items.Add(TempItem);
                    }
                }



            }
        }

        /// <summary>
        /// Assigning, even the same value, asks the unit for that channel's pack; on a successful
        /// send the answer is loaded into Unit and drawn. If the send fails, only the field changes
        /// and the controls keep the previous channel.
        /// </summary>
        private int CurrentChannel
        {
            get
            {
                return m_CurrentChannel;
            }
            set
            {
                m_CurrentChannel = value;
                MCDBISSMX1_2_RequestMessage Message = new MCDBISSMX1_2_RequestMessage();
                Message.DataPack.ChannelId = (byte)m_CurrentChannel;
                if (Unit.Communicator.SendMXMessage(Message, Unit.Alias, false))
                {
                    Unit.LoadFromMCDBISSDataPack(Message.DataPack, (byte)m_CurrentChannel);
                    // Draws from a new array saved from Unit; m_DataPacks is not reassigned here.
                    ProjectDataPackToUI(Unit.SaveToMCDBISSDataPackArray()[m_CurrentChannel]);
                    return;
                }
            }
        }

        private void Channel1Button_Click(object sender, EventArgs e)
        {
            CurrentChannel = 0;
        }

        private void Channel2Button_Click(object sender, EventArgs e)
        {
            CurrentChannel = 1;
        }

        private void Channel3Button_Click(object sender, EventArgs e)
        {
            CurrentChannel = 2;
        }

        /// <summary>
        /// Copies the checkbox into the current channel's pack, which already holds edits from the
        /// dialogs and PID selection, and sends it. On success the same pack is loaded back into
        /// Unit; on failure nothing is shown.
        /// </summary>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            MCDBISSMX1_2_CommandMessage Message = new MCDBISSMX1_2_CommandMessage();
            Message.DataPack = m_DataPacks[m_CurrentChannel];
            SaveUIToDataPack(ref  Message.DataPack);
            if (!Unit.Communicator.SendMXMessage(Message, Unit.Alias, false))
            {
                return;
            }
            Unit.LoadFromMCDBISSDataPack(Message.DataPack, (byte)m_CurrentChannel);
            return;
        }
         /// <summary>
         /// Only the work mode comes from controls; services and PIDs were already written into the
         /// pack by the other handlers.
         /// </summary>
         private void SaveUIToDataPack(ref MX1_2_MCDBISSDataPack MCDBISSDataPack)
    {
        MCDBISSDataPack.CurrentWorkMode = MCDBISSEnabledCheckBox.Checked;
    }

        #region IUITab Members

        /// <summary>
        /// Self-assignment runs the CurrentChannel setter, so each time the tab is selected the
        /// shown channel is requested again and redrawn.
        /// </summary>
        public void GotSelected()
        {
            CurrentChannel = CurrentChannel;
        }

        public MX1_2_FormType GetFormType()
        {
            return MX1_2_FormType.MX1_2_MCDBISSFormType;
        }
        #endregion

        /// <summary>
        /// Fills the PID list with the elementary streams of the selected service row, stopping at
        /// that service's NumOfEs.
        /// </summary>
        private void BISSServicesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            IMXWatcherConfig Config = MXWatcherConfigGetter.GetConfig();
            BISSPidListView.Items.Clear();
            if (BISSServicesListView.SelectedIndices.Count > 0)
            {
                // Applies the same row-to-list mapping as ProjectDataPackToUI: row 0 is
                // DscrSingleService for SINGLE_DSCR and MCD_2.
                if (m_DataPacks[m_CurrentChannel].DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_AND_MCD || m_DataPacks[m_CurrentChannel].DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_SRV_ONLY)
                {
                    // Row 0 is the Decoder row; any other row r maps to DscrMcdList[r - 1], so row
                    // 2 reads DscrMcdList[1].
                    if(BISSServicesListView.SelectedIndices[0] == 0)
                    {
                        for (int i = 0; i < m_DataPacks[m_CurrentChannel].DscrSingleService.NumOfEs; i++)
                        {

                            ListViewItem TempItem = new ListViewItem(Config.DecToStringHexOrDec(m_DataPacks[m_CurrentChannel].DscrSingleService.PidList[i].Pid));
                            TempItem.SubItems.Add(MXDataTypeConvertor.MXDataTypeToString(m_DataPacks[m_CurrentChannel].DscrSingleService.PidList[i].Type));
                            BISSPidListView.Items.Add(TempItem);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]-1].NumOfEs; i++)
                        {

                            ListViewItem TempItem = new ListViewItem(Config.DecToStringHexOrDec(m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]-1].PidList[i].Pid));
                            TempItem.SubItems.Add(MXDataTypeConvertor.MXDataTypeToString(m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]-1].PidList[i].Type));
                            BISSPidListView.Items.Add(TempItem);
                        }
                    }
                }
                else
                {
                    // Only MCD only reaches here, where there is no Decoder row and row r maps to
                    // DscrMcdList[r].
                    for (int i = 0; i < m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]].NumOfEs; i++)
                    {

                        ListViewItem TempItem = new ListViewItem(Config.DecToStringHexOrDec(m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]].PidList[i].Pid));
                        TempItem.SubItems.Add(MXDataTypeConvertor.MXDataTypeToString(m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]].PidList[i].Type));
                        BISSPidListView.Items.Add(TempItem);
                    }
                }
            }
        }

        /// <summary>
        /// Opens a BISS dialog for the double-clicked service; on OK its DscrList replaces that
        /// service in m_DataPacks, which Apply later sends. The list is redrawn afterwards whether
        /// or not the dialog was confirmed.
        /// </summary>
        private void BISSServicesListView_DoubleClick(object sender, EventArgs e)
        {
            if (BISSServicesListView.SelectedIndices.Count > 0)
            {
                int SelectedIndex = BISSServicesListView.SelectedIndices[0];
                // The Decoder row is recognised by the text ProjectDataPackToUI gave it.
                if (BISSServicesListView.SelectedItems[0].Text == "Decoder")
                {
                    MX1_2_BISSForm TempBISSForm = new MX1_2_BISSForm(Unit, 0, m_ConnectionLossHandler, MX1_2_BISSOpenType.BISS_DECODER, m_DataPacks[m_CurrentChannel].DscrSingleService, 20 + m_CurrentChannel);
                    if (TempBISSForm.ShowDialog() == DialogResult.OK) m_DataPacks[m_CurrentChannel].DscrSingleService = TempBISSForm.DscrList;
                }
                else
                {
                    // With single service only, every row is the Decoder row, so neither branch
                    // here applies to it.
                    if (m_DataPacks[m_CurrentChannel].DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_MCD_ONLY)
                    {
                        // The row index maps straight to DscrMcdList here, and to index minus one
                        // in the single and MCD branch below.
                        MX1_2_BISSForm TempBISSForm = new MX1_2_BISSForm(Unit, 0, m_ConnectionLossHandler, MX1_2_BISSOpenType.BISS_DESCRAMBLER, m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]], 20 + m_CurrentChannel);
                        if (TempBISSForm.ShowDialog() == DialogResult.OK) m_DataPacks[m_CurrentChannel].DscrMcdList[SelectedIndex] = TempBISSForm.DscrList;
                    }
                    else if (m_DataPacks[m_CurrentChannel].DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_AND_MCD)
                    {
                        MX1_2_BISSForm TempBISSForm = new MX1_2_BISSForm(Unit, 0, m_ConnectionLossHandler, MX1_2_BISSOpenType.BISS_DESCRAMBLER, m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]-1], 20 + m_CurrentChannel);
                        if (TempBISSForm.ShowDialog() == DialogResult.OK) m_DataPacks[m_CurrentChannel].DscrMcdList[SelectedIndex-1] = TempBISSForm.DscrList;
                    }

                    
                }
                ProjectDataPackToUI(m_DataPacks[m_CurrentChannel]);
            }
        }


      

        /// <summary>
        /// Requests all elements of the selected service from the unit, opens a selection form with
        /// those already in the PID list preselected, and on OK writes the chosen PIDs and types
        /// into that service in m_DataPacks.
        /// </summary>
        private void SelectPidsButton_Click(object sender, EventArgs e)
        {
            if (BISSServicesListView.SelectedItems.Count > 0)
            {
                IMXWatcherConfig Config = MXWatcherConfigGetter.GetConfig();
                ElementMX1_2_RequestMessage Message = new ElementMX1_2_RequestMessage();
                Message.DataPack.DecoderNumber = 20 + m_CurrentChannel;
                // The Service ID column was formatted by DecToStringHexOrDec, so it is parsed back
                // with the matching config call.
                Message.DataPack.ServiceID = (int)Config.StringHexOrDecToInt(BISSServicesListView.SelectedItems[0].SubItems[2].Text);
                if (!Unit.Communicator.SendMXMessage(Message, Unit.Alias, false))
                {
                    MessageBox.Show("Error Loading Elements", "Error");
                    return;
                }
                else
                {
                    MXElementCollection CurrentPids = new MXElementCollection();
                    // Preselection keeps the response's elements whose PID equals a row of the PID
                    // list.
                    foreach (ListViewItem TempPid in BISSPidListView.Items)
                    {
                        foreach (MXElement TempElement in Message.DataPack.Elements)
                        {
                            if (Config.StringHexOrDecToInt(TempPid.Text) == TempElement.PID)
                                CurrentPids.AddElement(TempElement);
                        }
                    }
                    MX1_2_MCDBISSPidSelectionForm TempForm = new MX1_2_MCDBISSPidSelectionForm(Message.DataPack.Elements, CurrentPids);
                    if (TempForm.ShowDialog() == DialogResult.OK)
                    {
                        // The three checks test distinct capability values, so at most one of them
                        // writes.
                        if (m_DataPacks[m_CurrentChannel].DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_MCD_ONLY)
                        {
                            // NumOfEs is stored through a byte cast, so a count above 255 wraps,
                            // e.g. 300 becomes 44.
                            m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]].NumOfEs = (byte)TempForm.SelectedElements.Count;
                            for (int i = 0; i < TempForm.SelectedElements.Count; i++)
                            {
                                m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]].PidList[i].Pid = TempForm.SelectedElements[i].PID;
                                m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0]].PidList[i].Type = TempForm.SelectedElements[i].StreamType;
                            }
                        }
                       if (m_DataPacks[m_CurrentChannel].DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_SRV_ONLY)
                        {
                            m_DataPacks[m_CurrentChannel].DscrSingleService.NumOfEs = (byte)TempForm.SelectedElements.Count;
                       
                            for (int i = 0; i < TempForm.SelectedElements.Count; i++)
                            {
                                m_DataPacks[m_CurrentChannel].DscrSingleService.PidList[i].Pid = TempForm.SelectedElements[i].PID;
                                
                                m_DataPacks[m_CurrentChannel].DscrSingleService.PidList[i].Type = TempForm.SelectedElements[i].StreamType;
                            }
                        }
                       if (m_DataPacks[m_CurrentChannel].DscrCapabilities == MX1_2_DscrCapabilities.GUI_DSCR_SINGLE_AND_MCD)
                       {
                           
                               // Same row mapping as the selection handler: row 0 is the single
                               // service, and any other row r is DscrMcdList[r - 1].
                               if (BISSServicesListView.SelectedIndices[0] == 0)
                               {
                                   m_DataPacks[m_CurrentChannel].DscrSingleService.NumOfEs = (byte)TempForm.SelectedElements.Count;

                                   for (int i = 0; i < TempForm.SelectedElements.Count; i++)
                                   {
                                       m_DataPacks[m_CurrentChannel].DscrSingleService.PidList[i].Pid = TempForm.SelectedElements[i].PID;

                                       m_DataPacks[m_CurrentChannel].DscrSingleService.PidList[i].Type = TempForm.SelectedElements[i].StreamType;
                                   }
                               }
                               else
                               {
                                   m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0] - 1].NumOfEs = (byte)TempForm.SelectedElements.Count;
                                   for (int i = 0; i < TempForm.SelectedElements.Count; i++)
                                   {
                                       m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0] - 1].PidList[i].Pid = TempForm.SelectedElements[i].PID;
                                       m_DataPacks[m_CurrentChannel].DscrMcdList[BISSServicesListView.SelectedIndices[0] - 1].PidList[i].Type = TempForm.SelectedElements[i].StreamType;
                                   }
                               }
                          
                       }
                    }
                    // Redraws the PID list from the edited pack; it also runs after a cancelled
                    // dialog.
                    BISSServicesListView_SelectedIndexChanged(sender,e);
                }
            }

        }
   }
}
