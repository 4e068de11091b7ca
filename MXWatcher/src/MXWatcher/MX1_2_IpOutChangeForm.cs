/*
 * Edits one IP output instance in a modal dialog. The constructor copies the instance's address,
 * port, bitrate, checksum flag and filtering mode into the controls, and OK writes the edited
 * values back into the stored instance, which the caller reads through RetInstance. Cancel writes
 * nothing. Under Service Filtering, a nested selection dialog can be opened, and the services
 * chosen there replace the instance's filter list on OK only if that nested dialog was accepted.
 */
namespace MXWatcher
{
	using System;
	using System.Net;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using MXWatcher;
	using MXMessageClasses;
	using MXMessageClasses.DataPacks;
	using MXFramework;

	/// <summary>
	/// Summary description for MX1_2_IpOutChangeForm.
	/// </summary>
	public class MX1_2_IpOutChangeForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private Stimulsoft.Controls.StiButton OKButton;
		private System.Windows.Forms.Label AccumulatedBitRateLabel;
		private System.Windows.Forms.Label label7;
		private Stimulsoft.Controls.StiGroupBox stiGroupBox1;
		private Stimulsoft.Controls.StiButton SelectServicesButton;
		private Stimulsoft.Controls.StiRadioButton FilteringModeServiceFilteringRadioButton;
		private Stimulsoft.Controls.StiRadioButton FilteringModeBlockAllRadioButton;
		private Stimulsoft.Controls.StiRadioButton FilteringModeBypassRadioButton;
		private Stimulsoft.Controls.StiTextBox PortTextBox;
		private Stimulsoft.Controls.StiTextBox IPAddressTextBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private Stimulsoft.Controls.StiButton CancelBtn;
		private Stimulsoft.Controls.StiCheckBox UDPChecksumCheckBox;

		#region member variables
		private MXServiceCollection Services;
		/// <summary>
		/// Both already-selected lists are handed unchanged to every nested selection dialog this
		/// form opens.
		/// </summary>
		private ArrayList m_AlreadySelected;
		private ArrayList m_AlreadySelectedIDList;
		private uint[] SelectedServices;
		/// <summary>
		/// Stays null until Select Services is clicked; m_Save becomes true only after that click,
		/// so the save path reads this field only once it is set.
		/// </summary>
		private MX1_2_ChannelTimerSelectForm m_ServiceSelection;
		public MX1_2_IpOutputForm m_ParentIpOutForm;
		private MX1_2_IPOutInstance m_RetInstance;
		private bool m_Save;
		#endregion

		/// <summary>
		/// InitializeComponent has to run before ProjectUIToDataPack, because that method writes
		/// into the controls InitializeComponent creates.
		/// </summary>
		public MX1_2_IpOutChangeForm(ref MX1_2_IPOutInstance Instance, ArrayList AlreadySelectedServices, ArrayList AlreadySelectedServicesIDList, uint[] CurrentSelectedServices, MXServiceCollection CurrentServices, MX1_2_IpOutputForm ParentIpOutForm)
		{
			// This stays false until a service selection is confirmed, so saving keeps the
			// existing list by default.
			m_Save = false;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_RetInstance = Instance;

			m_AlreadySelected = AlreadySelectedServices;
			m_AlreadySelectedIDList = AlreadySelectedServicesIDList;
			Services = CurrentServices;
			SelectedServices = CurrentSelectedServices;
			ProjectUIToDataPack(Instance);

			m_ParentIpOutForm = ParentIpOutForm;
		}

		public MX1_2_IPOutInstance RetInstance
		{
			get
			{
				return m_RetInstance;
			}
		}

		/// <summary>
		/// Any exception thrown while saving shows the address and port message and returns without
		/// setting DialogResult, so the dialog stays open for correction. This includes an
		/// exception from the filter list copy.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				SaveUIToDataPack(ref m_RetInstance);
			}
			catch (Exception)
			{
				MessageBox.Show("Please insert a legal IP address and a port from 0 to 65535.", "Error");
				return;
			}
			this.DialogResult = DialogResult.OK;
		}

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void SaveUIToDataPack(ref MX1_2_IPOutInstance Instance)
		{
			// IPAddress.Parse throws FormatException on malformed text, and Convert.ToUInt16
			// throws on a port outside 0 to 65535, both before anything is written.
			IPAddress IP = IPAddress.Parse(IPAddressTextBox.Text);
			ushort Port = Convert.ToUInt16(PortTextBox.Text);
			Instance.IpAddr = IP.GetAddressBytes();
			Instance.PortNumber = Port;
			Instance.UDPChecksum = UDPChecksumCheckBox.Checked;
			if(FilteringModeBlockAllRadioButton.Checked)
			{
				Instance.FilteringMode = MX1_2_IpOutputFilteringMode.GUI_IP_OUT_BLOCK_ALL;
			}
			else if(FilteringModeBypassRadioButton.Checked)
			{
				Instance.FilteringMode = MX1_2_IpOutputFilteringMode.GUI_IP_OUT_BYPASS_ALL;
			}
			else
			{
				Instance.FilteringMode = MX1_2_IpOutputFilteringMode.GUI_IP_OUT_SERVICE_FLT;
				// The service list is rewritten only after a selection dialog was accepted with
				// OK; otherwise the instance keeps the service list it already had.
				if(m_Save)
				{
					// Every slot is cleared first, so IDs from an earlier, longer selection do not
					// linger and unused slots stay 0.
					for(int i=0;i<Instance.FilteringSrvList.Length;i++)
						Instance.FilteringSrvList[i]=0;
					// IDs fill slots from index 0 in the nested dialog's collection order; for
					// example, two chosen services land in slots 0 and 1, and the remaining slots
					// keep the 0 written above.
					for(int i=0;i<m_ServiceSelection.ServiceCollection.Count;i++)
					{
						Instance.FilteringSrvList[i]=m_ServiceSelection.ServiceCollection[i].ServiceID;
					}
				}
			}
		}

		private void ProjectUIToDataPack(MX1_2_IPOutInstance Instance)
		{
			// The IPAddress(byte[]) constructor throws unless the array holds 4 or 16 bytes, so
			// the instance needs valid address bytes before this form is built.
			IPAddressTextBox.Text = new IPAddress(Instance.IpAddr).ToString();

			PortTextBox.Text = Instance.PortNumber.ToString();
			// The bitrate is only displayed and is never written back on save.
			AccumulatedBitRateLabel.Text = Instance.Bitrate.ToString();
			UDPChecksumCheckBox.Checked = Instance.UDPChecksum;

			// Any mode other than Bypass or BlockAll is shown as Service Filtering.
			if (Instance.FilteringMode == MX1_2_IpOutputFilteringMode.GUI_IP_OUT_BYPASS_ALL)
			{
				// Bypass is already checked by the designer, so this assignment raises no
				// CheckedChanged, and the next line is what sets the button state in that case.
				FilteringModeBypassRadioButton.Checked = true;
				SelectServicesButton.Enabled = false;
			}
			else if (Instance.FilteringMode == MX1_2_IpOutputFilteringMode.GUI_IP_OUT_BLOCK_ALL)
			{
				FilteringModeBlockAllRadioButton.Checked = true;
				SelectServicesButton.Enabled = false;
			}
			else
			{
				FilteringModeServiceFilteringRadioButton.Checked = true;
				SelectServicesButton.Enabled = true;
			}
		}

		/// <summary>
		/// All three radio buttons share this handler, so Select Services is enabled only while
		/// Service Filtering is checked.
		/// </summary>
		private void FilteringModeServiceFilteringRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(FilteringModeServiceFilteringRadioButton.Checked)
			{
				SelectServicesButton.Enabled = true;
			}
			else
			{
				SelectServicesButton.Enabled = false;
			}
		}

		private void SelectServicesButton_Click(object sender, System.EventArgs e)
		{
			// Each click builds a new selection dialog. Saving reads the collection of the dialog
			// stored here.
			m_ServiceSelection = new MX1_2_ChannelTimerSelectForm(this.Services,SelectedServices,this.m_AlreadySelected,this.m_AlreadySelectedIDList);
			if(m_ServiceSelection.ShowDialog()==DialogResult.OK)
			{
				m_Save = true;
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
			// The base Form disposal runs whether or not disposing is true.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.AccumulatedBitRateLabel = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.stiGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
			this.SelectServicesButton = new Stimulsoft.Controls.StiButton();
			this.FilteringModeServiceFilteringRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.FilteringModeBlockAllRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.FilteringModeBypassRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.PortTextBox = new Stimulsoft.Controls.StiTextBox();
			this.IPAddressTextBox = new Stimulsoft.Controls.StiTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.CancelBtn = new Stimulsoft.Controls.StiButton();
			this.UDPChecksumCheckBox = new Stimulsoft.Controls.StiCheckBox();
			this.stiGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(187, 148);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(60, 24);
			this.OKButton.TabIndex = 28;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// AccumulatedBitRateLabel
			// 
			this.AccumulatedBitRateLabel.AutoSize = true;
			this.AccumulatedBitRateLabel.Location = new System.Drawing.Point(148, 88);
			this.AccumulatedBitRateLabel.Name = "AccumulatedBitRateLabel";
			this.AccumulatedBitRateLabel.Size = new System.Drawing.Size(13, 13);
			this.AccumulatedBitRateLabel.TabIndex = 27;
			this.AccumulatedBitRateLabel.Text = "0";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(12, 88);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(107, 13);
			this.label7.TabIndex = 26;
			this.label7.Text = "Accumulated BitRate";
			// 
			// stiGroupBox1
			// 
			this.stiGroupBox1.Controls.Add(this.SelectServicesButton);
			this.stiGroupBox1.Controls.Add(this.FilteringModeServiceFilteringRadioButton);
			this.stiGroupBox1.Controls.Add(this.FilteringModeBlockAllRadioButton);
			this.stiGroupBox1.Controls.Add(this.FilteringModeBypassRadioButton);
			this.stiGroupBox1.Location = new System.Drawing.Point(274, 12);
			this.stiGroupBox1.Name = "stiGroupBox1";
			this.stiGroupBox1.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.stiGroupBox1.ResHeight = 0;
			this.stiGroupBox1.Size = new System.Drawing.Size(226, 106);
			this.stiGroupBox1.TabIndex = 25;
			this.stiGroupBox1.Text = "Filtering Mode";
			// 
			// SelectServicesButton
			// 
			this.SelectServicesButton.Enabled = false;
			this.SelectServicesButton.Location = new System.Drawing.Point(123, 80);
			this.SelectServicesButton.Name = "SelectServicesButton";
			this.SelectServicesButton.Size = new System.Drawing.Size(94, 18);
			this.SelectServicesButton.TabIndex = 3;
			this.SelectServicesButton.Text = "Select Services";
			this.SelectServicesButton.UseVisualStyleBackColor = true;
			this.SelectServicesButton.Click += new System.EventHandler(this.SelectServicesButton_Click);
			// 
			// FilteringModeServiceFilteringRadioButton
			// 
			this.FilteringModeServiceFilteringRadioButton.Flat = true;
			this.FilteringModeServiceFilteringRadioButton.Image = null;
			this.FilteringModeServiceFilteringRadioButton.Location = new System.Drawing.Point(13, 76);
			this.FilteringModeServiceFilteringRadioButton.Name = "FilteringModeServiceFilteringRadioButton";
			this.FilteringModeServiceFilteringRadioButton.Size = new System.Drawing.Size(104, 25);
			this.FilteringModeServiceFilteringRadioButton.TabIndex = 2;
			this.FilteringModeServiceFilteringRadioButton.TabStop = true;
			this.FilteringModeServiceFilteringRadioButton.Text = "Service Filtering";
			this.FilteringModeServiceFilteringRadioButton.UseVisualStyleBackColor = true;
			this.FilteringModeServiceFilteringRadioButton.CheckedChanged += new System.EventHandler(this.FilteringModeServiceFilteringRadioButton_CheckedChanged);
			// 
			// FilteringModeBlockAllRadioButton
			// 
			this.FilteringModeBlockAllRadioButton.Flat = true;
			this.FilteringModeBlockAllRadioButton.Image = null;
			this.FilteringModeBlockAllRadioButton.Location = new System.Drawing.Point(13, 49);
			this.FilteringModeBlockAllRadioButton.Name = "FilteringModeBlockAllRadioButton";
			this.FilteringModeBlockAllRadioButton.Size = new System.Drawing.Size(168, 22);
			this.FilteringModeBlockAllRadioButton.TabIndex = 1;
			this.FilteringModeBlockAllRadioButton.TabStop = true;
			this.FilteringModeBlockAllRadioButton.Text = "Block All";
			this.FilteringModeBlockAllRadioButton.UseVisualStyleBackColor = true;
			this.FilteringModeBlockAllRadioButton.CheckedChanged += new System.EventHandler(this.FilteringModeServiceFilteringRadioButton_CheckedChanged);
			// 
			// FilteringModeBypassRadioButton
			// 
			this.FilteringModeBypassRadioButton.Checked = true;
			this.FilteringModeBypassRadioButton.Flat = true;
			this.FilteringModeBypassRadioButton.Image = null;
			this.FilteringModeBypassRadioButton.Location = new System.Drawing.Point(13, 23);
			this.FilteringModeBypassRadioButton.Name = "FilteringModeBypassRadioButton";
			this.FilteringModeBypassRadioButton.Size = new System.Drawing.Size(169, 20);
			this.FilteringModeBypassRadioButton.TabIndex = 0;
			this.FilteringModeBypassRadioButton.TabStop = true;
			this.FilteringModeBypassRadioButton.Text = "Bypass All";
			this.FilteringModeBypassRadioButton.UseVisualStyleBackColor = true;
			this.FilteringModeBypassRadioButton.CheckedChanged += new System.EventHandler(this.FilteringModeServiceFilteringRadioButton_CheckedChanged);
			// 
			// PortTextBox
			// 
			this.PortTextBox.Location = new System.Drawing.Point(107, 61);
			this.PortTextBox.Name = "PortTextBox";
			this.PortTextBox.Size = new System.Drawing.Size(40, 20);
			this.PortTextBox.TabIndex = 24;
			// 
			// IPAddressTextBox
			// 
			this.IPAddressTextBox.Location = new System.Drawing.Point(107, 34);
			this.IPAddressTextBox.Name = "IPAddressTextBox";
			this.IPAddressTextBox.Size = new System.Drawing.Size(119, 20);
			this.IPAddressTextBox.TabIndex = 23;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(12, 65);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(29, 13);
			this.label6.TabIndex = 21;
			this.label6.Text = "Port:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(12, 38);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(61, 13);
			this.label5.TabIndex = 20;
			this.label5.Text = "IP Address:";
			// 
			// CancelBtn
			// 
			this.CancelBtn.Location = new System.Drawing.Point(253, 149);
			this.CancelBtn.Name = "CancelButton";
			this.CancelBtn.Size = new System.Drawing.Size(62, 23);
			this.CancelBtn.TabIndex = 29;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.UseVisualStyleBackColor = true;
			this.CancelBtn.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// UDPChecksumCheckBox
			// 
			this.UDPChecksumCheckBox.Image = null;
			this.UDPChecksumCheckBox.Location = new System.Drawing.Point(15, 111);
			this.UDPChecksumCheckBox.Name = "UDPChecksumCheckBox";
			this.UDPChecksumCheckBox.Size = new System.Drawing.Size(104, 24);
			this.UDPChecksumCheckBox.TabIndex = 30;
			this.UDPChecksumCheckBox.Text = "UDP Checksum";
			this.UDPChecksumCheckBox.UseVisualStyleBackColor = true;
			// 
			// MX1_2_IpOutChangeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(508, 175);
			this.Controls.Add(this.UDPChecksumCheckBox);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.AccumulatedBitRateLabel);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.stiGroupBox1);
			this.Controls.Add(this.PortTextBox);
			this.Controls.Add(this.IPAddressTextBox);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Name = "MX1_2_IpOutChangeForm";
			this.Text = "MX1_2_IpOutChangeForm";
			this.stiGroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
