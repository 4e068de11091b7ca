/*
 * Edits the MCD settings of a unit's two CAM slots. The form keeps a working copy of both slots in
 * m_CamClass, built by copying data packs held by the unit. When a slot button is clicked or the
 * tab is selected, the form asks the device for fresh settings, loads the reply into the unit and
 * redraws the lists. Service and stream edits change m_CamClass directly. SaveUIToMCDDataPack
 * merges that copy with the controls of the shown slot, and Apply sends the result as a command.
 * CamNumber (0 or 1) picks the slot the handlers read and write, so it must match the slot last
 * drawn.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MXWatcher;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXWatcher
{
	/// <summary>
	/// Implements IUITab so the hosting window can call GotSelected when the tab is shown and
	/// GetFormType to identify it.
	/// </summary>
	public class MX1_2_MCDForm : System.Windows.Forms.UserControl, IUITab
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ColumnHeader ElementPID;
		private System.Windows.Forms.ColumnHeader ElementType;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ListView ElementList;

		/// <summary>
		/// Builds a new array of the same length, then copies each slot's counters and modes field
		/// by field. It copies the first MaxServInSlot services and, for each of them, all
		/// MAX_MCD_ES_PER_SRV stream entries, whatever NumberOfCurrPids says. It relies on the
		/// default constructor having allocated ServList and PidList, because it indexes them right
		/// after construction.
		/// </summary>
		private MXMessageClasses.DataPacks.MX1_2_CamClass[] DuplicateCamClass( MXMessageClasses.DataPacks.MX1_2_CamClass[] CamToDuplicate )
		{
			int i, j, k;
			MXMessageClasses.DataPacks.MX1_2_CamClass[] ReturnedCamClass = new MXMessageClasses.DataPacks.MX1_2_CamClass[CamToDuplicate.Length];
			
			// Every entry is created first so the copy loop below can write into its service and
			// stream entries.
			for( i = 0; i < ReturnedCamClass.Length; i++ )
				ReturnedCamClass[i] = new MXMessageClasses.DataPacks.MX1_2_CamClass();

			for( i = 0; i < ReturnedCamClass.Length; i++ )
			{
				ReturnedCamClass[i].CurrServInSlot = CamToDuplicate[i].CurrServInSlot;
				ReturnedCamClass[i].MaxServInSlot = CamToDuplicate[i].MaxServInSlot;
				ReturnedCamClass[i].MCDDecMode = CamToDuplicate[i].MCDDecMode;
				ReturnedCamClass[i].MCDEsFilter = CamToDuplicate[i].MCDEsFilter;
				
				// The bound is MaxServInSlot, not CurrServInSlot, so unused service entries up to
				// the limit are copied too.
				for( j = 0; j < CamToDuplicate[i].MaxServInSlot; j++ )
				{
					ReturnedCamClass[i].ServList[j].NumberOfCurrPids = CamToDuplicate[i].ServList[j].NumberOfCurrPids;
					ReturnedCamClass[i].ServList[j].ServiceID = CamToDuplicate[i].ServList[j].ServiceID;
					ReturnedCamClass[i].ServList[j].ServiceName = CamToDuplicate[i].ServList[j].ServiceName;
					for( k = 0; k < MXMessageClasses.DataPacks.MX1_2_MCDServList.MAX_MCD_ES_PER_SRV; k++ )
					{
						ReturnedCamClass[i].ServList[j].PidList[k].PID = CamToDuplicate[i].ServList[j].PidList[k].PID;
						ReturnedCamClass[i].ServList[j].PidList[k].Type = CamToDuplicate[i].ServList[j].PidList[k].Type;
						ReturnedCamClass[i].ServList[j].PidList[k].OrigType = CamToDuplicate[i].ServList[j].PidList[k].OrigType;
					}
				}
			}
			return ReturnedCamClass;
		}

		/// <summary>
		/// Copies a single slot the same way DuplicateCamClass copies each one. The slot handlers
		/// use it to take only the requested slot out of the device's reply.
		/// </summary>
		private MXMessageClasses.DataPacks.MX1_2_CamClass DuplicateSingleCamClass( MXMessageClasses.DataPacks.MX1_2_CamClass CamToDuplicate )
		{
			int i, j;
			MXMessageClasses.DataPacks.MX1_2_CamClass ReturnedCamClass = new MXMessageClasses.DataPacks.MX1_2_CamClass();
			ReturnedCamClass.CurrServInSlot = CamToDuplicate.CurrServInSlot;
			ReturnedCamClass.MaxServInSlot = CamToDuplicate.MaxServInSlot;
			ReturnedCamClass.MCDDecMode = CamToDuplicate.MCDDecMode;
			ReturnedCamClass.MCDEsFilter = CamToDuplicate.MCDEsFilter;
			
			for( i = 0; i < CamToDuplicate.MaxServInSlot; i++ )
			{
				ReturnedCamClass.ServList[i].NumberOfCurrPids = CamToDuplicate.ServList[i].NumberOfCurrPids;
				ReturnedCamClass.ServList[i].ServiceID = CamToDuplicate.ServList[i].ServiceID;
				ReturnedCamClass.ServList[i].ServiceName = CamToDuplicate.ServList[i].ServiceName;
				for( j = 0; j < MXMessageClasses.DataPacks.MX1_2_MCDServList.MAX_MCD_ES_PER_SRV; j++ )
				{
					ReturnedCamClass.ServList[i].PidList[j].PID = CamToDuplicate.ServList[i].PidList[j].PID;
					ReturnedCamClass.ServList[i].PidList[j].Type = CamToDuplicate.ServList[i].PidList[j].Type;
					ReturnedCamClass.ServList[i].PidList[j].OrigType = CamToDuplicate.ServList[i].PidList[j].OrigType;
				}
			}
			return ReturnedCamClass;
		}

		/// <summary>
		/// True only for values 1 through 5 inclusive. For example, 5 gives true, while 0 and 6
		/// give false.
		/// </summary>
		private bool IsBoardInput( byte InputByte )
		{
			if( InputByte >= 1 && InputByte <= 5 )
				return true;
			else
				return false;

		}

		/// <summary>
		/// This required designer variable.
		/// </summary>
		private System.Windows.Forms.Label CamText;
		/// <summary>
		/// Unit whose stored data packs seed the form. It is loaded again after each successful
		/// request or command.
		/// </summary>
		private MXFramework.MXUnit m_Unit;
		private System.ComponentModel.Container components = null;
		private IConnectionLossHandler m_ConnectionLossHandler;
		/// <summary>
		/// Working copy of both slots, indexed by CamNumber. Edits go here first and reach the
		/// device only through Apply.
		/// </summary>
		private MXMessageClasses.DataPacks.MX1_2_CamClass[] m_CamClass;
		private System.Windows.Forms.ListView ServiceList;
		/// <summary>
		/// Filled by the constructor with the indexes of qualifying hardware inputs. Entries past
		/// the count found stay 0.
		/// </summary>
		private byte[] CurrInputs = new byte[12];
		private System.Windows.Forms.ColumnHeader ServicePID;
		private System.Windows.Forms.ColumnHeader ServiceName;
		/// <summary>
		/// Slot currently shown: 0 for the first button, 1 for the second.
		/// </summary>
		private int CamNumber;
		/// <summary>
		/// One label per hardware input, indexed like HwInputType and written by InputArranger.
		/// </summary>
		private string[] InputStrings = new string[32];
		private Stimulsoft.Controls.StiButton Cam1;
		private Stimulsoft.Controls.StiButton Cam2;
		private Stimulsoft.Controls.StiButton RemoveService;
		private Stimulsoft.Controls.StiButton RemoveAll;
		private Stimulsoft.Controls.StiButton AddElement;
		private Stimulsoft.Controls.StiButton RemoveElement;
		private Stimulsoft.Controls.StiButton ApplyButton;
		private Stimulsoft.Controls.StiCheckBox MCDEnabled;
		private Stimulsoft.Controls.StiTextBox MaxServInSlot;
		private Stimulsoft.Controls.StiGroupBox stiGroupBox1;
		private Stimulsoft.Controls.StiRadioButton MCDPlusRadioButton;
		private Stimulsoft.Controls.StiRadioButton MCDProRadioButton;
		private MXFramework.IMXWatcherConfig MXConfig;
		// add new elements for use with MCD 1.2
		// ES Filter Mode GroupBox
		private Stimulsoft.Controls.StiGroupBox EsFilterModeGroup;
		private Stimulsoft.Controls.StiRadioButton EsFilterAutoRadioButton;
		private Stimulsoft.Controls.StiRadioButton EsFilterManualRadioButton;

		private MX1_2_FormType m_FormType = MX1_2_FormType.MX1_2_MCDFormType;

		/// <summary>
		/// Gives each input a label made of its type text and a running number kept per type. For
		/// example, the types ASI, QPSK, ASI get the numbers 1, 1 and 2. Types not listed in the
		/// switch, such as an empty input, leave their entry untouched. Inputs must have no more
		/// than 32 entries, because InputStrings has 32 slots.
		/// </summary>
		private void InputArranger( MXFramework.MX1_2_InputType[] Inputs )
		{
			int PolInCounter = 1;
			int BalInCounter = 1;
			int BnsInCounter = 1;
			int M2tInCounter = 1;
			int ApInCounter = 1;
			int DvbInCounter = 1;
			int HevcCounter = 1;
			int AvcCounter = 1;
			int UdpCounter = 1;
			int AudioCounter = 1;
			int AncCounter = 1;
			int VbidCounter = 1;

			for( int i = 0; i < Inputs.Length; i++ )
			{
				switch(Inputs[i])
				{
					case MXFramework.MX1_2_InputType.HW_INPUT_ASI:
						InputStrings[i] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString( Inputs[i] ) + " " + PolInCounter.ToString();
						PolInCounter++;
						break;
					case MXFramework.MX1_2_InputType.HW_INPUT_FASI:
						InputStrings[i] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString( Inputs[i] ) + " " + BalInCounter.ToString();
						BalInCounter++;
						break;
					case MXFramework.MX1_2_InputType.HW_INPUT_QPSK:
						InputStrings[i] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString( Inputs[i] ) + " " + BnsInCounter.ToString();
						BnsInCounter++;
						break;
					case MXFramework.MX1_2_InputType.HW_INPUT_8PSK:
						InputStrings[i] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString( Inputs[i] ) + " " + M2tInCounter.ToString();
						M2tInCounter++;
						break;
					case MXFramework.MX1_2_InputType.HW_INPUT_QAM:
						InputStrings[i] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString( Inputs[i] ) + " " + ApInCounter.ToString();
						ApInCounter++;
						break;
					case MXFramework.MX1_2_InputType.HW_INPUT_DS3:
						InputStrings[i] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString( Inputs[i] ) + " " + DvbInCounter.ToString();
						DvbInCounter++;
						break;
					case MXFramework.MX1_2_InputType.HW_INPUT_E3:
						InputStrings[i] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString( Inputs[i] ) + " " + HevcCounter.ToString();
						HevcCounter++;
						break;
					case MXFramework.MX1_2_InputType.HW_INPUT_DVBT:
						InputStrings[i] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString( Inputs[i] ) + " " + AvcCounter.ToString();
						AvcCounter++;
						break;
					case MXFramework.MX1_2_InputType.HW_INPUT_DVB_S2:
						InputStrings[i] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString( Inputs[i] ) + " " + UdpCounter.ToString();
						UdpCounter++;
						break;
					case MXFramework.MX1_2_InputType.HW_INPUT_GE:
						InputStrings[i] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString( Inputs[i] ) + " " + AudioCounter.ToString();
						AudioCounter++;
						break;
					case MXFramework.MX1_2_InputType.HW_INPUT_IP:
						InputStrings[i] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString( Inputs[i] ) + " " + AncCounter.ToString();
						AncCounter++;
						break;
					case MXFramework.MX1_2_InputType.HW_INPUT_HDD:
						InputStrings[i] = MXFramework.MX1_2_InputTypeConvertor.MX1_2_InputTypeToString( Inputs[i] ) + " " + VbidCounter.ToString();
						VbidCounter++;
						break;
				}
			}
		}
		/// <summary>
		/// Order matters. InitializeComponent must create the controls before anything writes to
		/// them, and m_CamClass must be filled before ProjectMCDDataPackToUI, which reads it. The
		/// initial copy comes from the unit's stored packs rather than a device read; GotSelected
		/// refreshes it later.
		/// </summary>
		public MX1_2_MCDForm( MXUnit ForUnit, IConnectionLossHandler ConnectionLossHandler)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			MXConfig = MXFramework.MXWatcherConfigGetter.GetConfig();
			m_Unit = ForUnit;
			m_ConnectionLossHandler = ConnectionLossHandler;

			// Slot 0 is shown first.
			CamNumber = 0;
			
			m_CamClass = new MXMessageClasses.DataPacks.MX1_2_CamClass[2];
			m_CamClass = DuplicateCamClass( ((MXMessageClasses.DataPacks.MX1_2_MCDDataPack)m_Unit.SaveToMCDDataPack()).Cam );
			InputArranger( ((MXMessageClasses.DataPacks.MX1_2_ConfigDataPack)m_Unit.SaveToConfigDataPack()).HwInputType );
			// Only MCDMode is taken from this pack; everything else is drawn from m_CamClass.
			ProjectMCDDataPackToUI( CamNumber, (MXMessageClasses.DataPacks.MX1_2_MCDDataPack)m_Unit.SaveToMCDDataPack() );

			// Collects the indexes among the first six inputs whose type is present and is neither
			// IP nor HDD. For example, the types ASI, NONE, IP, QAM store 0 and 3, leaving j at 2.
			int j = 0;
			for ( byte i = 0; i < 6; i++ )
				if ( ((MXMessageClasses.DataPacks.MX1_2_ConfigDataPack)m_Unit.SaveToConfigDataPack()).HwInputType[i] != MXFramework.MX1_2_InputType.HW_INPUT_NONE && ((MXMessageClasses.DataPacks.MX1_2_ConfigDataPack)m_Unit.SaveToConfigDataPack()).HwInputType[i] != MXFramework.MX1_2_InputType.HW_INPUT_IP && ((MXMessageClasses.DataPacks.MX1_2_ConfigDataPack)m_Unit.SaveToConfigDataPack()).HwInputType[i] != MXFramework.MX1_2_InputType.HW_INPUT_HDD )
				{
					CurrInputs[j] = i;
					j++;
				}
			
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes designer components only on an explicit dispose, not during finalization.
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
		/// Clears both lists and redraws them from m_CamClass[CamNum]. Only the first
		/// CurrServInSlot services are listed, and service IDs are formatted through MXConfig.
		/// Because the element list is emptied and the service list rebuilt, no service stays
		/// selected, and no streams show until one is picked.
		/// </summary>
		public void ProjectMCDDataPackToUI( int CamNum, MXMessageClasses.DataPacks.MX1_2_MCDDataPack DataPackToProject )
		{
			ElementList.Items.Clear();
			ServiceList.Items.Clear();

			MaxServInSlot.Text = m_CamClass[CamNum].MaxServInSlot.ToString();

			for( int i = 0; i < m_CamClass[CamNum].CurrServInSlot; i++ )
			{
				ListViewItem LVI = new ListViewItem( MXConfig.DecToStringHexOrDec( (uint)m_CamClass[CamNum].ServList[i].ServiceID ) );
				LVI.SubItems.Add( m_CamClass[CamNum].ServList[i].ServiceName );
				ServiceList.Items.Add( LVI );
			}
			// MCDMode is the only value read from the pack argument, so callers decide whether the
			// checkbox keeps its state or reverts to the unit's stored value.
			if( DataPackToProject.MCDMode == true )
				MCDEnabled.Checked = true;
			else
				MCDEnabled.Checked = false;

			// Slot indexes are zero based, so slot 0 is labelled "CAM 1".
			CamText.Text = "CAM " + (CamNum + 1).ToString();

			// The group is shown only for slots that report a filter mode.
			if( MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_NOT_PRESENT != m_CamClass[CamNum].MCDEsFilter )
			{
				this.EsFilterModeGroup.Visible = true;
				this.EsFilterAutoRadioButton.Checked = MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_ON == m_CamClass[CamNum].MCDEsFilter;
				this.EsFilterManualRadioButton.Checked = MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_OFF == m_CamClass[CamNum].MCDEsFilter;
			}
			else
				this.EsFilterModeGroup.Visible = false;

			// Any mode other than MCD_PRO is shown as MCD Plus.
			if( m_CamClass[CamNum].MCDDecMode == MX1_2_MCDDecMode.MCD_PRO )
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
		/// Starts from a copy of both slots so the returned pack does not share entries with
		/// m_CamClass. It then overwrites the shown slot's settings from the controls and fills the
		/// pack-wide fields. The result feeds both Apply and the redraws after service edits.
		/// </summary>
		public MX1_2_MCDDataPack SaveUIToMCDDataPack()
		{
			MX1_2_MCDDataPack ReturnedDataPack = new MX1_2_MCDDataPack();
			ReturnedDataPack.Cam = DuplicateCamClass( m_CamClass );
			// Only the shown slot takes the service limit, decoding mode and filter mode from the
			// controls. The other slot goes out exactly as it is held locally. Text that is empty
			// or not a number in the range 0 to 65535 keeps the held limit.
			ushort MaxServices;
			if( UInt16.TryParse( MaxServInSlot.Text, out MaxServices ) )
				ReturnedDataPack.Cam[CamNumber].MaxServInSlot = MaxServices;

			if( MCDProRadioButton.Checked == true )
				ReturnedDataPack.Cam[CamNumber].MCDDecMode = MX1_2_MCDDecMode.MCD_PRO;
			else
				ReturnedDataPack.Cam[CamNumber].MCDDecMode = MX1_2_MCDDecMode.MCD_PLUS;

			// The group's visibility serves as the flag for whether the slot has a filter mode,
			// matching ProjectMCDDataPackToUI. A hidden group writes NOT_PRESENT back. A visible
			// group with Auto unchecked gives OFF, even if neither button is checked.
			if( this.EsFilterModeGroup.Visible == true )
			{
				if( this.EsFilterAutoRadioButton.Checked )
					ReturnedDataPack.Cam[CamNumber].MCDEsFilter = MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_ON;
				else
					ReturnedDataPack.Cam[CamNumber].MCDEsFilter = MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_OFF;			
			}
			else
			{
				ReturnedDataPack.Cam[CamNumber].MCDEsFilter = MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_NOT_PRESENT;
			}

			// The form has no control for the input, so it is taken from the unit's stored pack.
			ReturnedDataPack.MCDInput = ((MXMessageClasses.DataPacks.MX1_2_MCDDataPack)m_Unit.SaveToMCDDataPack()).MCDInput;
			ReturnedDataPack.MCDMode = MCDEnabled.Checked;
			// Tells the receiver which slot the control values apply to.
			ReturnedDataPack.SlotID = CamNumber;
			
			return ReturnedDataPack;
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
			this.ServiceList = new System.Windows.Forms.ListView();
			this.ServicePID = new System.Windows.Forms.ColumnHeader();
			this.ServiceName = new System.Windows.Forms.ColumnHeader();
			this.stiGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
			this.MCDProRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.MCDPlusRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.MaxServInSlot = new Stimulsoft.Controls.StiTextBox();
			this.MCDEnabled = new Stimulsoft.Controls.StiCheckBox();
			this.ApplyButton = new Stimulsoft.Controls.StiButton();
			this.RemoveElement = new Stimulsoft.Controls.StiButton();
			this.AddElement = new Stimulsoft.Controls.StiButton();
			this.RemoveAll = new Stimulsoft.Controls.StiButton();
			this.RemoveService = new Stimulsoft.Controls.StiButton();
			this.Cam2 = new Stimulsoft.Controls.StiButton();
			this.Cam1 = new Stimulsoft.Controls.StiButton();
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
			this.CamText.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.CamText.Location = new System.Drawing.Point(288, 16);
			this.CamText.Name = "CamText";
			this.CamText.Size = new System.Drawing.Size(64, 24);
			this.CamText.TabIndex = 13;
			this.CamText.Text = "Cam ";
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
			// stiGroupBox1
			// 
			this.stiGroupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.MCDProRadioButton,
																					   this.MCDPlusRadioButton});
			this.stiGroupBox1.Location = new System.Drawing.Point(8, 155);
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
			// MaxServInSlot
			// 
			this.MaxServInSlot.Location = new System.Drawing.Point(56, 96);
			this.MaxServInSlot.Name = "MaxServInSlot";
			this.MaxServInSlot.Size = new System.Drawing.Size(40, 20);
			this.MaxServInSlot.TabIndex = 29;
			// 
			// MCDEnabled
			// 
			this.MCDEnabled.Image = null;
			this.MCDEnabled.Location = new System.Drawing.Point(24, 130);
			this.MCDEnabled.Name = "MCDEnabled";
			this.MCDEnabled.Size = new System.Drawing.Size(104, 16);
			this.MCDEnabled.TabIndex = 28;
			this.MCDEnabled.Text = "MCD Enabled";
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
			this.RemoveService.Location = new System.Drawing.Point(144, 344);
			this.RemoveService.Name = "RemoveService";
			this.RemoveService.Size = new System.Drawing.Size(115, 24);
			this.RemoveService.TabIndex = 22;
			this.RemoveService.Text = "Remove Service";
			this.RemoveService.UseVisualStyleBackColor = false;
			this.RemoveService.Click += new System.EventHandler(this.RemoveService_Click);
			// 
			// Cam2
			// 
			this.Cam2.Location = new System.Drawing.Point(88, 24);
			this.Cam2.Name = "Cam2";
			this.Cam2.Size = new System.Drawing.Size(56, 24);
			this.Cam2.TabIndex = 21;
			this.Cam2.Text = "Cam 2";
			this.Cam2.UseVisualStyleBackColor = false;
			this.Cam2.Click += new System.EventHandler(this.Cam2_Click);
			// 
			// Cam1
			// 
			this.Cam1.Location = new System.Drawing.Point(24, 24);
			this.Cam1.Name = "Cam1";
			this.Cam1.Size = new System.Drawing.Size(54, 24);
			this.Cam1.TabIndex = 20;
			this.Cam1.Text = "Cam 1";
			this.Cam1.UseVisualStyleBackColor = false;
			this.Cam1.Click += new System.EventHandler(this.Cam1_Click);
			// 
			// EsFilterModeGroup
			// 
			this.EsFilterModeGroup.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.EsFilterAutoRadioButton,
																							this.EsFilterManualRadioButton});
			this.EsFilterModeGroup.Location = new System.Drawing.Point(8, 239);
			this.EsFilterModeGroup.Name = "EsFilterModeGroup";
			this.EsFilterModeGroup.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.EsFilterModeGroup.ResHeight = 0;
			this.EsFilterModeGroup.Size = new System.Drawing.Size(136, 72);
			this.EsFilterModeGroup.TabIndex = 30;
			this.EsFilterModeGroup.Text = "ES Filter Mode";
			this.EsFilterModeGroup.Visible = false;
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
			// MX1_2_MCDForm
			// 
			this.Controls.Add(this.EsFilterModeGroup);
			this.Controls.Add(this.stiGroupBox1);
			this.Controls.Add(this.MaxServInSlot);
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
			this.Controls.Add(this.label3);
			this.Controls.Add(this.ElementList);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "MX1_2_MCDForm";
			this.Size = new System.Drawing.Size(568, 414);
			this.stiGroupBox1.ResumeLayout(false);
			this.EsFilterModeGroup.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Lists the streams of the selected service, with the type as a raw number.
		/// ServiceList_SelectedIndexChanged does the same job but shows a type name and also stops
		/// at MAX_MCD_ES_PER_SRV.
		/// </summary>
		private void UpdateElements( )
		{
			ElementList.Items.Clear();
			if( ServiceList.SelectedItems.Count > 0 )
			{
				ListViewItem i;
				for( int j = 0; j < m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].NumberOfCurrPids; j++ )
				{
					i = new ListViewItem( MXConfig.DecToStringHexOrDec( (uint)m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[j].PID ) );
					i.SubItems.Add( m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[j].Type.ToString() );
					ElementList.Items.Add( i );
				}
			}
		}

		/// <summary>
		/// CamNumber is set before the request is built, so the request names slot 0. If sending
		/// fails, the unit is marked disconnected and the loss handler runs. CamNumber is then
		/// already changed, while m_CamClass and the display stay as they were.
		/// </summary>
		private void Cam1_Click(object sender, System.EventArgs e)
		{
			CamNumber = 0;
			
			MXMessageClasses.MCDMX1_2_RequestMessage Message = new MCDMX1_2_RequestMessage( CamNumber );
			if( !m_Unit.Communicator.SendMXMessage( Message, m_Unit.Alias,false ))
			{
				m_Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
				return;
			}
			// Only the requested slot is taken from the reply.
			m_CamClass[CamNumber] = DuplicateSingleCamClass( Message.DataPack.Cam[CamNumber] );
			// The other slot (1-CamNumber maps 0 to 1 and 1 to 0) is overwritten with the local
			// copy before loading, so the unit's stored pack keeps local, unapplied edits of that
			// slot.
			Message.DataPack.Cam[1-CamNumber] = m_CamClass[1-CamNumber];
			m_Unit.LoadFromMCDDataPack( Message.DataPack );
			ProjectMCDDataPackToUI( CamNumber, (MXMessageClasses.DataPacks.MX1_2_MCDDataPack)m_Unit.SaveToMCDDataPack() );
		}

		/// <summary>
		/// Same steps as Cam1_Click for slot 1.
		/// </summary>
		private void Cam2_Click(object sender, System.EventArgs e)
		{
			CamNumber = 1;
			
			MXMessageClasses.MCDMX1_2_RequestMessage Message = new MCDMX1_2_RequestMessage( CamNumber );
			if( !m_Unit.Communicator.SendMXMessage( Message, m_Unit.Alias,false ))
			{
				m_Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
				return;
			}
			m_CamClass[CamNumber] = DuplicateSingleCamClass( Message.DataPack.Cam[CamNumber] );
			Message.DataPack.Cam[1-CamNumber] = m_CamClass[1-CamNumber];
			m_Unit.LoadFromMCDDataPack( Message.DataPack );
			ProjectMCDDataPackToUI( CamNumber, (MXMessageClasses.DataPacks.MX1_2_MCDDataPack)m_Unit.SaveToMCDDataPack() );
		}

		/// <summary>
		/// Opens the service picker and merges the choice into the shown slot. TsNum is 17 for slot
		/// 0 and 18 for slot 1. With no streams chosen, a service is added empty, or an existing
		/// one has its streams cleared. Otherwise each chosen stream goes to its service, which is
		/// created if needed. Any limit message returns at once without redrawing, and streams
		/// merged before it stay in m_CamClass.
		/// </summary>
		private void AddElement_Click(object sender, System.EventArgs e)
		{
			int TsNum = 17 + CamNumber;
			MXFramework.MXServicesForm ServicesForm = new MXServicesForm( m_Unit.LoadServicesForMX1_2_MCD( TsNum ), TsNum, m_Unit.Communicator, MXServiceFormOpenType.MCDMode, m_Unit.Alias, MXType.MX1_2 );
			if( ServicesForm.ShowDialog() == DialogResult.OK )
			{
				bool ServExists = false;
				int Index = -1;
				bool Modified = true;
				//cam full checkup
				if( ServicesForm.SelectedElements.Count == 0 )  // case where a service is added w/o selecting any element
				{
					// Index is the position of the service in the shown slot, or -1 when it is
					// new.
					Index = FindService( m_CamClass[CamNumber], ServicesForm.SelectedService.ServiceID );
					ServExists = Index != -1;
					if( ServExists )
						m_CamClass[CamNumber].ServList[Index].NumberOfCurrPids = 0;
					else
					{
						// A new service needs room both under the list size and under the slot's
						// own limit.
						if( (m_CamClass[CamNumber].CurrServInSlot >= MX1_2_MCDServList.MAX_MCD_SERVICE_LIST) || (m_CamClass[CamNumber].CurrServInSlot >= m_CamClass[CamNumber].MaxServInSlot ))
						{
							MessageBox.Show( "This Cam Slot Has Reached its maximum capacity", "Error" );
							return;
						}
						AddService( m_CamClass[CamNumber], ServicesForm.SelectedService );
					}
				}
				else
				{
					// Index and Modified track the service last written in this batch. The first
					// stream of a service resets its count to 0, so the chosen streams replace its
					// old ones. Later streams of the same service append. For example, A and B of
					// service 5 at index 0 give a count of 2. A service met again after another
					// one is reset again.
					for( int k = 0; k < ServicesForm.SelectedElements.Count; k++ )
					{
						ServExists = false;
						for( int i = 0; i < m_CamClass[CamNumber].CurrServInSlot; i++ )
						{
							// The picker gives service IDs in a form that Convert.ToInt32 turns
							// into the int held in ServiceID.
							if( m_CamClass[CamNumber].ServList[i].ServiceID == Convert.ToInt32( ServicesForm.ElementsService[k] ) )
							{
								ServExists = true;
								if( Index != i )
									Modified = true;
								Index = i;
								break;
							}
						}
						if( ServExists == true )
						{
							if( Modified )
							{
								Modified = false;
								// Clearing the count rather than the entries is enough, because
								// readers stop at NumberOfCurrPids.
								m_CamClass[CamNumber].ServList[Index].NumberOfCurrPids = 0;
							}
							if( (m_CamClass[CamNumber].ServList[Index].NumberOfCurrPids >= MX1_2_MCDServList.MAX_MCD_ES_PER_SRV) )
							{
								MessageBox.Show( "This Service Has Reached its maximum capacity", "Error" );
								return;				
							}
							else if( (m_CamClass[CamNumber].ServList[Index].NumberOfCurrPids >= MX1_2_MCDServList.MAX_MCD_SERVICE_LIST) )
							{
								MessageBox.Show( "This Service Has Reached its maximum capacity", "Error" );
								return;				
							}
							// The stream is written at the current count, which then grows by one.
							m_CamClass[CamNumber].ServList[Index].PidList[m_CamClass[CamNumber].ServList[Index].NumberOfCurrPids].PID = (int)ServicesForm.SelectedElements[k].PID;
							m_CamClass[CamNumber].ServList[Index].PidList[m_CamClass[CamNumber].ServList[Index].NumberOfCurrPids].Type = MXDataTypeConvertor.MXDataTypeToInt( ServicesForm.SelectedElements[k].StreamType );
							m_CamClass[CamNumber].ServList[Index].PidList[m_CamClass[CamNumber].ServList[Index].NumberOfCurrPids].OrigType = ServicesForm.SelectedElements[k].OrigStreamType;
							m_CamClass[CamNumber].ServList[Index].NumberOfCurrPids++;
						}
						else
						{
							// Slots that report no filter mode are also held to
							// MAX_MCD_SERV_PER_SLOT before the general limits below.
							if( MXFramework.MX1_2_MCDEsFilterMode.ES_AUTO_FILTER_MODE_NOT_PRESENT == m_CamClass[CamNumber].MCDEsFilter )
							{
								if( m_CamClass[CamNumber].CurrServInSlot >= MX1_2_MCDServList.MAX_MCD_SERV_PER_SLOT || ( m_CamClass[CamNumber].CurrServInSlot >= m_CamClass[CamNumber].MaxServInSlot ) )
								{
									MessageBox.Show( "This Cam Slot Has Reached its maximum capacity", "Error" );
									return;				
								}
							}
							if(m_CamClass[CamNumber].CurrServInSlot >= MX1_2_MCDServList.MAX_MCD_SERVICE_LIST || ( m_CamClass[CamNumber].CurrServInSlot >= m_CamClass[CamNumber].MaxServInSlot ))
							{
								MessageBox.Show( "This Cam Slot Has Reached its maximum capacity", "Error" );
								return;				
							}

							// Pointing Index at the new service with Modified false lets the next
							// streams of the same service append instead of resetting it.
							Index = m_CamClass[CamNumber].CurrServInSlot;
							Modified = false;
							m_CamClass[CamNumber].ServList[m_CamClass[CamNumber].CurrServInSlot].ServiceID = Convert.ToInt32( ServicesForm.ElementsService[k] );
							m_CamClass[CamNumber].ServList[m_CamClass[CamNumber].CurrServInSlot].ServiceName = ServicesForm.ElementsServiceName[k];
							m_CamClass[CamNumber].ServList[m_CamClass[CamNumber].CurrServInSlot].PidList[0].PID = (int)ServicesForm.SelectedElements[k].PID;
							m_CamClass[CamNumber].ServList[m_CamClass[CamNumber].CurrServInSlot].PidList[0].Type = MXDataTypeConvertor.MXDataTypeToInt( ServicesForm.SelectedElements[k].StreamType );
							m_CamClass[CamNumber].ServList[m_CamClass[CamNumber].CurrServInSlot].PidList[0].OrigType = ServicesForm.SelectedElements[k].OrigStreamType;
							m_CamClass[CamNumber].ServList[m_CamClass[CamNumber].CurrServInSlot].NumberOfCurrPids = 1;
							m_CamClass[CamNumber].CurrServInSlot++;
						}	
					}
				}
				// The list is rebuilt from a pack built from the current controls.
				ProjectMCDDataPackToUI( CamNumber, SaveUIToMCDDataPack() );
				UpdateElements();
			}
		}
		
		/// <summary>
		/// Appends the service with no streams at position CurrServInSlot. The caller must check
		/// capacity first, because nothing here does.
		/// </summary>
		private void AddService( MXMessageClasses.DataPacks.MX1_2_CamClass camClass, MXService SelectedService )
		{
			int i = camClass.CurrServInSlot;
			camClass.ServList[i].ServiceID = (int)SelectedService.ServiceID;
			camClass.ServList[i].ServiceName = SelectedService.ServiceName;
			camClass.ServList[i].NumberOfCurrPids = 0;
			camClass.CurrServInSlot++;
		}

		/// <summary>
		/// Linear search over the first CurrServInSlot services of the slot at CamNumber. Returns
		/// the first matching index, or -1 if none matches.
		/// </summary>
		private int FindService( MXMessageClasses.DataPacks.MX1_2_CamClass mX1_2_CamClass, uint ServiceID)
		{
			for( int i = 0; i < m_CamClass[CamNumber].CurrServInSlot; i++ )
			{
				if( m_CamClass[CamNumber].ServList[i].ServiceID == ServiceID )
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Needs a selected service as well, since ServiceList.SelectedItems[0] picks the service
		/// being edited. The stream list is only filled while a service is selected.
		/// </summary>
		private void RemoveElement_Click(object sender, System.EventArgs e)
		{
			if(ElementList.SelectedItems.Count > 0)
			{
				// Later streams are moved up one place to close the gap left by the removed one.
				for( int i = ( ElementList.SelectedItems[0].Index + 1 ); i < m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].NumberOfCurrPids; i++)
				{
					// Example: with 3 streams, removing index 0 copies 1 to 0 and 2 to 1, then the
					// count drops to 2. The old entry 2 remains but lies past the count.
					m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i-1].PID = m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i].PID;
					m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i-1].Type = m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i].Type;
					m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i-1].OrigType = m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[i].OrigType;
				}
				m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].NumberOfCurrPids--;
				UpdateElements();
			}
		}

		private void OnSelectedItemChange(object sender, System.EventArgs e)
		{
			UpdateElements();
		}

		/// <summary>
		/// Services after the selected one move up, the count drops, and the lists are redrawn from
		/// a pack built from the controls, so the MCD Enabled box keeps its state.
		/// </summary>
		private void RemoveService_Click(object sender, System.EventArgs e)
		{
			if( ServiceList.SelectedItems.Count > 0 )
			{
				// Later services are moved up one place. Only the streams a service uses are
				// copied, so stream entries past the count keep their old values.
				for(int i = ( ServiceList.SelectedItems[0].Index + 1 ); i < m_CamClass[CamNumber].CurrServInSlot; i++)
				{
					m_CamClass[CamNumber].ServList[i-1].NumberOfCurrPids = m_CamClass[CamNumber].ServList[i].NumberOfCurrPids;
					m_CamClass[CamNumber].ServList[i-1].ServiceID = m_CamClass[CamNumber].ServList[i].ServiceID;
					m_CamClass[CamNumber].ServList[i-1].ServiceName = m_CamClass[CamNumber].ServList[i].ServiceName;
					for( int j = 0; j < m_CamClass[CamNumber].ServList[i].NumberOfCurrPids; j++ )
					{
						m_CamClass[CamNumber].ServList[i-1].PidList[j].PID = m_CamClass[CamNumber].ServList[i].PidList[j].PID;
						m_CamClass[CamNumber].ServList[i-1].PidList[j].Type = m_CamClass[CamNumber].ServList[i].PidList[j].Type;
						m_CamClass[CamNumber].ServList[i-1].PidList[j].OrigType = m_CamClass[CamNumber].ServList[i].PidList[j].OrigType;
					}

				}
				// The last old entry stays in place but falls past CurrServInSlot.
				m_CamClass[CamNumber].CurrServInSlot--;
				ProjectMCDDataPackToUI(CamNumber, SaveUIToMCDDataPack());
			}
		}

		/// <summary>
		/// Sends the shown slot's control values together with the other slot as held locally. The
		/// unit is loaded only after a successful send. On failure it is marked disconnected and
		/// the loss handler runs.
		/// </summary>
		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			MXMessageClasses.MCDMX1_2_CommandMessage Message = new MCDMX1_2_CommandMessage( SaveUIToMCDDataPack() );
			if( !m_Unit.Communicator.SendMXMessage( Message, m_Unit.Alias,false ))
			{
				m_Unit.Connected = false;
				m_ConnectionLossHandler.HandleConnectionLoss();
				return;
			}
			m_Unit.LoadFromMCDDataPack( Message.DataPack );
		}


		#region IUITab Members

		/// <summary>
		/// Requests slot 1 and then slot 0 with one reused message. After each reply, the unit is
		/// loaded and the whole working copy is replaced, so the copy held at the end comes from
		/// the slot 0 reply. If a send fails, the method returns early: a failure on slot 1 changes
		/// nothing, and a failure on slot 0 leaves the slot 1 results.
		/// </summary>
		public void GotSelected()
		{
			MXMessageClasses.MCDMX1_2_RequestMessage Message = new MCDMX1_2_RequestMessage();
			for( int i = 1; i  >= 0; i-- )
			{
				Message.DataPack.SlotID = i;
				if( !m_Unit.Communicator.SendMXMessage( Message, m_Unit.Alias,false ))
				{
					m_Unit.Connected = false;
					m_ConnectionLossHandler.HandleConnectionLoss();
					return;
				}
				m_Unit.LoadFromMCDDataPack( Message.DataPack );
				m_CamClass = DuplicateCamClass( Message.DataPack.Cam );
			}
			// Redraws the slot already shown, so switching tabs does not change CamNumber.
			ProjectMCDDataPackToUI( CamNumber, Message.DataPack );

		}

		public MXFramework.MX1_2_FormType GetFormType()
		{
			return m_FormType;
		}



		#endregion

		/// <summary>
		/// Only the count is reset; the entries remain past it. The redraw takes MCDMode from the
		/// unit's stored pack, so the MCD Enabled box reverts to the stored value.
		/// </summary>
		private void RemoveAll_Click(object sender, System.EventArgs e)
		{
			m_CamClass[CamNumber].CurrServInSlot = 0;
			ProjectMCDDataPackToUI( CamNumber, (MXMessageClasses.DataPacks.MX1_2_MCDDataPack)m_Unit.SaveToMCDDataPack() );			
		}

		/// <summary>
		/// Wired to the service list. It shows each stream's PID and type name, bounded by both the
		/// service's count and MAX_MCD_ES_PER_SRV.
		/// </summary>
		private void ServiceList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ElementList.Items.Clear();
			if( ServiceList.SelectedItems.Count > 0 )
			{
				ListViewItem i;
				for( int j = 0; ( j < m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].NumberOfCurrPids ) && (j < MXMessageClasses.DataPacks.MX1_2_MCDServList.MAX_MCD_ES_PER_SRV); j++ )
				{
					i = new ListViewItem( MXConfig.DecToStringHexOrDec( (uint)m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[j].PID ) );
					i.SubItems.Add( MXFramework.MXDataTypeConvertor.MXDataTypeToString( MXDataTypeConvertor.IntToMXDataType( (uint)m_CamClass[CamNumber].ServList[ServiceList.SelectedItems[0].Index].PidList[j].Type ))  );
					ElementList.Items.Add( i );
				}
			}		
		}
  }
}
