/*
 * A modal dialog collects an alias and an IP address for a unit. Callers either start blank or
 * pass current values to pre-fill both text boxes. On OK, the Click handler copies the boxes into
 * the backing fields, and the read-only properties return those fields after the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace MXFramework
{
	public class UEditUnitForm : System.Windows.Forms.Form
	{
		String m_NewUnitAlias;
		String m_NewUnitIPAddress;
		String m_NewUnitDefaultConfigFile;		

		#region Controls

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.OpenFileDialog OpenConfigFileDialog;
		private Stimulsoft.Controls.StiTextBox AliasTextBox;
		private Stimulsoft.Controls.StiTextBox IPAddressTextBox;
		private Stimulsoft.Controls.StiButton OKButton;
		private Stimulsoft.Controls.StiButton CancelBtn;

		#endregion

		public UEditUnitForm()
		{
			InitializeComponent();
			m_NewUnitAlias = "";
			m_NewUnitIPAddress = "0.0.0.0";
			m_NewUnitDefaultConfigFile = null;
		}
		public UEditUnitForm(String UnitAlias, String IPAddr)
		{
			InitializeComponent();

			m_NewUnitAlias = UnitAlias;
			m_NewUnitIPAddress = IPAddr;

			AliasTextBox.Text = m_NewUnitAlias;
			IPAddressTextBox.Text = m_NewUnitIPAddress;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.OpenConfigFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.AliasTextBox = new Stimulsoft.Controls.StiTextBox();
			this.IPAddressTextBox = new Stimulsoft.Controls.StiTextBox();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.CancelBtn = new Stimulsoft.Controls.StiButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Unit Alias:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 69);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Unit IP Address";
			// 
			// OpenConfigFileDialog
			// 
			this.OpenConfigFileDialog.DefaultExt = "cfg";
			// 
			// AliasTextBox
			// 
			this.AliasTextBox.Location = new System.Drawing.Point(88, 32);
			this.AliasTextBox.Name = "AliasTextBox";
			this.AliasTextBox.Size = new System.Drawing.Size(208, 20);
			this.AliasTextBox.TabIndex = 11;
			this.AliasTextBox.Text = "";
			// 
			// IPAddressTextBox
			// 
			this.IPAddressTextBox.Location = new System.Drawing.Point(88, 64);
			this.IPAddressTextBox.Name = "IPAddressTextBox";
			this.IPAddressTextBox.Size = new System.Drawing.Size(208, 20);
			this.IPAddressTextBox.TabIndex = 12;
			this.IPAddressTextBox.Text = "";
			// 
			// OKButton
			// 
			this.OKButton.BackColor = System.Drawing.Color.Transparent;
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Image = null;
			this.OKButton.Location = new System.Drawing.Point(88, 104);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(64, 24);
			this.OKButton.TabIndex = 13;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.BackColor = System.Drawing.Color.Transparent;
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Image = null;
			this.CancelBtn.Location = new System.Drawing.Point(160, 104);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(64, 24);
			this.CancelBtn.TabIndex = 14;
			this.CancelBtn.Text = "Cancel";
			// 
			// UEditUnitForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(304, 133);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.IPAddressTextBox);
			this.Controls.Add(this.AliasTextBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "UEditUnitForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Unit Edit";
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// This runs before the dialog closes with DialogResult.OK. Text is copied as typed, with
		/// no check of the IP format, so an empty box yields an empty string.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			m_NewUnitAlias = AliasTextBox.Text;
			m_NewUnitIPAddress = IPAddressTextBox.Text;
		}

		#endregion				
				
		#region Accessors
		
		public String UnitAlias
		{
			get { return m_NewUnitAlias;}
		}
		public String UnitIPAddress
		{
			get { return m_NewUnitIPAddress;}
		}

		public String UnitDefaultConfigFile
		{
			get { return m_NewUnitDefaultConfigFile;}
		}
		#endregion	
	}
}
