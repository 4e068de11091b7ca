/*
 * Edits the multiplexer setup of one unit: twelve input rows, each a source combo box and a PCR
 * check box, and four mux outputs, each with a service list, a rate box and a hashtable of service
 * data packs. The constructor fills the combo boxes from the board's inputs, builds arrays over
 * the controls, and loads the unit's mux XML, which enables only the input rows and outputs that
 * the XML names. Each Configure button passes its mux index to ConfigureButton_Click, which offers
 * the inputs in use to a services dialog and, on OK, replaces that mux's list and table. Apply
 * turns the controls into an adiMux document made of a routing part and output parts, stores it in
 * the unit and then posts it to the device. Position i in the input arrays means input id i+1, and
 * position i in the mux arrays means output id i+1, so all the arrays of each kind must stay in
 * the same order.
 */
#region Using directives

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using MXFramework;

using MXMessageClasses.DataPacks;
using MXMessageClasses;

using Stimulsoft.Controls;

#endregion

namespace MXWatcher
{
	/// <summary>
	/// Serves as both a unit control and a UI tab. GetFormType reports it as the
	/// MX_Xtream_MUXFormType form.
	/// </summary>
	public class MX_Xtream_MUXForm : System.Windows.Forms.UserControl,MXFramework.IMXUnitControl,IUITab
	{
        private System.Windows.Forms.GroupBox MUX1GroupBox;
        private System.Windows.Forms.Label label6;

        /// <summary>
        /// The unit's board inputs fill the combo boxes, its mux XML sets the starting state, and
        /// it receives the document built on Apply.
        /// </summary>
        MXFramework.MXUnit m_Unit;
        /// <summary>
        /// Kept only to hand on to each services dialog.
        /// </summary>
        IConnectionLossHandler m_ConnectionLossHandler;

        public MXFramework.MXUnit Unit 
        {
            get
            {
                return m_Unit;
            }
            set 
            {
                m_Unit = value;
            }
        }

        private System.Windows.Forms.GroupBox MUX2GroupBox;
        private System.Windows.Forms.GroupBox Inputs;
        private Stimulsoft.Controls.StiListBox MUX1Services;
        private Stimulsoft.Controls.StiListBox MUX2Services;
        private System.Windows.Forms.GroupBox MUX3GroupBox;
        private Stimulsoft.Controls.StiListBox MUX3Services;
        private System.Windows.Forms.GroupBox MUX4GroupBox;
        private Stimulsoft.Controls.StiListBox MUX4Services;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Stimulsoft.Controls.StiButton MUX2ConfigureButton;
        private Stimulsoft.Controls.StiButton MUX3ConfigureButton;
        private Stimulsoft.Controls.StiButton MUX4ConfigureButton;
        private Stimulsoft.Controls.StiButton MUX1ConfigureButton;
        private Stimulsoft.Controls.StiButton stiButton1;
        private Stimulsoft.Controls.StiComboBox Input3ComboBox;
        private System.Windows.Forms.Label label7;
        private Stimulsoft.Controls.StiComboBox Input2ComboBox;
        private System.Windows.Forms.Label label5;
        private Stimulsoft.Controls.StiComboBox Input1ComboBox;
        private System.Windows.Forms.Label label4;
        private Stimulsoft.Controls.StiComboBox Input7ComboBox;
        private System.Windows.Forms.Label label11;
        private Stimulsoft.Controls.StiComboBox Input6ComboBox;
        private System.Windows.Forms.Label label10;
        private Stimulsoft.Controls.StiComboBox Input5ComboBox;
        private System.Windows.Forms.Label label9;
        private Stimulsoft.Controls.StiComboBox Input4ComboBox;
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// Index i is input id i+1 in the routing XML. The order must match InputPcrCheckBoxes.
        /// </summary>
        private Stimulsoft.Controls.StiComboBox[] InputComboBoxes;
        private System.Windows.Forms.Label label3;
        private Stimulsoft.Controls.StiCheckBox[] InputPcrCheckBoxes;
        private Stimulsoft.Controls.StiComboBox Input11ComboBox;
        private System.Windows.Forms.Label label12;
        private Stimulsoft.Controls.StiComboBox Input10ComboBox;
        private System.Windows.Forms.Label label13;
        private Stimulsoft.Controls.StiComboBox Input9ComboBox;
        private System.Windows.Forms.Label label14;
        private Stimulsoft.Controls.StiComboBox Input8ComboBox;
        private System.Windows.Forms.Label label15;
        private Stimulsoft.Controls.StiComboBox Input12ComboBox;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// Index i is output id i+1. The order must match MUXGroups, MuxRates and MuxHashTables.
        /// </summary>
        private Stimulsoft.Controls.StiListBox[] MUXServices;
        private System.Windows.Forms.GroupBox[] MUXGroups;
        private Stimulsoft.Controls.StiTextBox[] MuxRates;
        private System.Windows.Forms.Label label17;
        private Stimulsoft.Controls.StiCheckBox Input3PcrCheckBox;
        private Stimulsoft.Controls.StiCheckBox Input2PcrCheckBox;
        private Stimulsoft.Controls.StiCheckBox Input1PcrCheckBox;
        private System.Windows.Forms.Label label18;
        private Stimulsoft.Controls.StiCheckBox Input12PcrCheckBox;
        private Stimulsoft.Controls.StiCheckBox Input11PcrCheckBox;
        private Stimulsoft.Controls.StiCheckBox Input10PcrCheckBox;
        private Stimulsoft.Controls.StiCheckBox Input9PcrCheckBox;
        private Stimulsoft.Controls.StiCheckBox Input8PcrCheckBox;
        private Stimulsoft.Controls.StiCheckBox Input7PcrCheckBox;
        private Stimulsoft.Controls.StiCheckBox Input6PcrCheckBox;
        private Stimulsoft.Controls.StiCheckBox Input5PcrCheckBox;
        private Stimulsoft.Controls.StiCheckBox Input4PcrCheckBox;
        private System.Windows.Forms.Label label19;
        private Stimulsoft.Controls.StiTextBox Mux2OutputRate;
        private System.Windows.Forms.Label label20;
        private Stimulsoft.Controls.StiTextBox Mux3OutputRate;
        private Stimulsoft.Controls.StiTextBox Mux1OutputRate;
        private System.Windows.Forms.Label label21;
        private Stimulsoft.Controls.StiTextBox Mux4OutputRate;
        private System.ComponentModel.Container components = null;
        private byte[] CurrInputs = new byte[32];
        /// <summary>
        /// Each table's values are MX_Xtream_MUXDataPack entries. GetSelectedInputs, the services
        /// dialog and BuildMapingXmlString all read them.
        /// </summary>
        private Hashtable[] MuxHashTables;


        /// <summary>
        /// Unit must be set before AddInputToComboBoxes, which reads Unit.BoardInputs. All arrays
        /// must exist before the load at the end.
        /// </summary>
        public MX_Xtream_MUXForm(MXFramework.MXUnit ForUnit,IConnectionLossHandler ConnectionLossHandler)
		{
            InitializeComponent();

            m_ConnectionLossHandler = ConnectionLossHandler;
            Unit = ForUnit;
            // This array must exist before AddInputToComboBoxes, because that method loops over
            // it.
            InputComboBoxes = new StiComboBox[]{Input1ComboBox,Input2ComboBox,
                                              Input3ComboBox,Input4ComboBox,
                                              Input5ComboBox,Input6ComboBox,
                                              Input7ComboBox,Input8ComboBox,
                                              Input9ComboBox,Input10ComboBox,
                                              Input11ComboBox,Input12ComboBox};
            // The combo boxes are filled before the unit's settings load, so the input names set
            // from XML can match an item.
            AddInputToComboBoxes();
			InputPcrCheckBoxes = new StiCheckBox[]{Input1PcrCheckBox,Input2PcrCheckBox,
                                                   Input3PcrCheckBox,Input4PcrCheckBox,
												   Input5PcrCheckBox,Input6PcrCheckBox,
												   Input7PcrCheckBox,Input8PcrCheckBox,
												   Input9PcrCheckBox,Input10PcrCheckBox,
												   Input11PcrCheckBox,Input12PcrCheckBox};
            MUXServices = new StiListBox[]{MUX1Services,MUX2Services,MUX3Services,MUX4Services};
            MUXGroups = new GroupBox[]{MUX1GroupBox,MUX2GroupBox,MUX3GroupBox,MUX4GroupBox};
            MuxRates = new StiTextBox[]{Mux1OutputRate,Mux2OutputRate,Mux3OutputRate,Mux4OutputRate};  
      
			// One table per service list, so four, matching MUXGroups and MuxRates.
			MuxHashTables = new Hashtable[MUXServices.Length];
			for(int i=0;i<MuxHashTables.Length;i++)
			{
				// One table per mux. The 80 is only an initial capacity, not a limit.
				MuxHashTables[i] = new Hashtable(80);                
			}
            // This must run after every control array and hashtable above exists, because loading
            // indexes them by input and output id.
            LoadFromXmlNode(Unit.SaveToMuxXmlNode());
		}

        private void AddInputToComboBoxes()
        {
            // Reads Unit, so it must not run before the Unit property is assigned.
            MXFramework.MXBoardInputs boardInputs = Unit.BoardInputs;
            // Aux inputs are excluded from every input choice.
            object[] Inputs = boardInputs.GetAvailableInputsExluding(null, new MX_Xtream_InputType[]{MX_Xtream_InputType.HW_INPUT_AUX}); 
            for (int i = 0; i < InputComboBoxes.Length; i++)
            {
                // Every combo box gets the same list of inputs, in the order the board returns
                // them.
                InputComboBoxes[i].Items.AddRange(Inputs);
                // "None" is appended after the board inputs. It round-trips unchanged through
                // ToXmlInputName and FromXmlInputName.
                InputComboBoxes[i].Items.Add("None");
            }
        }

        private void ProjectDataPackToUI(MX1_2_CamDataPack[] DataPackToProject)
        {
        }

        private void SaveUIToDataPack(ref MX1_2_CamDataPack[] DataPackToSave)
        {
        }

        #region Windows Form Designer generated code




        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is disposed only on an explicit Dispose, not when called from a
            // finalizer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Every mux group box, input combo box and PCR check box starts disabled here. Only
        /// LoadFromXmlNode enables them, entry by entry.
        /// </summary>
        private void InitializeComponent()
        {
            this.MUX1GroupBox = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.MUX1Services = new Stimulsoft.Controls.StiListBox();
            this.MUX1ConfigureButton = new Stimulsoft.Controls.StiButton();
            this.label6 = new System.Windows.Forms.Label();
            this.MUX2GroupBox = new System.Windows.Forms.GroupBox();
            this.MUX2Services = new Stimulsoft.Controls.StiListBox();
            this.MUX2ConfigureButton = new Stimulsoft.Controls.StiButton();
            this.label1 = new System.Windows.Forms.Label();
            this.MUX3GroupBox = new System.Windows.Forms.GroupBox();
            this.MUX3Services = new Stimulsoft.Controls.StiListBox();
            this.MUX3ConfigureButton = new Stimulsoft.Controls.StiButton();
            this.label2 = new System.Windows.Forms.Label();
            this.MUX4GroupBox = new System.Windows.Forms.GroupBox();
            this.MUX4Services = new Stimulsoft.Controls.StiListBox();
            this.MUX4ConfigureButton = new Stimulsoft.Controls.StiButton();
            this.label3 = new System.Windows.Forms.Label();
            this.Inputs = new System.Windows.Forms.GroupBox();
            this.Input12PcrCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.Input11PcrCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.Input10PcrCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.Input9PcrCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.Input8PcrCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.Input7PcrCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.Input6PcrCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.Input5PcrCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.Input4PcrCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.Input3PcrCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.Input2PcrCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.Input1PcrCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.Input12ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.Input11ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.Input7ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.Input10ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.Input6ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.Input9ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.Input5ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.Input8ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.Input4ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.Input3ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.Input2ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.Input1ComboBox = new Stimulsoft.Controls.StiComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.stiButton1 = new Stimulsoft.Controls.StiButton();
            this.Mux1OutputRate = new Stimulsoft.Controls.StiTextBox();
            this.Mux2OutputRate = new Stimulsoft.Controls.StiTextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.Mux3OutputRate = new Stimulsoft.Controls.StiTextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.Mux4OutputRate = new Stimulsoft.Controls.StiTextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.MUX1GroupBox.SuspendLayout();
            this.MUX2GroupBox.SuspendLayout();
            this.MUX3GroupBox.SuspendLayout();
            this.MUX4GroupBox.SuspendLayout();
            this.Inputs.SuspendLayout();
            this.SuspendLayout();
            // 
            // MUX1GroupBox
            // 
            this.MUX1GroupBox.Controls.Add(this.Mux1OutputRate);
            this.MUX1GroupBox.Controls.Add(this.label18);
            this.MUX1GroupBox.Controls.Add(this.MUX1Services);
            this.MUX1GroupBox.Controls.Add(this.MUX1ConfigureButton);
            this.MUX1GroupBox.Controls.Add(this.label6);
            this.MUX1GroupBox.Enabled = false;
            this.MUX1GroupBox.Location = new System.Drawing.Point(202, 16);
            this.MUX1GroupBox.Name = "MUX1GroupBox";
            this.MUX1GroupBox.Size = new System.Drawing.Size(120, 387);
            this.MUX1GroupBox.TabIndex = 0;
            this.MUX1GroupBox.TabStop = false;
            this.MUX1GroupBox.Text = "MUX 1";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(5, 370);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(68, 16);
            this.label18.TabIndex = 15;
            this.label18.Text = "Rate (kHz):";
            // 
            // MUX1Services
            // 
            this.MUX1Services.Location = new System.Drawing.Point(13, 62);
            this.MUX1Services.Name = "MUX1Services";
            this.MUX1Services.Size = new System.Drawing.Size(98, 304);
            this.MUX1Services.TabIndex = 14;
            // 
            // MUX1ConfigureButton
            // 
            this.MUX1ConfigureButton.Location = new System.Drawing.Point(13, 19);
            this.MUX1ConfigureButton.Name = "MUX1ConfigureButton";
            this.MUX1ConfigureButton.Size = new System.Drawing.Size(65, 24);
            this.MUX1ConfigureButton.TabIndex = 13;
            this.MUX1ConfigureButton.Text = "Configure";
            this.MUX1ConfigureButton.UseVisualStyleBackColor = false;
            this.MUX1ConfigureButton.Click += new System.EventHandler(this.MUX1ConfigureButton_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(10, 46);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 16);
            this.label6.TabIndex = 5;
            this.label6.Text = "Services:";
            // 
            // MUX2GroupBox
            // 
            this.MUX2GroupBox.Controls.Add(this.label19);
            this.MUX2GroupBox.Controls.Add(this.Mux2OutputRate);
            this.MUX2GroupBox.Controls.Add(this.MUX2Services);
            this.MUX2GroupBox.Controls.Add(this.MUX2ConfigureButton);
            this.MUX2GroupBox.Controls.Add(this.label1);
            this.MUX2GroupBox.Enabled = false;
            this.MUX2GroupBox.Location = new System.Drawing.Point(329, 16);
            this.MUX2GroupBox.Name = "MUX2GroupBox";
            this.MUX2GroupBox.Size = new System.Drawing.Size(120, 387);
            this.MUX2GroupBox.TabIndex = 11;
            this.MUX2GroupBox.TabStop = false;
            this.MUX2GroupBox.Text = "MUX 2";
            // 
            // MUX2Services
            // 
            this.MUX2Services.Location = new System.Drawing.Point(13, 62);
            this.MUX2Services.Name = "MUX2Services";
            this.MUX2Services.Size = new System.Drawing.Size(98, 304);
            this.MUX2Services.TabIndex = 15;
            // 
            // MUX2ConfigureButton
            // 
            this.MUX2ConfigureButton.Location = new System.Drawing.Point(6, 19);
            this.MUX2ConfigureButton.Name = "MUX2ConfigureButton";
            this.MUX2ConfigureButton.Size = new System.Drawing.Size(65, 24);
            this.MUX2ConfigureButton.TabIndex = 13;
            this.MUX2ConfigureButton.Text = "Configure";
            this.MUX2ConfigureButton.UseVisualStyleBackColor = false;
            this.MUX2ConfigureButton.Click += new System.EventHandler(this.MUX2ConfigureButton_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "Services:";
            // 
            // MUX3GroupBox
            // 
            this.MUX3GroupBox.Controls.Add(this.label20);
            this.MUX3GroupBox.Controls.Add(this.MUX3Services);
            this.MUX3GroupBox.Controls.Add(this.Mux3OutputRate);
            this.MUX3GroupBox.Controls.Add(this.MUX3ConfigureButton);
            this.MUX3GroupBox.Controls.Add(this.label2);
            this.MUX3GroupBox.Enabled = false;
            this.MUX3GroupBox.Location = new System.Drawing.Point(456, 16);
            this.MUX3GroupBox.Name = "MUX3GroupBox";
            this.MUX3GroupBox.Size = new System.Drawing.Size(120, 387);
            this.MUX3GroupBox.TabIndex = 11;
            this.MUX3GroupBox.TabStop = false;
            this.MUX3GroupBox.Text = "MUX 3";
            // 
            // MUX3Services
            // 
            this.MUX3Services.Location = new System.Drawing.Point(13, 62);
            this.MUX3Services.Name = "MUX3Services";
            this.MUX3Services.Size = new System.Drawing.Size(98, 304);
            this.MUX3Services.TabIndex = 15;
            // 
            // MUX3ConfigureButton
            // 
            this.MUX3ConfigureButton.Location = new System.Drawing.Point(7, 19);
            this.MUX3ConfigureButton.Name = "MUX3ConfigureButton";
            this.MUX3ConfigureButton.Size = new System.Drawing.Size(65, 24);
            this.MUX3ConfigureButton.TabIndex = 13;
            this.MUX3ConfigureButton.Text = "Configure";
            this.MUX3ConfigureButton.UseVisualStyleBackColor = false;
            this.MUX3ConfigureButton.Click += new System.EventHandler(this.MUX3ConfigureButton_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(13, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "Services:";
            // 
            // MUX4GroupBox
            // 
            this.MUX4GroupBox.Controls.Add(this.label21);
            this.MUX4GroupBox.Controls.Add(this.MUX4Services);
            this.MUX4GroupBox.Controls.Add(this.MUX4ConfigureButton);
            this.MUX4GroupBox.Controls.Add(this.Mux4OutputRate);
            this.MUX4GroupBox.Controls.Add(this.label3);
            this.MUX4GroupBox.Enabled = false;
            this.MUX4GroupBox.Location = new System.Drawing.Point(583, 16);
            this.MUX4GroupBox.Name = "MUX4GroupBox";
            this.MUX4GroupBox.Size = new System.Drawing.Size(120, 387);
            this.MUX4GroupBox.TabIndex = 11;
            this.MUX4GroupBox.TabStop = false;
            this.MUX4GroupBox.Text = "MUX 4";
            // 
            // MUX4Services
            // 
            this.MUX4Services.Location = new System.Drawing.Point(13, 62);
            this.MUX4Services.Name = "MUX4Services";
            this.MUX4Services.Size = new System.Drawing.Size(98, 304);
            this.MUX4Services.TabIndex = 15;
            // 
            // MUX4ConfigureButton
            // 
            this.MUX4ConfigureButton.Location = new System.Drawing.Point(8, 19);
            this.MUX4ConfigureButton.Name = "MUX4ConfigureButton";
            this.MUX4ConfigureButton.Size = new System.Drawing.Size(65, 24);
            this.MUX4ConfigureButton.TabIndex = 13;
            this.MUX4ConfigureButton.Text = "Configure";
            this.MUX4ConfigureButton.UseVisualStyleBackColor = false;
            this.MUX4ConfigureButton.Click += new System.EventHandler(this.MUX4ConfigureButton_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(15, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 16);
            this.label3.TabIndex = 5;
            this.label3.Text = "Services:";
            // 
            // Inputs
            // 
            this.Inputs.Controls.Add(this.Input12PcrCheckBox);
            this.Inputs.Controls.Add(this.Input11PcrCheckBox);
            this.Inputs.Controls.Add(this.Input10PcrCheckBox);
            this.Inputs.Controls.Add(this.Input9PcrCheckBox);
            this.Inputs.Controls.Add(this.Input8PcrCheckBox);
            this.Inputs.Controls.Add(this.Input7PcrCheckBox);
            this.Inputs.Controls.Add(this.Input6PcrCheckBox);
            this.Inputs.Controls.Add(this.Input5PcrCheckBox);
            this.Inputs.Controls.Add(this.Input4PcrCheckBox);
            this.Inputs.Controls.Add(this.Input3PcrCheckBox);
            this.Inputs.Controls.Add(this.Input2PcrCheckBox);
            this.Inputs.Controls.Add(this.Input1PcrCheckBox);
            this.Inputs.Controls.Add(this.label17);
            this.Inputs.Controls.Add(this.Input12ComboBox);
            this.Inputs.Controls.Add(this.label16);
            this.Inputs.Controls.Add(this.Input11ComboBox);
            this.Inputs.Controls.Add(this.Input7ComboBox);
            this.Inputs.Controls.Add(this.label12);
            this.Inputs.Controls.Add(this.label11);
            this.Inputs.Controls.Add(this.Input10ComboBox);
            this.Inputs.Controls.Add(this.Input6ComboBox);
            this.Inputs.Controls.Add(this.label13);
            this.Inputs.Controls.Add(this.label10);
            this.Inputs.Controls.Add(this.Input9ComboBox);
            this.Inputs.Controls.Add(this.label14);
            this.Inputs.Controls.Add(this.Input5ComboBox);
            this.Inputs.Controls.Add(this.Input8ComboBox);
            this.Inputs.Controls.Add(this.label9);
            this.Inputs.Controls.Add(this.label15);
            this.Inputs.Controls.Add(this.Input4ComboBox);
            this.Inputs.Controls.Add(this.label8);
            this.Inputs.Controls.Add(this.Input3ComboBox);
            this.Inputs.Controls.Add(this.label7);
            this.Inputs.Controls.Add(this.Input2ComboBox);
            this.Inputs.Controls.Add(this.label5);
            this.Inputs.Controls.Add(this.Input1ComboBox);
            this.Inputs.Controls.Add(this.label4);
            this.Inputs.Controls.Add(this.stiButton1);
            this.Inputs.Location = new System.Drawing.Point(3, 16);
            this.Inputs.Name = "Inputs";
            this.Inputs.Size = new System.Drawing.Size(187, 387);
            this.Inputs.TabIndex = 0;
            this.Inputs.TabStop = false;
            this.Inputs.Text = "Inputs";
            // 
            // Input12PcrCheckBox
            // 
            this.Input12PcrCheckBox.Enabled = false;
            this.Input12PcrCheckBox.Image = null;
            this.Input12PcrCheckBox.Location = new System.Drawing.Point(153, 348);
            this.Input12PcrCheckBox.Name = "Input12PcrCheckBox";
            this.Input12PcrCheckBox.Size = new System.Drawing.Size(21, 22);
            this.Input12PcrCheckBox.TabIndex = 78;
            // 
            // Input11PcrCheckBox
            // 
            this.Input11PcrCheckBox.Enabled = false;
            this.Input11PcrCheckBox.Image = null;
            this.Input11PcrCheckBox.Location = new System.Drawing.Point(153, 320);
            this.Input11PcrCheckBox.Name = "Input11PcrCheckBox";
            this.Input11PcrCheckBox.Size = new System.Drawing.Size(21, 22);
            this.Input11PcrCheckBox.TabIndex = 77;
            // 
            // Input10PcrCheckBox
            // 
            this.Input10PcrCheckBox.Enabled = false;
            this.Input10PcrCheckBox.Image = null;
            this.Input10PcrCheckBox.Location = new System.Drawing.Point(153, 291);
            this.Input10PcrCheckBox.Name = "Input10PcrCheckBox";
            this.Input10PcrCheckBox.Size = new System.Drawing.Size(21, 22);
            this.Input10PcrCheckBox.TabIndex = 76;
            // 
            // Input9PcrCheckBox
            // 
            this.Input9PcrCheckBox.Enabled = false;
            this.Input9PcrCheckBox.Image = null;
            this.Input9PcrCheckBox.Location = new System.Drawing.Point(153, 267);
            this.Input9PcrCheckBox.Name = "Input9PcrCheckBox";
            this.Input9PcrCheckBox.Size = new System.Drawing.Size(21, 22);
            this.Input9PcrCheckBox.TabIndex = 75;
            // 
            // Input8PcrCheckBox
            // 
            this.Input8PcrCheckBox.Enabled = false;
            this.Input8PcrCheckBox.Image = null;
            this.Input8PcrCheckBox.Location = new System.Drawing.Point(153, 239);
            this.Input8PcrCheckBox.Name = "Input8PcrCheckBox";
            this.Input8PcrCheckBox.Size = new System.Drawing.Size(21, 22);
            this.Input8PcrCheckBox.TabIndex = 74;
            // 
            // Input7PcrCheckBox
            // 
            this.Input7PcrCheckBox.Enabled = false;
            this.Input7PcrCheckBox.Image = null;
            this.Input7PcrCheckBox.Location = new System.Drawing.Point(153, 211);
            this.Input7PcrCheckBox.Name = "Input7PcrCheckBox";
            this.Input7PcrCheckBox.Size = new System.Drawing.Size(21, 22);
            this.Input7PcrCheckBox.TabIndex = 73;
            // 
            // Input6PcrCheckBox
            // 
            this.Input6PcrCheckBox.Enabled = false;
            this.Input6PcrCheckBox.Image = null;
            this.Input6PcrCheckBox.Location = new System.Drawing.Point(153, 186);
            this.Input6PcrCheckBox.Name = "Input6PcrCheckBox";
            this.Input6PcrCheckBox.Size = new System.Drawing.Size(21, 22);
            this.Input6PcrCheckBox.TabIndex = 72;
            // 
            // Input5PcrCheckBox
            // 
            this.Input5PcrCheckBox.Enabled = false;
            this.Input5PcrCheckBox.Image = null;
            this.Input5PcrCheckBox.Location = new System.Drawing.Point(153, 155);
            this.Input5PcrCheckBox.Name = "Input5PcrCheckBox";
            this.Input5PcrCheckBox.Size = new System.Drawing.Size(21, 22);
            this.Input5PcrCheckBox.TabIndex = 71;
            // 
            // Input4PcrCheckBox
            // 
            this.Input4PcrCheckBox.Enabled = false;
            this.Input4PcrCheckBox.Image = null;
            this.Input4PcrCheckBox.Location = new System.Drawing.Point(153, 127);
            this.Input4PcrCheckBox.Name = "Input4PcrCheckBox";
            this.Input4PcrCheckBox.Size = new System.Drawing.Size(21, 22);
            this.Input4PcrCheckBox.TabIndex = 70;
            // 
            // Input3PcrCheckBox
            // 
            this.Input3PcrCheckBox.Enabled = false;
            this.Input3PcrCheckBox.Image = null;
            this.Input3PcrCheckBox.Location = new System.Drawing.Point(153, 98);
            this.Input3PcrCheckBox.Name = "Input3PcrCheckBox";
            this.Input3PcrCheckBox.Size = new System.Drawing.Size(21, 22);
            this.Input3PcrCheckBox.TabIndex = 69;
            // 
            // Input2PcrCheckBox
            // 
            this.Input2PcrCheckBox.Enabled = false;
            this.Input2PcrCheckBox.Image = null;
            this.Input2PcrCheckBox.Location = new System.Drawing.Point(153, 72);
            this.Input2PcrCheckBox.Name = "Input2PcrCheckBox";
            this.Input2PcrCheckBox.Size = new System.Drawing.Size(21, 22);
            this.Input2PcrCheckBox.TabIndex = 68;
            // 
            // Input1PcrCheckBox
            // 
            this.Input1PcrCheckBox.Enabled = false;
            this.Input1PcrCheckBox.Image = null;
            this.Input1PcrCheckBox.Location = new System.Drawing.Point(153, 46);
            this.Input1PcrCheckBox.Name = "Input1PcrCheckBox";
            this.Input1PcrCheckBox.Size = new System.Drawing.Size(21, 22);
            this.Input1PcrCheckBox.TabIndex = 67;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(148, 16);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(33, 27);
            this.label17.TabIndex = 38;
            this.label17.Text = "New PCR:";
            // 
            // Input12ComboBox
            // 
            this.Input12ComboBox.Enabled = false;
            this.Input12ComboBox.Location = new System.Drawing.Point(45, 348);
            this.Input12ComboBox.Name = "Input12ComboBox";
            this.Input12ComboBox.Size = new System.Drawing.Size(96, 21);
            this.Input12ComboBox.TabIndex = 37;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(0, 350);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(54, 16);
            this.label16.TabIndex = 36;
            this.label16.Text = "Input12:";
            // 
            // Input11ComboBox
            // 
            this.Input11ComboBox.Enabled = false;
            this.Input11ComboBox.Location = new System.Drawing.Point(45, 319);
            this.Input11ComboBox.Name = "Input11ComboBox";
            this.Input11ComboBox.Size = new System.Drawing.Size(96, 21);
            this.Input11ComboBox.TabIndex = 35;
            // 
            // Input7ComboBox
            // 
            this.Input7ComboBox.Enabled = false;
            this.Input7ComboBox.Location = new System.Drawing.Point(45, 209);
            this.Input7ComboBox.Name = "Input7ComboBox";
            this.Input7ComboBox.Size = new System.Drawing.Size(96, 21);
            this.Input7ComboBox.TabIndex = 27;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(0, 321);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(54, 16);
            this.label12.TabIndex = 34;
            this.label12.Text = "Input11:";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(5, 211);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(40, 16);
            this.label11.TabIndex = 26;
            this.label11.Text = "Input7:";
            // 
            // Input10ComboBox
            // 
            this.Input10ComboBox.Enabled = false;
            this.Input10ComboBox.Location = new System.Drawing.Point(45, 292);
            this.Input10ComboBox.Name = "Input10ComboBox";
            this.Input10ComboBox.Size = new System.Drawing.Size(96, 21);
            this.Input10ComboBox.TabIndex = 33;
            // 
            // Input6ComboBox
            // 
            this.Input6ComboBox.Enabled = false;
            this.Input6ComboBox.Location = new System.Drawing.Point(45, 182);
            this.Input6ComboBox.Name = "Input6ComboBox";
            this.Input6ComboBox.Size = new System.Drawing.Size(96, 21);
            this.Input6ComboBox.TabIndex = 25;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(0, 294);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(54, 16);
            this.label13.TabIndex = 32;
            this.label13.Text = "Input10:";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(5, 184);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(40, 16);
            this.label10.TabIndex = 24;
            this.label10.Text = "Input6:";
            // 
            // Input9ComboBox
            // 
            this.Input9ComboBox.Enabled = false;
            this.Input9ComboBox.Location = new System.Drawing.Point(45, 264);
            this.Input9ComboBox.Name = "Input9ComboBox";
            this.Input9ComboBox.Size = new System.Drawing.Size(96, 21);
            this.Input9ComboBox.TabIndex = 31;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(5, 266);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(40, 16);
            this.label14.TabIndex = 30;
            this.label14.Text = "Input9:";
            // 
            // Input5ComboBox
            // 
            this.Input5ComboBox.Enabled = false;
            this.Input5ComboBox.Location = new System.Drawing.Point(45, 154);
            this.Input5ComboBox.Name = "Input5ComboBox";
            this.Input5ComboBox.Size = new System.Drawing.Size(96, 21);
            this.Input5ComboBox.TabIndex = 23;
            // 
            // Input8ComboBox
            // 
            this.Input8ComboBox.Enabled = false;
            this.Input8ComboBox.Location = new System.Drawing.Point(45, 237);
            this.Input8ComboBox.Name = "Input8ComboBox";
            this.Input8ComboBox.Size = new System.Drawing.Size(96, 21);
            this.Input8ComboBox.TabIndex = 29;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(5, 156);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(40, 16);
            this.label9.TabIndex = 22;
            this.label9.Text = "Input5:";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(5, 239);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(40, 16);
            this.label15.TabIndex = 28;
            this.label15.Text = "Input8:";
            // 
            // Input4ComboBox
            // 
            this.Input4ComboBox.Enabled = false;
            this.Input4ComboBox.Location = new System.Drawing.Point(45, 127);
            this.Input4ComboBox.Name = "Input4ComboBox";
            this.Input4ComboBox.Size = new System.Drawing.Size(96, 21);
            this.Input4ComboBox.TabIndex = 21;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(5, 129);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 16);
            this.label8.TabIndex = 20;
            this.label8.Text = "Input4:";
            // 
            // Input3ComboBox
            // 
            this.Input3ComboBox.Enabled = false;
            this.Input3ComboBox.Location = new System.Drawing.Point(45, 100);
            this.Input3ComboBox.Name = "Input3ComboBox";
            this.Input3ComboBox.Size = new System.Drawing.Size(96, 21);
            this.Input3ComboBox.TabIndex = 19;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(5, 102);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 16);
            this.label7.TabIndex = 18;
            this.label7.Text = "Input3:";
            // 
            // Input2ComboBox
            // 
            this.Input2ComboBox.Enabled = false;
            this.Input2ComboBox.Location = new System.Drawing.Point(45, 73);
            this.Input2ComboBox.Name = "Input2ComboBox";
            this.Input2ComboBox.Size = new System.Drawing.Size(96, 21);
            this.Input2ComboBox.TabIndex = 17;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(5, 75);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 16);
            this.label5.TabIndex = 16;
            this.label5.Text = "Input2:";
            // 
            // Input1ComboBox
            // 
            this.Input1ComboBox.Enabled = false;
            this.Input1ComboBox.Location = new System.Drawing.Point(45, 46);
            this.Input1ComboBox.Name = "Input1ComboBox";
            this.Input1ComboBox.Size = new System.Drawing.Size(96, 21);
            this.Input1ComboBox.TabIndex = 15;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 16);
            this.label4.TabIndex = 14;
            this.label4.Text = "Input1:";
            // 
            // stiButton1
            // 
            this.stiButton1.Location = new System.Drawing.Point(6, 19);
            this.stiButton1.Name = "stiButton1";
            this.stiButton1.Size = new System.Drawing.Size(65, 24);
            this.stiButton1.TabIndex = 13;
            this.stiButton1.Text = "Apply";
            this.stiButton1.UseVisualStyleBackColor = false;
            this.stiButton1.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // Mux1OutputRate
            // 
            this.Mux1OutputRate.Location = new System.Drawing.Point(71, 367);
            this.Mux1OutputRate.Name = "Mux1OutputRate";
            this.Mux1OutputRate.Size = new System.Drawing.Size(40, 20);
            this.Mux1OutputRate.TabIndex = 64;
            // 
            // Mux2OutputRate
            // 
            this.Mux2OutputRate.Location = new System.Drawing.Point(71, 367);
            this.Mux2OutputRate.Name = "Mux2OutputRate";
            this.Mux2OutputRate.Size = new System.Drawing.Size(40, 20);
            this.Mux2OutputRate.TabIndex = 64;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(3, 370);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(68, 16);
            this.label19.TabIndex = 15;
            this.label19.Text = "Rate (kHz):";
            // 
            // Mux3OutputRate
            // 
            this.Mux3OutputRate.Location = new System.Drawing.Point(71, 367);
            this.Mux3OutputRate.Name = "Mux3OutputRate";
            this.Mux3OutputRate.Size = new System.Drawing.Size(40, 20);
            this.Mux3OutputRate.TabIndex = 64;
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(2, 370);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(68, 16);
            this.label20.TabIndex = 15;
            this.label20.Text = "Rate (kHz):";
            // 
            // Mux4OutputRate
            // 
            this.Mux4OutputRate.Location = new System.Drawing.Point(71, 367);
            this.Mux4OutputRate.Name = "Mux4OutputRate";
            this.Mux4OutputRate.Size = new System.Drawing.Size(40, 20);
            this.Mux4OutputRate.TabIndex = 64;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(3, 370);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(68, 16);
            this.label21.TabIndex = 15;
            this.label21.Text = "Rate (kHz):";
            // 
            // MX_Xtream_MUXForm
            // 
            this.Controls.Add(this.Inputs);
            this.Controls.Add(this.MUX1GroupBox);
            this.Controls.Add(this.MUX4GroupBox);
            this.Controls.Add(this.MUX3GroupBox);
            this.Controls.Add(this.MUX2GroupBox);
            this.Name = "MX_Xtream_MUXForm";
            this.Size = new System.Drawing.Size(776, 447);
            this.MUX1GroupBox.ResumeLayout(false);
            this.MUX1GroupBox.PerformLayout();
            this.MUX2GroupBox.ResumeLayout(false);
            this.MUX2GroupBox.PerformLayout();
            this.MUX3GroupBox.ResumeLayout(false);
            this.MUX3GroupBox.PerformLayout();
            this.MUX4GroupBox.ResumeLayout(false);
            this.MUX4GroupBox.PerformLayout();
            this.Inputs.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		public void GotSelected()
		{
			// do nothing
		}

		public MX1_2_FormType GetFormType()
		{
			// A fixed value that identifies this kind of form.
			return MX1_2_FormType.MX_Xtream_MUXFormType;
		}

        #endregion

        /// <summary>
        /// Builds the list of inputs offered to the services dialog for one mux. The list is packed
        /// into a new array of exactly Count entries, in input order.
        /// </summary>
        private Object[] GetSelectedInputs(Hashtable Datapacks)
        {
            // Twelve slots are enough, because each input adds at most one entry.
            string[] InputInfo = new string[InputComboBoxes.Length];


            // Ids 12 to 19 can be marked, but the loop below reads only the first twelve slots.
            bool[] selectedInputs = new bool[20];

            for (int i = 0; i < selectedInputs.Length; i++) selectedInputs[i] = false;

            foreach (MX_Xtream_MUXDataPack datapack in Datapacks.Values)
            {
                // MuxInputId indexes a 20-slot table. An input already used by this mux's services
                // stays marked even if its combo box now reads "None" or is empty.
                selectedInputs[(int)datapack.MuxInputId] = true;
            }


            // Count is both the next free slot in InputInfo and the final length of the result.
            int Count = 0;
            for (int i = 0; i < InputInfo.Length; i++)
            {
                // Unused inputs are skipped when blank or "None". Inputs the mux already uses are
                // always kept, so existing services can still be edited.
                if (!selectedInputs[i])
                    if ("" == InputComboBoxes[i].Text) continue;
					else if ("None" == InputComboBoxes[i].Text) continue;

                // Entries are 1-based with the combo text. For example, index 2 holding "SDI 1"
                // gives "3:SDI 1".
                InputInfo[Count]=""+(i+1)+":"+InputComboBoxes[i].Text;
                Count++;
            }

            // Trims away the unused slots. For example, inputs 1 and 3 in use give a two-entry
            // array.
            Object[] res = new object[Count];
            System.Array.Copy(InputInfo,res,Count);
            return res;
        }

        /// <summary>
        /// MuxN is 0-based (0..3) and indexes MuxHashTables, MUXServices and the dialog title "MUX
        /// n+1". With no usable input the dialog is never opened.
        /// </summary>
        private void ConfigureButton_Click(int MuxN)
        {
            // For example, if input 1 reads "ASI 1", input 2 reads "None" and the mux has no
            // services yet, the list is just "1:ASI 1".
            Object[] InputList = GetSelectedInputs(MuxHashTables[MuxN]);
            if (0 == InputList.Length)
            {
                // Nothing is changed when this shows. The table and the list box keep their old
                // contents.
                System.Windows.Forms.MessageBox.Show("Please, select at least one Input");
                return;
            }

            // The dialog gets the 0-based index and a 1-based title, so MuxN 2 opens as "MUX 3".
            MXFramework.MX_Xtream_MUXServicesForm frm = new MXFramework.MX_Xtream_MUXServicesForm(Unit, m_ConnectionLossHandler,InputList,MuxN,"MUX "+(MuxN+1));            
            // The dialog gets this mux's table. The list box and the stored table are replaced
            // only when the dialog returns OK.
            frm.HashOfSelectedServices = MuxHashTables[MuxN];

            // display the form - operation is run in the form
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The list is cleared before adding, so the displayed services always mirror the
                // dialog's result and are never appended twice.
                MUXServices[MuxN].Items.Clear();
                // The displayed strings come from the dialog, not from the table the dialog
                // returns.
                MUXServices[MuxN].Items.AddRange(frm.GetListOfServices());
                // The table kept here is the one GenerateXml-style output uses later:
                // BuildMapingXmlString writes it on the next Apply or save.
                MuxHashTables[MuxN] = frm.HashOfSelectedServices;
            }
        }
        /// <summary>
        /// The four handlers differ only in the index they pass, 0 to 3, matching the order of the
        /// mux arrays.
        /// </summary>
        private void MUX1ConfigureButton_Click(object sender, System.EventArgs e)
        {
            ConfigureButton_Click(0);
        }

        private void MUX2ConfigureButton_Click(object sender, System.EventArgs e)
        {
            ConfigureButton_Click(1);
        }

        private void MUX3ConfigureButton_Click(object sender, System.EventArgs e)
        {
            ConfigureButton_Click(2);
        }

        private void MUX4ConfigureButton_Click(object sender, System.EventArgs e)
        {
            ConfigureButton_Click(3);
        }

        /// <summary>
        /// Null, empty and "None" all map to "None". Other names are lowercased with spaces turned
        /// into dots, so "SDI In 2" becomes "sdi.in.2".
        /// </summary>
        private string ToXmlInputName(string MXWatcherBoardInputName)
        {
            // These three cases let an unset combo box still write a valid value attribute.
            if (null == MXWatcherBoardInputName) return "None";
            else if ("" == MXWatcherBoardInputName) return "None";
            else if ("None" == MXWatcherBoardInputName) return "None";
            
            // convert to lowercase and change the spaces to dots
            string NameToConvert = MXWatcherBoardInputName.ToLower();
            // Only spaces change. Dots already in the name stay, and FromXmlInputName will later
            // turn them into spaces.
            NameToConvert = NameToConvert.Replace(" ",".");
            return NameToConvert;
        }

        /// <summary>
        /// Reverses ToXmlInputName only in part. "sdi.in.2" comes back as "SDI IN 2", which matches
        /// a board name only if that name is all upper case and has no dots.
        /// </summary>
        private string FromXmlInputName(string XmlName)
        {
            if (null == XmlName) return "None";
            else if ("" == XmlName) return "None";
            else if ("None" == XmlName) return "None";

            // change the dots back to spaces
            string NameToConvert = XmlName.ToUpper();
            // Upper case with dots back to spaces, so "asi.2" comes back as the board's "ASI 2".
            XmlName = NameToConvert.Replace(".", " ");
            return XmlName;
        }

        /// <summary>
        /// Emits one ctrl line for input MuxInputId (0-based). The id attribute is 1-based, and
        /// pcr="local" is added only when the box is ticked.
        /// </summary>
        private string BuildMuxInputXmlString(int MuxInputId)
        {
            // <ctrl name="mux-input" type="input-id" id="1" value="8vsb2" pcr="local" />
            
            string PcrDescription="";
            // MuxInputId must be 0 to 11, since it indexes both input arrays.
            if (InputPcrCheckBoxes[MuxInputId].Checked)  
            {
                PcrDescription = " pcr=\"local\" "; 
            }
            
            // For example, index 0 holding "ASI 1" with the box unticked gives <ctrl
            // name="mux-input" type="input-id" id="1"  value="asi.1"/>. The combo text is inserted
            // without escaping.
            string MuxInputDesc =  
                  @"<ctrl name=""mux-input"" type=""input-id"" id=""" + (MuxInputId+1) + 
                  @"""  value=""" + ToXmlInputName(InputComboBoxes[MuxInputId].Text) + @"""" +
                            PcrDescription + @"/>" + "\n";
            
            return MuxInputDesc;
        }
        
        private string BuildRoutingXmlString()
        {
            // <ctrl name="mux-input" type="input-id" id="1" value="8vsb2" pcr="local" />
            string RoutingXmlString = "";
            // Inputs are written in index order, so the ids run from 1 to 12.
            for (int MuxInputId = 0; MuxInputId < InputComboBoxes.Length; MuxInputId++)
            {
                RoutingXmlString += BuildMuxInputXmlString(MuxInputId);
            }

			// All twelve inputs are always written, including those set to "None", inside a single
			// module with id "mux.1".
			RoutingXmlString = "<routing>\n<module id=\"mux.1\">\n" + RoutingXmlString + "</module>\n</routing>\n";
            return RoutingXmlString;
        }

        /// <summary>
        /// Builds one output element per mux. Each element holds that mux's rate and the services
        /// serialized from its table.
        /// </summary>
        private string BuildMapingXmlString()
        {
            // <output id="2" rate="8000">
            string OutputXmlString = "";
            // Writes all four outputs, including mux groups that stayed disabled because the
            // loaded XML did not name them.
            for (int i = 0; i < MuxHashTables.Length; i++)
            {
                // One output element is written per mux, with a 1-based id. The rate text goes in
                // verbatim, so text that is not valid XML makes LoadXml in ToXmlDoc throw.
                OutputXmlString = OutputXmlString + "<output id=\"" + (i + 1) + "\" rate=\"" + MuxRates[i].Text + "\">" + "\n"
									+ MX_Xtream_MUXServicesForm.ConvertHashTableToXmlString(MuxHashTables[i]) + "</output>" + "\n";
            }
            return OutputXmlString;
        }

		/// <summary>
		/// Saves what the controls show now, not the unit's stored copy. Any invalid fragment
		/// throws in ToXmlDoc before a file is written.
		/// </summary>
		public void ToXmlFile(string Filename)
		{
			XmlDocument doc = ToXmlDoc();

			doc.Save(Filename);	
		}
        // IMxUnitControl implementation
        public void LoadFromXmlNode(XmlNode xmlNode)
        {
            // A null node leaves every control in its designer state.
            if (null == xmlNode) return;

            // load the routings
            RoutingFromXmlFile(XMLUtils.FindXMLNode(xmlNode, "module"));


            // load ouputs
            MappingFromXmlFile(XMLUtils.FindXMLNodes(xmlNode, "output"));
        }

        /// <summary>
        /// Each output node enables its mux group, sets its rate, replaces its table and adds its
        /// service IDs to the list.
        /// </summary>
        private void MappingFromXmlFile(XmlNodeList xmlNodeList)
        {
            foreach (XmlNode node in xmlNodeList)
            {
                string outputIdString = XMLUtils.GetAttribute(node, "id");
                // Output nodes with no id or an empty id are skipped entirely.
                if (outputIdString == null || outputIdString == "")
                {
                    continue;
                }

                byte outputId = 0;
                // For example, id "3" parses to 3 and becomes index 2, which is MUX 3.
                Byte.TryParse(outputIdString, out outputId);
                // The id is a byte, so an id of "0" or an unparsable one (TryParse leaves 0) wraps
                // to 255 here and is dropped by the range check below.
                outputId--; // 1 based on the screen, array is 0 based

                // Only ids 1 to 4 get through. For example, "5" becomes 4 and is skipped.
                if (outputId < 0 || outputId >= MuxHashTables.Length) continue;

                // Mux groups start disabled. Only outputs present in the loaded XML become
                // editable.
                MUXGroups[outputId].Enabled = true;
				// A rate present but empty still overwrites the text box with "".
				string rateString = XMLUtils.GetAttribute(node, "rate");
				// A missing rate attribute leaves the text box as it was.
				if (null != rateString) MuxRates[outputId].Text = rateString;

                // This replaces the table for this output. The list box is only appended to, so it
                // shows loaded IDs after whatever it held before.
                MuxHashTables[outputId] = MX_Xtream_MUXServicesForm.FromXmlNodeToHashTable(node);
                // Items appear in the hashtable's own order, not the order of the nodes in the
                // XML.
                foreach (MX_Xtream_MUXDataPack datapack in MuxHashTables[outputId].Values)
                {
					// The setting is read again for every data pack, so the choice of decimal or
					// hex is whatever holds at load time.
					IMXWatcherConfig config = MXWatcherConfigGetter.GetConfig();
					string ShortString;
					if (config.IsDec)
					{
						ShortString = datapack.NewServiceID.ToString();
					}
					else
					{
						// Hex form, for example ID 4660 shows as "0x1234". IsDec picks decimal
						// instead.
						ShortString = "0x" + Convert.ToString(datapack.NewServiceID,16).ToUpper();
					}
                    // Only the new service ID is shown. The rest of the data pack stays in the
                    // table.
                    MUXServices[outputId].Items.Add(ShortString);
                }
            }
        }

        /// <summary>
        /// Treats every child of the module node as an input control. Children with no usable id
        /// are ignored.
        /// </summary>
        private void RoutingFromXmlFile(XmlNode node)
        {
            if (null == node) return;
            foreach (XmlNode outputNode in node.ChildNodes)
            {
                SetInputFromXmlFile(outputNode);
            }
        }

        private void SetInputFromXmlFile(XmlNode node)
        {
            // A node with no id or an empty id changes nothing.
            string InIdString = XMLUtils.GetAttribute(node, "id");
            if (InIdString == null || InIdString == "") return;
            byte InId = 0;
            Byte.TryParse(InIdString, out InId);
            // As with output ids, "0" or an unparsable id wraps to 255 and the method returns
            // without touching any control.
            InId--; // 1 based on the screen, array is 0 based
            // For example, "12" becomes index 11 and is used, while "13" becomes 12 and is
            // rejected.
            if (InId < 0 || InId >= InputComboBoxes.Length) return;
            // Input rows start disabled. Only inputs listed in the routing module become editable.
            InputComboBoxes[InId].Enabled = true;
			// The PCR box is enabled along with the combo box, so the two always become editable
			// together.
			InputPcrCheckBoxes[InId].Enabled = true;
            
            // A missing value comes back as "None" from FromXmlInputName.
            string InputValue = XMLUtils.GetAttribute(node, "value");
            InputComboBoxes[InId].Text = FromXmlInputName(InputValue);

            // Only pcr="local" ticks the box. Any other value or no attribute leaves it as it was,
            // so this never clears the box.
            string InputPcr = XMLUtils.GetAttribute(node, "pcr");
            // <ctrl name="mux-input" type="input-id" id="2" value="ardh" pcr="local" />
            if (InputPcr == "local")
            {
                InputPcrCheckBoxes[InId].Checked = true;
            }
        }

        /// <summary>
        /// Wraps the routing part and then the output part in one adiMux root. LoadFromXmlNode
        /// reads the same layout back.
        /// </summary>
        private XmlDocument ToXmlDoc()
        {
            string RoutingString = BuildRoutingXmlString();
            string MappingString = BuildMapingXmlString();
            
			// The fragments are concatenated as text and then parsed, so any fragment that breaks
			// the markup raises an XmlException here.
			string AllText = "<adiMux>\n" + RoutingString + MappingString + "</adiMux>\n";

			XmlDocument theDoc = new XmlDocument();
			// Parse errors throw from here, before any caller has stored or posted anything.
			theDoc.LoadXml(AllText);

			return theDoc;

        }

        private void ApplyButton_Click(object sender, System.EventArgs e)
        {
            // If the build throws, neither the unit nor the device is changed.
            XmlDocument doc = ToXmlDoc();

            // The unit's stored copy is updated before the document is posted to the device at
            // Unit.IP.
            Unit.LoadFromMuxXmlNode(doc.DocumentElement);

            // Posting comes after the unit's copy is updated, so a failed post still leaves the
            // unit holding the new settings.
            XMLUtils.PostXml(Unit.IP,"", doc);
        }
    }
}
