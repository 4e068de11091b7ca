/*
 * A dialog for editing three PL signature numbers, a redundancy flag and a preferred DVB type (S2
 * or DSNG) held in an MX1_2_DVBS2AdvancedDataPack. The caller fills the controls with
 * ProjectDataPackToUI and then shows the form. Set checks that all three text fields parse as
 * unsigned 32-bit numbers before it sets DialogResult to OK. The caller then copies the controls
 * back into the pack with SaveUItoDataPack. Cancel hides the form and sets DialogResult to Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MXMessageClasses;
using Stimulsoft.Controls;
using MXFramework;


namespace MXWatcher
{
	public class MXAdvancedDVBS2Form : System.Windows.Forms.Form
	{
		/// <summary>
		/// InitializeComponent limits each PLS text box to six characters, so a typed value is at
		/// most 999999, well inside the uint range used when parsing.
		/// </summary>
		private Stimulsoft.Controls.StiTextBox PLS1TextBox;
		private Stimulsoft.Controls.StiButton SetButton;
		private Stimulsoft.Controls.StiButton CancelButton;
		private System.Windows.Forms.Label label2;
		
		private MXUnit m_Unit;
		private IConnectionLossHandler m_ConnectionLossHandler;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label ServiceIDTextBox;
		private System.Windows.Forms.Label label3;
		private Stimulsoft.Controls.StiTextBox PLS2TextBox;
		private System.Windows.Forms.Label label4;
		private Stimulsoft.Controls.StiTextBox PLS3TextBox;
		private Stimulsoft.Controls.StiCheckBox RedudancyCheckBox;
		private Stimulsoft.Controls.StiGroupBox stiGroupBox6;
		/// <summary>
		/// Both radio buttons sit inside stiGroupBox6. SaveUItoDataPack writes DSNG only when this
		/// one is checked and writes S2 in every other case.
		/// </summary>
		private Stimulsoft.Controls.StiRadioButton DSNGDVBTypeRadioButton;
		private Stimulsoft.Controls.StiRadioButton S2DVBTypeRadioButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The connection loss handler is accepted but not stored.
		/// </summary>
		public MXAdvancedDVBS2Form(MXUnit Unit, IConnectionLossHandler ConnectionLossHandler)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_Unit = Unit;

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SetButton = new Stimulsoft.Controls.StiButton();
			this.CancelButton = new Stimulsoft.Controls.StiButton();
			this.PLS1TextBox = new Stimulsoft.Controls.StiTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.ServiceIDTextBox = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.PLS2TextBox = new Stimulsoft.Controls.StiTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.PLS3TextBox = new Stimulsoft.Controls.StiTextBox();
			this.RedudancyCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.stiGroupBox6 = new Stimulsoft.Controls.StiGroupBox();
			this.DSNGDVBTypeRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.S2DVBTypeRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.stiGroupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// SetButton
			// 
			this.SetButton.Location = new System.Drawing.Point(24, 285);
			this.SetButton.Name = "SetButton";
			this.SetButton.Size = new System.Drawing.Size(56, 24);
			this.SetButton.TabIndex = 1;
			this.SetButton.Text = "Set";
			this.SetButton.UseVisualStyleBackColor = false;
			this.SetButton.Click += new System.EventHandler(this.SetButton_Click);
			// 
			// CancelButton
			// 
			this.CancelButton.Location = new System.Drawing.Point(124, 285);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new System.Drawing.Size(56, 24);
			this.CancelButton.TabIndex = 2;
			this.CancelButton.Text = "Cancel";
			this.CancelButton.UseVisualStyleBackColor = false;
			this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// PLS1TextBox
			// 
			this.PLS1TextBox.Location = new System.Drawing.Point(114, 45);
			this.PLS1TextBox.MaxLength = 6;
			this.PLS1TextBox.Name = "PLS1TextBox";
			this.PLS1TextBox.Size = new System.Drawing.Size(83, 20);
			this.PLS1TextBox.TabIndex = 93;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.label2.Location = new System.Drawing.Point(28, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(152, 24);
			this.label2.TabIndex = 95;
			this.label2.Text = "Advanced Options";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(28, 49);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 13);
			this.label1.TabIndex = 98;
			this.label1.Text = "PL Signature 1:";
			this.label1.Click += new System.EventHandler(this.label1_Click);
			// 
			// ServiceIDTextBox
			// 
			this.ServiceIDTextBox.AutoSize = true;
			this.ServiceIDTextBox.Location = new System.Drawing.Point(80, 168);
			this.ServiceIDTextBox.Name = "ServiceIDTextBox";
			this.ServiceIDTextBox.Size = new System.Drawing.Size(0, 13);
			this.ServiceIDTextBox.TabIndex = 99;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(28, 89);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 13);
			this.label3.TabIndex = 101;
			this.label3.Text = "PL Signature 2:";
			// 
			// PLS2TextBox
			// 
			this.PLS2TextBox.Location = new System.Drawing.Point(114, 87);
			this.PLS2TextBox.MaxLength = 6;
			this.PLS2TextBox.Name = "PLS2TextBox";
			this.PLS2TextBox.Size = new System.Drawing.Size(83, 20);
			this.PLS2TextBox.TabIndex = 100;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(28, 132);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 13);
			this.label4.TabIndex = 103;
			this.label4.Text = "PL Signature 3:";
			this.label4.Click += new System.EventHandler(this.label4_Click);
			// 
			// PLS3TextBox
			// 
			this.PLS3TextBox.Location = new System.Drawing.Point(114, 128);
			this.PLS3TextBox.MaxLength = 6;
			this.PLS3TextBox.Name = "PLS3TextBox";
			this.PLS3TextBox.Size = new System.Drawing.Size(83, 20);
			this.PLS3TextBox.TabIndex = 102;
			this.PLS3TextBox.TextChanged += new System.EventHandler(this.PLS3TextBox_TextChanged);
			// 
			// RedudancyCheckBox
			// 
			this.RedudancyCheckBox.Image = null;
			this.RedudancyCheckBox.Location = new System.Drawing.Point(27, 168);
			this.RedudancyCheckBox.Name = "RedudancyCheckBox";
			this.RedudancyCheckBox.Size = new System.Drawing.Size(104, 19);
			this.RedudancyCheckBox.TabIndex = 104;
			this.RedudancyCheckBox.Text = "    Redudancy";
			// 
			// stiGroupBox6
			// 
			this.stiGroupBox6.Controls.Add(this.DSNGDVBTypeRadioButton);
			this.stiGroupBox6.Controls.Add(this.S2DVBTypeRadioButton);
			this.stiGroupBox6.Location = new System.Drawing.Point(24, 193);
			this.stiGroupBox6.Name = "stiGroupBox6";
			this.stiGroupBox6.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.stiGroupBox6.ResHeight = 0;
			this.stiGroupBox6.Size = new System.Drawing.Size(176, 71);
			this.stiGroupBox6.TabIndex = 105;
			this.stiGroupBox6.Text = "Preferred DVB Type";
			this.stiGroupBox6.Click += new System.EventHandler(this.stiGroupBox6_Click);
			// 
			// DSNGDVBTypeRadioButton
			// 
			this.DSNGDVBTypeRadioButton.Flat = true;
			this.DSNGDVBTypeRadioButton.Image = null;
			this.DSNGDVBTypeRadioButton.Location = new System.Drawing.Point(16, 45);
			this.DSNGDVBTypeRadioButton.Name = "DSNGDVBTypeRadioButton";
			this.DSNGDVBTypeRadioButton.Size = new System.Drawing.Size(88, 17);
			this.DSNGDVBTypeRadioButton.TabIndex = 1;
			this.DSNGDVBTypeRadioButton.TabStop = true;
			this.DSNGDVBTypeRadioButton.Text = "DSNG";
			this.DSNGDVBTypeRadioButton.UseVisualStyleBackColor = true;
			// 
			// S2DVBTypeRadioButton
			// 
			this.S2DVBTypeRadioButton.Flat = true;
			this.S2DVBTypeRadioButton.Image = null;
			this.S2DVBTypeRadioButton.Location = new System.Drawing.Point(16, 19);
			this.S2DVBTypeRadioButton.Name = "S2DVBTypeRadioButton";
			this.S2DVBTypeRadioButton.Size = new System.Drawing.Size(80, 24);
			this.S2DVBTypeRadioButton.TabIndex = 0;
			this.S2DVBTypeRadioButton.TabStop = true;
			this.S2DVBTypeRadioButton.Text = "S2";
			this.S2DVBTypeRadioButton.UseVisualStyleBackColor = true;
			// 
			// MXAdvancedDVBS2Form
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(232, 350);
			this.Controls.Add(this.stiGroupBox6);
			this.Controls.Add(this.RedudancyCheckBox);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.PLS3TextBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.PLS2TextBox);
			this.Controls.Add(this.ServiceIDTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.PLS1TextBox);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.SetButton);
			this.Name = "MXAdvancedDVBS2Form";
			this.Text = "Advanced Options";
			this.stiGroupBox6.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Button Functionality
		private void SetButton_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it; the caller is expected to read the
			// values with SaveUItoDataPack afterwards.
			uint pls;
			// The parsed value lands in pls and is thrown away, since the check only decides
			// whether the dialog may close. Evaluation stops at the first box that fails. For
			// example, PLS1 "12" and PLS2 "-1" show the message without PLS3 being read, and the
			// form stays open.
			if (!UInt32.TryParse(this.PLS1TextBox.Text, out pls) ||
				!UInt32.TryParse(this.PLS2TextBox.Text, out pls) ||
				!UInt32.TryParse(this.PLS3TextBox.Text, out pls))
			{
				MessageBox.Show(this, "PL Signature values must be whole numbers from 0 to 4294967295.", "Advanced Options");
				return;
			}
			this.DialogResult = DialogResult.OK;
		}

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			
			// Hiding before setting DialogResult keeps a modeless instance from staying visible,
			// since only a modal form closes on DialogResult.
			this.Hide();
			this.DialogResult = DialogResult.Cancel;
		}
		#endregion

		public void ProjectDataPackToUI(MXMessageClasses.DataPacks.MX1_2_DVBS2AdvancedDataPack datapack)
		{
			this.PLS1TextBox.Text = datapack.Pls1Value.ToString();
			this.PLS2TextBox.Text = datapack.Pls2Value.ToString();
			this.PLS3TextBox.Text = datapack.Pls3Value.ToString();

			this.RedudancyCheckBox.Checked = datapack.uRedundancy;

			// Only GUI_DVBS_TYPE selects DSNG; every other value, including any not listed here,
			// shows as S2, so loading then saving turns it into GUI_DVBS2_TYPE.
			if (datapack.PrefferedDvbType == GUI_DVB_TYPE.GUI_DSNG_MODE_MASK)
			{
				// The DSNG radio is chosen only for a value equal to GUI_DSNG_MODE_MASK. Any other
				// PrefferedDvbType selects S2, so a round trip through SaveUItoDataPack stores
				// GUI_S2_MODE_MASK for it.
				this.DSNGDVBTypeRadioButton.Checked = true;
			}
			else
			{
				this.S2DVBTypeRadioButton.Checked = true;
			}

		}

		/// <summary>
		/// The pack is passed by ref so that, if it is a struct, the caller sees the new values.
		/// </summary>
		internal void SaveUItoDataPack(ref MXMessageClasses.DataPacks.MX1_2_DVBS2AdvancedDataPack datapack)
		{
			// Convert.ToUInt32 throws FormatException on empty or non-numeric text and
			// OverflowException above 4294967295 or below zero, so a bad entry stops the save
			// partway, after any earlier fields were already written.
			datapack.Pls1Value = Convert.ToUInt32(this.PLS1TextBox.Text);
			datapack.Pls2Value = Convert.ToUInt32(this.PLS2TextBox.Text);
			datapack.Pls3Value = Convert.ToUInt32(this.PLS3TextBox.Text);

			// The checkbox state is copied straight into uRedundancy, the reverse of what
			// ProjectDataPackToUI does.
			datapack.uRedundancy = this.RedudancyCheckBox.Checked;

			if (this.DSNGDVBTypeRadioButton.Checked == true)
			{
				datapack.PrefferedDvbType = GUI_DVB_TYPE.GUI_DSNG_MODE_MASK;
			}
			else
			{
				datapack.PrefferedDvbType = GUI_DVB_TYPE.GUI_S2_MODE_MASK;
			}
		}

		/// <summary>
		/// These handlers are attached to control events in InitializeComponent but have empty
		/// bodies.
		/// </summary>
		private void label1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label4_Click(object sender, System.EventArgs e)
		{
		
		}

		private void PLS3TextBox_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void stiGroupBox6_Click(object sender, System.EventArgs e)
		{
		
		}

	}
}
