/*
 * Shows and edits BISS settings (mode, session word and active ID), either for one decoder of a
 * unit or for a descrambler list entry passed in by the caller. The constructor picks the source
 * from the open type. In BISS_NORMAL it reads the decoder's stored BISS data, and Set sends a
 * command message to the unit. Other open types edit the caller's GuiDscrList and end with
 * DialogResult.OK so the caller can read DscrList back. Both save paths turn hex text into bytes
 * two characters at a time, and any failed send is passed to the connection-loss handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using MXMessageClasses;
using MXMessageClassesBase;
using MXFramework;
using MXMessageClasses.DataPacks;

namespace MXWatcher
{
	public class MX1_2_BISSForm : System.Windows.Forms.Form
	{
		private Stimulsoft.Controls.StiComboBox BISSComboBox;
		private Stimulsoft.Controls.StiTextBox BISSTextBox;
		private Stimulsoft.Controls.StiButton ReloadButton;
		private Stimulsoft.Controls.StiButton SetButton;
		private Stimulsoft.Controls.StiButton OKButton;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Index into m_Unit.Decoders; it is also copied into outgoing command and request
		/// messages.
		/// </summary>
		private byte m_DecoderId;
		private MXUnit m_Unit;
		private IConnectionLossHandler m_ConnectionLossHandler;
		private Stimulsoft.Controls.StiGroupBox ActiveIdGroupBox;
		private Stimulsoft.Controls.StiRadioButton InjectedIdRadioButton;
		private Stimulsoft.Controls.StiRadioButton BuriedIdRadioButton;
		private Stimulsoft.Controls.StiTextBox ActiveIdValueTextBox;
		private Stimulsoft.Controls.StiButton ChangeServiceIDButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label ServiceIDTextBox;
		/// <summary>
		/// Decides where the form reads and writes BISS data and which buttons are shown or
		/// enabled.
		/// </summary>
		private MX1_2_BISSOpenType m_OpenType;
		/// <summary>
		/// Caller-owned list entry, edited in place when the open type is not BISS_NORMAL; also
		/// updated directly by the service picker.
		/// </summary>
		private MXMessageClasses.DataPacks.MX1_2_MCDBISSDataPack.GuiDscrList m_DscrList;
		/// <summary>
		/// Passed to the unit's service loader and to the services dialog when the service ID is
		/// changed.
		/// </summary>
		private int m_ConsumerID;

		/// <summary>
		/// After the dialog returns OK in a non-normal open type, this holds the edited values.
		/// </summary>
		public MXMessageClasses.DataPacks.MX1_2_MCDBISSDataPack.GuiDscrList DscrList
		{
			get
			{
				return m_DscrList;
			}
			set
			{
				m_DscrList = value;
			}
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MX1_2_BISSForm(MXUnit Unit, byte DecoderId,IConnectionLossHandler ConnectionLossHandler,MX1_2_BISSOpenType OpenType,MXMessageClasses.DataPacks.MX1_2_MCDBISSDataPack.GuiDscrList DscrList, int ConsumerID)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The text box starts disabled, and the combo box handler enables it only for BISS 1
			// or BISS E. Setting SelectedIndex in the projection below fires that handler when the
			// index changes.
			BISSTextBox.Enabled=false;
			m_Unit=Unit;
			m_DecoderId=DecoderId;
			m_DscrList = DscrList;
			m_OpenType=OpenType;
			m_ConsumerID=ConsumerID;
			// BISS_NORMAL reads the unit's cached decoder data. Every other open type shows the
			// list entry passed in.
			if(OpenType==MX1_2_BISSOpenType.BISS_NORMAL)
				ProjectBISSToUI(Unit.Decoders[m_DecoderId].BISSData);
			else
				ProjectBISSToUI(DscrList);
			// Runs after projection because it only toggles buttons and the service ID label; it
			// does not touch the BISS fields.
			ProjectOpenTypeToUI(m_OpenType);
			
			m_ConnectionLossHandler=ConnectionLossHandler;
		}
 
		/// <summary>
		/// Reload and Close are shown only in BISS_NORMAL. The Change button is enabled only for
		/// BISS_DESCRAMBLER, so only that type lets the user pick a new service.
		/// </summary>
		private void ProjectOpenTypeToUI(MX1_2_BISSOpenType OpenType)
		{
			if(OpenType==MX1_2_BISSOpenType.BISS_NORMAL)
			{
				this.ReloadButton.Visible = true;
				this.OKButton.Visible=true;
				this.ServiceIDTextBox.Enabled=false;
				this.ChangeServiceIDButton.Enabled=false;
			}
			else if(OpenType==MX1_2_BISSOpenType.BISS_DECODER)
			{
				this.ReloadButton.Visible=false;
				this.OKButton.Visible=false;
				this.ServiceIDTextBox.Enabled=true; 
				this.ChangeServiceIDButton.Enabled=false;
			}
			else if(OpenType==MX1_2_BISSOpenType.BISS_DESCRAMBLER)
			{
				this.ReloadButton.Visible=false;
				this.OKButton.Visible=false;
				this.ServiceIDTextBox.Enabled=true;
				this.ChangeServiceIDButton.Enabled=true;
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
			this.ReloadButton = new Stimulsoft.Controls.StiButton();
			this.SetButton = new Stimulsoft.Controls.StiButton();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.BISSComboBox = new Stimulsoft.Controls.StiComboBox();
			this.BISSTextBox = new Stimulsoft.Controls.StiTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.ActiveIdGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.ActiveIdValueTextBox = new Stimulsoft.Controls.StiTextBox();
			this.BuriedIdRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.InjectedIdRadioButton = new Stimulsoft.Controls.StiRadioButton();
			this.ChangeServiceIDButton = new Stimulsoft.Controls.StiButton();
			this.label1 = new System.Windows.Forms.Label();
			this.ServiceIDTextBox = new System.Windows.Forms.Label();
			this.ActiveIdGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ReloadButton
			// 
			this.ReloadButton.Location = new System.Drawing.Point(20, 226);
			this.ReloadButton.Name = "ReloadButton";
			this.ReloadButton.Size = new System.Drawing.Size(68, 28);
			this.ReloadButton.TabIndex = 0;
			this.ReloadButton.Text = "Reload";
			this.ReloadButton.UseVisualStyleBackColor = false;
			this.ReloadButton.Visible = false;
			this.ReloadButton.Click += new System.EventHandler(this.ReloadButton_Click);
			// 
			// SetButton
			// 
			this.SetButton.Location = new System.Drawing.Point(100, 226);
			this.SetButton.Name = "SetButton";
			this.SetButton.Size = new System.Drawing.Size(67, 28);
			this.SetButton.TabIndex = 1;
			this.SetButton.Text = "Set";
			this.SetButton.UseVisualStyleBackColor = false;
			this.SetButton.Click += new System.EventHandler(this.SetButton_Click);
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(182, 226);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(68, 28);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "Close";
			this.OKButton.UseVisualStyleBackColor = false;
			this.OKButton.Visible = false;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// BISSComboBox
			// 
			this.BISSComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.BISSComboBox.Items.AddRange(new object[] {
															  "OFF",
															  "BISS 1",
															  "BISS E"});
			this.BISSComboBox.Location = new System.Drawing.Point(19, 46);
			this.BISSComboBox.Name = "BISSComboBox";
			this.BISSComboBox.Size = new System.Drawing.Size(106, 23);
			this.BISSComboBox.TabIndex = 94;
			this.BISSComboBox.SelectedIndexChanged += new System.EventHandler(this.BISSComboBox_SelectedIndexChanged);
			// 
			// BISSTextBox
			// 
			this.BISSTextBox.Location = new System.Drawing.Point(134, 46);
			this.BISSTextBox.MaxLength = 6;
			this.BISSTextBox.Name = "BISSTextBox";
			this.BISSTextBox.Size = new System.Drawing.Size(116, 22);
			this.BISSTextBox.TabIndex = 93;
			this.BISSTextBox.TextChanged += new System.EventHandler(this.BISSTextBox_TextChanged);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline), System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.label2.Location = new System.Drawing.Point(58, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(182, 28);
			this.label2.TabIndex = 95;
			this.label2.Text = "BISS Information:";
			// 
			// ActiveIdGroupBox
			// 
			this.ActiveIdGroupBox.Controls.Add(this.ActiveIdValueTextBox);
			this.ActiveIdGroupBox.Controls.Add(this.BuriedIdRadioButton);
			this.ActiveIdGroupBox.Controls.Add(this.InjectedIdRadioButton);
			this.ActiveIdGroupBox.Location = new System.Drawing.Point(19, 83);
			this.ActiveIdGroupBox.Name = "ActiveIdGroupBox";
			this.ActiveIdGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.ActiveIdGroupBox.ResHeight = 0;
			this.ActiveIdGroupBox.Size = new System.Drawing.Size(231, 102);
			this.ActiveIdGroupBox.TabIndex = 96;
			this.ActiveIdGroupBox.Text = "Active ID";
			// 
			// ActiveIdValueTextBox
			// 
			this.ActiveIdValueTextBox.Location = new System.Drawing.Point(19, 65);
			this.ActiveIdValueTextBox.MaxLength = 14;
			this.ActiveIdValueTextBox.Name = "ActiveIdValueTextBox";
			this.ActiveIdValueTextBox.Size = new System.Drawing.Size(192, 22);
			this.ActiveIdValueTextBox.TabIndex = 2;
			this.ActiveIdValueTextBox.TextChanged += new System.EventHandler(this.ActiveIdValueTextBox_TextChanged);
			// 
			// BuriedIdRadioButton
			// 
			this.BuriedIdRadioButton.Flat = true;
			this.BuriedIdRadioButton.Image = null;
			this.BuriedIdRadioButton.Location = new System.Drawing.Point(125, 28);
			this.BuriedIdRadioButton.Name = "BuriedIdRadioButton";
			this.BuriedIdRadioButton.Size = new System.Drawing.Size(86, 18);
			this.BuriedIdRadioButton.TabIndex = 1;
			this.BuriedIdRadioButton.Text = "Buried ID";
			this.BuriedIdRadioButton.CheckedChanged += new System.EventHandler(this.BuriedIdRadioButton_CheckedChanged);
			// 
			// InjectedIdRadioButton
			// 
			this.InjectedIdRadioButton.Flat = true;
			this.InjectedIdRadioButton.Image = null;
			this.InjectedIdRadioButton.Location = new System.Drawing.Point(19, 28);
			this.InjectedIdRadioButton.Name = "InjectedIdRadioButton";
			this.InjectedIdRadioButton.Size = new System.Drawing.Size(96, 18);
			this.InjectedIdRadioButton.TabIndex = 0;
			this.InjectedIdRadioButton.Text = "Injected ID";
			this.InjectedIdRadioButton.CheckedChanged += new System.EventHandler(this.InjectedIdRadioButton_CheckedChanged);
			// 
			// ChangeServiceIDButton
			// 
			this.ChangeServiceIDButton.Location = new System.Drawing.Point(154, 188);
			this.ChangeServiceIDButton.Name = "ChangeServiceIDButton";
			this.ChangeServiceIDButton.Size = new System.Drawing.Size(76, 28);
			this.ChangeServiceIDButton.TabIndex = 97;
			this.ChangeServiceIDButton.Text = "Change";
			this.ChangeServiceIDButton.UseVisualStyleBackColor = true;
			this.ChangeServiceIDButton.Click += new System.EventHandler(this.ChangeServiceIDButton_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 195);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(76, 17);
			this.label1.TabIndex = 98;
			this.label1.Text = "Service ID:";
			// 
			// ServiceIDTextBox
			// 
			this.ServiceIDTextBox.AutoSize = true;
			this.ServiceIDTextBox.Location = new System.Drawing.Point(96, 194);
			this.ServiceIDTextBox.Name = "ServiceIDTextBox";
			this.ServiceIDTextBox.Size = new System.Drawing.Size(0, 17);
			this.ServiceIDTextBox.TabIndex = 99;
			// 
			// MX1_2_BISSForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(273, 266);
			this.Controls.Add(this.ServiceIDTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ChangeServiceIDButton);
			this.Controls.Add(this.ActiveIdGroupBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.BISSComboBox);
			this.Controls.Add(this.BISSTextBox);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.SetButton);
			this.Controls.Add(this.ReloadButton);
			this.Name = "MX1_2_BISSForm";
			this.Text = "BISS Information";
			this.ActiveIdGroupBox.ResumeLayout(false);
			this.ActiveIdGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Hides the form without disposing it, so the same instance can be shown again.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			Hide();
		}


		private string RemoveLastByte(string Bytes)
		{
			string Result="";
			for(int i=0;i<Bytes.Length-1;i++)
			{
				Result=Result+Bytes[i];
			}
			return Result;
		}
        
		/// <summary>
		/// Maps the list entry's encryption type onto combo index 0, 1 or 2, in the same order as
		/// the items "OFF", "BISS 1" and "BISS E".
		/// </summary>
		private void ProjectBISSToUI(MXMessageClasses.DataPacks.MX1_2_MCDBISSDataPack.GuiDscrList DscrDataPack) 
		{
			IMXWatcherConfig	Config	= MXWatcherConfigGetter.GetConfig();
			switch(DscrDataPack.EcnrType)
			{
				case(MX1_2_BISSMode.BISS_OFF):
					BISSComboBox.SelectedIndex=0;
					break;
				case(MX1_2_BISSMode.BISS_1):
					BISSComboBox.SelectedIndex=1;
					break;
				case( MX1_2_BISSMode.BISS_E ):
					BISSComboBox.SelectedIndex=2;
					break;
			}
		
			// The ID radio buttons are set only for BISS E. For other types they keep whatever
			// state they had.
			if(DscrDataPack.EcnrType==MX1_2_BISSMode.BISS_E)
			{
				if(DscrDataPack.BissCw.ActiveIdMode==MX1_2_ActiveId.GUI_USE_BURIED_ID)
					BuriedIdRadioButton.Checked=true;
				else
				{
					BuriedIdRadioButton.Checked=false;
					InjectedIdRadioButton.Checked=true;
				}
			}
			// The service ID label is filled only outside BISS_NORMAL, formatted by the config's
			// hex-or-decimal converter.
			if(m_OpenType != MX1_2_BISSOpenType.BISS_NORMAL)
				ServiceIDTextBox.Text = Config.DecToStringHexOrDec(DscrDataPack.SrvId);				
		}
        
		private void ProjectBISSToUI(MXMessageClasses.DataPacks.MX1_2_BISSDataPack DataPackToProject)
		{
			switch(DataPackToProject.BISSMode)
			{
				case(MX1_2_BISSMode.BISS_OFF):
					BISSComboBox.SelectedIndex=0;
					break;
				case(MX1_2_BISSMode.BISS_1):
					BISSComboBox.SelectedIndex=1;
					break;
				case( MX1_2_BISSMode.BISS_E ):
					BISSComboBox.SelectedIndex=2;
					break;
			}
			
			// Unlike the list version, this sets the ID radio buttons whatever the BISS mode is.
			if(DataPackToProject.ActiveId==MX1_2_ActiveId.GUI_USE_BURIED_ID)
				BuriedIdRadioButton.Checked=true;
			else
			{
				BuriedIdRadioButton.Checked=false;
				InjectedIdRadioButton.Checked=true;
			}
            					
		}

		/// <summary>
		/// Copies the controls into the list entry by ref. The combo index picks the encryption
		/// type, and an index of -1 leaves it unchanged.
		/// </summary>
		private void SaveUIToBISSDataPack(ref MXMessageClasses.DataPacks.MX1_2_MCDBISSDataPack.GuiDscrList DscrListDataPack) 
		{
			IMXWatcherConfig	Config = MXWatcherConfigGetter.GetConfig();
			switch(BISSComboBox.SelectedIndex)
			{
				case(0):
					DscrListDataPack.EcnrType=MX1_2_BISSMode.BISS_OFF;
					break;
				case(1):
					DscrListDataPack.EcnrType=MX1_2_BISSMode.BISS_1;
					break;
				case(2):
					DscrListDataPack.EcnrType=MX1_2_BISSMode.BISS_E;
					break;
			}

			// Each pass takes two characters and parses them as one base-16 byte. If the length is
			// odd, the last pair is padded with '0'. For example, "A1B" gives the pairs "A1" and
			// "B0", written to indexes 0 and 1.
			byte[] Byte=new byte[2];
			int j=0;
			for(int i=0;i<BISSTextBox.Text.Length;i=i+2)
			{
				Byte[0]=(byte)BISSTextBox.Text[i];
				if(i+1<BISSTextBox.Text.Length)
					Byte[1]=(byte)BISSTextBox.Text[i+1];
				else
					Byte[1]=(byte)'0';
				// The session word goes to SessionWord for BISS 1 and to EncSessWord for BISS E.
				// For OFF, the parsed bytes are not stored.
				if(DscrListDataPack.EcnrType==MX1_2_BISSMode.BISS_1)
					DscrListDataPack.BissCw.SessionWord[j]=Convert.ToByte(MXMessageBase.ByteArrayToString(Byte),16);
				else if(DscrListDataPack.EcnrType==MX1_2_BISSMode.BISS_E)
					DscrListDataPack.BissCw.EncSessWord[j]=Convert.ToByte(MXMessageBase.ByteArrayToString(Byte),16);
				j++;
			}
			
			// The active ID uses the same pairing and '0' padding, and it is written whatever the
			// mode.
			j=0;
			for(int i=0;i<ActiveIdValueTextBox.Text.Length;i=i+2)
			{
				Byte[0]=(byte)ActiveIdValueTextBox.Text[i];
				if(i+1<ActiveIdValueTextBox.Text.Length)
					Byte[1]=(byte)ActiveIdValueTextBox.Text[i+1];
				else
					Byte[1]=(byte)'0';
				DscrListDataPack.BissCw.ActiveIdValue[j] = Convert.ToByte(MXMessageBase.ByteArrayToString(Byte),16);				
				j++;
			}
			DscrListDataPack.BissCw.ActiveIdMode=BuriedIdRadioButton.Checked?MX1_2_ActiveId.GUI_USE_BURIED_ID:MX1_2_ActiveId.GUI_USE_INJECTED_ID;
			// The service ID is read back from the label only for BISS_DESCRAMBLER, the only type
			// whose Change button can alter it.
			if(m_OpenType == MX1_2_BISSOpenType.BISS_DESCRAMBLER)
				DscrListDataPack.SrvId = Config.StringHexOrDecToInt(ServiceIDTextBox.Text);   
		}
        
		/// <summary>
		/// Fills the command data pack for BISS_NORMAL. It writes mode, session word bytes, active
		/// ID bytes, ID mode and this form's decoder index.
		/// </summary>
		private void SaveUIToBISSDataPack(ref MXMessageClasses.DataPacks.MX1_2_BISSDataPack DataPack) 
		{
			switch(BISSComboBox.SelectedIndex)
			{
				case(0):
					DataPack.BISSMode=MX1_2_BISSMode.BISS_OFF;
					break;
				case(1):
					DataPack.BISSMode=MX1_2_BISSMode.BISS_1;
					break;
				case(2):
					DataPack.BISSMode=MX1_2_BISSMode.BISS_E;
					break;
			}

			byte[] Byte=new byte[2];
			int j=0;
			for(int i=0;i<BISSTextBox.Text.Length;i=i+2)
			{
				Byte[0]=(byte)BISSTextBox.Text[i];
				if(i!=BISSTextBox.Text.Length)
					Byte[1]=(byte)BISSTextBox.Text[i+1];
				DataPack.BISS[j]=Convert.ToByte(MXMessageBase.ByteArrayToString(Byte),16);
				j++;
			}
			
			j=0;
			for(int i=0;i<ActiveIdValueTextBox.Text.Length;i=i+2)
			{
				Byte[0]=(byte)ActiveIdValueTextBox.Text[i];
				if(i+1<ActiveIdValueTextBox.Text.Length)
					Byte[1]=(byte)ActiveIdValueTextBox.Text[i+1];
				else
					Byte[1]=(byte)'0';
				DataPack.ActiveIdValue[j]=Convert.ToByte(MXMessageBase.ByteArrayToString(Byte),16);				
				j++;
			}
			DataPack.ActiveId=BuriedIdRadioButton.Checked?MX1_2_ActiveId.GUI_USE_BURIED_ID:MX1_2_ActiveId.GUI_USE_INJECTED_ID;
			DataPack.DecoderId=m_DecoderId;
		}

		/// <summary>
		/// Accepts only 0-9, a-f and A-F. An empty string passes, because the loop never runs.
		/// </summary>
		private bool IsHex(string Hex)
		{
			for(int i=0;i<Hex.Length;i++)
				if(!((Hex[i]>='a' &&Hex[i]<='f')||(Hex[i]>='A' && Hex[i]<='F') || (Hex[i]>='0' && Hex[i]<='9')))
					return false;
			return true;
		}

		/// <summary>
		/// Checks the hex input for the selected mode first. BISS 1 checks only the session word;
		/// BISS E also checks the active ID.
		/// </summary>
		private void SetButton_Click(object sender, System.EventArgs e)
		{
			switch(BISSComboBox.SelectedIndex)
			{
				case(1):
					if(!IsHex(this.BISSTextBox.Text))
					{
						MessageBox.Show("Please Enter Hexadecimal Value in BISS");
						return;
					}
					break;
				case(2):
					if(!IsHex(this.BISSTextBox.Text))
					{
						MessageBox.Show("Please Enter a Hexadecimal Value in BISS");
						return;
					}
					if(!IsHex(this.ActiveIdValueTextBox.Text))
					{
						MessageBox.Show("Please Enter a Hexadecimal Value in Active ID");
						return;
					}
					break;
			}
			// In BISS_NORMAL the form sends to the unit itself. Otherwise it only saves into
			// m_DscrList and lets the caller act on DialogResult.OK.
			if(m_OpenType==MX1_2_BISSOpenType.BISS_NORMAL)
			{
				BISSMX1_2_CommandMessage Message = new BISSMX1_2_CommandMessage();
				// A message is built only when the text box is enabled and its length equals the
				// pack's BISS array length, or that length minus 4. Any other length with a
				// non-OFF mode sends nothing and shows no message.
				if(((BISSTextBox.Text.Length==Message.DataPack.BISS.Length) || (BISSTextBox.Text.Length==Message.DataPack.BISS.Length-4) ) && BISSTextBox.Enabled==true)
				{
					SaveUIToBISSDataPack(ref Message.DataPack);
					// This must come after the save, because resetting the index runs the combo
					// handler, which clears and disables the session word box.
					BISSComboBox.SelectedIndex=-1;
					if(!m_Unit.Communicator.SendMXMessage(Message,m_Unit.Alias,false))
					{
						m_ConnectionLossHandler.HandleConnectionLoss();
					}

				}

				else if(BISSComboBox.SelectedIndex==0)
				{
					// For OFF, only the decoder index and the mode cast from combo index 0 are
					// filled in before sending.
					Message.DataPack.DecoderId=m_DecoderId;
					Message.DataPack.BISSMode=(MX1_2_BISSMode)BISSComboBox.SelectedIndex;
					BISSComboBox.SelectedIndex=-1;
					if(!m_Unit.Communicator.SendMXMessage(Message,m_Unit.Alias,false))
					{
						m_ConnectionLossHandler.HandleConnectionLoss();
					}
				}
			}
			else
			{
				SaveUIToBISSDataPack(ref m_DscrList);			
				this.DialogResult =DialogResult.OK ;
			}
		}

		

		/// <summary>
		/// Index 0 (OFF) and -1 (cleared after a send) empty and disable the session word box and
		/// the active ID group.
		/// </summary>
		private void BISSComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(BISSComboBox.SelectedIndex==0 || BISSComboBox.SelectedIndex==-1)
			{
				BISSTextBox.Text="";
				BISSTextBox.Enabled=false;
				ActiveIdGroupBox.Enabled=false;
			}
			else
			{
				// BISS 1 allows 12 characters with the active ID disabled. BISS E allows 16,
				// enables the active ID group and resets it to Buried ID.
				if(BISSComboBox.SelectedIndex==1)
				{
					BISSTextBox.MaxLength=12;
					ActiveIdGroupBox.Enabled=false;
				}
				else
				{
					BISSTextBox.MaxLength=16;
					ActiveIdGroupBox.Enabled=true;
					BuriedIdRadioButton.Checked=true;
				}
				BISSTextBox.Enabled=true;
			}
		}

		private void BISSTextBox_TextChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Sends a BISS request for this decoder. Only if the send succeeds is the request's data
		/// pack stored as the decoder's cached BISS data and shown.
		/// </summary>
		private void ReloadButton_Click(object sender, System.EventArgs e)
		{
			BISSMX1_2_RequestMessage Message = new BISSMX1_2_RequestMessage();
			Message.DataPack.DecoderId=m_DecoderId;
			if(!m_Unit.Communicator.SendMXMessage(Message,m_Unit.Alias,false))
			{
				m_ConnectionLossHandler.HandleConnectionLoss();
			}
			else
			{
				m_Unit.Decoders[m_DecoderId].BISSData=Message.DataPack;
				ProjectBISSToUI(Message.DataPack);
			}
		}

		/// <summary>
		/// This handler and the Buried ID one each set the active ID text box from their own
		/// Checked state, so the box is editable only when Injected ID is chosen.
		/// </summary>
		private void InjectedIdRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(InjectedIdRadioButton.Checked)
				ActiveIdValueTextBox.Enabled=true;
			else
				ActiveIdValueTextBox.Enabled=false;
		}

		private void ActiveIdValueTextBox_TextChanged(object sender, System.EventArgs e)
		{

		}

		private void BuriedIdRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(BuriedIdRadioButton.Checked)
				ActiveIdValueTextBox.Enabled=false;
			else
				ActiveIdValueTextBox.Enabled=true;
		}

		/// <summary>
		/// Opens the services dialog with the services loaded for m_ConsumerID. On OK, the chosen
		/// PID becomes the list entry's service ID and is shown in the label.
		/// </summary>
		private void ChangeServiceIDButton_Click(object sender, System.EventArgs e)
		{
			IMXWatcherConfig Config	= MXWatcherConfigGetter.GetConfig();
			MXServicesForm ServiceForm = new MXServicesForm(m_Unit.LoadServicesForMX1_2_MCD(m_ConsumerID),m_ConsumerID,m_Unit.Communicator,MXServiceFormOpenType.ServicesOnly,m_Unit.Alias,MXType.MX1_2);
			if(ServiceForm.ShowDialog()==DialogResult.OK)
			{
				m_DscrList.SrvId=(uint)ServiceForm.SelectedServicePID;
				ServiceIDTextBox.Text = Config.DecToStringHexOrDec(m_DscrList.SrvId);
			}
		}
	}
}
