/*
 * Shows four module slots of one unit side by side and moves their data between the unit and the
 * screen. ProjectDataPackToUI draws the unit's stored per-slot packs into labels, combo boxes and
 * CAS ID lists, and SaveUIToDataPack reads back only the input choices. GotSelected requests every
 * slot, stores each reply on the unit and then redraws. The Apply and Restart buttons build packs
 * from the unit's stored state plus the screen's inputs and send one slot's pack as a command.
 * Every method works through the shared m_Unit, and a failed send is passed to
 * m_ConnectionLossHandler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Controls;

using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;



namespace MXWatcher
{
	/// <summary>
	/// Tab showing up to four module slots of one unit. Slot data is read from the unit's stored
	/// packs and written back one slot per command message.
	/// </summary>
	public class MX_Xtream_CAMForm : System.Windows.Forms.UserControl, IMXUnitControl, IUITab
	{
        /// <summary>
        /// One group box per slot holds all of that slot's controls. The constructor disables the
        /// whole box when the slot's CAMCfg flag is false.
        /// </summary>
        private System.Windows.Forms.GroupBox CAM1GroupBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label CAM1StatusLabel;
        private System.Windows.Forms.Label CAM1ApplicType;
        private System.Windows.Forms.Label CAM1ApplicManufacturer;
        private System.Windows.Forms.Label CAM1NameLabel;
        private System.Windows.Forms.Label CAM2NameLabel;
        private System.Windows.Forms.Label CAM2ApplicManufacturer;
        private System.Windows.Forms.Label CAM2ApplicType;
        private System.Windows.Forms.Label CAM2StatusLabel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;

        /// <summary>
        /// Holds the unit whose stored packs, board inputs and communicator every method here uses.
        /// It is set only through the Unit property.
        /// </summary>
        private MXFramework.MXUnit                  m_Unit;
        /// <summary>
        /// Notified on every failed send, from GotSelected, ApplyButton and CAMReset alike.
        /// </summary>
        private IConnectionLossHandler              m_ConnectionLossHandler;
        /// <summary>
        /// Second slot's group, enabled or disabled by CAMCfg[1] in the constructor.
        /// </summary>
        private System.Windows.Forms.GroupBox CAM2GroupBox;
        private Stimulsoft.Controls.StiComboBox CAM1InputComboBox;
        private Stimulsoft.Controls.StiComboBox CAM2InputComboBox;
        private Stimulsoft.Controls.StiButton CAM1ApplyButton;
        private Stimulsoft.Controls.StiButton CAM2ApplyButton;
        private Stimulsoft.Controls.StiListBox CAM1CasIdsListBox;
        private Stimulsoft.Controls.StiListBox CAM2CasIdsListBox;

        /// <summary>
        /// Fixed at construction and returned unchanged by GetFormType. Nothing in this class
        /// assigns it again.
        /// </summary>
        private MX1_2_FormType                      m_FormType = MX1_2_FormType.MX1_2_CAMFormType;
        public  MXUnit                              Unit
        {
            get
            {
                return m_Unit;
            }
            set
            {
                m_Unit = value;
                // Setting the unit redraws all enabled slots from the unit's stored data. No
                // message is sent to the hardware here.
                ProjectDataPackToUI(m_Unit.SaveToCamDataPackArray());
            }
        }


        private Stimulsoft.Controls.StiButton CAM1ResetButton;
        private byte[] CurrInputs = new byte[32];

        private System.Windows.Forms.GroupBox CAM3GroupBox;
        private Stimulsoft.Controls.StiListBox CAM3CasIdsListBox;
        /// <summary>
        /// Despite its name, this is slot 3's Apply button. InitializeComponent wires its Click to
        /// CAM3ApplyButton_Click.
        /// </summary>
        private Stimulsoft.Controls.StiButton stiButton1;
        private Stimulsoft.Controls.StiComboBox CAM3InputComboBox;
        private System.Windows.Forms.Label CAM3NameLabel;
        private System.Windows.Forms.Label CAM3ApplicManufacturer;
        private System.Windows.Forms.Label CAM3ApplicType;
        private System.Windows.Forms.Label CAM3StatusLabel;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;

        private System.Windows.Forms.GroupBox CAM4GroupBox;
        private Stimulsoft.Controls.StiListBox CAM4CasIdsListBox;
        /// <summary>
        /// Slot 4's Apply button, wired to CAM4ApplyButton_Click.
        /// </summary>
        private Stimulsoft.Controls.StiButton stiButton2;
        private Stimulsoft.Controls.StiComboBox CAM4InputComboBox;
        private System.Windows.Forms.Label CAM4NameLabel;
        private System.Windows.Forms.Label CAM4ApplicManufacturer;
        private System.Windows.Forms.Label CAM4ApplicType;
        private System.Windows.Forms.Label CAM4StatusLabel;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        /// <summary>
        /// Slot 2's Restart button, wired to CAM2ResetButton_Click. stiButton4 and stiButton5 below
        /// are the Restart buttons of slots 3 and 4.
        /// </summary>
        private Stimulsoft.Controls.StiButton stiButton3;
        private Stimulsoft.Controls.StiButton stiButton4;
        private Stimulsoft.Controls.StiButton stiButton5;
        private System.Windows.Forms.Label label32;
		/// <summary>
		/// Designer container. It is disposed in Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// ForUnit must not be null, because the Unit setter calls into it at once. The unit's
		/// config pack must also be an MX1_2_ConfigDataPack, since the as-casts below are
		/// dereferenced without a check.
		/// </summary>
		public MX_Xtream_CAMForm(MXUnit ForUnit, IConnectionLossHandler ConnectionLossHandler)
		{
			InitializeComponent();

            m_ConnectionLossHandler = ConnectionLossHandler;
            // Unit must be assigned after the designer controls exist and before the input lists
            // are filled. The setter draws the current slot data onto those controls straight
            // away.
            Unit = ForUnit;

            // Each slot's list offers every available input except the slot's own name, so a
            // module cannot be chosen as its own source. The names must match those used by
            // BoardInputs.
            CAM1InputComboBox.Items.AddRange(Unit.BoardInputs.GetAvailableInputsExluding(new string[1]{ "CAM 1" }, null));
            // Same exclusion for slot 2: its list leaves out "CAM 2" but still offers "CAM 1".
            CAM2InputComboBox.Items.AddRange(Unit.BoardInputs.GetAvailableInputsExluding(new string[1]{ "CAM 2" }, null));
            CAM3InputComboBox.Items.AddRange(Unit.BoardInputs.GetAvailableInputsExluding(new string[1] { "CAM 3" }, null));
            CAM4InputComboBox.Items.AddRange(Unit.BoardInputs.GetAvailableInputsExluding(new string[1] { "CAM 4" }, null));

            // A slot not enabled in the unit's CAMCfg has its whole group disabled. Its labels
            // stay empty until the cascade in ProjectDataPackToUI reaches it.
            if (!((Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).CAMCfg[0])) CAM1GroupBox.Enabled = false;
            // SaveToConfigDataPack is called again for each slot check rather than cached. Each
            // test therefore reads whatever the unit returns at that moment.
            if (!((Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).CAMCfg[1])) CAM2GroupBox.Enabled = false;
            if (!((Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).CAMCfg[2])) CAM3GroupBox.Enabled = false;
            if (!((Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).CAMCfg[3])) CAM4GroupBox.Enabled = false;
		}
		/// <summary>
		/// True only for the ASI inputs listed below. Any other input value, including ones added
		/// to the enum later, returns false.
		/// </summary>
		private bool IsBoardInput(MX1_2_CamInput inp)
		{
			// Fifteen hardware input values map to true. The check is used only for slot 3's
			// application type label.
			switch(inp)
			{
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_1:
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_2:
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_3:
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_4:
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_5:
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_6:
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_7:
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_8:
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_9:
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_10:
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_11:
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_12:
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_13:
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_14:
				case MX1_2_CamInput.GUI_CAM_HW_INPUT_15:        
					return true;
				// Every other value lands here, including any input that is not a hardware input.
				default:
					return false;
			}
		}
		/// <summary>
		/// Expects at least four packs, indexed by zero-based slot number. The CAS ID lists are
		/// cleared before refilling, so a slot reporting zero IDs shows an empty list. Each ID is
		/// shown as upper-case hex, for example 2816 becomes "0xB00".
		/// </summary>
		private void ProjectDataPackToUI(MX1_2_CamDataPack[] DataPackToProject)
		{
            // Each slot is refreshed only when it is enabled in CAMCfg; a disabled slot keeps
            // whatever text it already shows.
            if ( (Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).CAMCfg[0] )
            {
                // The enum value is cast to byte before the name lookup. The combo box text is
                // therefore whatever BoardInputs maps that number to, and it need not be one of
                // the items added in the constructor.
                CAM1InputComboBox.Text  = Unit.BoardInputs.GetInputName((byte)DataPackToProject[0].InputSrc);
                CAM1ApplicType.Text     = DataPackToProject[0].ApplicType.ToString();
                CAM1NameLabel.Text      = DataPackToProject[0].MenuString;
                CAM1ApplicManufacturer.Text = DataPackToProject[0].ApplicManufacturer.ToString();
                CAM1StatusLabel.Text    = MX1_2_CamStateConvertor.MX1_2_CamStateToString(DataPackToProject[0].CamState);
                CAM1CasIdsListBox.Items.Clear();
                // The loop bound comes from NumOfCasIds, so CasId must hold at least that many
                // entries or the indexer throws. For example, NumOfCasIds 2 with CasId {256, 1280}
                // lists "0x100" and "0x500".
                for(int i = 0 ; i < DataPackToProject[0].NumOfCasIds; i ++)
                    CAM1CasIdsListBox.Items.Add("0x" + Convert.ToString((long)DataPackToProject[0].CasId[i],16).ToUpper());
            }

            // Slot 2 follows the same steps as slot 1, reading pack index 1.
            if ( (Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).CAMCfg[1] )
            {
                CAM2InputComboBox.Text = Unit.BoardInputs.GetInputName((byte)DataPackToProject[1].InputSrc);
                CAM2ApplicType.Text = DataPackToProject[1].ApplicType.ToString();
                CAM2NameLabel.Text = DataPackToProject[1].MenuString;
                CAM2ApplicManufacturer.Text = DataPackToProject[1].ApplicManufacturer.ToString();
                CAM2StatusLabel.Text = MX1_2_CamStateConvertor.MX1_2_CamStateToString(DataPackToProject[1].CamState);
                CAM2CasIdsListBox.Items.Clear();
                for(int i = 0 ; i < DataPackToProject[1].NumOfCasIds; i ++)
                {
                    CAM2CasIdsListBox.Items.Add("0x" + Convert.ToString((long)DataPackToProject[1].CasId[i],16).ToUpper());
                }
            }
                
            if ( (Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).CAMCfg[2] )
            {
                // Slot 3 differs from the others only in the application type line below.
                CAM3InputComboBox.Text = Unit.BoardInputs.GetInputName((byte)DataPackToProject[2].InputSrc);
                // For slot 3 only, the application type label is updated just when its
                // input is one of the ASI inputs listed in IsBoardInput. For any other
                // input it keeps its previous text.
                if (IsBoardInput(DataPackToProject[2].InputSrc))
                    CAM3ApplicType.Text = DataPackToProject[2].ApplicType.ToString();
                CAM3NameLabel.Text = DataPackToProject[2].MenuString;
                CAM3ApplicManufacturer.Text = DataPackToProject[2].ApplicManufacturer.ToString();
                CAM3StatusLabel.Text = MX1_2_CamStateConvertor.MX1_2_CamStateToString(DataPackToProject[2].CamState);
                CAM3CasIdsListBox.Items.Clear();
                for(int i = 0 ; i < DataPackToProject[2].NumOfCasIds; i ++)
                {
                    CAM3CasIdsListBox.Items.Add("0x" + Convert.ToString((long)DataPackToProject[2].CasId[i],16).ToUpper());
                }
            }
            

            // Slot 4 reads pack index 3. The array must therefore have at least four elements even
            // when slot 4 is disabled, but only if CAMCfg[3] is true is that index touched.
            if ( (Unit.SaveToConfigDataPack() as MX1_2_ConfigDataPack).CAMCfg[3] )
            {
                CAM4InputComboBox.Text = Unit.BoardInputs.GetInputName((byte)DataPackToProject[3].InputSrc);
                CAM4ApplicType.Text = DataPackToProject[3].ApplicType.ToString();
                CAM4NameLabel.Text = DataPackToProject[3].MenuString;
                CAM4ApplicManufacturer.Text = DataPackToProject[3].ApplicManufacturer.ToString();
                CAM4StatusLabel.Text = MX1_2_CamStateConvertor.MX1_2_CamStateToString(DataPackToProject[3].CamState);
                CAM4CasIdsListBox.Items.Clear();
                for(int i = 0 ; i < DataPackToProject[3].NumOfCasIds; i ++)
                {
                    CAM4CasIdsListBox.Items.Add("0x" + Convert.ToString((long)DataPackToProject[3].CasId[i],16).ToUpper());
                }
            }
		}

		/// <summary>
		/// The array is passed by ref but only its elements are changed. The caller's packs
		/// therefore carry the screen's input choices.
		/// </summary>
		private void SaveUIToDataPack(ref MX1_2_CamDataPack[] DataPackToSave)
		{
            // Only the input source is read back from the screen. Every other field keeps the
            // value from the unit's stored data. The input text is mapped back through
            // BoardInputs, so it must be a name that GetBoardInput knows.
            DataPackToSave[0].InputSrc= (MX1_2_CamInput)Unit.BoardInputs.GetBoardInput(CAM1InputComboBox.Text);
            // All four slots are read back, including disabled ones. A disabled slot's combo box
            // holds whatever text it already had, because ProjectDataPackToUI never sets text for
            // a slot whose CAMCfg flag is false.
            DataPackToSave[1].InputSrc= (MX1_2_CamInput)Unit.BoardInputs.GetBoardInput(CAM2InputComboBox.Text);
            DataPackToSave[2].InputSrc= (MX1_2_CamInput)Unit.BoardInputs.GetBoardInput(CAM3InputComboBox.Text);
            DataPackToSave[3].InputSrc= (MX1_2_CamInput)Unit.BoardInputs.GetBoardInput(CAM4InputComboBox.Text);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed resources are released only on an explicit Dispose call, not from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base UserControl disposes the child controls added to its Controls collection.
			base.Dispose( disposing );
		}

        
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.CAM1GroupBox = new System.Windows.Forms.GroupBox();
            this.CAM1CasIdsListBox = new Stimulsoft.Controls.StiListBox();
            this.CAM1ApplyButton = new Stimulsoft.Controls.StiButton();
            this.CAM1InputComboBox = new Stimulsoft.Controls.StiComboBox();
            this.CAM1NameLabel = new System.Windows.Forms.Label();
            this.CAM1ApplicManufacturer = new System.Windows.Forms.Label();
            this.CAM1ApplicType = new System.Windows.Forms.Label();
            this.CAM1StatusLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.CAM2GroupBox = new System.Windows.Forms.GroupBox();
            this.CAM2CasIdsListBox = new Stimulsoft.Controls.StiListBox();
            this.CAM2ApplyButton = new Stimulsoft.Controls.StiButton();
            this.CAM2InputComboBox = new Stimulsoft.Controls.StiComboBox();
            this.CAM2NameLabel = new System.Windows.Forms.Label();
            this.CAM2ApplicManufacturer = new System.Windows.Forms.Label();
            this.CAM2ApplicType = new System.Windows.Forms.Label();
            this.CAM2StatusLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.CAM1ResetButton = new Stimulsoft.Controls.StiButton();
            this.CAM3GroupBox = new System.Windows.Forms.GroupBox();
            this.CAM3CasIdsListBox = new Stimulsoft.Controls.StiListBox();
            this.stiButton1 = new Stimulsoft.Controls.StiButton();
            this.CAM3InputComboBox = new Stimulsoft.Controls.StiComboBox();
            this.CAM3NameLabel = new System.Windows.Forms.Label();
            this.CAM3ApplicManufacturer = new System.Windows.Forms.Label();
            this.CAM3ApplicType = new System.Windows.Forms.Label();
            this.CAM3StatusLabel = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.CAM4GroupBox = new System.Windows.Forms.GroupBox();
            this.CAM4CasIdsListBox = new Stimulsoft.Controls.StiListBox();
            this.stiButton2 = new Stimulsoft.Controls.StiButton();
            this.CAM4InputComboBox = new Stimulsoft.Controls.StiComboBox();
            this.CAM4NameLabel = new System.Windows.Forms.Label();
            this.CAM4ApplicManufacturer = new System.Windows.Forms.Label();
            this.CAM4ApplicType = new System.Windows.Forms.Label();
            this.CAM4StatusLabel = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.stiButton3 = new Stimulsoft.Controls.StiButton();
            this.stiButton4 = new Stimulsoft.Controls.StiButton();
            this.stiButton5 = new Stimulsoft.Controls.StiButton();
            this.CAM1GroupBox.SuspendLayout();
            this.CAM2GroupBox.SuspendLayout();
            this.CAM3GroupBox.SuspendLayout();
            this.CAM4GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // CAM1GroupBox
            // 
            this.CAM1GroupBox.Controls.Add(this.CAM1ResetButton);
            this.CAM1GroupBox.Controls.Add(this.CAM1CasIdsListBox);
            this.CAM1GroupBox.Controls.Add(this.CAM1ApplyButton);
            this.CAM1GroupBox.Controls.Add(this.CAM1InputComboBox);
            this.CAM1GroupBox.Controls.Add(this.CAM1NameLabel);
            this.CAM1GroupBox.Controls.Add(this.CAM1ApplicManufacturer);
            this.CAM1GroupBox.Controls.Add(this.CAM1ApplicType);
            this.CAM1GroupBox.Controls.Add(this.CAM1StatusLabel);
            this.CAM1GroupBox.Controls.Add(this.label6);
            this.CAM1GroupBox.Controls.Add(this.label5);
            this.CAM1GroupBox.Controls.Add(this.label4);
            this.CAM1GroupBox.Controls.Add(this.label3);
            this.CAM1GroupBox.Controls.Add(this.label2);
            this.CAM1GroupBox.Controls.Add(this.label1);
            this.CAM1GroupBox.Location = new System.Drawing.Point(5, 16);
            this.CAM1GroupBox.Name = "CAM1GroupBox";
            this.CAM1GroupBox.Size = new System.Drawing.Size(150, 425);
            this.CAM1GroupBox.TabIndex = 0;
            this.CAM1GroupBox.TabStop = false;
            this.CAM1GroupBox.Text = "CAM 1";
            // 
            // CAM1CasIdsListBox
            // 
            this.CAM1CasIdsListBox.Location = new System.Drawing.Point(10, 179);
            this.CAM1CasIdsListBox.Name = "CAM1CasIdsListBox";
            this.CAM1CasIdsListBox.Size = new System.Drawing.Size(96, 187);
            this.CAM1CasIdsListBox.TabIndex = 14;
            // 
            // CAM1ApplyButton
            // 
            this.CAM1ApplyButton.Location = new System.Drawing.Point(87, 147);
            this.CAM1ApplyButton.Name = "CAM1ApplyButton";
            this.CAM1ApplyButton.Size = new System.Drawing.Size(56, 24);
            this.CAM1ApplyButton.TabIndex = 13;
            this.CAM1ApplyButton.Text = "Apply";
            this.CAM1ApplyButton.UseVisualStyleBackColor = false;
            this.CAM1ApplyButton.Click += new System.EventHandler(this.CAM1ApplyButton_Click);
            // 
            // CAM1InputComboBox
            // 
            this.CAM1InputComboBox.Location = new System.Drawing.Point(47, 18);
            this.CAM1InputComboBox.Name = "CAM1InputComboBox";
            this.CAM1InputComboBox.Size = new System.Drawing.Size(96, 21);
            this.CAM1InputComboBox.TabIndex = 12;
            // 
            // CAM1NameLabel
            // 
            this.CAM1NameLabel.Location = new System.Drawing.Point(85, 128);
            this.CAM1NameLabel.Name = "CAM1NameLabel";
            this.CAM1NameLabel.Size = new System.Drawing.Size(58, 16);
            this.CAM1NameLabel.TabIndex = 10;
            // 
            // CAM1ApplicManufacturer
            // 
            this.CAM1ApplicManufacturer.Location = new System.Drawing.Point(82, 101);
            this.CAM1ApplicManufacturer.Name = "CAM1ApplicManufacturer";
            this.CAM1ApplicManufacturer.Size = new System.Drawing.Size(60, 16);
            this.CAM1ApplicManufacturer.TabIndex = 9;
            // 
            // CAM1ApplicType
            // 
            this.CAM1ApplicType.Location = new System.Drawing.Point(85, 75);
            this.CAM1ApplicType.Name = "CAM1ApplicType";
            this.CAM1ApplicType.Size = new System.Drawing.Size(58, 16);
            this.CAM1ApplicType.TabIndex = 8;
            // 
            // CAM1StatusLabel
            // 
            this.CAM1StatusLabel.Location = new System.Drawing.Point(82, 43);
            this.CAM1StatusLabel.Name = "CAM1StatusLabel";
            this.CAM1StatusLabel.Size = new System.Drawing.Size(61, 16);
            this.CAM1StatusLabel.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(7, 160);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 16);
            this.label6.TabIndex = 5;
            this.label6.Text = "Cas IDs:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(7, 128);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 16);
            this.label5.TabIndex = 4;
            this.label5.Text = "Name:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(7, 96);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 32);
            this.label4.TabIndex = 3;
            this.label4.Text = "Application Manufacturer:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 36);
            this.label3.TabIndex = 2;
            this.label3.Text = "Application Type:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Status:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Input:";
            // 
            // CAM2GroupBox
            // 
            this.CAM2GroupBox.Controls.Add(this.stiButton3);
            this.CAM2GroupBox.Controls.Add(this.CAM2CasIdsListBox);
            this.CAM2GroupBox.Controls.Add(this.CAM2ApplyButton);
            this.CAM2GroupBox.Controls.Add(this.CAM2InputComboBox);
            this.CAM2GroupBox.Controls.Add(this.CAM2NameLabel);
            this.CAM2GroupBox.Controls.Add(this.CAM2ApplicManufacturer);
            this.CAM2GroupBox.Controls.Add(this.CAM2ApplicType);
            this.CAM2GroupBox.Controls.Add(this.CAM2StatusLabel);
            this.CAM2GroupBox.Controls.Add(this.label11);
            this.CAM2GroupBox.Controls.Add(this.label12);
            this.CAM2GroupBox.Controls.Add(this.label13);
            this.CAM2GroupBox.Controls.Add(this.label14);
            this.CAM2GroupBox.Controls.Add(this.label15);
            this.CAM2GroupBox.Controls.Add(this.label16);
            this.CAM2GroupBox.Location = new System.Drawing.Point(160, 16);
            this.CAM2GroupBox.Name = "CAM2GroupBox";
            this.CAM2GroupBox.Size = new System.Drawing.Size(150, 425);
            this.CAM2GroupBox.TabIndex = 11;
            this.CAM2GroupBox.TabStop = false;
            this.CAM2GroupBox.Text = "CAM 2";
            // 
            // CAM2CasIdsListBox
            // 
            this.CAM2CasIdsListBox.Location = new System.Drawing.Point(13, 179);
            this.CAM2CasIdsListBox.Name = "CAM2CasIdsListBox";
            this.CAM2CasIdsListBox.Size = new System.Drawing.Size(96, 187);
            this.CAM2CasIdsListBox.TabIndex = 15;
            // 
            // CAM2ApplyButton
            // 
            this.CAM2ApplyButton.Location = new System.Drawing.Point(87, 147);
            this.CAM2ApplyButton.Name = "CAM2ApplyButton";
            this.CAM2ApplyButton.Size = new System.Drawing.Size(56, 24);
            this.CAM2ApplyButton.TabIndex = 14;
            this.CAM2ApplyButton.Text = "Apply";
            this.CAM2ApplyButton.UseVisualStyleBackColor = false;
            this.CAM2ApplyButton.Click += new System.EventHandler(this.CAM2ApplyButton_Click);
            // 
            // CAM2InputComboBox
            // 
            this.CAM2InputComboBox.Location = new System.Drawing.Point(50, 19);
            this.CAM2InputComboBox.Name = "CAM2InputComboBox";
            this.CAM2InputComboBox.Size = new System.Drawing.Size(96, 21);
            this.CAM2InputComboBox.TabIndex = 13;
            // 
            // CAM2NameLabel
            // 
            this.CAM2NameLabel.Location = new System.Drawing.Point(86, 128);
            this.CAM2NameLabel.Name = "CAM2NameLabel";
            this.CAM2NameLabel.Size = new System.Drawing.Size(56, 16);
            this.CAM2NameLabel.TabIndex = 10;
            // 
            // CAM2ApplicManufacturer
            // 
            this.CAM2ApplicManufacturer.Location = new System.Drawing.Point(80, 103);
            this.CAM2ApplicManufacturer.Name = "CAM2ApplicManufacturer";
            this.CAM2ApplicManufacturer.Size = new System.Drawing.Size(66, 16);
            this.CAM2ApplicManufacturer.TabIndex = 9;
            // 
            // CAM2ApplicType
            // 
            this.CAM2ApplicType.Location = new System.Drawing.Point(83, 73);
            this.CAM2ApplicType.Name = "CAM2ApplicType";
            this.CAM2ApplicType.Size = new System.Drawing.Size(63, 16);
            this.CAM2ApplicType.TabIndex = 8;
            // 
            // CAM2StatusLabel
            // 
            this.CAM2StatusLabel.Location = new System.Drawing.Point(83, 43);
            this.CAM2StatusLabel.Name = "CAM2StatusLabel";
            this.CAM2StatusLabel.Size = new System.Drawing.Size(63, 16);
            this.CAM2StatusLabel.TabIndex = 7;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(10, 160);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(48, 16);
            this.label11.TabIndex = 5;
            this.label11.Text = "Cas IDs:";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(10, 128);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(40, 16);
            this.label12.TabIndex = 4;
            this.label12.Text = "Name:";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(10, 96);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(76, 32);
            this.label13.TabIndex = 3;
            this.label13.Text = "Application Manufacturer:";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(10, 64);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(72, 32);
            this.label14.TabIndex = 2;
            this.label14.Text = "Application Type:";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(10, 45);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(48, 16);
            this.label15.TabIndex = 1;
            this.label15.Text = "Status:";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(10, 21);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(40, 16);
            this.label16.TabIndex = 0;
            this.label16.Text = "Input:";
            // 
            // CAM1ResetButton
            // 
            this.CAM1ResetButton.Location = new System.Drawing.Point(25, 381);
            this.CAM1ResetButton.Name = "CAM1ResetButton";
            this.CAM1ResetButton.Size = new System.Drawing.Size(69, 24);
            this.CAM1ResetButton.TabIndex = 15;
            this.CAM1ResetButton.Text = "Restart";
            this.CAM1ResetButton.UseVisualStyleBackColor = true;
            this.CAM1ResetButton.Click += new System.EventHandler(this.CAM1ResetButton_Click);
            // 
            // CAM3GroupBox
            // 
            this.CAM3GroupBox.Controls.Add(this.stiButton4);
            this.CAM3GroupBox.Controls.Add(this.CAM3CasIdsListBox);
            this.CAM3GroupBox.Controls.Add(this.stiButton1);
            this.CAM3GroupBox.Controls.Add(this.CAM3InputComboBox);
            this.CAM3GroupBox.Controls.Add(this.CAM3NameLabel);
            this.CAM3GroupBox.Controls.Add(this.CAM3ApplicManufacturer);
            this.CAM3GroupBox.Controls.Add(this.CAM3ApplicType);
            this.CAM3GroupBox.Controls.Add(this.CAM3StatusLabel);
            this.CAM3GroupBox.Controls.Add(this.label17);
            this.CAM3GroupBox.Controls.Add(this.label18);
            this.CAM3GroupBox.Controls.Add(this.label19);
            this.CAM3GroupBox.Controls.Add(this.label20);
            this.CAM3GroupBox.Controls.Add(this.label21);
            this.CAM3GroupBox.Controls.Add(this.label22);
            this.CAM3GroupBox.Location = new System.Drawing.Point(316, 16);
            this.CAM3GroupBox.Name = "CAM3GroupBox";
            this.CAM3GroupBox.Size = new System.Drawing.Size(150, 425);
            this.CAM3GroupBox.TabIndex = 11;
            this.CAM3GroupBox.TabStop = false;
            this.CAM3GroupBox.Text = "CAM 3";
            // 
            // CAM3CasIdsListBox
            // 
            this.CAM3CasIdsListBox.Location = new System.Drawing.Point(13, 179);
            this.CAM3CasIdsListBox.Name = "CAM3CasIdsListBox";
            this.CAM3CasIdsListBox.Size = new System.Drawing.Size(96, 187);
            this.CAM3CasIdsListBox.TabIndex = 15;
            // 
            // stiButton1
            // 
            this.stiButton1.Location = new System.Drawing.Point(88, 147);
            this.stiButton1.Name = "stiButton1";
            this.stiButton1.Size = new System.Drawing.Size(56, 24);
            this.stiButton1.TabIndex = 14;
            this.stiButton1.Text = "Apply";
            this.stiButton1.UseVisualStyleBackColor = false;
            this.stiButton1.Click += new System.EventHandler(this.CAM3ApplyButton_Click);
            // 
            // CAM3InputComboBox
            // 
            this.CAM3InputComboBox.Location = new System.Drawing.Point(50, 19);
            this.CAM3InputComboBox.Name = "CAM3InputComboBox";
            this.CAM3InputComboBox.Size = new System.Drawing.Size(96, 21);
            this.CAM3InputComboBox.TabIndex = 13;
            // 
            // CAM3NameLabel
            // 
            this.CAM3NameLabel.Location = new System.Drawing.Point(80, 128);
            this.CAM3NameLabel.Name = "CAM3NameLabel";
            this.CAM3NameLabel.Size = new System.Drawing.Size(66, 16);
            this.CAM3NameLabel.TabIndex = 10;
            // 
            // CAM3ApplicManufacturer
            // 
            this.CAM3ApplicManufacturer.Location = new System.Drawing.Point(80, 103);
            this.CAM3ApplicManufacturer.Name = "CAM3ApplicManufacturer";
            this.CAM3ApplicManufacturer.Size = new System.Drawing.Size(66, 16);
            this.CAM3ApplicManufacturer.TabIndex = 9;
            // 
            // CAM3ApplicType
            // 
            this.CAM3ApplicType.Location = new System.Drawing.Point(83, 73);
            this.CAM3ApplicType.Name = "CAM3ApplicType";
            this.CAM3ApplicType.Size = new System.Drawing.Size(63, 16);
            this.CAM3ApplicType.TabIndex = 8;
            // 
            // CAM3StatusLabel
            // 
            this.CAM3StatusLabel.Location = new System.Drawing.Point(83, 43);
            this.CAM3StatusLabel.Name = "CAM3StatusLabel";
            this.CAM3StatusLabel.Size = new System.Drawing.Size(63, 16);
            this.CAM3StatusLabel.TabIndex = 7;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(10, 160);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(48, 16);
            this.label17.TabIndex = 5;
            this.label17.Text = "Cas IDs:";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(10, 128);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(40, 16);
            this.label18.TabIndex = 4;
            this.label18.Text = "Name:";
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(10, 96);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(76, 32);
            this.label19.TabIndex = 3;
            this.label19.Text = "Application Manufacturer:";
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(10, 64);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(72, 32);
            this.label20.TabIndex = 2;
            this.label20.Text = "Application Type:";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(10, 45);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(48, 16);
            this.label21.TabIndex = 1;
            this.label21.Text = "Status:";
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(10, 21);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(40, 16);
            this.label22.TabIndex = 0;
            this.label22.Text = "Input:";
            // 
            // CAM4GroupBox
            // 
            this.CAM4GroupBox.Controls.Add(this.stiButton5);
            this.CAM4GroupBox.Controls.Add(this.CAM4CasIdsListBox);
            this.CAM4GroupBox.Controls.Add(this.stiButton2);
            this.CAM4GroupBox.Controls.Add(this.CAM4InputComboBox);
            this.CAM4GroupBox.Controls.Add(this.CAM4NameLabel);
            this.CAM4GroupBox.Controls.Add(this.CAM4ApplicManufacturer);
            this.CAM4GroupBox.Controls.Add(this.CAM4ApplicType);
            this.CAM4GroupBox.Controls.Add(this.CAM4StatusLabel);
            this.CAM4GroupBox.Controls.Add(this.label27);
            this.CAM4GroupBox.Controls.Add(this.label28);
            this.CAM4GroupBox.Controls.Add(this.label29);
            this.CAM4GroupBox.Controls.Add(this.label30);
            this.CAM4GroupBox.Controls.Add(this.label31);
            this.CAM4GroupBox.Controls.Add(this.label32);
            this.CAM4GroupBox.Location = new System.Drawing.Point(471, 16);
            this.CAM4GroupBox.Name = "CAM4GroupBox";
            this.CAM4GroupBox.Size = new System.Drawing.Size(150, 425);
            this.CAM4GroupBox.TabIndex = 11;
            this.CAM4GroupBox.TabStop = false;
            this.CAM4GroupBox.Text = "CAM 4";
            // 
            // CAM4CasIdsListBox
            // 
            this.CAM4CasIdsListBox.Location = new System.Drawing.Point(13, 179);
            this.CAM4CasIdsListBox.Name = "CAM4CasIdsListBox";
            this.CAM4CasIdsListBox.Size = new System.Drawing.Size(96, 187);
            this.CAM4CasIdsListBox.TabIndex = 15;
            // 
            // stiButton2
            // 
            this.stiButton2.Location = new System.Drawing.Point(87, 147);
            this.stiButton2.Name = "stiButton2";
            this.stiButton2.Size = new System.Drawing.Size(56, 24);
            this.stiButton2.TabIndex = 14;
            this.stiButton2.Text = "Apply";
            this.stiButton2.UseVisualStyleBackColor = false;
            this.stiButton2.Click += new System.EventHandler(this.CAM4ApplyButton_Click);
            // 
            // CAM4InputComboBox
            // 
            this.CAM4InputComboBox.Location = new System.Drawing.Point(50, 19);
            this.CAM4InputComboBox.Name = "CAM4InputComboBox";
            this.CAM4InputComboBox.Size = new System.Drawing.Size(96, 21);
            this.CAM4InputComboBox.TabIndex = 13;
            // 
            // CAM4NameLabel
            // 
            this.CAM4NameLabel.Location = new System.Drawing.Point(80, 128);
            this.CAM4NameLabel.Name = "CAM4NameLabel";
            this.CAM4NameLabel.Size = new System.Drawing.Size(62, 16);
            this.CAM4NameLabel.TabIndex = 10;
            // 
            // CAM4ApplicManufacturer
            // 
            this.CAM4ApplicManufacturer.Location = new System.Drawing.Point(80, 103);
            this.CAM4ApplicManufacturer.Name = "CAM4ApplicManufacturer";
            this.CAM4ApplicManufacturer.Size = new System.Drawing.Size(70, 16);
            this.CAM4ApplicManufacturer.TabIndex = 9;
            // 
            // CAM4ApplicType
            // 
            this.CAM4ApplicType.Location = new System.Drawing.Point(83, 73);
            this.CAM4ApplicType.Name = "CAM4ApplicType";
            this.CAM4ApplicType.Size = new System.Drawing.Size(63, 16);
            this.CAM4ApplicType.TabIndex = 8;
            // 
            // CAM4StatusLabel
            // 
            this.CAM4StatusLabel.Location = new System.Drawing.Point(83, 46);
            this.CAM4StatusLabel.Name = "CAM4StatusLabel";
            this.CAM4StatusLabel.Size = new System.Drawing.Size(63, 16);
            this.CAM4StatusLabel.TabIndex = 7;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(10, 160);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(48, 16);
            this.label27.TabIndex = 5;
            this.label27.Text = "Cas IDs:";
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(10, 128);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(40, 16);
            this.label28.TabIndex = 4;
            this.label28.Text = "Name:";
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(10, 96);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(76, 32);
            this.label29.TabIndex = 3;
            this.label29.Text = "Application Manufacturer:";
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(10, 64);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(72, 32);
            this.label30.TabIndex = 2;
            this.label30.Text = "Application Type:";
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(10, 45);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(48, 16);
            this.label31.TabIndex = 1;
            this.label31.Text = "Status:";
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(10, 21);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(40, 16);
            this.label32.TabIndex = 0;
            this.label32.Text = "Input:";
            // 
            // stiButton3
            // 
            this.stiButton3.Location = new System.Drawing.Point(28, 381);
            this.stiButton3.Name = "stiButton3";
            this.stiButton3.Size = new System.Drawing.Size(69, 24);
            this.stiButton3.TabIndex = 15;
            this.stiButton3.Text = "Restart";
            this.stiButton3.UseVisualStyleBackColor = true;
            this.stiButton3.Click += new System.EventHandler(this.CAM2ResetButton_Click);
            // 
            // stiButton4
            // 
            this.stiButton4.Location = new System.Drawing.Point(28, 382);
            this.stiButton4.Name = "stiButton4";
            this.stiButton4.Size = new System.Drawing.Size(69, 24);
            this.stiButton4.TabIndex = 15;
            this.stiButton4.Text = "Restart";
            this.stiButton4.UseVisualStyleBackColor = true;
            this.stiButton4.Click += new System.EventHandler(this.CAM3ResetButton_Click);
            // 
            // stiButton5
            // 
            this.stiButton5.Location = new System.Drawing.Point(25, 382);
            this.stiButton5.Name = "stiButton5";
            this.stiButton5.Size = new System.Drawing.Size(69, 24);
            this.stiButton5.TabIndex = 15;
            this.stiButton5.Text = "Restart";
            this.stiButton5.UseVisualStyleBackColor = true;
            this.stiButton5.Click += new System.EventHandler(this.CAM4ResetButton_Click);
            // 
            // MX_Xtream_CAMForm
            // 
            this.Controls.Add(this.CAM1GroupBox);
            this.Controls.Add(this.CAM4GroupBox);
            this.Controls.Add(this.CAM3GroupBox);
            this.Controls.Add(this.CAM2GroupBox);
            this.Name = "MX_Xtream_CAMForm";
            this.Size = new System.Drawing.Size(634, 447);
            this.CAM1GroupBox.ResumeLayout(false);
            this.CAM2GroupBox.ResumeLayout(false);
            this.CAM3GroupBox.ResumeLayout(false);
            this.CAM4GroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region Communication functions
		/// <summary>
		/// Called when the tab is shown. It asks the unit for each slot's state and then redraws.
		/// </summary>
		public void GotSelected()
		{			
			
			// camNum is a byte because the request message takes the slot number in that form. It
			// runs over slots 0, 1, 2 and 3.
			for(byte camNum = 0 ; camNum < 4; camNum ++)
			{
                CamMX1_2_RequestMessage DataRequestMessage;

                // A fresh request is built for each slot. After a successful send, its DataPack is
                // what the next step copies onto the unit.
                DataRequestMessage = new CamMX1_2_RequestMessage(camNum);
				// One request is sent per slot, 0 to 3, in order. The first failed send reports
				// the connection loss and stops the loop, so later slots are not asked.
				if (!m_Unit.Communicator.SendMXMessage(DataRequestMessage, m_Unit.Alias,false))
				{
					// The handler is called once, for the first failing slot only, because the
					// return that follows ends the loop.
					m_ConnectionLossHandler.HandleConnectionLoss();
					return;
				}
				// Each slot's reply is stored on the unit as soon as it arrives. If a later slot's
				// request fails, the earlier slots are already updated but the screen is not
				// redrawn, because the method returns before ProjectDataPackToUI.
				Unit.LoadFromCamDataPack(DataRequestMessage.DataPack, camNum);
			}
			// The redraw reads back the packs just stored, so the screen shows the four replies.
			// It still skips slots whose CAMCfg flag is false.
			this.ProjectDataPackToUI(Unit.SaveToCamDataPackArray());			  
		}

		/// <summary>
		/// Lets the caller identify this tab's kind without type checks. It always returns
		/// MX1_2_CAMFormType.
		/// </summary>
		public MX1_2_FormType GetFormType()
		{
			return m_FormType;
		}
        /// <summary>
        /// A CamN outside 0 to 3 makes the array index throw before any message is built.
        /// </summary>
        private void ApplyButton(int CamN)
        {
            // The packs start from the unit's stored state. SaveUIToDataPack then overwrites the
            // inputs of all four slots from their combo boxes, but only the pack of the chosen
            // slot is sent.
            MX1_2_CamDataPack[] oDataPack = Unit.SaveToCamDataPackArray();
            SaveUIToDataPack(ref oDataPack);
            // The command message is new on every click, so no pack is shared between sends.
            CamMX1_2_CommandMessage DataCommandMessage = new CamMX1_2_CommandMessage();
            // CamN is a zero-based slot index from 0 to 3, as passed by the click handlers below.
            DataCommandMessage.DataPack = oDataPack[CamN];
            // On success nothing else happens: the unit's stored packs are not updated with the
            // sent input until the next GotSelected reloads them.
            if (!Unit.Communicator.SendMXMessage(DataCommandMessage, Unit.Alias, false))
            {
                m_ConnectionLossHandler.HandleConnectionLoss();
                // A failed send reports the loss and marks the unit disconnected. The screen is
                // not refreshed either way; the new values appear only after the next GotSelected.
                Unit.Connected = false;
            }

        }
		/// <summary>
		/// Click handlers map each Apply button to its zero-based slot: 0 here, then 1, 2 and 3 for
		/// slots 2, 3 and 4.
		/// </summary>
		private void CAM1ApplyButton_Click(object sender, EventArgs e)
		{
            ApplyButton(0);
		}
        private void CAM2ApplyButton_Click(object sender, EventArgs e)
        {
            ApplyButton(1);
        }
        private void CAM3ApplyButton_Click(object sender, EventArgs e)
        {
            ApplyButton(2);
        }


        private void CAM4ApplyButton_Click(object sender, EventArgs e)
        {
            ApplyButton(3);
        }

		#endregion

        /// <summary>
        /// Sends the current pack for the slot with the restart flag set. Like Apply, it also
        /// carries that slot's input currently shown in its combo box.
        /// </summary>
        private void CAMReset(int CAM_NUM)
        {
            // The same pack building as ApplyButton: the stored state, with all four inputs
            // overwritten from the combo boxes.
            MX1_2_CamDataPack[] oDataPack = Unit.SaveToCamDataPackArray();
            SaveUIToDataPack(ref oDataPack);
            CamMX1_2_CommandMessage DataCommandMessage = new CamMX1_2_CommandMessage();
            // A CAM_NUM outside 0 to 3 throws here, before the restart flag is set.
            DataCommandMessage.DataPack = oDataPack[CAM_NUM];
            // SlotReset is set on this one pack just for the restart command. It is put back to
            // zero after the send on both the success and failure paths, so the field is not left
            // set on the pack the message holds.
            DataCommandMessage.DataPack.SlotReset = 0x55;
            // The send happens with SlotReset still set, so the flag travels only in this command.
            if (!Unit.Communicator.SendMXMessage(DataCommandMessage, Unit.Alias, false))
            {
                DataCommandMessage.DataPack.SlotReset = 0x00;
                m_ConnectionLossHandler.HandleConnectionLoss();
                Unit.Connected = false;
            }
            else
            {
                DataCommandMessage.DataPack.SlotReset = 0x00;
            }
        }
        /// <summary>
        /// Restart handlers map each button to its zero-based slot. CAM1ResetButton is slot 0, and
        /// stiButton3, stiButton4 and stiButton5 call the handlers for slots 1, 2 and 3.
        /// </summary>
        private void CAM1ResetButton_Click(object sender, EventArgs e)
        {
            CAMReset(0);
        }

        private void CAM2ResetButton_Click(object sender, EventArgs e)
        {
            CAMReset(1);
        }

        private void CAM3ResetButton_Click(object sender, EventArgs e)
        {
            CAMReset(2);
        }

        private void CAM4ResetButton_Click(object sender, EventArgs e)
        {
            CAMReset(3);
        }
    }
}
