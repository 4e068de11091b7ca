/*
 * Lets the user split the PIDs of one service on an IP output into passed and blocked sets, then
 * sends the result to the unit's mux. The constructor asks the unit for the service's elements. It
 * then asks for the current mux table and moves every PID mapped to 8192 into the blocked set.
 * m_nonBlockedPids and m_BlockedPids hold the split, m_AllPids is the lookup source when moving
 * elements, and updateLists redraws both views after each change. OK rebuilds the whole PID table
 * from both sets and sends it as a mux command, and a failed send goes to the root form's
 * connection-loss handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using MXFramework;
using System.Collections.Specialized;
using MXWatcher;
using Stimulsoft.Controls;

namespace MXWatcher
{
	public class MX1_2_IpOutPidsSelectForm : System.Windows.Forms.Form
	{
	
		private System.Windows.Forms.Panel ElementsPanel;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.ColumnHeader columnHeader2;
      private System.Windows.Forms.ColumnHeader columnHeader3;
      private System.Windows.Forms.ColumnHeader columnHeader4;
      private System.Windows.Forms.ColumnHeader columnHeader5;
      private System.Windows.Forms.ColumnHeader columnHeader6;
      private System.Windows.Forms.ListView ElementsListView;
      private StiButton SelectElementBtn;
      private System.Windows.Forms.ListView SelectedElementsListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel SelectedElementsPanel;
      private System.Windows.Forms.Panel SelectElementPanel;
      private System.Windows.Forms.Panel panel1;
      private StiButton stiButton1;

      private MXService m_Service;
      /// <summary>
      /// Supplies the output index, the unit's communicator and alias, and the connection-loss
      /// handler used by every send.
      /// </summary>
      private MX1_2_IpOutputForm m_RootIpOutForm;
      private IMXWatcherConfig Config;
      /// <summary>
      /// Full element list from the unit's reply, assigned only when that reply carries elements;
      /// blockPID and unblockPID look elements up here.
      /// </summary>
      private MXElementCollection m_AllPids;
      private StiButton stiButton2;
      private StiButton OKButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
      private StringCollection m_ElementsService = new StringCollection();
      /// <summary>
      /// Starts with every element of the service; each element sits in exactly one of these two
      /// sets as it moves through blockPID and unblockPID.
      /// </summary>
      private MXElementCollection m_nonBlockedPids = new MXElementCollection();
      public MXElementCollection m_BlockedPids = new MXElementCollection();

      public MX1_2_IpOutPidsSelectForm(MXService Service, MX1_2_IpOutputForm RootIpOutForm)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
         m_Service = Service;
         m_RootIpOutForm = RootIpOutForm;
         Config = MXWatcherConfigGetter.GetConfig();
         // Elements must be loaded before the mux table is applied, because applying it calls
         // blockPID, which searches m_AllPids.
         getPidsForThisService(m_RootIpOutForm.m_OutputId,(ushort)m_Service.ServiceID);
         
        
		}

        /// <summary>
        /// Refills both list views from the two sets, with Config.IsDec choosing decimal or hex PID
        /// display; that is why the click handlers parse PIDs with StringHexOrDecToInt.
        /// </summary>
        private void updateLists()
        {
            m_nonBlockedPids.FillListViewWithMXElements(ref ElementsListView, Config.IsDec);
            m_BlockedPids.FillListViewWithMXElements(ref SelectedElementsListView, Config.IsDec);
        }

      private void getPidsForThisService(int IpOutputID, ushort ServiceID)
      {
         ElementMX1_2_RequestMessage iPMesg = new ElementMX1_2_RequestMessage();
         byte sourceId;
         // Maps the output index to a mux source id: 0 gives 19, 1 gives 25, and any other index
         // warns and falls back to 19; SaveUIToDataPack repeats this mapping and the two must
         // agree.
         switch (IpOutputID)
         {
             case 0:
                 sourceId = 19;
                 break;
             case 1:
                 sourceId = 25;
                 break;
             default:
                 MessageBox.Show("Warning: Unknown Ip Output, using the first one");
                 sourceId = 19;
                 break;

         }

         iPMesg.DataPack.DecoderNumber = sourceId;
         iPMesg.DataPack.ServiceID = ServiceID;
            // The reply is read from iPMesg.DataPack.Elements right after this call, so the code
            // relies on the answer being filled into the same message object; the return value is
            // not checked here.
            m_RootIpOutForm.m_Unit.Communicator.SendMXMessage(iPMesg, m_RootIpOutForm.m_Unit.Alias, true);
			ElementsListView.Items.Clear();
         if (iPMesg.DataPack.Elements!=null)
			{
                m_AllPids = iPMesg.DataPack.Elements;
                foreach (MXElement element in m_AllPids)
                {
                    m_nonBlockedPids.AddElement(element);

                }
                updateLists();

			}
			else
         {
				ElementsListView.Clear();
         }

         //ask for MUX info:
         MX_Xtream_MUXRequestMessage muxMessage = new MX_Xtream_MUXRequestMessage(sourceId,ServiceID);
         // Only a successful reply is projected onto the UI; on failure the unit is marked
         // disconnected before the loss handler runs.
         if (!m_RootIpOutForm.m_Unit.Communicator.SendMXMessage(muxMessage, m_RootIpOutForm.m_Unit.Alias, false))
         {
             m_RootIpOutForm.m_Unit.Connected = false;
             m_RootIpOutForm.m_ConnectionLossHandler.HandleConnectionLoss();
         }
         else
         {
            ProjectDataPackToUI(muxMessage.DataPack);
         }

      }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
         this.ElementsPanel = new System.Windows.Forms.Panel();
         this.label1 = new System.Windows.Forms.Label();
         this.SelectElementPanel = new System.Windows.Forms.Panel();
         this.SelectElementBtn = new Stimulsoft.Controls.StiButton();
         this.ElementsListView = new System.Windows.Forms.ListView();
         this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
         this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
         this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
         this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
         this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
         this.SelectedElementsListView = new System.Windows.Forms.ListView();
         this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
         this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
         this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
         this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
         this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
         this.label3 = new System.Windows.Forms.Label();
         this.SelectedElementsPanel = new System.Windows.Forms.Panel();
         this.panel1 = new System.Windows.Forms.Panel();
         this.stiButton1 = new Stimulsoft.Controls.StiButton();
         this.stiButton2 = new Stimulsoft.Controls.StiButton();
         this.OKButton = new Stimulsoft.Controls.StiButton();
         this.ElementsPanel.SuspendLayout();
         this.SelectElementPanel.SuspendLayout();
         this.SelectedElementsPanel.SuspendLayout();
         this.panel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // ElementsPanel
         // 
         this.ElementsPanel.Controls.Add(this.label1);
         this.ElementsPanel.Controls.Add(this.SelectElementPanel);
         this.ElementsPanel.Controls.Add(this.ElementsListView);
         this.ElementsPanel.Location = new System.Drawing.Point(8, 7);
         this.ElementsPanel.Name = "ElementsPanel";
         this.ElementsPanel.Size = new System.Drawing.Size(600, 128);
         this.ElementsPanel.TabIndex = 10;
         // 
         // label1
         // 
         this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold 
               | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         this.label1.Location = new System.Drawing.Point(0, 0);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(600, 16);
         this.label1.TabIndex = 9;
         this.label1.Text = "PIDs";
         // 
         // SelectElementPanel
         // 
         this.SelectElementPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
               | System.Windows.Forms.AnchorStyles.Right)));
         this.SelectElementPanel.Controls.Add(this.SelectElementBtn);
         this.SelectElementPanel.Location = new System.Drawing.Point(449, 5);
         this.SelectElementPanel.Name = "SelectElementPanel";
         this.SelectElementPanel.Size = new System.Drawing.Size(151, 123);
         this.SelectElementPanel.TabIndex = 8;
         // 
         // SelectElementBtn
         // 
         this.SelectElementBtn.Location = new System.Drawing.Point(32, 48);
         this.SelectElementBtn.Name = "SelectElementBtn";
         this.SelectElementBtn.Size = new System.Drawing.Size(96, 24);
         this.SelectElementBtn.TabIndex = 1;
         this.SelectElementBtn.Text = "Block PID";
         this.SelectElementBtn.UseVisualStyleBackColor = false;
         this.SelectElementBtn.Click += new System.EventHandler(this.BlockPIDBtn_Click);
         // 
         // ElementsListView
         // 
         this.ElementsListView.AllowColumnReorder = true;
         this.ElementsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
               | System.Windows.Forms.AnchorStyles.Left) 
               | System.Windows.Forms.AnchorStyles.Right)));
         this.ElementsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                            this.columnHeader2,
                                                                                            this.columnHeader3,
                                                                                            this.columnHeader4,
                                                                                            this.columnHeader5,
                                                                                            this.columnHeader6});
         this.ElementsListView.FullRowSelect = true;
         this.ElementsListView.GridLines = true;
         this.ElementsListView.Location = new System.Drawing.Point(0, 16);
         this.ElementsListView.MultiSelect = false;
         this.ElementsListView.Name = "ElementsListView";
         this.ElementsListView.Size = new System.Drawing.Size(444, 112);
         this.ElementsListView.TabIndex = 5;
         this.ElementsListView.UseCompatibleStateImageBehavior = false;
         this.ElementsListView.View = System.Windows.Forms.View.Details;
         // 
         // columnHeader2
         // 
         this.columnHeader2.Text = "Stream Type";
         this.columnHeader2.Width = 144;
         // 
         // columnHeader3
         // 
         this.columnHeader3.Text = "Language";
         this.columnHeader3.Width = 151;
         // 
         // columnHeader4
         // 
         this.columnHeader4.Text = "PID";
         this.columnHeader4.Width = 44;
         // 
         // columnHeader5
         // 
         this.columnHeader5.Text = "Bitrate";
         this.columnHeader5.Width = 45;
         // 
         // columnHeader6
         // 
         this.columnHeader6.Text = "Encrypted";
         // 
         // SelectedElementsListView
         // 
         this.SelectedElementsListView.AllowColumnReorder = true;
         this.SelectedElementsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
               | System.Windows.Forms.AnchorStyles.Left) 
               | System.Windows.Forms.AnchorStyles.Right)));
         this.SelectedElementsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                    this.columnHeader1,
                                                                                                    this.columnHeader7,
                                                                                                    this.columnHeader8,
                                                                                                    this.columnHeader9,
                                                                                                    this.columnHeader10});
         this.SelectedElementsListView.FullRowSelect = true;
         this.SelectedElementsListView.GridLines = true;
         this.SelectedElementsListView.Location = new System.Drawing.Point(0, 16);
         this.SelectedElementsListView.MultiSelect = false;
         this.SelectedElementsListView.Name = "SelectedElementsListView";
         this.SelectedElementsListView.Size = new System.Drawing.Size(444, 136);
         this.SelectedElementsListView.TabIndex = 5;
         this.SelectedElementsListView.UseCompatibleStateImageBehavior = false;
         this.SelectedElementsListView.View = System.Windows.Forms.View.Details;
         // 
         // columnHeader1
         // 
         this.columnHeader1.Text = "Stream Type";
         this.columnHeader1.Width = 144;
         // 
         // columnHeader7
         // 
         this.columnHeader7.Text = "Language";
         this.columnHeader7.Width = 151;
         // 
         // columnHeader8
         // 
         this.columnHeader8.Text = "PID";
         this.columnHeader8.Width = 44;
         // 
         // columnHeader9
         // 
         this.columnHeader9.Text = "Bit Rate";
         this.columnHeader9.Width = 41;
         // 
         // columnHeader10
         // 
         this.columnHeader10.Text = "Encrypted";
         // 
         // label3
         // 
         this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold 
               | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         this.label3.Location = new System.Drawing.Point(0, 0);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(444, 16);
         this.label3.TabIndex = 9;
         this.label3.Text = "Blocked PIDs";
         // 
         // SelectedElementsPanel
         // 
         this.SelectedElementsPanel.Controls.Add(this.label3);
         this.SelectedElementsPanel.Controls.Add(this.SelectedElementsListView);
         this.SelectedElementsPanel.Location = new System.Drawing.Point(8, 151);
         this.SelectedElementsPanel.Name = "SelectedElementsPanel";
         this.SelectedElementsPanel.Size = new System.Drawing.Size(444, 152);
         this.SelectedElementsPanel.TabIndex = 9;
         // 
         // panel1
         // 
         this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
               | System.Windows.Forms.AnchorStyles.Right)));
         this.panel1.Controls.Add(this.stiButton1);
         this.panel1.Location = new System.Drawing.Point(458, 176);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(151, 112);
         this.panel1.TabIndex = 8;
         // 
         // stiButton1
         // 
         this.stiButton1.Location = new System.Drawing.Point(31, 50);
         this.stiButton1.Name = "stiButton1";
         this.stiButton1.Size = new System.Drawing.Size(96, 24);
         this.stiButton1.TabIndex = 1;
         this.stiButton1.Text = "Unblock PID";
         this.stiButton1.UseVisualStyleBackColor = false;
         this.stiButton1.Click += new System.EventHandler(this.UnblockPIDBtn_Click);
         // 
         // stiButton2
         // 
         this.stiButton2.Location = new System.Drawing.Point(267, 319);
         this.stiButton2.Name = "stiButton2";
         this.stiButton2.Size = new System.Drawing.Size(80, 24);
         this.stiButton2.TabIndex = 12;
         this.stiButton2.Text = "Cancel";
         this.stiButton2.UseVisualStyleBackColor = false;
         this.stiButton2.Click += new System.EventHandler(this.CancelBtn_Click);
         // 
         // OKButton
         // 
         this.OKButton.Location = new System.Drawing.Point(168, 319);
         this.OKButton.Name = "OKButton";
         this.OKButton.Size = new System.Drawing.Size(60, 24);
         this.OKButton.TabIndex = 29;
         this.OKButton.Text = "OK";
         this.OKButton.UseVisualStyleBackColor = true;
         this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
         // 
         // MX1_2_IpOutPidsSelectForm
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.ClientSize = new System.Drawing.Size(616, 355);
         this.Controls.Add(this.OKButton);
         this.Controls.Add(this.stiButton2);
         this.Controls.Add(this.panel1);
         this.Controls.Add(this.ElementsPanel);
         this.Controls.Add(this.SelectedElementsPanel);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Name = "MX1_2_IpOutPidsSelectForm";
         this.Text = "Services";
         this.ElementsPanel.ResumeLayout(false);
         this.SelectElementPanel.ResumeLayout(false);
         this.SelectedElementsPanel.ResumeLayout(false);
         this.panel1.ResumeLayout(false);
         this.ResumeLayout(false);

      }
		#endregion

      /// <summary>
      /// Treats an entry whose NewPID is 8192 as blocked; for example OldPID 256 with NewPID 8192
      /// calls blockPID("256"), moving the element with PID 256 into the blocked set.
      /// </summary>
      private void ProjectDataPackToUI(MX_Xtream_MUXDataPack dataPack)
      {
         for (int i=0;i<dataPack.PIDsNumber;i++)
         {
             if (8192 == dataPack.PIDsList[i].NewPID)
             {
                 blockPID(dataPack.PIDsList[i].OldPID.ToString());
             }
         }
      }
      /// <summary>
      /// Writes every element of the service, not only changes: unblocked PIDs map to themselves
      /// and blocked ones to 8192. For example 3 unblocked plus 2 blocked gives PIDsNumber 5,
      /// entries 0 to 2 pass through and entries 3 and 4 carry NewPID 8192.
      /// </summary>
      private void SaveUIToDataPack(ref MX_Xtream_MUXDataPack dataPack)
      {
         byte sourceId;
         switch (m_RootIpOutForm.m_OutputId)  
         {
            case 0:
               sourceId = 19;
               break;
            case 1:
               sourceId = 25;
               break;
            default:
               MessageBox.Show("Warning: Unknown Ip Output, using the first one");
               sourceId = 19;
               break;

         }           
         dataPack.MuxInputId = sourceId;
         dataPack.OldServiceID = (byte)m_Service.ServiceID;
         dataPack.NewServiceID = (byte)m_Service.ServiceID;
         dataPack.PIDsNumber = (byte)(m_nonBlockedPids.Count + m_BlockedPids.Count);
         // The array is sized from PIDsNumber, so both loops together fill every slot in order.
         dataPack.PIDsList = new MUXPidsListEntry[dataPack.PIDsNumber];
         int i = 0;
         foreach (MXElement element in m_nonBlockedPids)
         {
            dataPack.PIDsList[i] = new MUXPidsListEntry();
            dataPack.PIDsList[i].OldPID = (ushort)element.PID; //set the pid for the pat is always the pid in the PMT
            dataPack.PIDsList[i].NewPID = (ushort)element.PID; //No new PID is set
            dataPack.PIDsList[i].Outputs = 0;  //no output is set by default
            dataPack.PIDsList[i].Info = 0;
            dataPack.PIDsList[i].reserved[0] = 0;
            dataPack.PIDsList[i].reserved[1] = 0;
            i ++;
         }
         foreach (MXElement element in m_BlockedPids)
         {
            dataPack.PIDsList[i] = new MUXPidsListEntry();
            dataPack.PIDsList[i].OldPID = (ushort)element.PID; //set the pid for the pat is always the pid in the PMT
            dataPack.PIDsList[i].NewPID = 8192; //8192 marks the PID as blocked
            dataPack.PIDsList[i].Outputs = 0;  //no output is set by default
            dataPack.PIDsList[i].Info = 0;
            dataPack.PIDsList[i].reserved[0] = 0;
            dataPack.PIDsList[i].reserved[1] = 0;
            i ++;
         }
      }
      /// <summary>
      /// On a failed send the dialog stays open and only the loss handler runs; DialogResult is set
      /// only after the unit accepted the command.
      /// </summary>
      private void OKButton_Click(object sender, System.EventArgs e)
      {
         //update new selected services in mux

         MX_Xtream_MUXCommandMessage muxMessage  = new MX_Xtream_MUXCommandMessage();
         SaveUIToDataPack(ref muxMessage.DataPack);
         if (!m_RootIpOutForm.m_Unit.Communicator.SendMXMessage(muxMessage, m_RootIpOutForm.m_Unit.Alias, false))
         {
             m_RootIpOutForm.m_ConnectionLossHandler.HandleConnectionLoss();
         }
         else
         {
            DialogResult = DialogResult.OK;
         }

      }

      private void CancelBtn_Click(object sender, System.EventArgs e)
      {
         DialogResult = DialogResult.Cancel;
      }

      private void EntirelySelectServiceBtn_Click(object sender, System.EventArgs e)
      {
         DialogResult = DialogResult.OK;
      }

        /// <summary>
        /// Expects the PID as a decimal string; a PID not found in m_AllPids is ignored and both
        /// lists stay unchanged.
        /// </summary>
        private void blockPID(string PID)
        {
            MXElement selectedElem;
                selectedElem = m_AllPids.GetElementByPID(PID);

            if (null != selectedElem)
            {
                m_nonBlockedPids.RemoveByPid(PID);
                m_BlockedPids.AddElement(selectedElem);
                updateLists();
            }
        }

        /// <summary>
        /// Mirror of blockPID, moving the element from the blocked set back to the passed set.
        /// </summary>
        private void unblockPID(string PID)
        {
            MXElement selectedElem;
                selectedElem = m_AllPids.GetElementByPID(PID);

            if (null != selectedElem)
            {
                m_BlockedPids.RemoveByPid(PID);
                m_nonBlockedPids.AddElement(selectedElem);
                updateLists();
            }
        }

        private void BlockPIDBtn_Click(object sender, System.EventArgs e)
        {
            if (0 == ElementsListView.SelectedItems.Count)
            {
                MessageBox.Show("You have to select a pid");
                return;
            }

            // Column 2 is the PID column, shown in hex or decimal per Config.IsDec; parsing to int
            // and back gives the decimal string that blockPID looks up.
            string PID = ElementsListView.SelectedItems[0].SubItems[2].Text;

            blockPID(Config.StringHexOrDecToInt(PID).ToString());
        }

        private void UnblockPIDBtn_Click(object sender, System.EventArgs e)
        {
            if (0 == SelectedElementsListView.SelectedItems.Count)
            {
                MessageBox.Show("You have to select a pid");
                return;
            }

            // Same conversion as in BlockPIDBtn_Click, so the lookup matches whichever display
            // base is configured.
            string PID = SelectedElementsListView.SelectedItems[0].SubItems[2].Text;

            unblockPID(Config.StringHexOrDecToInt(PID).ToString());
        }

	}
}
