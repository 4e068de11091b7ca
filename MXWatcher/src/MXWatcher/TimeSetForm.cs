/*
 * Dialog that collects an hour and a minute as text. It checks each box on every change and
 * replaces bad text with "0" after an error message. Hours and Minutes convert between the boxes
 * and ints, and OK or Cancel set the dialog result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MXWatcher
{
	/// <summary>
	/// Summary description for TimeSetForm.
	/// </summary>
	public class TimeSetForm : System.Windows.Forms.Form
	{
		private Stimulsoft.Controls.StiTextBox HoursTextBox;
		private Stimulsoft.Controls.StiTextBox MinutesTextBox;
		private Stimulsoft.Controls.StiButton OKButton;
		private Stimulsoft.Controls.StiButton CancelButton1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public TimeSetForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public int Hours
		{
			get
			{
				// The change handler keeps this text numeric, so this parse normally succeeds.
				return System.Convert.ToInt32(HoursTextBox.Text);
			}
			set
			{
				// Setting the text fires the change handler, so Hours = 25 shows an error and
				// leaves "0".
				HoursTextBox.Text = value.ToString();
			}
		}

		public int Minutes
		{
			get
			{
				return System.Convert.ToInt32(MinutesTextBox.Text);
			}
			set
			{
				MinutesTextBox.Text = value.ToString();
			}
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void CancelButton1_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void HoursTextBox_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The parse only probes the text; empty or non-numeric text, such as "" after
				// deleting all digits, throws and lands in the catch.
				System.Convert.ToInt32(HoursTextBox.Text);
			}
			catch
			{
				MessageBox.Show("Illegal Value","Error");
				// Writing "0" fires this handler again, which then passes, so there is no loop.
				this.HoursTextBox.Text = "0";
				return;
			}
			// Only values above 23 are rejected here: typing "24" resets the box to "0".
			if (System.Convert.ToInt32(HoursTextBox.Text) > 23)
			{
				MessageBox.Show("Illegal Value","Error");
				this.HoursTextBox.Text = "0";

			}

		}

		private void MinutesTextBox_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				System.Convert.ToInt32(MinutesTextBox.Text);
			}
			catch
			{
				MessageBox.Show("Illegal Value","Error");
				this.MinutesTextBox.Text = "0";
				return;
			}
			// Values above 59 are rejected, so "60" resets to "0"; the designer's starting text
			// "00" parses as 0.
			if (System.Convert.ToInt32(MinutesTextBox.Text) > 59)
			{
				MessageBox.Show("Illegal Value","Error");
				this.MinutesTextBox.Text = "0";

			}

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
			this.HoursTextBox = new Stimulsoft.Controls.StiTextBox();
			this.MinutesTextBox = new Stimulsoft.Controls.StiTextBox();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.CancelButton1 = new Stimulsoft.Controls.StiButton();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// HoursTextBox
			// 
			this.HoursTextBox.Location = new System.Drawing.Point(43, 12);
			this.HoursTextBox.Name = "HoursTextBox";
			this.HoursTextBox.Size = new System.Drawing.Size(27, 20);
			this.HoursTextBox.TabIndex = 0;
			this.HoursTextBox.Text = "0";
			this.HoursTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.HoursTextBox.TextChanged += new System.EventHandler(this.HoursTextBox_TextChanged);
			// 
			// MinutesTextBox
			// 
			this.MinutesTextBox.Location = new System.Drawing.Point(76, 12);
			this.MinutesTextBox.Name = "MinutesTextBox";
			this.MinutesTextBox.Size = new System.Drawing.Size(27, 20);
			this.MinutesTextBox.TabIndex = 1;
			this.MinutesTextBox.Text = "00";
			this.MinutesTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.MinutesTextBox.TextChanged += new System.EventHandler(this.MinutesTextBox_TextChanged);
			// 
			// OKButton
			// 
			this.OKButton.BackColor = System.Drawing.Color.Transparent;
			this.OKButton.Image = null;
			this.OKButton.Location = new System.Drawing.Point(22, 48);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(48, 22);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// CancelButton1
			// 
			this.CancelButton1.BackColor = System.Drawing.Color.Transparent;
			this.CancelButton1.Image = null;
			this.CancelButton1.Location = new System.Drawing.Point(76, 48);
			this.CancelButton1.Name = "CancelButton1";
			this.CancelButton1.Size = new System.Drawing.Size(48, 22);
			this.CancelButton1.TabIndex = 3;
			this.CancelButton1.Text = "Cancel";
			this.CancelButton1.UseVisualStyleBackColor = true;
			this.CancelButton1.Click += new System.EventHandler(this.CancelButton1_Click);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(68, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(10, 18);
			this.label1.TabIndex = 4;
			this.label1.Text = ":";
			// 
			// TimeSetForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(152, 77);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.CancelButton1);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.MinutesTextBox);
			this.Controls.Add(this.HoursTextBox);
			this.Name = "TimeSetForm";
			this.Text = "TimeSetForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
