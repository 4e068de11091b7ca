/*
 * A tab control for editing the MCD settings of each cam slot on an MX unit. It keeps a
 * deep-copied working array of cam slots (m_CamClass), and the service and element buttons edit
 * that array in place. ProjectMCDDataPackToUI redraws the lists from it, and SaveUIToMCDDataPack
 * packs it together with the checkbox and radio state into a data pack. Apply sends that pack as a
 * command, while the cam buttons and GotSelected fetch slot data through request messages. Any
 * failed send marks the unit disconnected and calls the connection loss handler instead of
 * touching local state.
 */
namespace MXWatcher
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Stimulsoft.Controls;
    using MXFramework;
    using MXMessageClasses;
	using MXMessageClasses.DataPacks;
    /// <summary>
    /// Discription of Form
    /// </summary>
    public class MX_Xtream_MCDForm : System.Windows.Forms.UserControl, IUITab
    {
		Label label1;
		Label label2;
		ColumnHeader ElementPID;
		ColumnHeader ElementType;
		ListView ElementList;
		/// <summary>
		/// The unit whose communicator, alias and stored MCD data pack this tab reads and writes
		/// back to.
		/// </summary>
		MXUnit m_Unit;
		private Label CamText;
		IConnectionLossHandler m_ConnectionLossHandler;
		private MX1_2_FormType m_FormType = MX1_2_FormType.MX1_2_MCDFormType;

		/// <summary>
		/// Working copy of every cam slot; edits stay here until Apply sends them, and Cam_Click or
		/// GotSelected can replace entries with fresh device data.
		/// </summary>
		private MX1_2_CamClass[] m_CamClass;
		/// <summary>
		/// Index of the slot being shown and edited, set to 0 to 3 by the cam buttons; it is also
		/// sent as the SlotID of the saved pack.
		/// </summary>
		private int CamNumber;
		private StiButton Cam1;
		private StiButton Cam2;
		private StiButton RemoveService;
		private StiButton RemoveAll;
		private StiButton AddElement;
		private StiButton RemoveElement;
		private StiButton ApplyButton;
		private StiGroupBox stiGroupBox1;
		private StiRadioButton MCDPlusRadioButton;
		private StiRadioButton MCDProRadioButton;
		private IMXWatcherConfig MXConfig;
		private StiButton Cam3;
		private StiButton Cam4;
		private StiCheckBox MCDEnabled;
		private ColumnHeader ServicePID;
		private ColumnHeader ServiceName;
		private ListView ServiceList;
		private StiGroupBox EsFilterModeGroup;
		private StiRadioButton EsFilterAutoRadioButton;
		private StiRadioButton EsFilterManualRadioButton;
		private System.ComponentModel.Container components = null;
        

        /// <summary>
        /// Builds a field-by-field deep copy so that editing the result never changes the source
        /// array; each new cam is expected to come with ServList and PidList entries already
        /// allocated, since the copy writes into them by index.
        /// </summary>
        private MX1_2_CamClass[] DuplicateCamClass(MX1_2_CamClass[] CamToDuplicate)
        {
            int i, j, k;
            MX1_2_CamClass[] RetVal = new MX1_2_CamClass[CamToDuplicate.Length];
            for (i = 0; i < RetVal.Length; i++)
                RetVal[i] = new MX1_2_CamClass();
            for (i = 0; i < RetVal.Length; i++)
            {
                RetVal[i].CurrServInSlot = CamToDuplicate[i].CurrServInSlot;
                RetVal[i].MaxServInSlot = CamToDuplicate[i].MaxServInSlot;
                RetVal[i].MCDDecMode = CamToDuplicate[i].MCDDecMode;
                RetVal[i].MCDEsFilter = CamToDuplicate[i].MCDEsFilter;
                // Only the first MaxServInSlot services of the source are copied, but every PID
                // entry of each, up to MAX_MCD_ES_PER_SRV, is copied whatever NumberOfCurrPids
                // says.
                for (j = 0; j < CamToDuplicate[i].MaxServInSlot; j++)
                {
                    RetVal[i].ServList[j].NumberOfCurrPids = CamToDuplicate[i].ServList[j].NumberOfCurrPids;
                    RetVal[i].ServList[j].ServiceID = CamToDuplicate[i].ServList[j].ServiceID;
                    RetVal[i].ServList[j].ServiceName = CamToDuplicate[i].ServList[j].ServiceName;
                    for (k = 0; k < MX1_2_MCDServList.MAX_MCD_ES_PER_SRV; k++)
                    {
                        RetVal[i].ServList[j].PidList[k].PID = CamToDuplicate[i].ServList[j].PidList[k].PID;
                        RetVal[i].ServList[j].PidList[k].Type = CamToDuplicate[i].ServList[j].PidList[k].Type;
                        RetVal[i].ServList[j].PidList[k].OrigType = CamToDuplicate[i].ServList[j].PidList[k].OrigType;
                    }
                }
            }
            return RetVal;
        }

        /// <summary>
        /// Same deep copy as DuplicateCamClass for one slot; Cam_Click uses it to take a freshly
        /// fetched slot without sharing objects with the reply.
        /// </summary>
        private MX1_2_CamClass DuplicateSingleCamClass(MX1_2_CamClass CamToDuplicate)
        {
            int j, k;
            MX1_2_CamClass RetVal = new MX1_2_CamClass();
            RetVal.CurrServInSlot = CamToDuplicate.CurrServInSlot;
            RetVal.MaxServInSlot = CamToDuplicate.MaxServInSlot;
            RetVal.MCDDecMode = CamToDuplicate.MCDDecMode;
            RetVal.MCDEsFilter = CamToDuplicate.MCDEsFilter;
            for (j = 0; j < CamToDuplicate.MaxServInSlot; j++)
            {
                RetVal.ServList[j].NumberOfCurrPids = CamToDuplicate.ServList[j].NumberOfCurrPids;
                RetVal.ServList[j].ServiceID = CamToDuplicate.ServList[j].ServiceID;
                RetVal.ServList[j].ServiceName = CamToDuplicate.ServList[j].ServiceName;
                for (k = 0; k < MX1_2_MCDServList.MAX_MCD_ES_PER_SRV; k++)
                {
                    RetVal.ServList[j].PidList[k].PID = CamToDuplicate.ServList[j].PidList[k].PID;
                    RetVal.ServList[j].PidList[k].Type = CamToDuplicate.ServList[j].PidList[k].Type;
                    RetVal.ServList[j].PidList[k].OrigType = CamToDuplicate.ServList[j].PidList[k].OrigType;
                }
            }
            return RetVal;
        }

        public MX_Xtream_MCDForm(MXUnit ForUnit, IConnectionLossHandler ConnectionLossHandler)
        {
            InitializeComponent();
            MXConfig = MXWatcherConfigGetter.GetConfig();
            m_Unit = ForUnit;
            m_ConnectionLossHandler = ConnectionLossHandler;
            CamNumber = 0;
            m_CamClass = new MX1_2_CamClass[2];
            // Copying the unit's current cams means later edits on this tab do not reach the
            // unit's pack until Apply or a cam switch loads one back.
            m_CamClass = DuplicateCamClass((m_Unit.SaveToMCDDataPack() as MX1_2_MCDDataPack).Cam);

            ProjectMCDDataPackToUI(CamNumber, m_Unit.SaveToMCDDataPack() as MX1_2_MCDDataPack);
        }

        /// <summary> 
        /// Clean up any resources being used.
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
            base.Dispose(disposing);
        }
        #region Code taken from MCDForm
        /// <summary>
        /// Only MCDMode is read from the pack passed in; the service list, the ES filter radios and
        /// the decoder radios all come from m_CamClass[CamNum]. The element list is always cleared,
        /// because the service selection is lost when the list is rebuilt.
        /// </summary>
        public void ProjectMCDDataPackToUI(int CamNum, MX1_2_MCDDataPack DataPackToProject)
		{
			ElementList.Items.Clear();
			ServiceList.Items.Clear();
			for(int i = 0; i < m_CamClass[CamNum].CurrServInSlot; i++)
			{
				ListViewItem temp = new ListViewItem(MXConfig.DecToStringHexOrDec((UInt32)m_CamClass[CamNum].ServList[i].ServiceID));
				temp.SubItems.Add(m_CamClass[CamNum].ServList[i].ServiceName);
				ServiceList.Items.Add(temp);
			}
            if (DataPackToProject.MCDMode)
                MCDEnabled.Checked = true;
            else
                MCDEnabled.Checked = false;
			CamText.Text = "CAM " + (CamNum+1).ToString();
            // When the slot reports no filter mode, both radios keep whatever state they had.
            if (MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_NOT_PRESENT != m_CamClass[CamNum].MCDEsFilter)
            {
                EsFilterAutoRadioButton.Checked = (MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_ON == m_CamClass[CamNum].MCDEsFilter ? true : false);
                EsFilterManualRadioButton.Checked = (MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_OFF == m_CamClass[CamNum].MCDEsFilter ? true : false);
            }
            else
            {
                Debug.WriteLine("Strange: MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_NOT_PRESENT");
            }
            // Any decoder mode other than MCD_PRO is shown as Plus.
            if (m_CamClass[CamNum].MCDDecMode == MX1_2_MCDDecMode.MCD_PRO)
            {
                MCDPlusRadioButton.Checked = false;
                MCDProRadioButton.Checked = true;
            }
            else
            {
                MCDProRadioButton.Checked = false;
                MCDPlusRadioButton.Checked = true;
            }
        }

		/// <summary>
		/// Returns a copy of all slots, so the caller may change it freely; only the current slot
		/// takes the radio states, and the other slots go out as stored.
		/// </summary>
		public MX1_2_MCDDataPack SaveUIToMCDDataPack()
		{
			MX1_2_MCDDataPack ReturnValue = new MX1_2_MCDDataPack();
            ReturnValue.Cam = DuplicateCamClass(m_CamClass);
            
            // Anything but Auto checked, including neither radio checked, is saved as OFF.
            if (EsFilterAutoRadioButton.Checked)
                ReturnValue.Cam[CamNumber].MCDEsFilter = MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_ON;
            else
                ReturnValue.Cam[CamNumber].MCDEsFilter = MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_OFF;
			if(MCDProRadioButton.Checked)
				ReturnValue.Cam[CamNumber].MCDDecMode = MX1_2_MCDDecMode.MCD_PRO;
            else
                ReturnValue.Cam[CamNumber].MCDDecMode = MX1_2_MCDDecMode.MCD_PLUS;                
			// There is no control for the input, so the value already stored in the unit is
			// carried through unchanged.
			ReturnValue.MCDInput = (m_Unit.SaveToMCDDataPack() as MX1_2_MCDDataPack).MCDInput;
			ReturnValue.MCDMode = MCDEnabled.Checked;
			ReturnValue.SlotID = CamNumber;
			return ReturnValue;

		}
		#endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.ElementList = new System.Windows.Forms.ListView();
			this.ElementPID = new System.Windows.Forms.ColumnHeader();
			this.ElementType = new System.Windows.Forms.ColumnHeader();
			this.CamText = new System.Windows.Forms.Label();
			this.stiGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
			this.MCDProRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.MCDPlusRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.ApplyButton = new Stimulsoft.Controls.StiButton();
			this.RemoveElement = new Stimulsoft.Controls.StiButton();
			this.AddElement = new Stimulsoft.Controls.StiButton();
			this.RemoveAll = new Stimulsoft.Controls.StiButton();
			this.RemoveService = new Stimulsoft.Controls.StiButton();
			this.Cam2 = new Stimulsoft.Controls.StiButton();
			this.Cam1 = new Stimulsoft.Controls.StiButton();
			this.Cam3 = new Stimulsoft.Controls.StiButton();
			this.Cam4 = new Stimulsoft.Controls.StiButton();
			this.MCDEnabled = new Stimulsoft.Controls.StiCheckBox();
			this.ServicePID = new System.Windows.Forms.ColumnHeader();
			this.ServiceName = new System.Windows.Forms.ColumnHeader();
			this.ServiceList = new System.Windows.Forms.ListView();
			this.EsFilterModeGroup = new Stimulsoft.Controls.StiGroupBox();
			this.EsFilterAutoRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.EsFilterManualRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.stiGroupBox1.SuspendLayout();
			this.EsFilterModeGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(208, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Services List";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(384, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Elementary Streams List";
			// 
			// ElementList
			// 
			this.ElementList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ElementPID,
            this.ElementType});
			this.ElementList.FullRowSelect = true;
			this.ElementList.GridLines = true;
			this.ElementList.Location = new System.Drawing.Point(368, 64);
			this.ElementList.Name = "ElementList";
			this.ElementList.Size = new System.Drawing.Size(152, 264);
			this.ElementList.TabIndex = 3;
			this.ElementList.UseCompatibleStateImageBehavior = false;
			this.ElementList.View = System.Windows.Forms.View.Details;
			// 
			// ElementPID
			// 
			this.ElementPID.Text = "PID";
			this.ElementPID.Width = 63;
			// 
			// ElementType
			// 
			this.ElementType.Text = "Type";
			this.ElementType.Width = 85;
			// 
			// CamText
			// 
			this.CamText.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.CamText.Location = new System.Drawing.Point(288, 16);
			this.CamText.Name = "CamText";
			this.CamText.Size = new System.Drawing.Size(64, 24);
			this.CamText.TabIndex = 13;
			this.CamText.Text = "Cams";
			// 
			// stiGroupBox1
			// 
			this.stiGroupBox1.Controls.Add(this.MCDProRadioButton);
			this.stiGroupBox1.Controls.Add(this.MCDPlusRadioButton);
			this.stiGroupBox1.Location = new System.Drawing.Point(8, 188);
			this.stiGroupBox1.Name = "stiGroupBox1";
			this.stiGroupBox1.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.stiGroupBox1.ResHeight = 0;
			this.stiGroupBox1.Size = new System.Drawing.Size(136, 72);
			this.stiGroupBox1.TabIndex = 30;
			this.stiGroupBox1.Text = "MCD Mode";
			// 
			// MCDProRadioButton
			// 
			this.MCDProRadioButton.Flat = true;
			this.MCDProRadioButton.Image = null;
			this.MCDProRadioButton.Location = new System.Drawing.Point(16, 48);
			this.MCDProRadioButton.Name = "MCDProRadioButton";
			this.MCDProRadioButton.Size = new System.Drawing.Size(104, 16);
			this.MCDProRadioButton.TabIndex = 1;
			this.MCDProRadioButton.Text = "MCD Pro";
			// 
			// MCDPlusRadioButton
			// 
			this.MCDPlusRadioButton.Flat = true;
			this.MCDPlusRadioButton.Image = null;
			this.MCDPlusRadioButton.Location = new System.Drawing.Point(16, 24);
			this.MCDPlusRadioButton.Name = "MCDPlusRadioButton";
			this.MCDPlusRadioButton.Size = new System.Drawing.Size(104, 16);
			this.MCDPlusRadioButton.TabIndex = 0;
			this.MCDPlusRadioButton.Text = "MCD Plus";
			// 
			// ApplyButton
			// 
			this.ApplyButton.Location = new System.Drawing.Point(24, 376);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new System.Drawing.Size(72, 24);
			this.ApplyButton.TabIndex = 26;
			this.ApplyButton.Text = "Apply";
			this.ApplyButton.UseVisualStyleBackColor = false;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// RemoveElement
			// 
			this.RemoveElement.Location = new System.Drawing.Point(456, 344);
			this.RemoveElement.Name = "RemoveElement";
			this.RemoveElement.Size = new System.Drawing.Size(64, 24);
			this.RemoveElement.TabIndex = 25;
			this.RemoveElement.Text = "Remove";
			this.RemoveElement.UseVisualStyleBackColor = false;
			this.RemoveElement.Click += new System.EventHandler(this.RemoveElement_Click);
			// 
			// AddElement
			// 
			this.AddElement.Location = new System.Drawing.Point(376, 344);
			this.AddElement.Name = "AddElement";
			this.AddElement.Size = new System.Drawing.Size(64, 24);
			this.AddElement.TabIndex = 24;
			this.AddElement.Text = "Add";
			this.AddElement.UseVisualStyleBackColor = false;
			this.AddElement.Click += new System.EventHandler(this.AddElement_Click);
			// 
			// RemoveAll
			// 
			this.RemoveAll.Location = new System.Drawing.Point(265, 344);
			this.RemoveAll.Name = "RemoveAll";
			this.RemoveAll.Size = new System.Drawing.Size(72, 24);
			this.RemoveAll.TabIndex = 23;
			this.RemoveAll.Text = "Remove All";
			this.RemoveAll.UseVisualStyleBackColor = false;
			this.RemoveAll.Click += new System.EventHandler(this.RemoveAll_Click);
			// 
			// RemoveService
			// 
			this.RemoveService.Location = new System.Drawing.Point(154, 344);
			this.RemoveService.Name = "RemoveService";
			this.RemoveService.Size = new System.Drawing.Size(96, 24);
			this.RemoveService.TabIndex = 22;
			this.RemoveService.Text = "Remove Service";
			this.RemoveService.UseVisualStyleBackColor = false;
			this.RemoveService.Click += new System.EventHandler(this.RemoveService_Click);
			// 
			// Cam2
			// 
			this.Cam2.Location = new System.Drawing.Point(88, 65);
			this.Cam2.Name = "Cam2";
			this.Cam2.Size = new System.Drawing.Size(48, 21);
			this.Cam2.TabIndex = 21;
			this.Cam2.Text = "Cam2";
			this.Cam2.UseVisualStyleBackColor = false;
			this.Cam2.Click += new System.EventHandler(this.Cam2_Click);
			// 
			// Cam1
			// 
			this.Cam1.Location = new System.Drawing.Point(24, 65);
			this.Cam1.Name = "Cam1";
			this.Cam1.Size = new System.Drawing.Size(48, 21);
			this.Cam1.TabIndex = 20;
			this.Cam1.Text = "Cam 1";
			this.Cam1.UseVisualStyleBackColor = false;
			this.Cam1.Click += new System.EventHandler(this.Cam1_Click);
			// 
			// Cam3
			// 
			this.Cam3.Location = new System.Drawing.Point(24, 105);
			this.Cam3.Name = "Cam3";
			this.Cam3.Size = new System.Drawing.Size(48, 21);
			this.Cam3.TabIndex = 32;
			this.Cam3.Text = "Cam 3";
			this.Cam3.UseVisualStyleBackColor = false;
			this.Cam3.Click += new System.EventHandler(this.Cam3_Click);
			// 
			// Cam4
			// 
			this.Cam4.Location = new System.Drawing.Point(88, 105);
			this.Cam4.Name = "Cam4";
			this.Cam4.Size = new System.Drawing.Size(48, 21);
			this.Cam4.TabIndex = 33;
			this.Cam4.Text = "Cam 4";
			this.Cam4.UseVisualStyleBackColor = false;
			this.Cam4.Click += new System.EventHandler(this.Cam4_Click);
			// 
			// MCDEnabled
			// 
			this.MCDEnabled.Image = null;
			this.MCDEnabled.Location = new System.Drawing.Point(24, 160);
			this.MCDEnabled.Name = "MCDEnabled";
			this.MCDEnabled.Size = new System.Drawing.Size(96, 16);
			this.MCDEnabled.TabIndex = 28;
			this.MCDEnabled.Text = "MCD Enabled";
			// 
			// ServicePID
			// 
			this.ServicePID.Text = "ID";
			this.ServicePID.Width = 56;
			// 
			// ServiceName
			// 
			this.ServiceName.Text = "Name";
			this.ServiceName.Width = 107;
			// 
			// ServiceList
			// 
			this.ServiceList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ServicePID,
            this.ServiceName});
			this.ServiceList.FullRowSelect = true;
			this.ServiceList.GridLines = true;
			this.ServiceList.Location = new System.Drawing.Point(160, 64);
			this.ServiceList.MultiSelect = false;
			this.ServiceList.Name = "ServiceList";
			this.ServiceList.Size = new System.Drawing.Size(168, 264);
			this.ServiceList.TabIndex = 19;
			this.ServiceList.UseCompatibleStateImageBehavior = false;
			this.ServiceList.View = System.Windows.Forms.View.Details;
			this.ServiceList.SelectedIndexChanged += new System.EventHandler(this.ServiceList_SelectedIndexChanged);
			// 
			// EsFilterModeGroup
			// 
			this.EsFilterModeGroup.Controls.Add(this.EsFilterAutoRadioButton);
			this.EsFilterModeGroup.Controls.Add(this.EsFilterManualRadioButton);
			this.EsFilterModeGroup.Location = new System.Drawing.Point(10, 280);
			this.EsFilterModeGroup.Name = "EsFilterModeGroup";
			this.EsFilterModeGroup.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.EsFilterModeGroup.ResHeight = 0;
			this.EsFilterModeGroup.Size = new System.Drawing.Size(136, 72);
			this.EsFilterModeGroup.TabIndex = 34;
			this.EsFilterModeGroup.Text = "ES Filter Mode";
			// 
			// EsFilterAutoRadioButton
			// 
			this.EsFilterAutoRadioButton.Flat = true;
			this.EsFilterAutoRadioButton.Image = null;
			this.EsFilterAutoRadioButton.Location = new System.Drawing.Point(16, 48);
			this.EsFilterAutoRadioButton.Name = "EsFilterAutoRadioButton";
			this.EsFilterAutoRadioButton.Size = new System.Drawing.Size(104, 16);
			this.EsFilterAutoRadioButton.TabIndex = 1;
			this.EsFilterAutoRadioButton.Text = "Auto Mode";
			// 
			// EsFilterManualRadioButton
			// 
			this.EsFilterManualRadioButton.Flat = true;
			this.EsFilterManualRadioButton.Image = null;
			this.EsFilterManualRadioButton.Location = new System.Drawing.Point(16, 24);
			this.EsFilterManualRadioButton.Name = "EsFilterManualRadioButton";
			this.EsFilterManualRadioButton.Size = new System.Drawing.Size(104, 16);
			this.EsFilterManualRadioButton.TabIndex = 0;
			this.EsFilterManualRadioButton.Text = "Manual Mode";
			// 
			// MX_Xtream_MCDForm
			// 
			this.Controls.Add(this.EsFilterModeGroup);
			this.Controls.Add(this.Cam4);
			this.Controls.Add(this.Cam3);
			this.Controls.Add(this.stiGroupBox1);
			this.Controls.Add(this.MCDEnabled);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.RemoveElement);
			this.Controls.Add(this.AddElement);
			this.Controls.Add(this.RemoveAll);
			this.Controls.Add(this.RemoveService);
			this.Controls.Add(this.Cam2);
			this.Controls.Add(this.Cam1);
			this.Controls.Add(this.ServiceList);
			this.Controls.Add(this.CamText);
			this.Controls.Add(this.ElementList);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "MX_Xtream_MCDForm";
			this.Size = new System.Drawing.Size(568, 414);
			this.stiGroupBox1.ResumeLayout(false);
			this.EsFilterModeGroup.ResumeLayout(false);
			this.ResumeLayout(false);

        }
		#endregion
		#region Code taken from MXServicesForm
		/// <summary>
		/// Lists the PIDs of the selected service with the raw integer type; with nothing selected
		/// the list is left empty.
		/// </summary>
		private void UpdateElements()
		{
			ElementList.Items.Clear();
			if(ServiceList.SelectedItems.Count > 0)
			{
				for(int i = 0; i < m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].NumberOfCurrPids; i++)
				{
					ListViewItem temp = new ListViewItem(MXConfig.DecToStringHexOrDec((UInt32)m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i].PID));
					temp.SubItems.Add(m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i].Type.ToString());
					ElementList.Items.Add(temp);
				}
			}	
		}

		/// <summary>
		/// Switches to slot camN and reloads that slot from the device. Unapplied edits to the
		/// other slots are kept, but those of slot camN are replaced.
		/// </summary>
		private void Cam_Click(int camN)
		{
			// CamNumber changes before the send, so after a failed send the tab still points at
			// the new slot.
			CamNumber = camN;
			MCDMX1_2_RequestMessage temp = new MCDMX1_2_RequestMessage(CamNumber);
			if(false == m_Unit.Communicator.SendMXMessage(temp, m_Unit.Alias, false))
			{
				m_Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
				return;
			}
			// Merges the reply: slot camN is deep-copied into m_CamClass, and every other reply
			// entry is replaced by the local object itself, not a copy, so the pack loaded into
			// the unit carries the local edits.
			for (int i = 0; i < temp.DataPack.Cam.Length; i++)
			{
				if (i == camN)
				{
					m_CamClass[CamNumber] = DuplicateSingleCamClass(temp.DataPack.Cam[CamNumber]);
				}
				else
					temp.DataPack.Cam[i] = m_CamClass[i];
			}
			m_Unit.LoadFromMCDDataPack(temp.DataPack);
			this.ProjectMCDDataPackToUI(camN, m_Unit.SaveToMCDDataPack() as MX1_2_MCDDataPack);
		}

		private void Cam1_Click(object sender, System.EventArgs e)
		{
			this.Cam_Click(0);
		}

		private void Cam2_Click(object sender, System.EventArgs e)
		{
			this.Cam_Click(1);
		}

        private void Cam3_Click(object sender, System.EventArgs e)
        {
            this.Cam_Click(2);
        }

        private void Cam4_Click(object sender, System.EventArgs e)
        {
            this.Cam_Click(3);
        }

        private void AddElement_Click(object sender, System.EventArgs e)
		{
            int EsmuxId;
            // Each slot maps to a fixed id that is passed to both the service loader and the
            // dialog; an out-of-range CamNumber falls back to slot 0's id.
            switch (CamNumber)
            {
                case 0: EsmuxId = 17;
                    break;
                case 1: EsmuxId = 18;
                    break;
                case 2: EsmuxId = 27;
                    break;
                case 3: EsmuxId = 28;
                    break;
                default: EsmuxId = 17;
                    break;
            }
			MXServicesForm temp = new MXServicesForm(m_Unit.LoadServicesForMX1_2_MCD(EsmuxId), EsmuxId, m_Unit.Communicator, MXServiceFormOpenType.MCDMode, m_Unit.Alias, MXType.MX1_2);
			if (temp.ShowDialog() == DialogResult.OK)
			{
				bool bServFound = false;
				int  ChoicePidIndex = -1;
				bool bNewService = true;
				// Each selected element is filed under its service. When an existing service is
				// matched and differs from the service of the previous element, its old PIDs are
				// dropped first. Example: an existing service holding 3 PIDs, hit by two selected
				// elements in a row, ends with exactly those 2.
				for(int j = 0; j < temp.SelectedElements.Count; j++)
				{
					bServFound = false;
					for (int i = 0; i < m_CamClass[CamNumber].CurrServInSlot; i++)
					{
						if (Convert.ToInt32(temp.ElementsService[j]) == m_CamClass[CamNumber].ServList[i].ServiceID)
						{
							bServFound = true;
							if (ChoicePidIndex != i)// previous service not the same
								bNewService = true;
							ChoicePidIndex = i;
							break;	
						}						
					}
					if (bServFound) // same old service
					{
						if (bNewService)
						{
							bNewService = false;
							// Resetting the count makes the dialog's selection replace the
							// service's old PIDs rather than append to them.
							m_CamClass[CamNumber].ServList[ChoicePidIndex].NumberOfCurrPids = 0; // Jump on old pids
						}
						// The PID is written at index NumberOfCurrPids before the count is
						// incremented, keeping the used entries contiguous.
						if (m_CamClass[CamNumber].ServList[ChoicePidIndex].NumberOfCurrPids
							< MX1_2_MCDServList.MAX_MCD_ES_PER_SRV)
						{
							MCDPidList[] PidList = m_CamClass[CamNumber].ServList[ChoicePidIndex].PidList;
							int iTemp = m_CamClass[CamNumber].ServList[ChoicePidIndex].NumberOfCurrPids;
							PidList[iTemp].PID = (int)temp.SelectedElements[j].PID;
							PidList[iTemp].Type = (int)MXDataTypeConvertor.MXDataTypeToInt(temp.SelectedElements[j].StreamType);
							m_CamClass[CamNumber].ServList[ChoicePidIndex].PidList[(m_CamClass[CamNumber].ServList[ChoicePidIndex].NumberOfCurrPids)].OrigType = temp.SelectedElements[j].OrigStreamType;
							m_CamClass[CamNumber].ServList[ChoicePidIndex].NumberOfCurrPids++;
						}
						else
						{
							// Returning here keeps the elements already added in this batch in
							// m_CamClass but skips the list refresh below.
							MessageBox.Show("This Service Has Reached its maximum capacity", "Error");
							return;
						}
					}
					else
					{
						// A new service takes the next free entry at CurrServInSlot; clearing
						// bNewService makes further elements of this same service append instead
						// of resetting it.
						if (m_CamClass[CamNumber].CurrServInSlot < m_CamClass[CamNumber].MaxServInSlot)
						{
							ChoicePidIndex = m_CamClass[CamNumber].CurrServInSlot;
							bNewService = false;
							m_CamClass[CamNumber].ServList[ChoicePidIndex].ServiceID = Convert.ToInt32(temp.ElementsService[j]);
							m_CamClass[CamNumber].ServList[ChoicePidIndex].ServiceName = temp.ElementsServiceName[j];
							m_CamClass[CamNumber].ServList[ChoicePidIndex].PidList[0].PID = (int)temp.SelectedElements[j].PID;
							m_CamClass[CamNumber].ServList[ChoicePidIndex].PidList[0].Type = (int)MXDataTypeConvertor.MXDataTypeToInt(temp.SelectedElements[j].StreamType);
							m_CamClass[CamNumber].ServList[m_CamClass[CamNumber].CurrServInSlot].PidList[0].OrigType = temp.SelectedElements[j].OrigStreamType;
							m_CamClass[CamNumber].ServList[ChoicePidIndex].NumberOfCurrPids = 1;
							m_CamClass[CamNumber].CurrServInSlot++;
						}
						else
						{
							MessageBox.Show("This Cam Slot Has Reached its maximum capacity", "Error");
							return;
						}
					}
				}
			}
			// Redraws from m_CamClass; the saved pack only supplies MCDMode, so the enabled
			// checkbox keeps its current state.
			this.ProjectMCDDataPackToUI(CamNumber, this.SaveUIToMCDDataPack());
			UpdateElements();
		}

		/// <summary>
		/// Removes the selected PID by shifting later entries down one and decrementing the count.
		/// Example: with 4 PIDs and index 1 removed, entries 2 and 3 move to 1 and 2, and the count
		/// becomes 3. A service must be selected, since the element list is filled only from a
		/// selected service.
		/// </summary>
		private void RemoveElement_Click(object sender, System.EventArgs e)
		{
			if(ElementList.SelectedItems.Count > 0)
			{
				for(int i = ElementList.SelectedItems[0].Index + 1; i < m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].NumberOfCurrPids; i++)
				{
					m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i - 1].PID = m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i].PID;
					m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i - 1].Type = m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i].Type;
					m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i - 1].OrigType = m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i].OrigType;
				}
				m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].NumberOfCurrPids -= 1;
				UpdateElements();
			}
		}

		private void OnSelectedItemChange(object sender, System.EventArgs e)
		{
			UpdateElements();
		}

		/// <summary>
		/// Removes the selected service by shifting later services down one; ServiceList allows a
		/// single selection, so only one service goes at a time.
		/// </summary>
		private void RemoveService_Click(object sender, System.EventArgs e)
		{
			if(ServiceList.SelectedItems.Count > 0)
			{
				for(int i = ServiceList.SelectedItems[0].Index + 1; i < m_CamClass[CamNumber].CurrServInSlot; i++)
				{
					m_CamClass[CamNumber].ServList[i - 1].NumberOfCurrPids = m_CamClass[CamNumber].ServList[i].NumberOfCurrPids;
					m_CamClass[CamNumber].ServList[i - 1].ServiceID = m_CamClass[CamNumber].ServList[i].ServiceID;
					m_CamClass[CamNumber].ServList[i - 1].ServiceName = m_CamClass[CamNumber].ServList[i].ServiceName;
					// Only the PIDs in use are moved; entries beyond NumberOfCurrPids in the lower
					// slot keep older values, but they are ignored.
					for(int j = 0; j < m_CamClass[CamNumber].ServList[i].NumberOfCurrPids; j++)
					{
						m_CamClass[CamNumber].ServList[i - 1].PidList[j].PID = m_CamClass[CamNumber].ServList[i].PidList[j].PID;
						m_CamClass[CamNumber].ServList[i - 1].PidList[j].Type = m_CamClass[CamNumber].ServList[i].PidList[j].Type;
						m_CamClass[CamNumber].ServList[i - 1].PidList[j].OrigType = m_CamClass[CamNumber].ServList[i].PidList[j].OrigType;
					}
				}
				m_CamClass[CamNumber].CurrServInSlot--;
				this.ProjectMCDDataPackToUI(CamNumber, this.SaveUIToMCDDataPack());
			}
		}

		/// <summary>
		/// Sends the whole pack built from the UI as a command; m_CamClass itself is left as it is.
		/// </summary>
		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			MCDMX1_2_CommandMessage temp = new MCDMX1_2_CommandMessage(this.SaveUIToMCDDataPack());
			if(false == m_Unit.Communicator.SendMXMessage(temp, m_Unit.Alias, false))
			{
				m_Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
				return;
			}
			// The unit takes the pack held by the command message after the send.
			m_Unit.LoadFromMCDDataPack(temp.DataPack);
		}
		#endregion
		#region IUITab Members

		/// <summary>
		/// Refreshes the tab when it is shown by requesting slot data from the device with a single
		/// reused message.
		/// </summary>
		public void GotSelected()
		{
			
			MCDMX1_2_RequestMessage temp = new MCDMX1_2_RequestMessage();
			// Requests SlotID 1 and then 0; each reply is loaded into the unit and replaces all of
			// m_CamClass, so the slot 0 reply is the one that remains.
			for(int i = 1; i >= 0; i--)
			{
				temp.DataPack.SlotID = i;
				if(false == m_Unit.Communicator.SendMXMessage(temp, m_Unit.Alias, false))
				{
					m_Unit.Connected = false;
					m_ConnectionLossHandler.HandleConnectionLoss();
					return;
				}
				m_Unit.LoadFromMCDDataPack(temp.DataPack);
				m_CamClass = DuplicateCamClass(temp.DataPack.Cam);
			}
			// The lists are drawn for CamNumber even though the last request was for slot 0.
			this.ProjectMCDDataPackToUI(CamNumber, temp.DataPack);
		}

		public MX1_2_FormType GetFormType()
		{
			return m_FormType;
		}

		#endregion

		/// <summary>
		/// Clearing only the count leaves the old service entries in place; they are ignored
		/// because every loop stops at CurrServInSlot.
		/// </summary>
		private void RemoveAll_Click(object sender, System.EventArgs e)
		{
            m_CamClass[CamNumber].CurrServInSlot = 0;
			// MCDMode comes from the unit's stored pack here, so the enabled checkbox returns to
			// the last loaded value.
			this.ProjectMCDDataPackToUI(CamNumber, this.m_Unit.SaveToMCDDataPack() as MX1_2_MCDDataPack);
		}

        /// <summary>
        /// Like UpdateElements, but it shows each type through the type convertor as text.
        /// </summary>
        private void ServiceList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ElementList.Items.Clear();
            if (ServiceList.SelectedItems.Count > 0)
            {
                // The extra bound stops the loop at MAX_MCD_ES_PER_SRV even if NumberOfCurrPids
                // holds a larger value.
                for (int i = 0; i < m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].NumberOfCurrPids
                                   && i < MX1_2_MCDServList.MAX_MCD_ES_PER_SRV; i++)
                {
                    ListViewItem temp = new ListViewItem(MXConfig.DecToStringHexOrDec((UInt32)m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i].PID));
                    temp.SubItems.Add(MXDataTypeConvertor.MXDataTypeToString(MXDataTypeConvertor.
                                                IntToMXDataType((uint)m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i].Type)));
                    ElementList.Items.Add(temp);
                }
            }
        }
    }
}
