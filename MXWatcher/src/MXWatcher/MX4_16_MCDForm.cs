/*
 * Edits the MCD service lists of an MX4_16 unit's two cams and sends them to the device. The
 * control keeps its own deep copy of both cams in m_CamClass. The Add, Remove and Remove All
 * buttons change only that copy, and ProjectMCDDataPackToUI redraws the lists from it while taking
 * the mode and input from whichever data pack it is given. Cam 1, Cam 2 and GotSelected request
 * fresh data through the unit's communicator and load it into the unit, and Apply sends
 * SaveUIToMCDDataPack's pack as a command. Each failed send marks the unit disconnected and calls
 * the connection-loss handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MXMessageClasses;
using MXMessageClasses.DataPacks;
using MXFramework;


namespace MXWatcher
{
	public class MX4_16_MCDForm : System.Windows.Forms.UserControl,IUITab
	{
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ColumnHeader ElementPID;
        private System.Windows.Forms.ColumnHeader ElementType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListView ElementList;
        private MXFramework.MXUnit m_Unit;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label CamText;
        private MXFramework.IConnectionLossHandler m_ConnectionLossHandler;
        /// <summary>
        /// Working copy of both cams, indexed by CamNumber. The editing buttons change only this
        /// copy, and it reaches the device only through Apply.
        /// </summary>
        private MX4_16_CamClass[] m_CamClass;
        /// <summary>
        /// Index of the cam on screen: Cam1_Click sets 0 and Cam2_Click sets 1. It also becomes the
        /// SlotID of every pack SaveUIToMCDDataPack builds.
        /// </summary>
        private int CamNumber;
        private Stimulsoft.Controls.StiButton Cam1;
        private Stimulsoft.Controls.StiButton Cam2;
        private Stimulsoft.Controls.StiTextBox MaxServInSlot;
        private Stimulsoft.Controls.StiComboBox MCDInput;
        private Stimulsoft.Controls.StiCheckBox MCDEnabled;
        private Stimulsoft.Controls.StiButton RemoveService;
        private Stimulsoft.Controls.StiButton RemoveAll;
        private Stimulsoft.Controls.StiButton AddElement;
        private Stimulsoft.Controls.StiButton RemoveElement;
        private Stimulsoft.Controls.StiButton ApplyButton;
        private Stimulsoft.Controls.StiListBox ServiceList;
        private IMXWatcherConfig MXConfig;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Never reassigned, so GetFormType always reports MX4_16_MCDFormType.
        /// </summary>
        private MX1_2_FormType m_FormType = MX1_2_FormType.MX4_16_MCDFormType;


        //**************************//
        public MX4_16_MCDForm(MXFramework.MXUnit ForUnit, MXFramework.IConnectionLossHandler ConnectionLossHandler)
        {
            // This must run first because ProjectMCDDataPackToUI writes into the controls it
            // creates.
            InitializeComponent();
            m_Unit = ForUnit;
            m_ConnectionLossHandler = ConnectionLossHandler;
            CamNumber = 0;
            m_CamClass = new MX4_16_CamClass[2];
            // A deep copy, so edits made here touch only objects this control created.
            m_CamClass = DuplicateCamClass( ((MX4_16_MCDDataPack)m_Unit.SaveToMCDDataPack()).Cam);
            
            // Fetched before projecting, because the service IDs are formatted through it.
            MXConfig = MXWatcherConfigGetter.GetConfig();
            ProjectMCDDataPackToUI(CamNumber, ((MX4_16_MCDDataPack)m_Unit.SaveToMCDDataPack()));
        }
            
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


        /// <summary>
        /// The service list and the maximum come from m_CamClass[CamNum], not from the pack's Cam
        /// array; only MCDMode and MCDInput are read from DataPackToProject. Services are added in
        /// index order 0..CurrServInSlot-1, so a list position equals its ServList index, which
        /// UpdateElements and the remove handlers rely on.
        /// </summary>
        public void ProjectMCDDataPackToUI(int CamNum,MX4_16_MCDDataPack DataPackToProject)
        {
            ElementList.Items.Clear();
            ServiceList.Items.Clear();
            MaxServInSlot.Text = m_CamClass[CamNum].MaxServInSlot.ToString();        
            for (int i = 0; i < m_CamClass[CamNum].CurrServInSlot; i++)
                ServiceList.Items.Add(MXConfig.DecToStringHexOrDec((uint)m_CamClass[CamNum].ServList[i].ServiceID));
            if (DataPackToProject.MCDMode == true)
                MCDEnabled.Checked  = true;
            else 
                MCDEnabled.Checked  = false;
            MCDInput.Text = MXInputTypeConvertor.MXInputTypeToString(DataPackToProject.MCDInput);
            // CamNum 1 gives "Cam 2".
            CamText.Text = "Cam " + (CamNum +1).ToString();
        }
      

      

        /// <summary>
        /// Builds a new pack from a deep copy of both cams plus the current box, combo and check
        /// values, with SlotID set to the shown cam.
        /// </summary>
        public MX4_16_MCDDataPack SaveUIToMCDDataPack()
        {
            MX4_16_MCDDataPack DataPackToReturn = new MX4_16_MCDDataPack();
            DataPackToReturn.Cam = DuplicateCamClass(m_CamClass);
            // Empty or non-numeric text, or values outside 0..65535, keep the held maximum.
            ushort MaxServices;
            // The typed maximum goes only into the returned pack and m_CamClass keeps its own
            // value. AddElement therefore checks against the held value, and any
            // ProjectMCDDataPackToUI call refills the box from m_CamClass.
            if (UInt16.TryParse(MaxServInSlot.Text, out MaxServices))
                DataPackToReturn.Cam[CamNumber].MaxServInSlot = MaxServices;

            DataPackToReturn.MCDInput = MXInputTypeConvertor.StringToMXInputType(MCDInput.Text);
            DataPackToReturn.MCDMode = MCDEnabled.Checked;
            DataPackToReturn.SlotID = CamNumber;
            return DataPackToReturn;
        }


        #region Copy
        /// <summary>
        /// Copies a cam array of any length field by field. The inner loops run over every slot up
        /// to MAX_MCD_SERV_LIST and MAX_MCD_ES_LIST, not just the used counts, so entries past the
        /// counts are copied too. Only fields are assigned, so this relies on a new MX4_16_CamClass
        /// already holding its ServList entries and their PidList entries.
        /// </summary>
        private MX4_16_CamClass[] DuplicateCamClass(MX4_16_CamClass[] CamToDuplicate)
        {
            MX4_16_CamClass[] DuplicatedCamClass = new MX4_16_CamClass[CamToDuplicate.Length];
            for (int i = 0; i < DuplicatedCamClass.Length; i++)
                DuplicatedCamClass[i] = new MX4_16_CamClass();

            for (int i = 0; i < DuplicatedCamClass.Length; i++)
            {
                DuplicatedCamClass[i].CurrServInSlot        = CamToDuplicate[i].CurrServInSlot;
                DuplicatedCamClass[i].MaxServInSlot         = CamToDuplicate[i].MaxServInSlot;
                for (int j = 0; j < MX4_16_MCDServList.MAX_MCD_SERV_LIST; j++)
                {
                    DuplicatedCamClass[i].ServList[j].NumberOfCurrPids  = CamToDuplicate[i].ServList[j].NumberOfCurrPids;
                    DuplicatedCamClass[i].ServList[j].ServiceID         = CamToDuplicate[i].ServList[j].ServiceID;
                    for (int k = 0; k < MX4_16_MCDServList.MAX_MCD_ES_LIST; k++)
                    {
                        DuplicatedCamClass[i].ServList[j].PidList[k].PID    = CamToDuplicate[i].ServList[j].PidList[k].PID;
                        DuplicatedCamClass[i].ServList[j].PidList[k].Type   = CamToDuplicate[i].ServList[j].PidList[k].Type;
                    }
                }
            }
            return DuplicatedCamClass;
        }

        /// <summary>
        /// The same copy as DuplicateCamClass for a single cam. The cam buttons use it to replace
        /// just the requested cam in m_CamClass.
        /// </summary>
        private MX4_16_CamClass DuplicateSingleCamClass(MX4_16_CamClass CamToDuplicate)
        {
            MX4_16_CamClass DuplicatedCamClass = new MX4_16_CamClass();
             
            DuplicatedCamClass.CurrServInSlot = CamToDuplicate.CurrServInSlot;
            DuplicatedCamClass.MaxServInSlot = CamToDuplicate.MaxServInSlot;
            for (int j = 0; j < MX4_16_MCDServList.MAX_MCD_SERV_LIST; j++)
            {
                DuplicatedCamClass.ServList[j].NumberOfCurrPids = CamToDuplicate.ServList[j].NumberOfCurrPids;
                DuplicatedCamClass.ServList[j].ServiceID = CamToDuplicate.ServList[j].ServiceID;
                for (int k = 0; k < MX4_16_MCDServList.MAX_MCD_ES_LIST; k++)
                {
                    DuplicatedCamClass.ServList[j].PidList[k].PID = CamToDuplicate.ServList[j].PidList[k].PID;
                    DuplicatedCamClass.ServList[j].PidList[k].Type = CamToDuplicate.ServList[j].PidList[k].Type;
                }
            }
            return DuplicatedCamClass;
        }
        #endregion


        /// <summary>
        /// Creates and places the controls and wires the handlers: the cam, Add, Remove, Remove All
        /// and Apply buttons through Click, and ServiceList through SelectedIndexChanged. The
        /// MCDInput combo offers three strings that MXInputTypeConvertor converts to and from the
        /// input type.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ElementList = new System.Windows.Forms.ListView();
            this.ElementPID = new System.Windows.Forms.ColumnHeader();
            this.ElementType = new System.Windows.Forms.ColumnHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.CamText = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.Cam1 = new Stimulsoft.Controls.StiButton();
            this.Cam2 = new Stimulsoft.Controls.StiButton();
            this.MaxServInSlot = new Stimulsoft.Controls.StiTextBox();
            this.MCDInput = new Stimulsoft.Controls.StiComboBox();
            this.MCDEnabled = new Stimulsoft.Controls.StiCheckBox();
            this.RemoveService = new Stimulsoft.Controls.StiButton();
            this.RemoveAll = new Stimulsoft.Controls.StiButton();
            this.AddElement = new Stimulsoft.Controls.StiButton();
            this.RemoveElement = new Stimulsoft.Controls.StiButton();
            this.ApplyButton = new Stimulsoft.Controls.StiButton();
            this.ServiceList = new Stimulsoft.Controls.StiListBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(184, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Service PID List";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(376, 40);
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
            this.ElementList.Location = new System.Drawing.Point(336, 64);
            this.ElementList.Name = "ElementList";
            this.ElementList.Size = new System.Drawing.Size(200, 264);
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
            this.ElementType.Width = 133;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(24, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 16);
            this.label3.TabIndex = 8;
            this.label3.Text = "Max Services In Slot:";
            // 
            // CamText
            // 
            this.CamText.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.CamText.Location = new System.Drawing.Point(288, 16);
            this.CamText.Name = "CamText";
            this.CamText.Size = new System.Drawing.Size(64, 24);
            this.CamText.TabIndex = 13;
            this.CamText.Text = "Cam ";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 144);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 16);
            this.label4.TabIndex = 14;
            this.label4.Text = "MCD Input:";
            // 
            // Cam1
            // 
            this.Cam1.Location = new System.Drawing.Point(24, 24);
            this.Cam1.Name = "Cam1";
            this.Cam1.Size = new System.Drawing.Size(48, 24);
            this.Cam1.TabIndex = 19;
            this.Cam1.Text = "Cam 1";
            this.Cam1.UseVisualStyleBackColor = false;
            this.Cam1.Click += new System.EventHandler(this.Cam1_Click);
            // 
            // Cam2
            // 
            this.Cam2.Location = new System.Drawing.Point(88, 24);
            this.Cam2.Name = "Cam2";
            this.Cam2.Size = new System.Drawing.Size(48, 24);
            this.Cam2.TabIndex = 20;
            this.Cam2.Text = "Cam 2";
            this.Cam2.UseVisualStyleBackColor = false;
            this.Cam2.Click += new System.EventHandler(this.Cam2_Click);
            // 
            // MaxServInSlot
            // 
            this.MaxServInSlot.Location = new System.Drawing.Point(56, 96);
            this.MaxServInSlot.Name = "MaxServInSlot";
            this.MaxServInSlot.Size = new System.Drawing.Size(40, 20);
            this.MaxServInSlot.TabIndex = 21;
            // 
            // MCDInput
            // 
            this.MCDInput.Items.AddRange(new object[] {
            "ASI 1",
            "ASI 2",
            "QPSK/QAM"});
            this.MCDInput.Location = new System.Drawing.Point(72, 144);
            this.MCDInput.Name = "MCDInput";
            this.MCDInput.Size = new System.Drawing.Size(80, 21);
            this.MCDInput.TabIndex = 22;
            // 
            // MCDEnabled
            // 
            this.MCDEnabled.Image = null;
            this.MCDEnabled.Location = new System.Drawing.Point(24, 192);
            this.MCDEnabled.Name = "MCDEnabled";
            this.MCDEnabled.Size = new System.Drawing.Size(96, 24);
            this.MCDEnabled.TabIndex = 23;
            this.MCDEnabled.Text = "MCD Enabled";
            // 
            // RemoveService
            // 
            this.RemoveService.Location = new System.Drawing.Point(160, 344);
            this.RemoveService.Name = "RemoveService";
            this.RemoveService.Size = new System.Drawing.Size(64, 24);
            this.RemoveService.TabIndex = 24;
            this.RemoveService.Text = "Remove";
            this.RemoveService.UseVisualStyleBackColor = false;
            this.RemoveService.Click += new System.EventHandler(this.RemoveService_Click);
            // 
            // RemoveAll
            // 
            this.RemoveAll.Location = new System.Drawing.Point(232, 344);
            this.RemoveAll.Name = "RemoveAll";
            this.RemoveAll.Size = new System.Drawing.Size(72, 24);
            this.RemoveAll.TabIndex = 25;
            this.RemoveAll.Text = "Remove All";
            this.RemoveAll.UseVisualStyleBackColor = false;
            this.RemoveAll.Click += new System.EventHandler(this.RemoveAll_Click);
            // 
            // AddElement
            // 
            this.AddElement.Location = new System.Drawing.Point(368, 344);
            this.AddElement.Name = "AddElement";
            this.AddElement.Size = new System.Drawing.Size(64, 24);
            this.AddElement.TabIndex = 26;
            this.AddElement.Text = "Add";
            this.AddElement.UseVisualStyleBackColor = false;
            this.AddElement.Click += new System.EventHandler(this.AddElement_Click);
            // 
            // RemoveElement
            // 
            this.RemoveElement.Location = new System.Drawing.Point(440, 344);
            this.RemoveElement.Name = "RemoveElement";
            this.RemoveElement.Size = new System.Drawing.Size(72, 24);
            this.RemoveElement.TabIndex = 27;
            this.RemoveElement.Text = "Remove";
            this.RemoveElement.UseVisualStyleBackColor = false;
            this.RemoveElement.Click += new System.EventHandler(this.RemoveElement_Click);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Location = new System.Drawing.Point(32, 376);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(64, 24);
            this.ApplyButton.TabIndex = 28;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = false;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // ServiceList
            // 
            this.ServiceList.Location = new System.Drawing.Point(160, 64);
            this.ServiceList.Name = "ServiceList";
            this.ServiceList.Size = new System.Drawing.Size(136, 264);
            this.ServiceList.TabIndex = 29;
            this.ServiceList.SelectedIndexChanged += new System.EventHandler(this.OnSelectedItemChange);
            // 
            // MX4_16_MCDForm
            // 
            this.Controls.Add(this.ServiceList);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.RemoveElement);
            this.Controls.Add(this.AddElement);
            this.Controls.Add(this.RemoveAll);
            this.Controls.Add(this.RemoveService);
            this.Controls.Add(this.MCDEnabled);
            this.Controls.Add(this.MCDInput);
            this.Controls.Add(this.MaxServInSlot);
            this.Controls.Add(this.Cam2);
            this.Controls.Add(this.Cam1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.CamText);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ElementList);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "MX4_16_MCDForm";
            this.Size = new System.Drawing.Size(568, 414);
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        #region OnEvents

        /// <summary>
        /// Refills the PID/type grid for the service selected in ServiceList, using its list
        /// position as the ServList index of the shown cam. With nothing selected, the grid stays
        /// empty.
        /// </summary>
        private void UpdateElements()
        {
            ElementList.Items.Clear();
            if (ServiceList.SelectedItems.Count > 0)
            {
                ListViewItem new_item;
                for (int i = 0; i < m_CamClass[CamNumber].ServList[ServiceList.SelectedIndex].NumberOfCurrPids; i++)
                {
                    new_item = new ListViewItem(MXConfig.DecToStringHexOrDec((uint)m_CamClass[CamNumber].ServList[ServiceList.SelectedIndex].PidList[i].PID));
                    new_item.SubItems.Add(MXConfig.DecToStringHexOrDec((uint)m_CamClass[CamNumber].ServList[ServiceList.SelectedIndex].PidList[i].Type));
                    ElementList.Items.Add(new_item);
                }
            } 
        }

        private void AddService_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// On success, only cam 0 in m_CamClass is replaced by a copy of the reply, which drops
        /// unapplied edits to it. The redraw takes mode and input from the unit's saved pack.
        /// </summary>
        private void Cam1_Click(object sender, EventArgs e)
        {
            CamNumber = 0;
            MCDMX4_16_RequestMessage GetDataPack = new MCDMX4_16_RequestMessage(CamNumber);
            if (m_Unit.Communicator.SendMXMessage(GetDataPack, m_Unit.Alias, false) == false)
            {
                m_Unit.Connected = false;
                m_ConnectionLossHandler.HandleConnectionLoss();
            }
            else
            {
                m_CamClass[CamNumber] = DuplicateSingleCamClass(GetDataPack.DataPack.Cam[CamNumber]);
                // 1-CamNumber picks the other cam (0 gives 1). This puts this control's stored
                // object itself into the reply, so the unit loads the device's cam 0 alongside the
                // local cam 1.
                GetDataPack.DataPack.Cam[1-CamNumber] = m_CamClass[1-CamNumber];
                m_Unit.LoadFromMCDDataPack(GetDataPack.DataPack);
                ProjectMCDDataPackToUI(CamNumber, (MX4_16_MCDDataPack)m_Unit.SaveToMCDDataPack()); 

            }
        }

        /// <summary>
        /// Mirrors Cam1_Click with CamNumber 1, so the unit ends up with the device's cam 1 and
        /// this control's cam 0.
        /// </summary>
        private void Cam2_Click(object sender, EventArgs e)
        {
            CamNumber = 1;
            MCDMX4_16_RequestMessage GetDataPack = new MCDMX4_16_RequestMessage(CamNumber);
            if (m_Unit.Communicator.SendMXMessage(GetDataPack, m_Unit.Alias, false)==false)
            {
                m_Unit.Connected = false;
                m_ConnectionLossHandler.HandleConnectionLoss();
            }
            else 
            {
                m_CamClass[CamNumber] = DuplicateSingleCamClass(GetDataPack.DataPack.Cam[CamNumber]);
                GetDataPack.DataPack.Cam[1-CamNumber] = m_CamClass[1-CamNumber];
                m_Unit.LoadFromMCDDataPack(GetDataPack.DataPack);
                ProjectMCDDataPackToUI(CamNumber, (MX4_16_MCDDataPack)m_Unit.SaveToMCDDataPack());               
            }
        }

        private void AddElement_Click(object sender, EventArgs e)
        {
            int UnitSlot = 4; // the value 4 actually is the unit slot on the MX4_16MCD diagram (the 4 combs from the right)

            // LoadServicesForMX4_16_Decoder and Decoders both take the zero-based index, here 3,
            // while the dialog is given the slot number 4 itself.
            m_Unit.LoadServicesForMX4_16_Decoder((UnitSlot - 1));
            MXDecoder SelectedMXDecoder = m_Unit.Decoders[(UnitSlot - 1)];

            MXServicesForm ElementSelector = new MXServicesForm(SelectedMXDecoder.DecoderServices, UnitSlot, m_Unit.Communicator,MXServiceFormOpenType.MCDMode,m_Unit.Alias,MXType.MX4_16);

            // ElementsService[i] is used as the service ID of SelectedElements[i], so the two
            // lists are read in step. The redraw at the end also runs when the dialog is
            // cancelled.
            if (ElementSelector.ShowDialog() == DialogResult.OK)
            {
                // found is reset for each selected element, so each is matched to its own service.
                bool found = false;
                int ServiceIndex = 0;
                int PidElementIndex;
                for(int i = 0;i<ElementSelector.SelectedElements.Count;i++)
                    {
                    found = false;
                    // Linear search of the used services for the element's service ID;
                    // ServiceIndex keeps the match.
                    for (PidElementIndex = 0; PidElementIndex < m_CamClass[CamNumber].CurrServInSlot; PidElementIndex++)
                        {
                            if (m_CamClass[CamNumber].ServList[PidElementIndex].ServiceID == Convert.ToInt32(ElementSelector.ElementsService[i]))
                            {
                                found = true;
                                ServiceIndex = PidElementIndex;
                                break;
                            }
                        }
                        if (found) //Service Exists
                        {
                            bool PidFound = false;
                            // A full service stops the whole pass, even when the element's PID is
                            // already in it.
                            if (m_CamClass[CamNumber].ServList[ServiceIndex].NumberOfCurrPids < MX4_16_MCDServList.MAX_MCD_ES_LIST)//we can add more pid to service
                            {
                                // Scans all used PIDs; a PID already present is skipped, so
                                // selecting the same element twice leaves one entry.
                                for (PidElementIndex = 0; PidElementIndex < m_CamClass[CamNumber].ServList[ServiceIndex].NumberOfCurrPids; PidElementIndex++)
                                {
                                    if (m_CamClass[CamNumber].ServList[ServiceIndex].PidList[PidElementIndex].PID == ElementSelector.SelectedElements[i].PID)
                                    {
                                        PidFound = true;
                                    }
                                }
                                if (!PidFound)//no pid found 
                                {
                                    // Appends at position NumberOfCurrPids, then raises the count.
                                    // For example, with 2 PIDs the new one lands in PidList[2] and
                                    // the count becomes 3.
                                    m_CamClass[CamNumber].ServList[ServiceIndex].PidList[m_CamClass[CamNumber].ServList[ServiceIndex].NumberOfCurrPids].PID = (int)ElementSelector.SelectedElements[i].PID;
                                    m_CamClass[CamNumber].ServList[ServiceIndex].PidList[m_CamClass[CamNumber].ServList[ServiceIndex].NumberOfCurrPids].Type = MXDataTypeConvertor.MXDataTypeToInt(ElementSelector.SelectedElements[i].StreamType);
                                    m_CamClass[CamNumber].ServList[ServiceIndex].NumberOfCurrPids++;
                                }
                            }
                            else
                            {
                                // Both capacity errors return before the redraw at the end, so
                                // elements merged earlier in this pass stay in m_CamClass without
                                // being shown until the next redraw.
                                MessageBox.Show("This Service Has Reached its maximum capacity", "Error");
                                return;
                            }
                        }
                        else
                        {
                            // A new service needs room under both the fixed MAX_MCD_SERV_LIST and
                            // the cam's held MaxServInSlot. For example, with MaxServInSlot 2 and
                            // two services already present, a third is refused. A new service
                            // starts with exactly one PID.
                            if ((m_CamClass[CamNumber].CurrServInSlot < MX4_16_MCDServList.MAX_MCD_SERV_LIST) && (m_CamClass[CamNumber].CurrServInSlot < m_CamClass[CamNumber].MaxServInSlot))
                            {
                                m_CamClass[CamNumber].ServList[m_CamClass[CamNumber].CurrServInSlot].ServiceID = Convert.ToInt32(ElementSelector.ElementsService[i]);
                                m_CamClass[CamNumber].ServList[m_CamClass[CamNumber].CurrServInSlot].PidList[0].PID = (int)ElementSelector.SelectedElements[i].PID;
                                m_CamClass[CamNumber].ServList[m_CamClass[CamNumber].CurrServInSlot].PidList[0].Type = MXDataTypeConvertor.MXDataTypeToInt(ElementSelector.SelectedElements[i].StreamType);
                                m_CamClass[CamNumber].ServList[m_CamClass[CamNumber].CurrServInSlot].NumberOfCurrPids = 1;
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
            // Passing SaveUIToMCDDataPack's pack keeps the shown mode and input, while the lists
            // come from m_CamClass. UpdateElements then refills the grid only if a service is
            // still selected.
            ProjectMCDDataPackToUI(CamNumber, this.SaveUIToMCDDataPack());
            UpdateElements();
        }

        /// <summary>
        /// Removes only the first selected row: later PIDs shift down one place and the count
        /// drops. For example, with PIDs [A,B,C] and row 0 removed, PidList becomes [B,C,C] with
        /// count 2, the last slot lying past the count. The row index serves as the PidList index
        /// because UpdateElements fills the grid in PidList order.
        /// </summary>
        private void RemoveElement_Click(object sender, EventArgs e)
        {
            if (ElementList.SelectedItems.Count > 0)
            {
                for (int i = (ElementList.SelectedItems[0].Index + 1); i < m_CamClass[CamNumber].ServList[ServiceList.SelectedIndex].NumberOfCurrPids; i++)
                {
                    m_CamClass[CamNumber].ServList[ServiceList.SelectedIndex].PidList[i - 1].PID = m_CamClass[CamNumber].ServList[ServiceList.SelectedIndex].PidList[i].PID;
                    m_CamClass[CamNumber].ServList[ServiceList.SelectedIndex].PidList[i - 1].Type = m_CamClass[CamNumber].ServList[ServiceList.SelectedIndex].PidList[i].Type;
                }
                m_CamClass[CamNumber].ServList[ServiceList.SelectedIndex].NumberOfCurrPids--;
                UpdateElements();
            }
        }

        private void OnSelectedItemChange(object sender, EventArgs e)
        {
            UpdateElements();
        }

        /// <summary>
        /// Shifts each later service down one place, copying its count, its ID and its used PIDs,
        /// then lowers CurrServInSlot. For example, removing service 0 of three moves 1 to 0 and 2
        /// to 1 and leaves the count at 2. The redraw keeps the shown mode and input, resets the
        /// maximum box from m_CamClass and empties the element grid.
        /// </summary>
        private void RemoveService_Click(object sender, EventArgs e)
        {
            if (ServiceList.SelectedItems.Count > 0)
            {
                for (int i = (ServiceList.SelectedIndex + 1); i < m_CamClass[CamNumber].CurrServInSlot; i++)
                {

                    m_CamClass[CamNumber].ServList[i - 1].NumberOfCurrPids = m_CamClass[CamNumber].ServList[i].NumberOfCurrPids;
                    m_CamClass[CamNumber].ServList[i - 1].ServiceID = m_CamClass[CamNumber].ServList[i].ServiceID;

                    for (int j = 0; j < m_CamClass[CamNumber].ServList[i].NumberOfCurrPids; j++)
                    {
                        m_CamClass[CamNumber].ServList[i - 1].PidList[j].PID = m_CamClass[CamNumber].ServList[i].PidList[j].PID;
                        m_CamClass[CamNumber].ServList[i - 1].PidList[j].Type = m_CamClass[CamNumber].ServList[i].PidList[j].Type;
                    }
                }
                m_CamClass[CamNumber].CurrServInSlot--;
                ProjectMCDDataPackToUI(CamNumber, this.SaveUIToMCDDataPack());
            }
        }

        /// <summary>
        /// Sends both cams with SlotID set to the shown cam. On success the unit loads the
        /// message's DataPack, while m_CamClass is left unchanged.
        /// </summary>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            MCDMX4_16_CommandMessage MCDMessage = new MCDMX4_16_CommandMessage(SaveUIToMCDDataPack());
            if (m_Unit.Communicator.SendMXMessage(MCDMessage, m_Unit.Alias, false) == false)
            {
                m_Unit.Connected = false;
                m_ConnectionLossHandler.HandleConnectionLoss();
            }
            else
            {
                m_Unit.LoadFromMCDDataPack(MCDMessage.DataPack);
            }
        }

        #endregion

        #region IUITab

        /// <summary>
        /// Requests slot 1 and then slot 0 with one reused request, loading each reply into the
        /// unit and replacing m_CamClass with a copy of the reply's cams. The slot-0 pass therefore
        /// sets the final working copy, and unapplied edits are dropped. A failed send returns at
        /// once and skips the redraw; otherwise the shown cam is drawn with the last reply's mode
        /// and input.
        /// </summary>
        public void GotSelected()
        {
            MCDMX4_16_RequestMessage GetDataPack = new MCDMX4_16_RequestMessage();
            for (int i = 1; i >= 0; i--)
            {
                GetDataPack.DataPack.SlotID = i;
                if (m_Unit.Communicator.SendMXMessage(GetDataPack, m_Unit.Alias, false) == false)
                {
                    m_Unit.Connected = false;
                    m_ConnectionLossHandler.HandleConnectionLoss();
                    return;
                }
                m_Unit.LoadFromMCDDataPack(GetDataPack.DataPack);
                m_CamClass = DuplicateCamClass(GetDataPack.DataPack.Cam);
            }
            ProjectMCDDataPackToUI(CamNumber, GetDataPack.DataPack);
        }

        public MX1_2_FormType GetFormType()
        {
            return m_FormType;
        }

        #endregion

        /// <summary>
        /// Clears only the shown cam by setting its count to zero; the old entries stay in ServList
        /// but fall outside the count. The redraw takes mode and input from the unit's saved pack,
        /// so unapplied on-screen changes to them are replaced.
        /// </summary>
        private void RemoveAll_Click(object sender, EventArgs e)
        {
            m_CamClass[CamNumber].CurrServInSlot = 0;
            ProjectMCDDataPackToUI(CamNumber, (MX4_16_MCDDataPack)m_Unit.SaveToMCDDataPack());

        }
	}
}
