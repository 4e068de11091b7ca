/*
 * Shows and edits one IP output of a unit as a WinForms tab. The constructor builds a display name
 * for each hardware input from the unit's config. ProjectDataPackToUI fills the labels and the
 * instance list from an IP-output data pack, and ReloadUI runs it on a fresh pack requested from
 * the device each time the tab is selected. Apply copies the Enabled checkbox into the unit's pack
 * and sends it. Double-clicking a row opens an edit dialog for that instance. Any failed send
 * calls the connection-loss handler.
 */
using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
namespace MXWatcher
{
	public class MX1_2_IpOutputForm : UserControl, IMXUnitControl, IUITab
	{
		public MXFramework.MXUnit m_Unit;
		public IConnectionLossHandler m_ConnectionLossHandler;
		/// <summary>
		/// Used three ways: as the index into the unit's IP-output pack array, as the InstanceId of
		/// requests, and as a tens offset in the list's ID column.
		/// </summary>
		public byte m_OutputId;
		private Label label1;
		private Label LinkedDecoderLabel;
		private Label label2;
		private Label InputLabel;
		private Stimulsoft.Controls.StiCheckBox IpOutputEnabledCheckBox;
		private Stimulsoft.Controls.StiButton stiButton1;
		private Stimulsoft.Controls.StiRadioButton stiRadioButton1;
		private Stimulsoft.Controls.StiRadioButton stiRadioButton2;
		private Stimulsoft.Controls.StiRadioButton stiRadioButton3;
		private Stimulsoft.Controls.StiButton ApplyButton;
		private Label AccumulatedBitRateLabel;
		private Label label7;
		private ListView IPOutListView;
		private ColumnHeader IPColumn;
		private ColumnHeader PortColumn;
		private ColumnHeader ModeColumn;
		private ColumnHeader BitrateColumn;
		/// <summary>
		/// Indexed by hardware input position and filled by InputArranger. Slots for positions with
		/// input types the switch does not handle stay null.
		/// </summary>
		string[] InputStrings = new string[32];
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public MX1_2_IpOutputForm(MXFramework.MXUnit NUnit,IConnectionLossHandler ConnectionLossHandler,byte OutputId)
		{
			InitializeComponent();
			m_Unit = NUnit;
			m_ConnectionLossHandler = ConnectionLossHandler;
			m_OutputId = OutputId;
			// m_Unit is assigned directly rather than through the Unit setter, so nothing is
			// projected yet. InputStrings is filled here so it is ready before any projection
			// reads it.
			InputArranger(((MX1_2_ConfigDataPack)m_Unit.SaveToConfigDataPack()).HwInputType);

		}
		/// <summary>
		/// Returns services already claimed by instances other than CurrentID, skipping bypass-all
		/// instances. ExistingServicesIDList gets one entry per returned service, holding the
		/// 1-based number of the instance that claims it. A block-all instance contributes its
		/// FilteringSrvList. For example, if instance index 1 holds [100, 200], the result is [100,
		/// 200] and the ID list is [2, 2]. The first service-filtering instance found adds every
		/// service in ServicesCollection and returns at once, so later instances are not examined.
		/// </summary>
		private ArrayList GetExistingServices(ref ArrayList ExistingServicesIDList , int CurrentID,MX1_2_IPOutputDataPack DataPack,MXMessageClasses.MXServiceCollection ServicesCollection)
		{
			ArrayList ExistingServices = new ArrayList();
			for (int i = 0; i < DataPack.IPOutputInstances.Length; i++)
				if (i != CurrentID && DataPack.IPOutputInstances[i].FilteringMode != MX1_2_IpOutputFilteringMode.GUI_IP_OUT_BYPASS_ALL)
				{
					if (DataPack.IPOutputInstances[i].FilteringMode == MX1_2_IpOutputFilteringMode.GUI_IP_OUT_SERVICE_FLT)
					{
						for (int j = 0; j < ServicesCollection.Count; j++)
						{
							ExistingServices.Add(ServicesCollection[j].ServiceID);
							ExistingServicesIDList.Add(i + 1);
						}
						return ExistingServices;
					}
					if (DataPack.IPOutputInstances[i].FilteringMode == MX1_2_IpOutputFilteringMode.GUI_IP_OUT_BLOCK_ALL)
						for (int j = 0; j < DataPack.IPOutputInstances[i].FilteringSrvList.Length; j++)
						{
							ExistingServices.Add(DataPack.IPOutputInstances[i].FilteringSrvList[j]);
							ExistingServicesIDList.Add(i + 1);
						}
				}
			return ExistingServices;
		}
		private bool IsBoardInput(byte InputByte)
		{
			// Returns true for values 0 through 5 and false for anything above 5.
			if(0 <= InputByte && 5 >= InputByte) return true;
			return false;
		}
		/// <summary>
		/// Numbers each input within its own type. Each handled type has a separate counter
		/// starting at 1. For example, inputs [ASI, ASI, IP] give the ASI name with " 1", the ASI
		/// name with " 2", and the IP name with " 1".
		/// </summary>
		private void InputArranger(MX1_2_InputType[] Inputs)
		{
			int DVB_SPI_I = 1;
			int ASI_RS_I= 1;
			int ASI_FIBER_I = 1;
			int SPTS_MICA_I = 1;
			int SPTS_MOD_I = 1;
			int DVB_T2_I = 1;
			int DVB_SH_I = 1;
			int ISDB_S3_I = 1;
			int TC8PSK_I = 1;
			int DSNG_I = 1;
			int MPEG4_I = 1;
			int DVB_C2_I = 1;
			for (int i = 0; i < Inputs.Length; i++)
				switch (Inputs[i])
				{
					case MX1_2_InputType.HW_INPUT_ASI:
						InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + DVB_SPI_I.ToString();
						DVB_SPI_I++;
						break;
					case MX1_2_InputType.HW_INPUT_FASI:
						InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + ASI_RS_I.ToString();
						ASI_RS_I++;
						break;
					case MX1_2_InputType.HW_INPUT_QPSK:
						InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + ASI_FIBER_I.ToString();
						ASI_FIBER_I++;
						break;
					case MX1_2_InputType.HW_INPUT_8PSK:
						InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + SPTS_MOD_I.ToString();
						SPTS_MOD_I++;
						break;
					case MX1_2_InputType.HW_INPUT_QAM:
						InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + SPTS_MICA_I.ToString();
						SPTS_MICA_I++;
						break;
					case MX1_2_InputType.HW_INPUT_DS3:
						InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + DVB_SH_I.ToString();
						DVB_SH_I++;
						break;
					case MX1_2_InputType.HW_INPUT_E3:
						InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + DVB_T2_I.ToString();
						DVB_T2_I++;
						break;
					case MX1_2_InputType.HW_INPUT_IP:
						InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + ISDB_S3_I.ToString();
						ISDB_S3_I++;
						break;
					case MX1_2_InputType.HW_INPUT_HDD:
						InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + TC8PSK_I.ToString();
						TC8PSK_I++;
						break;
					case MX1_2_InputType.HW_INPUT_GE:
						InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + DSNG_I.ToString();
						DSNG_I++;
						break;
					case MX1_2_InputType.HW_INPUT_DVBT:
						InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + MPEG4_I.ToString();
						MPEG4_I++;
						break;
					case MX1_2_InputType.HW_INPUT_DVB_S2:
						InputStrings[i] = MX1_2_InputTypeConvertor.MX1_2_InputTypeToString(Inputs[i]) + " " + DVB_C2_I.ToString();
						DVB_C2_I++;
						break;

				}
		}


		/// <summary>
		/// Changes the pack passed in: on 8ASI and 8IP cards a link to decoder 2 is rewritten as
		/// decoder 1 before anything is shown.
		/// </summary>
		private void ProjectDataPackToUI(MX1_2_IPOutputDataPack DataPackToProject)
		{
			switch (m_Unit.SaveToConfigDataPack().CardType)
			{
				case MXCardType.MX1_2_8ASI:
				case MXCardType.MX1_2_8IP:
					if (MX1_2_IpOutputLinkedDecoder.GUI_IP_LINKED_DECODER_2 == DataPackToProject.LinkedDecoder)
					{
						DataPackToProject.LinkedDecoder = MX1_2_IpOutputLinkedDecoder.GUI_IP_LINKED_DECODER_1;
					}
					break;
			}
			IpOutputEnabledCheckBox.Checked = DataPackToProject.IpOutputEnabled;
			LinkedDecoderLabel.Text = MX1_2_IpOutputLinkedDecoderConvertor.MX1_2_IpOutputLinkedDecoderToString(DataPackToProject.LinkedDecoder);
			AccumulatedBitRateLabel.Text = DataPackToProject.AccumulatedBitRate.ToString();
			// Decoder values 1 to 4 map to Decoders[value - 1]. That decoder's input source names
			// the input: sources 0 to 5 through InputStrings, and larger values through the
			// board-input names.
			if ((byte)DataPackToProject.LinkedDecoder > 0 && ((byte)(int)DataPackToProject.LinkedDecoder) < 5)
			{
				if (IsBoardInput(((MX1_2_DecoderInfoDataPack)m_Unit.Decoders[((byte)DataPackToProject.LinkedDecoder) - 1].DecoderInfo).InputSrc))
				{
					InputLabel.Text = InputStrings[(byte)((MX1_2_DecoderInfoDataPack)m_Unit.Decoders[((byte)DataPackToProject.LinkedDecoder) - 1].DecoderInfo).InputSrc];
				}
				else
					InputLabel.Text = MX1_2_BoardInputsConvertor.MX1_2_BoardInputsToString((MX1_2_BoardInputs)(((MX1_2_DecoderInfoDataPack)m_Unit.Decoders[((byte)DataPackToProject.LinkedDecoder) - 1].DecoderInfo).InputSrc));
			}
			// Value 5 takes its input from entry 1 of the unit's TS-out packs. For any other value
			// outside 1 to 5, InputLabel keeps its previous text.
			if ((byte)DataPackToProject.LinkedDecoder == 5)
			{
				if (Unit.SaveToTSOutDataPackArray()[1].InputSrc < 7)
					InputLabel.Text = InputStrings[(byte)Unit.SaveToTSOutDataPackArray()[1].InputSrc];
				else
					InputLabel.Text = MX1_2_BoardInputsConvertor.MX1_2_BoardInputsToString((MX1_2_BoardInputs)(Unit.SaveToTSOutDataPackArray()[1].InputSrc));
			}
			// Rows are added in array order, so a row index equals its instance index. The
			// double-click handler depends on this.
			IPOutListView.Items.Clear();
			for (int i = 0; i < DataPackToProject.IPOutputInstances.Length; ++i)
			{
				System.Net.IPAddress ipAdd = new System.Net.IPAddress(DataPackToProject.IPOutputInstances[i].IpAddr);
				int id = i + 1;
				// The ID shown is instance number plus ten times the output ID. For example,
				// output 1 and instance index 2 give 13.
				ListViewItem itemlist = new ListViewItem((id + m_OutputId * 10).ToString());
				itemlist.SubItems.Add(ipAdd.ToString());
				itemlist.SubItems.Add(DataPackToProject.IPOutputInstances[i].PortNumber.ToString());
				itemlist.SubItems.Add(MX1_2_IpOutputFilteringModeConvertor.MX1_2_IpOutputFilteringModeToString(DataPackToProject.IPOutputInstances[i].FilteringMode));
				itemlist.SubItems.Add(DataPackToProject.IPOutputInstances[i].Bitrate.ToString());
				IPOutListView.Items.Add(itemlist);
			}
		}

		/// <summary>
		/// Copies only the Enabled flag. Every other field keeps the value it had in the pack
		/// passed in.
		/// </summary>
		private void SaveUIToDataPack(ref MX1_2_IPOutputDataPack DataPackToSave)
		{
			DataPackToSave.IpOutputEnabled = IpOutputEnabledCheckBox.Checked;
		}

		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			IpOutputMX1_2_CommandMessage msg = new IpOutputMX1_2_CommandMessage();
			// Starts from the pack the unit already holds, so instance edits made through the
			// double-click dialog go out together with the Enabled flag.
			msg.DataPack = Unit.SaveToIPOutputDataPack()[m_OutputId];
			SaveUIToDataPack(ref msg.DataPack);
			if (!(Unit.Communicator.SendMXMessage(msg,Unit.Alias,false)))
			{
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
		}

		/// <summary>
		/// After a successful send, the request message's DataPack is read as the device's reply.
		/// Projection runs before the pack is loaded into the unit, so the decoder 2-to-1 rewrite
		/// is included in what the unit stores.
		/// </summary>
		private void ReloadUI()
		{
			IpOutputMX1_2_RequestMessage IpOutReqMsg = new IpOutputMX1_2_RequestMessage();
			IpOutReqMsg.DataPack.InstanceId = m_OutputId;
			if (!(Unit.Communicator.SendMXMessage(IpOutReqMsg,Unit.Alias,false)))
			{
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
			else
			{
				ProjectDataPackToUI(IpOutReqMsg.DataPack);
				Unit.LoadFromIPOutputDataPack(IpOutReqMsg.DataPack, m_OutputId);
			}
		}

		public MXFramework.MXUnit Unit
		{
			// Assigning a unit projects its stored pack at once, so m_OutputId must already index
			// a valid entry.
			set
			{
				m_Unit = value;
				ProjectDataPackToUI(m_Unit.SaveToIPOutputDataPack()[m_OutputId]);

			}
			get
			{
				return m_Unit;
			}
		}

		#region IUITab implementation
		/// <summary>
		/// Called each time the tab is selected, so the view re-fetches from the device every time
		/// instead of showing cached data.
		/// </summary>
		public void GotSelected()
		{
			ReloadUI();
		}

		public MX1_2_FormType GetFormType()
		{
			return MX1_2_FormType.MX1_2_IpOutputFormType;
		}
		#endregion

		/// <summary>
		/// Wired to the Load event with an empty body. Setup happens in the constructor, the Unit
		/// setter and GotSelected.
		/// </summary>
		private void MX1_2_IpOutputForm_Load(object sender, EventArgs e)
		{

		}

		private void IPOutListView_DoubleClick(object sender, EventArgs e)
		{
			if (IPOutListView.SelectedIndices.Count > 0)
			{
				MXServiceCollection Services;
				// The service list loaded depends only on whether this is output 0 or another
				// output.
				if(m_OutputId == 0)
					Services = Unit.LoadServicesForMX1_2_MCD(19);
				else
					Services = Unit.LoadServicesForMX1_2_MCD(25);
				ArrayList ExistingServicesIDList = new ArrayList();
				ArrayList ex = GetExistingServices(ref ExistingServicesIDList, IPOutListView.SelectedIndices[0], Unit.SaveToIPOutputDataPack()[m_OutputId],Services);

				// The selected instance is passed by ref, so the dialog can edit the unit's pack
				// entry in place. It also receives the services held by other instances, so it can
				// see which are already taken.
				MX1_2_IpOutChangeForm IpOutChange = new MX1_2_IpOutChangeForm(ref Unit.SaveToIPOutputDataPack()[m_OutputId].IPOutputInstances[IPOutListView.SelectedIndices[0]], ex, ExistingServicesIDList, Unit.SaveToIPOutputDataPack()[m_OutputId].IPOutputInstances[IPOutListView.SelectedIndices[0]].FilteringSrvList, Services, this);
				if (IpOutChange.ShowDialog() == DialogResult.OK)
				{
					// When the edited instance ends up service-filtering, every other instance is
					// switched to bypass-all and its bitrate set to 0. This matches
					// GetExistingServices, which treats one service-filtering instance as claiming
					// the whole service list. None of this is sent to the device until Apply.
					if (Unit.SaveToIPOutputDataPack()[m_OutputId].IPOutputInstances[IPOutListView.SelectedIndices[0]].FilteringMode == MX1_2_IpOutputFilteringMode.GUI_IP_OUT_SERVICE_FLT)
					{
						for (int i = 0; i < Unit.SaveToIPOutputDataPack()[m_OutputId].IPOutputInstances.Length; i++)
						{
							if (i != IPOutListView.SelectedIndices[0])
							{
								Unit.SaveToIPOutputDataPack()[m_OutputId].IPOutputInstances[i].FilteringMode = MX1_2_IpOutputFilteringMode.GUI_IP_OUT_BYPASS_ALL;
								Unit.SaveToIPOutputDataPack()[m_OutputId].IPOutputInstances[i].Bitrate = 0;
							}
						}

					}
					ProjectDataPackToUI(Unit.SaveToIPOutputDataPack()[m_OutputId]);
				}

			}
		}

		private void IPOutListView_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

	
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds designer-created resources. It is disposed only on an explicit
			// Dispose, not when called from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.LinkedDecoderLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.InputLabel = new System.Windows.Forms.Label();
			this.IpOutputEnabledCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.stiButton1 = new Stimulsoft.Controls.StiButton();
			this.stiRadioButton1 = new Stimulsoft.Controls.StiRadioButton();
			this.stiRadioButton2 = new Stimulsoft.Controls.StiRadioButton();
			this.stiRadioButton3 = new Stimulsoft.Controls.StiRadioButton();
			this.ApplyButton = new Stimulsoft.Controls.StiButton();
			this.AccumulatedBitRateLabel = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.IPOutListView = new System.Windows.Forms.ListView();
			this.IPColumn = new System.Windows.Forms.ColumnHeader();
			this.PortColumn = new System.Windows.Forms.ColumnHeader();
			this.ModeColumn = new System.Windows.Forms.ColumnHeader();
			this.BitrateColumn = new System.Windows.Forms.ColumnHeader();
			ColumnHeader idColumn = new System.Windows.Forms.ColumnHeader();
			idColumn.Text = "ID";
			idColumn.Width = 36;
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(34, 100);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(86, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Linked Decoder:";
			// 
			// LinkedDecoderLabel
			// 
			this.LinkedDecoderLabel.AutoSize = true;
			this.LinkedDecoderLabel.Location = new System.Drawing.Point(145, 100);
			this.LinkedDecoderLabel.Name = "LinkedDecoderLabel";
			this.LinkedDecoderLabel.Size = new System.Drawing.Size(13, 13);
			this.LinkedDecoderLabel.TabIndex = 2;
			this.LinkedDecoderLabel.Text = "0";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(34, 134);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(34, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Input:";
			// 
			// InputLabel
			// 
			this.InputLabel.AutoSize = true;
			this.InputLabel.Location = new System.Drawing.Point(145, 134);
			this.InputLabel.Name = "InputLabel";
			this.InputLabel.Size = new System.Drawing.Size(13, 13);
			this.InputLabel.TabIndex = 5;
			this.InputLabel.Text = "0";
			// 
			// IpOutputEnabledCheckBox
			// 
			this.IpOutputEnabledCheckBox.Image = null;
			this.IpOutputEnabledCheckBox.Location = new System.Drawing.Point(37, 57);
			this.IpOutputEnabledCheckBox.Name = "IpOutputEnabledCheckBox";
			this.IpOutputEnabledCheckBox.Size = new System.Drawing.Size(121, 18);
			this.IpOutputEnabledCheckBox.TabIndex = 8;
			this.IpOutputEnabledCheckBox.Text = "Enabled";
			this.IpOutputEnabledCheckBox.UseVisualStyleBackColor = true;
			// 
			// stiButton1
			// 
			this.stiButton1.Location = new System.Drawing.Point(123, 80);
			this.stiButton1.Name = "stiButton1";
			this.stiButton1.Size = new System.Drawing.Size(94, 18);
			this.stiButton1.TabIndex = 3;
			this.stiButton1.Text = "Select Services";
			this.stiButton1.UseVisualStyleBackColor = true;
			// 
			// stiRadioButton1
			// 
			this.stiRadioButton1.Flat = true;
			this.stiRadioButton1.Image = null;
			this.stiRadioButton1.Location = new System.Drawing.Point(13, 76);
			this.stiRadioButton1.Name = "stiRadioButton1";
			this.stiRadioButton1.Size = new System.Drawing.Size(104, 25);
			this.stiRadioButton1.TabIndex = 2;
			this.stiRadioButton1.TabStop = true;
			this.stiRadioButton1.Text = "Service Filtering";
			this.stiRadioButton1.UseVisualStyleBackColor = true;
			// 
			// stiRadioButton2
			// 
			this.stiRadioButton2.Flat = true;
			this.stiRadioButton2.Image = null;
			this.stiRadioButton2.Location = new System.Drawing.Point(13, 49);
			this.stiRadioButton2.Name = "stiRadioButton2";
			this.stiRadioButton2.Size = new System.Drawing.Size(168, 22);
			this.stiRadioButton2.TabIndex = 1;
			this.stiRadioButton2.TabStop = true;
			this.stiRadioButton2.Text = "Block All";
			this.stiRadioButton2.UseVisualStyleBackColor = true;
			// 
			// stiRadioButton3
			// 
			this.stiRadioButton3.Checked = true;
			this.stiRadioButton3.Flat = true;
			this.stiRadioButton3.Image = null;
			this.stiRadioButton3.Location = new System.Drawing.Point(13, 23);
			this.stiRadioButton3.Name = "stiRadioButton3";
			this.stiRadioButton3.Size = new System.Drawing.Size(169, 20);
			this.stiRadioButton3.TabIndex = 0;
			this.stiRadioButton3.TabStop = true;
			this.stiRadioButton3.Text = "Bypass All";
			this.stiRadioButton3.UseVisualStyleBackColor = true;
			// 
			// ApplyButton
			// 
			this.ApplyButton.Location = new System.Drawing.Point(67, 204);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new System.Drawing.Size(72, 24);
			this.ApplyButton.TabIndex = 14;
			this.ApplyButton.Text = "Apply";
			this.ApplyButton.UseVisualStyleBackColor = true;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// AccumulatedBitRateLabel
			// 
			this.AccumulatedBitRateLabel.AutoSize = true;
			this.AccumulatedBitRateLabel.Location = new System.Drawing.Point(145, 167);
			this.AccumulatedBitRateLabel.Name = "AccumulatedBitRateLabel";
			this.AccumulatedBitRateLabel.Size = new System.Drawing.Size(13, 13);
			this.AccumulatedBitRateLabel.TabIndex = 13;
			this.AccumulatedBitRateLabel.Text = "0";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(34, 167);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(107, 13);
			this.label7.TabIndex = 12;
			this.label7.Text = "Accumulated BitRate";
			// 
			// IPOutListView
			// 
			this.IPOutListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            idColumn,
            this.IPColumn,
            this.PortColumn,
            this.ModeColumn,
            this.BitrateColumn});
			this.IPOutListView.FullRowSelect = true;
			this.IPOutListView.Location = new System.Drawing.Point(216, 51);
			this.IPOutListView.Name = "IPOutListView";
			this.IPOutListView.Size = new System.Drawing.Size(334, 177);
			this.IPOutListView.TabIndex = 15;
			this.IPOutListView.UseCompatibleStateImageBehavior = false;
			this.IPOutListView.View = System.Windows.Forms.View.Details;
			this.IPOutListView.DoubleClick += new System.EventHandler(this.IPOutListView_DoubleClick);
			this.IPOutListView.SelectedIndexChanged += new System.EventHandler(this.IPOutListView_SelectedIndexChanged);
			// 
			// IPColumn
			// 
			this.IPColumn.Text = "IP";
			this.IPColumn.Width = 114;
			// 
			// PortColumn
			// 
			this.PortColumn.Text = "Port";
			// 
			// ModeColumn
			// 
			this.ModeColumn.Text = "Mode";
			// 
			// BitrateColumn
			// 
			this.BitrateColumn.Text = "Bitrate";
			// 
			// MX1_2_IpOutputForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.IPOutListView);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.AccumulatedBitRateLabel);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.IpOutputEnabledCheckBox);
			this.Controls.Add(this.InputLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.LinkedDecoderLabel);
			this.Controls.Add(this.label1);
			this.Name = "MX1_2_IpOutputForm";
			this.Size = new System.Drawing.Size(568, 414);
			this.Load += new System.EventHandler(this.MX1_2_IpOutputForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
