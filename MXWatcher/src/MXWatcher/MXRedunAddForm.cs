/*
 * A dialog that pairs a primary unit IP with a redundant unit IP and a priority. The constructor
 * fills two drop-down lists from the two unit collections. OK copies the chosen IPs and the parsed
 * priority into public fields and sets DialogResult to OK, while Cancel sets it to Cancel. Callers
 * open it with ShowDialog and read the fields only after an OK result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace MXWatcher
{
	/// <summary>
	/// Summary description for MXRedunAddForm.
	/// </summary>
	public class MXRedunAddForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private Stimulsoft.Controls.StiButton OKButton;
		private Stimulsoft.Controls.StiTextBox PriorTextBox;
		private Stimulsoft.Controls.StiComboBox OrigIPTextBox;
		private Stimulsoft.Controls.StiComboBox RedunIPTextBox;
		private MXFramework.MXUnitCollection m_OrigUnitCollection;
		private MXFramework.MXUnitCollection m_RedunUnitCollection;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Stimulsoft.Controls.StiButton CancelButton1;
	
		/// <summary>
		/// Fills both drop-down lists from the given collections. The lists are DropDownList style,
		/// so their Text is always one of these IPs, or empty when nothing is chosen.
		/// </summary>
		public MXRedunAddForm(MXFramework.MXUnitCollection OrigUnitCollection, MXFramework.MXUnitCollection RedunUnitCollection)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_RedunUnitCollection=RedunUnitCollection;
			m_OrigUnitCollection=OrigUnitCollection;
			// Lists are cleared first, so they hold exactly the IPs of the given collections, in
			// collection order; an IP that appears twice in a collection is listed twice.
			RedunIPTextBox.Items.Clear();
			OrigIPTextBox.Items.Clear();		
			foreach (MXFramework.MXUnit tempUnit in RedunUnitCollection)	
			{
				RedunIPTextBox.Items.Add(tempUnit.IP);
			}
			foreach (MXFramework.MXUnit tempUnit in OrigUnitCollection)	
			{
				OrigIPTextBox.Items.Add(tempUnit.IP);
			}
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on an explicit Dispose call, not from the finalizer
			// path where disposing is false.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.PriorTextBox = new Stimulsoft.Controls.StiTextBox();
			this.OrigIPTextBox = new Stimulsoft.Controls.StiComboBox();
			this.RedunIPTextBox = new Stimulsoft.Controls.StiComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.CancelButton1 = new Stimulsoft.Controls.StiButton();
			this.SuspendLayout();
			// 
			// PriorTextBox
			// 
			this.PriorTextBox.Location = new System.Drawing.Point(144, 61);
			this.PriorTextBox.Name = "PriorTextBox";
			this.PriorTextBox.Size = new System.Drawing.Size(48, 22);
			this.PriorTextBox.TabIndex = 0;
			// 
			// OrigIPTextBox
			// 
			this.OrigIPTextBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.OrigIPTextBox.Location = new System.Drawing.Point(144, 97);
			this.OrigIPTextBox.Name = "OrigIPTextBox";
			this.OrigIPTextBox.Size = new System.Drawing.Size(134, 23);
			this.OrigIPTextBox.TabIndex = 1;
			// 
			// RedunIPTextBox
			// 
			this.RedunIPTextBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RedunIPTextBox.Location = new System.Drawing.Point(144, 134);
			this.RedunIPTextBox.Name = "RedunIPTextBox";
			this.RedunIPTextBox.Size = new System.Drawing.Size(134, 23);
			this.RedunIPTextBox.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(19, 65);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(87, 18);
			this.label1.TabIndex = 3;
			this.label1.Text = "Priority:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(19, 102);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(106, 18);
			this.label2.TabIndex = 4;
			this.label2.Text = "Primary Unit IP:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(19, 138);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(125, 19);
			this.label3.TabIndex = 5;
			this.label3.Text = "Redundant Unit IP:";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.label4.Location = new System.Drawing.Point(67, 18);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(154, 28);
			this.label4.TabIndex = 6;
			this.label4.Text = "Add Redundant";
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(58, 194);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(76, 28);
			this.OKButton.TabIndex = 7;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = false;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// CancelButton1
			// 
			this.CancelButton1.Location = new System.Drawing.Point(163, 194);
			this.CancelButton1.Name = "CancelButton1";
			this.CancelButton1.Size = new System.Drawing.Size(77, 28);
			this.CancelButton1.TabIndex = 8;
			this.CancelButton1.Text = "Cancel";
			this.CancelButton1.UseVisualStyleBackColor = false;
			this.CancelButton1.Click += new System.EventHandler(this.CancelButton1_Click);
			// 
			// MXRedunAddForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(301, 232);
			this.Controls.Add(this.CancelButton1);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.RedunIPTextBox);
			this.Controls.Add(this.OrigIPTextBox);
			this.Controls.Add(this.PriorTextBox);
			this.Name = "MXRedunAddForm";
			this.Text = "MXRedunAddForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// Choosing the same IP for primary and redundant only shows a warning. The pair is
			// still accepted below.
			if(this.OrigIPTextBox.Text==this.RedunIPTextBox.Text)
				System.Windows.Forms.MessageBox.Show("You are about to set internal redundancy, This is only avaiable in MX2 (or more) Units","Warning!");
			// Both IPs are stored before the priority is checked, so a rejected priority still
			// leaves these fields changed while the form stays open.
			this.SelectedOrigIP=this.OrigIPTextBox.Text;
			this.SelectedRedunIP=this.RedunIPTextBox.Text;
			// Priority is a byte, so only whole numbers from 0 to 255 are accepted. Other text
			// shows a message and leaves DialogResult unset.
			byte tempPriority;
			if(!byte.TryParse(this.PriorTextBox.Text, out tempPriority))
			{
				System.Windows.Forms.MessageBox.Show("Priority must be a whole number from 0 to 255","Error");
				return;
			}
			this.SelectedPriority=tempPriority;
			// Setting DialogResult on a form shown with ShowDialog closes it and makes ShowDialog
			// return this value.
			DialogResult=DialogResult.OK;
		}

		/// <summary>
		/// Read these after ShowDialog returns OK. Only OKButton_Click sets them.
		/// </summary>
		public string  SelectedOrigIP;

		public string  SelectedRedunIP;

		public byte  SelectedPriority;

		private void CancelButton1_Click(object sender, System.EventArgs e)
		{
			// Closes the dialog without touching the Selected fields.
			DialogResult =DialogResult.Cancel;
		}
	}
}
