/*
 * Shows a modal options dialog for startup connection, status interval, PID number format, error
 * logging, redundancy, popup bars and QPSK logging. The caller passes current settings to the
 * constructor, which only preselects controls; nothing reaches the read-only properties until the
 * OK handler copies control state into the private fields and sets DialogResult to OK. Cancel sets
 * DialogResult without copying, so callers should check for OK before reading any property. The
 * Clear Log button acts at once through the framework logger, independent of how the dialog
 * closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MXFramework;

namespace MXWatcher
{
	/// <summary>
	/// Summary description for OptionsForm.
	/// </summary>
	public class OptionsForm : System.Windows.Forms.Form
	{
        #region Members

        /// <summary>
        /// label1 and label2 frame the interval text box as a sentence ending in "ms", and label3
        /// holds the performance note beneath it.
        /// </summary>
        private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;

        /// <summary>
        /// These fields are written only by OkButton_Click and exposed read-only through the
        /// properties below.
        /// </summary>
        private MXFramework.StartupConnectionType m_StartupConnection;
        private bool m_LogErrors;
        private bool m_Redundancy;
        private bool m_PopupBars;
        private bool m_IsDec;
        private bool m_QPSKLogging;
        /// <summary>
        /// Parsed from NextUnitStatusTime's text on OK, e.g. a constructor value of 500 shows as
        /// "500" and comes back as 500 unless the user edits it.
        /// </summary>
        private int m_MoveToNextUnitTime;

        #endregion Members

        /// <summary>
        /// Each group box pairs a setting with its controls; the constructor writes into them and
        /// OkButton_Click reads them back, so renaming or removing a control means changing both
        /// places.
        /// </summary>
        private Stimulsoft.Controls.StiGroupBox stiGroupBox1;
        private Stimulsoft.Controls.StiRadioButton ConnectAllUnits;
        private Stimulsoft.Controls.StiRadioButton ConnectOnlyEnabled;
        private Stimulsoft.Controls.StiRadioButton ConnectNon;
        private Stimulsoft.Controls.StiGroupBox stiGroupBox2;
        private Stimulsoft.Controls.StiTextBox NextUnitStatusTime;
        private Stimulsoft.Controls.StiGroupBox stiGroupBox3;
        private Stimulsoft.Controls.StiRadioButton DecimalRadioButton;
        private Stimulsoft.Controls.StiRadioButton HexadecimalRadioButton;
        private Stimulsoft.Controls.StiGroupBox stiGroupBox4;
        private Stimulsoft.Controls.StiRadioButton ErrorLoggingEnabledRadioButton;
        private Stimulsoft.Controls.StiRadioButton ErrorLoggingDisabledRadioButton;
        private Stimulsoft.Controls.StiButton OkButton;
        private Stimulsoft.Controls.StiButton CancelButton1;
        private Stimulsoft.Controls.StiGroupBox RedundancyGroupBox;
        private Stimulsoft.Controls.StiCheckBox RedundancyCheckBox;
        private Stimulsoft.Controls.StiGroupBox stiGroupBox5;
        private Stimulsoft.Controls.StiCheckBox PopupBarsCheckButton;
        private Stimulsoft.Controls.StiButton ClearLogFile;
        private Stimulsoft.Controls.StiGroupBox stiGroupBox6;
        private Stimulsoft.Controls.StiCheckBox QPSKLoggingCheckBox;

        #region Properties

        /// <summary>
        /// Holds false until OK succeeds, like the other bool properties.
        /// </summary>
        public bool LogErrors
		{
			get{ return m_LogErrors; }
		}

		/// <summary>
		/// Holds the default enum value until OK succeeds.
		/// </summary>
		public MXFramework.StartupConnectionType StartupConnection
		{
			get{ return m_StartupConnection; }
		}

		/// <summary>
		/// Milliseconds, per the label beside the text box; holds 0 until OK succeeds.
		/// </summary>
		public int MoveToNextUnitTime
		{
			get{ return m_MoveToNextUnitTime; }
		}

        /// <summary>
        /// Mirrors RedundancyCheckBox as it stood at the last successful OK.
        /// </summary>
        public bool Redundancy
        {
            get { return m_Redundancy; }
        }

        public bool PopupBars
        {
            get { return m_PopupBars; }
        }

        /// <summary>
        /// True when the Decimal radio button was selected at OK; false stands for the Hexadecimal
        /// choice in the PID Display group.
        /// </summary>
        public bool IsDec
        {
            get { return m_IsDec; }
        }

        /// <summary>
        /// Mirrors QPSKLoggingCheckBox at the last successful OK; the property name differs from
        /// its field name.
        /// </summary>
        public bool QPSKIsLogging
        {
            get { return m_QPSKLogging; }
        }

		#endregion Properties

        
		/// <summary>
		/// InitializeComponent here does not assign this container, so it stays null and Dispose
		/// relies on its null check.
		/// </summary>
		private System.ComponentModel.Container components = null;

        #region Constructors

        /// <summary>
        /// Each argument only preselects a control; the matching field stays unset until OK is
        /// pressed, so the properties do not echo these values back.
        /// </summary>
        public OptionsForm(MXFramework.StartupConnectionType SConnection, int MoveToNextTime, bool IsDecimal, bool IsLogging, bool Redundancy, bool SPopupBars, bool QPSKLogging)
		{
            //
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            //1. configure Startup Connection
            if (SConnection == StartupConnectionType.ConnectAll)
                ConnectAllUnits.Checked = true;
            else if (SConnection == StartupConnectionType.ConnectEnabled)
                ConnectOnlyEnabled.Checked = true;
            else
                ConnectNon.Checked = true;

            //2. Configure MoveToNextUnitTime
            NextUnitStatusTime.Text = MoveToNextTime.ToString();

            //3. Configure Decimal Value
            if (IsDecimal)
                DecimalRadioButton.Checked = true;
            else
                HexadecimalRadioButton.Checked = true;

            //4. Configure Logging
            if (IsLogging)
                ErrorLoggingEnabledRadioButton.Checked = true;
            else
                ErrorLoggingDisabledRadioButton.Checked = true;

            // 5. Configure Disabled Redundancy button
            if (Redundancy)
                RedundancyCheckBox.Checked = true;
            else
                RedundancyCheckBox.Checked = false;

            // 6. Configure PopupBars button
            if (SPopupBars)
                PopupBarsCheckButton.Checked = true;
            else
                PopupBarsCheckButton.Checked = false;

            // 7. Configure QPSK Logging button
            if (QPSKLogging)
                QPSKLoggingCheckBox.Checked = true;
            else
                QPSKLoggingCheckBox.Checked = false;
		}

		#endregion Constructors
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed resources are released only when disposing is true, meaning Dispose was
			// called explicitly rather than from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base Form disposes the child controls held in its Controls collection, so the
			// group boxes and buttons need no separate cleanup here.
			base.Dispose( disposing );
		}

        /// <summary>
        /// Creates every control, wires the OK, Cancel, Clear Log and QPSK handlers, and nests
        /// controls in their group boxes between SuspendLayout and ResumeLayout so layout runs
        /// once. The constructor must call it before preselecting anything, since every control
        /// field is null until it runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.stiGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
            this.ConnectNon = new Stimulsoft.Controls.StiRadioButton();
            this.ConnectOnlyEnabled = new Stimulsoft.Controls.StiRadioButton();
            this.ConnectAllUnits = new Stimulsoft.Controls.StiRadioButton();
            this.stiGroupBox2 = new Stimulsoft.Controls.StiGroupBox();
            this.NextUnitStatusTime = new Stimulsoft.Controls.StiTextBox();
            this.stiGroupBox3 = new Stimulsoft.Controls.StiGroupBox();
            this.DecimalRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.HexadecimalRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.stiGroupBox4 = new Stimulsoft.Controls.StiGroupBox();
            this.ClearLogFile = new Stimulsoft.Controls.StiButton();
            this.ErrorLoggingDisabledRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.ErrorLoggingEnabledRadioButton = new Stimulsoft.Controls.StiRadioButton();
            this.OkButton = new Stimulsoft.Controls.StiButton();
            this.CancelButton1 = new Stimulsoft.Controls.StiButton();
            this.RedundancyGroupBox = new Stimulsoft.Controls.StiGroupBox();
            this.RedundancyCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.stiGroupBox5 = new Stimulsoft.Controls.StiGroupBox();
            this.PopupBarsCheckButton = new Stimulsoft.Controls.StiCheckBox();
            this.stiGroupBox6 = new Stimulsoft.Controls.StiGroupBox();
            this.QPSKLoggingCheckBox = new Stimulsoft.Controls.StiCheckBox();
            this.stiGroupBox1.SuspendLayout();
            this.stiGroupBox2.SuspendLayout();
            this.stiGroupBox3.SuspendLayout();
            this.stiGroupBox4.SuspendLayout();
            this.RedundancyGroupBox.SuspendLayout();
            this.stiGroupBox5.SuspendLayout();
            this.stiGroupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(19, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(198, 18);
            this.label1.TabIndex = 3;
            this.label1.Text = "Move To Next Unit Status Each";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(278, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 18);
            this.label2.TabIndex = 5;
            this.label2.Text = "ms";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.label3.Location = new System.Drawing.Point(56, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(200, 37);
            this.label3.TabIndex = 6;
            this.label3.Text = "(Note: Changing this number may effect the program\'s performance.)";
            // 
            // stiGroupBox1
            // 
            this.stiGroupBox1.Controls.Add(this.ConnectNon);
            this.stiGroupBox1.Controls.Add(this.ConnectOnlyEnabled);
            this.stiGroupBox1.Controls.Add(this.ConnectAllUnits);
            this.stiGroupBox1.Location = new System.Drawing.Point(19, 18);
            this.stiGroupBox1.Name = "stiGroupBox1";
            this.stiGroupBox1.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox1.ResHeight = 0;
            this.stiGroupBox1.Size = new System.Drawing.Size(173, 111);
            this.stiGroupBox1.TabIndex = 10;
            this.stiGroupBox1.Text = "On Startup Connect...";
            // 
            // ConnectNon
            // 
            this.ConnectNon.Flat = true;
            this.ConnectNon.Image = null;
            this.ConnectNon.Location = new System.Drawing.Point(10, 83);
            this.ConnectNon.Name = "ConnectNon";
            this.ConnectNon.Size = new System.Drawing.Size(153, 19);
            this.ConnectNon.TabIndex = 2;
            this.ConnectNon.Text = "None";
            // 
            // ConnectOnlyEnabled
            // 
            this.ConnectOnlyEnabled.Flat = true;
            this.ConnectOnlyEnabled.Image = null;
            this.ConnectOnlyEnabled.Location = new System.Drawing.Point(10, 55);
            this.ConnectOnlyEnabled.Name = "ConnectOnlyEnabled";
            this.ConnectOnlyEnabled.Size = new System.Drawing.Size(153, 19);
            this.ConnectOnlyEnabled.TabIndex = 1;
            this.ConnectOnlyEnabled.Text = "Only Enabled Units";
            // 
            // ConnectAllUnits
            // 
            this.ConnectAllUnits.Flat = true;
            this.ConnectAllUnits.Image = null;
            this.ConnectAllUnits.Location = new System.Drawing.Point(10, 28);
            this.ConnectAllUnits.Name = "ConnectAllUnits";
            this.ConnectAllUnits.Size = new System.Drawing.Size(153, 18);
            this.ConnectAllUnits.TabIndex = 0;
            this.ConnectAllUnits.Text = "All Units";
            // 
            // stiGroupBox2
            // 
            this.stiGroupBox2.Controls.Add(this.label3);
            this.stiGroupBox2.Controls.Add(this.label2);
            this.stiGroupBox2.Controls.Add(this.label1);
            this.stiGroupBox2.Controls.Add(this.NextUnitStatusTime);
            this.stiGroupBox2.Location = new System.Drawing.Point(199, 18);
            this.stiGroupBox2.Name = "stiGroupBox2";
            this.stiGroupBox2.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox2.ResHeight = 0;
            this.stiGroupBox2.Size = new System.Drawing.Size(307, 102);
            this.stiGroupBox2.TabIndex = 11;
            this.stiGroupBox2.Text = "Background Status Getter";
            // 
            // NextUnitStatusTime
            // 
            this.NextUnitStatusTime.Location = new System.Drawing.Point(220, 24);
            this.NextUnitStatusTime.Name = "NextUnitStatusTime";
            this.NextUnitStatusTime.Size = new System.Drawing.Size(48, 22);
            this.NextUnitStatusTime.TabIndex = 12;
            // 
            // stiGroupBox3
            // 
            this.stiGroupBox3.Controls.Add(this.DecimalRadioButton);
            this.stiGroupBox3.Controls.Add(this.HexadecimalRadioButton);
            this.stiGroupBox3.Location = new System.Drawing.Point(516, 18);
            this.stiGroupBox3.Name = "stiGroupBox3";
            this.stiGroupBox3.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox3.ResHeight = 0;
            this.stiGroupBox3.Size = new System.Drawing.Size(134, 84);
            this.stiGroupBox3.TabIndex = 12;
            this.stiGroupBox3.Text = "PID Display";
            // 
            // DecimalRadioButton
            // 
            this.DecimalRadioButton.Flat = true;
            this.DecimalRadioButton.Image = null;
            this.DecimalRadioButton.Location = new System.Drawing.Point(10, 46);
            this.DecimalRadioButton.Name = "DecimalRadioButton";
            this.DecimalRadioButton.Size = new System.Drawing.Size(115, 28);
            this.DecimalRadioButton.TabIndex = 1;
            this.DecimalRadioButton.Text = "Decimal";
            // 
            // HexadecimalRadioButton
            // 
            this.HexadecimalRadioButton.Flat = true;
            this.HexadecimalRadioButton.Image = null;
            this.HexadecimalRadioButton.Location = new System.Drawing.Point(10, 18);
            this.HexadecimalRadioButton.Name = "HexadecimalRadioButton";
            this.HexadecimalRadioButton.Size = new System.Drawing.Size(115, 28);
            this.HexadecimalRadioButton.TabIndex = 0;
            this.HexadecimalRadioButton.Text = "Hexadecimal";
            // 
            // stiGroupBox4
            // 
            this.stiGroupBox4.Controls.Add(this.ClearLogFile);
            this.stiGroupBox4.Controls.Add(this.ErrorLoggingDisabledRadioButton);
            this.stiGroupBox4.Controls.Add(this.ErrorLoggingEnabledRadioButton);
            this.stiGroupBox4.Location = new System.Drawing.Point(516, 111);
            this.stiGroupBox4.Name = "stiGroupBox4";
            this.stiGroupBox4.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox4.ResHeight = 0;
            this.stiGroupBox4.Size = new System.Drawing.Size(134, 119);
            this.stiGroupBox4.TabIndex = 13;
            this.stiGroupBox4.Text = "Error Logging";
            // 
            // ClearLogFile
            // 
            this.ClearLogFile.Location = new System.Drawing.Point(11, 81);
            this.ClearLogFile.Name = "ClearLogFile";
            this.ClearLogFile.Size = new System.Drawing.Size(113, 27);
            this.ClearLogFile.TabIndex = 2;
            this.ClearLogFile.Text = "Clear Log";
            this.ClearLogFile.UseVisualStyleBackColor = true;
            this.ClearLogFile.Click += new System.EventHandler(this.ClearLogFile_Click);
            // 
            // ErrorLoggingDisabledRadioButton
            // 
            this.ErrorLoggingDisabledRadioButton.Flat = true;
            this.ErrorLoggingDisabledRadioButton.Image = null;
            this.ErrorLoggingDisabledRadioButton.Location = new System.Drawing.Point(11, 55);
            this.ErrorLoggingDisabledRadioButton.Name = "ErrorLoggingDisabledRadioButton";
            this.ErrorLoggingDisabledRadioButton.Size = new System.Drawing.Size(105, 19);
            this.ErrorLoggingDisabledRadioButton.TabIndex = 1;
            this.ErrorLoggingDisabledRadioButton.Text = "Disabled";
            // 
            // ErrorLoggingEnabledRadioButton
            // 
            this.ErrorLoggingEnabledRadioButton.Flat = true;
            this.ErrorLoggingEnabledRadioButton.Image = null;
            this.ErrorLoggingEnabledRadioButton.Location = new System.Drawing.Point(11, 28);
            this.ErrorLoggingEnabledRadioButton.Name = "ErrorLoggingEnabledRadioButton";
            this.ErrorLoggingEnabledRadioButton.Size = new System.Drawing.Size(96, 18);
            this.ErrorLoggingEnabledRadioButton.TabIndex = 0;
            this.ErrorLoggingEnabledRadioButton.Text = "Enabled";
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(259, 202);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(77, 28);
            this.OkButton.TabIndex = 14;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = false;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // CancelButton1
            // 
            this.CancelButton1.Location = new System.Drawing.Point(356, 202);
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new System.Drawing.Size(77, 28);
            this.CancelButton1.TabIndex = 15;
            this.CancelButton1.Text = "Cancel";
            this.CancelButton1.UseVisualStyleBackColor = false;
            this.CancelButton1.Click += new System.EventHandler(this.CancelButton1_Click);
            // 
            // RedundancyGroupBox
            // 
            this.RedundancyGroupBox.Controls.Add(this.RedundancyCheckBox);
            this.RedundancyGroupBox.Location = new System.Drawing.Point(19, 138);
            this.RedundancyGroupBox.Name = "RedundancyGroupBox";
            this.RedundancyGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.RedundancyGroupBox.ResHeight = 0;
            this.RedundancyGroupBox.Size = new System.Drawing.Size(173, 56);
            this.RedundancyGroupBox.TabIndex = 16;
            this.RedundancyGroupBox.Text = "Redundancy";
            // 
            // RedundancyCheckBox
            // 
            this.RedundancyCheckBox.Image = null;
            this.RedundancyCheckBox.Location = new System.Drawing.Point(10, 28);
            this.RedundancyCheckBox.Name = "RedundancyCheckBox";
            this.RedundancyCheckBox.Size = new System.Drawing.Size(96, 18);
            this.RedundancyCheckBox.TabIndex = 0;
            this.RedundancyCheckBox.Text = "Enabled";
            // 
            // stiGroupBox5
            // 
            this.stiGroupBox5.Controls.Add(this.PopupBarsCheckButton);
            this.stiGroupBox5.Location = new System.Drawing.Point(356, 129);
            this.stiGroupBox5.Name = "stiGroupBox5";
            this.stiGroupBox5.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox5.ResHeight = 0;
            this.stiGroupBox5.Size = new System.Drawing.Size(150, 56);
            this.stiGroupBox5.TabIndex = 17;
            this.stiGroupBox5.Text = "Popup Bars";
            // 
            // PopupBarsCheckButton
            // 
            this.PopupBarsCheckButton.Image = null;
            this.PopupBarsCheckButton.Location = new System.Drawing.Point(10, 27);
            this.PopupBarsCheckButton.Name = "PopupBarsCheckButton";
            this.PopupBarsCheckButton.Size = new System.Drawing.Size(93, 18);
            this.PopupBarsCheckButton.TabIndex = 0;
            this.PopupBarsCheckButton.Text = "Enabled";
            // 
            // stiGroupBox6
            // 
            this.stiGroupBox6.Controls.Add(this.QPSKLoggingCheckBox);
            this.stiGroupBox6.Location = new System.Drawing.Point(199, 129);
            this.stiGroupBox6.Name = "stiGroupBox6";
            this.stiGroupBox6.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
            this.stiGroupBox6.ResHeight = 0;
            this.stiGroupBox6.Size = new System.Drawing.Size(150, 56);
            this.stiGroupBox6.TabIndex = 18;
            this.stiGroupBox6.Text = "QPSK Logging";
            // 
            // QPSKLoggingCheckBox
            // 
            this.QPSKLoggingCheckBox.Image = null;
            this.QPSKLoggingCheckBox.Location = new System.Drawing.Point(22, 27);
            this.QPSKLoggingCheckBox.Name = "QPSKLoggingCheckBox";
            this.QPSKLoggingCheckBox.Size = new System.Drawing.Size(97, 17);
            this.QPSKLoggingCheckBox.TabIndex = 0;
            this.QPSKLoggingCheckBox.Text = "Enabled";
            this.QPSKLoggingCheckBox.UseVisualStyleBackColor = true;
            this.QPSKLoggingCheckBox.CheckedChanged += new System.EventHandler(this.QPSKLoggingCheckBox_CheckedChanged);
            // 
            // OptionsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(659, 260);
            this.Controls.Add(this.stiGroupBox6);
            this.Controls.Add(this.stiGroupBox5);
            this.Controls.Add(this.RedundancyGroupBox);
            this.Controls.Add(this.CancelButton1);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.stiGroupBox4);
            this.Controls.Add(this.stiGroupBox3);
            this.Controls.Add(this.stiGroupBox2);
            this.Controls.Add(this.stiGroupBox1);
            this.Name = "OptionsForm";
            this.Text = "Options";
            this.stiGroupBox1.ResumeLayout(false);
            this.stiGroupBox2.ResumeLayout(false);
            this.stiGroupBox2.PerformLayout();
            this.stiGroupBox3.ResumeLayout(false);
            this.stiGroupBox4.ResumeLayout(false);
            this.RedundancyGroupBox.ResumeLayout(false);
            this.stiGroupBox5.ResumeLayout(false);
            this.stiGroupBox6.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Copies each control into its field before parsing the interval, so a parse failure still
        /// leaves the new flags stored. The startup choice falls through to ConnectNon whenever
        /// neither of the first two radio buttons is checked, whatever state ConnectNon itself is
        /// in.
        /// </summary>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // 0. configure redundancy
            if (RedundancyCheckBox.Checked)
                m_Redundancy = true;
            else
                m_Redundancy = false;

            // 0.5. configure decimal value
            if (DecimalRadioButton.Checked)
                m_IsDec = true;
            else
                m_IsDec = false;

            // 0.5. configure Logging
            if (ErrorLoggingEnabledRadioButton.Checked)
                m_LogErrors = true;
            else
                m_LogErrors = false;
			
            // 1. configure Startup Connection
            if (ConnectAllUnits.Checked)
                m_StartupConnection = StartupConnectionType.ConnectAll;
            else if (ConnectOnlyEnabled.Checked)
                m_StartupConnection = StartupConnectionType.ConnectEnabled;
            else
                m_StartupConnection = StartupConnectionType.ConnectNon;

            // Assigning Checked directly gives the same result as the if/else blocks used above
            // for the other flags.
            m_PopupBars = PopupBarsCheckButton.Checked;

            // The QPSK choice is read here only, so the state of the checkbox at the moment OK is
            // pressed is what the property reports.
            m_QPSKLogging = QPSKLoggingCheckBox.Checked;

            // 2. configure Move To Next Unit Time
            try
            {
                // Convert.ToInt32 throws on empty, non-numeric or out-of-range text, e.g. "abc" or
                // "99999999999", which lands in the catch below. Negative or zero values such as
                // "-5" or "0" parse fine and are returned as they are.
                m_MoveToNextUnitTime = Convert.ToInt32(NextUnitStatusTime.Text);
            }
            catch
            {
                // Every field above has already been overwritten by this point, so after a failed
                // parse the properties hold the new choices while DialogResult stays unset and the
                // dialog remains open for correction.
                System.Windows.Forms.MessageBox.Show("Error, Please verify the correctness of the input you have inserted");
                // Returning here skips the DialogResult assignment below, which is what keeps the
                // dialog open.
                return;
            }
            // Setting DialogResult closes a modal dialog and tells the caller the properties now
            // hold the user's choices. Callers should read them only on OK, because Cancel leaves
            // the fields at their defaults rather than the values passed in.
            DialogResult = DialogResult.OK;
        }

        private void CancelButton1_Click(object sender, System.EventArgs e)
        {
            // Nothing is copied into the fields here, so the properties keep whatever OK last
            // stored, or the type defaults if OK was never pressed successfully.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The log is cleared at once with no confirmation, so pressing this button cannot be
        /// undone by Cancel.
        /// </summary>
        private void ClearLogFile_Click(object sender, System.EventArgs e)
        {
            // This clears the log immediately, whether or not the dialog is later confirmed or
            // cancelled, and whether or not logging is enabled.
            MXFramework.MXLogger.ClearLog();
        }

        /// <summary>
        /// Wired in InitializeComponent but has an empty body, so toggling the checkbox has no
        /// effect until OK reads it.
        /// </summary>
        private void QPSKLoggingCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {

        }

    }

}
