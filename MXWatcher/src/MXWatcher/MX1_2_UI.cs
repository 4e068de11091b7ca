/*
 * Builds the tab pages for one MX1.2 unit from its saved configuration and receiver list. It first
 * counts how many tabs of each kind are needed and allocates the array in one step. It then fills
 * the slots in a fixed order: QPSK, DVB-S2, QAM and DVB-T receivers, Decoders, General Decoding,
 * CAMs, MCD, MCD BISS, the IP Output pages, IP Input, MUX, and Maintenance. Each slot index is the
 * running sum of the counts before it. The configuration form goes back through an out parameter
 * rather than into the array.
 */
using MXFramework;
using MXMessageClasses.DataPacks;
using Stimulsoft.Controls;

namespace MXWatcher
{
	/// <summary>
	/// MX1_2_UI - Implements the IMXUnitUI interface for the MX1.2 card.
	/// 
	/// This class will take the MXUnit and generate the TabPages that
	/// will allow the user to interact with the MXUnit.
	/// </summary>
	public class MX1_2_UI: IMXUnitUI
	{

		/// <summary>
		/// Each field holds the most recently created form of its kind; where several tabs of one
		/// kind exist, only the last form stays referenced.
		/// </summary>
		private MX1_2_ConfigurationForm m_ConfigurationForm;
		private MX1_2_DecodersForm m_DecodersForm;
		private System.Windows.Forms.UserControl m_MCDForm;
		private MX1_2_ReceiverForm m_ReceiverForm;
		private System.Windows.Forms.UserControl m_CamForm;
		private System.Windows.Forms.UserControl m_MuxForm;
		private MX1_2_MaitananceForm m_Maitanance;
		private MX1_2_LanVideo m_Streaming;
		private System.Windows.Forms.UserControl m_GenDec;
		private System.Windows.Forms.UserControl m_IPOut;
		private System.Windows.Forms.UserControl m_MCDBISS;
		private MX1_2_DVBReceiverForm m_DVBRecForm;
		private MX1_2_QAMForm m_QAMForm;
		private MX1_2_DVBTForm m_DVBTForm;
		private IConnectionLossHandler m_ConnectionLossHandler;

		// ------------------- Methods ------------------- //

		/// <summary>
		/// Generate the TabPages that allow control over the MXUnit
		/// </summary>
		/// <returns>TabPage[] - an array containing the different tabpages</returns>
		public StiTabPage[] CreateTabPages(MXUnit ForUnit, out System.Windows.Forms.UserControl ConfigForm, IConnectionLossHandler ConnectionLossHandler)
		{
			m_ConnectionLossHandler = ConnectionLossHandler;

            // The configuration form is handed back separately and is not counted in the tabs
            // array size.
            m_ConfigurationForm = new MX1_2_ConfigurationForm(ForUnit, ConnectionLossHandler);
			m_ConfigurationForm.Dock = System.Windows.Forms.DockStyle.Fill;
            ConfigForm = m_ConfigurationForm;

            // Most counters below are 0 or 1 and say whether a single tab exists; the receiver
            // counters and IPOutCount can be larger.
            int receiver_count = 0;
			int DVBreceiver_count = 0;
			int qamreceiver_count = 0;
			int dvb_t_receiver_count = 0;
			int LinkCount = 0;
			int camCount = 0;
			int MuxCount = 0;
			int DecCount = 0;
			int IPOutCount = 0;
			int MCD = 0;
			int MCDBISS = 0;
			System.Collections.ArrayList Links = new System.Collections.ArrayList();

			// Each cast requires SaveToConfigDataPack to return an MX1_2_ConfigDataPack; any other
			// type throws InvalidCastException.
			if(((MX1_2_ConfigDataPack)ForUnit.SaveToConfigDataPack()).MCDBissCfg)
				MCDBISS = 1;
			if (((MX1_2_ConfigDataPack)ForUnit.SaveToConfigDataPack()).MUXEnabled)
				MuxCount = 1;
			// IPOutCount is used directly as the number of IP Output tabs, one per output index
			// starting at 0.
			IPOutCount = ((MX1_2_ConfigDataPack)ForUnit.SaveToConfigDataPack()).IpOutEnabled;
			// Every card type except MX1_2_8DVB_BB_ASI gets a Decoders tab.
			if (((MX1_2_ConfigDataPack)ForUnit.SaveToConfigDataPack()).CardType != MXCardType.MX1_2_8DVB_BB_ASI)
				DecCount = 1;
			// One CAMs tab appears if either of the first two CAM slots is configured.
			if (((MX1_2_ConfigDataPack)ForUnit.SaveToConfigDataPack()).CAMCfg[0] || ((MX1_2_ConfigDataPack)ForUnit.SaveToConfigDataPack()).CAMCfg[1])
				camCount = 1;

            // Receivers are counted by input type; a receiver of any type other than these four or
            // IP input adds no tab.
            foreach (MX1_2_ReceiverDataPack dp in ForUnit.SaveToReceiverCollection())
            {
                if (dp.InputType == MX1_2_InputType.HW_INPUT_QPSK) receiver_count++;
                if (dp.InputType == MX1_2_InputType.HW_INPUT_DVB_S2) 
				{
					DVBreceiver_count++;
				}
				if(dp.InputType == MX1_2_InputType.HW_INPUT_QAM) 
				{
					qamreceiver_count++;
				}
				if (dp.InputType == MX1_2_InputType.HW_INPUT_DVBT) 
				{
					dvb_t_receiver_count++;
				}
			}
			// Links collects the position of every IP-input receiver, but LinkCount stays 1
			// however many there are, because all of them share one IP Input tab.
			for (byte i =0; i < ForUnit.SaveToReceiverCollection().Count; i++)
				if( ((MX1_2_ReceiverDataPack)ForUnit.SaveToReceiverCollection()[i]).InputType == MX1_2_InputType.HW_INPUT_IP)
				{
					LinkCount = 1;
					Links.Add(i);
				}
			if(((MX1_2_ConfigDataPack)ForUnit.SaveToConfigDataPack()).McdEnabled)
				MCD = 1;
			// The +2 covers General Decoding and Maintenance, which are always present. Example: 2
			// QPSK, 1 DVB-S2, decoders, CAMs, MCD BISS and 2 IP outputs give 2+1+1+1+1+2+2 = 10
			// slots.
			StiTabPage[] tabs = new StiTabPage[receiver_count + DVBreceiver_count + qamreceiver_count + (dvb_t_receiver_count + LinkCount + DecCount + IPOutCount + MCD + camCount + MCDBISS + MuxCount + 2)]; // GenDec, Maintenance

			int recCount = 0;
			// Receiver loops walk the collection by index so each form gets the receiver's
			// position i, while the tab title numbers receivers per type from 1.
			for (byte i=0; i < ForUnit.SaveToReceiverCollection().Count; i++)
			{
				if( ((MX1_2_ReceiverDataPack)ForUnit.SaveToReceiverCollection()[i]).InputType == MX1_2_InputType.HW_INPUT_QPSK)
				{
					tabs[recCount] = new StiTabPage("QPSK " + (recCount + 1).ToString());
                    m_ReceiverForm = new MX1_2_ReceiverForm(ForUnit, i, ConnectionLossHandler);
					m_ReceiverForm.Dock = System.Windows.Forms.DockStyle.Fill;
					tabs[recCount].Controls.Add(m_ReceiverForm);
					recCount++;
				}
			}
			/// DVB-S2
			int DVB_recCount = 0;
			for (byte i=0; i < ForUnit.SaveToReceiverCollection().Count; i++)
			{
				if( ((MX1_2_ReceiverDataPack)ForUnit.SaveToReceiverCollection()[i]).InputType == MX1_2_InputType.HW_INPUT_DVB_S2)
				{
					// DVB-S2 slots start right after the QPSK slots; in the example the DVB-S2 tab
					// is slot 2.
					tabs[receiver_count + DVB_recCount] = new StiTabPage("DVB-S2 " + (DVB_recCount + 1).ToString());
					m_DVBRecForm = new MX1_2_DVBReceiverForm(ForUnit, i, ConnectionLossHandler);
					m_DVBRecForm.Dock = System.Windows.Forms.DockStyle.Fill;
					tabs[receiver_count + DVB_recCount].Controls.Add(m_DVBRecForm);
					DVB_recCount++;
				}
			}
			///QAM
			int QAM_recCount = 0;
			for (byte i=0; i < ForUnit.SaveToReceiverCollection().Count; i++)
			{
				if( ((MX1_2_ReceiverDataPack)ForUnit.SaveToReceiverCollection()[i]).InputType == MX1_2_InputType.HW_INPUT_QAM)
				{
					tabs[receiver_count + DVB_recCount + QAM_recCount] = new StiTabPage("QAM " + (QAM_recCount + 1).ToString());
					m_QAMForm = new MX1_2_QAMForm(ForUnit,i, ConnectionLossHandler);
					m_QAMForm.Dock = System.Windows.Forms.DockStyle.Fill;
					tabs[receiver_count + DVB_recCount + QAM_recCount].Controls.Add(m_QAMForm);
					QAM_recCount++;
				}
			}
			///DVB_T
            int DVB_T_recCount0 = 0;
            for (byte i=0; i < ForUnit.SaveToReceiverCollection().Count; i++)
			{
                if(((MX1_2_ReceiverDataPack)ForUnit.SaveToReceiverCollection()[i]).InputType == MX1_2_InputType.HW_INPUT_DVBT)
				{
                    tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0] = new StiTabPage("DVB-T " + (DVB_T_recCount0 + 1).ToString());
					m_DVBTForm = new MX1_2_DVBTForm(ForUnit,i, ConnectionLossHandler);
					m_DVBTForm.Dock = System.Windows.Forms.DockStyle.Fill;
                    tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0].Controls.Add(m_DVBTForm);
                    DVB_T_recCount0++;
                }
			}
			/// DECODERS
			if(DecCount == 1)
			{
				// The receiver tabs fill slots 0 to base-1, so with DecCount equal to 1 this index
				// is base, the first free slot (3 in the example).
				tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount - 1] = new StiTabPage("Decoders");
                m_DecodersForm = new MX1_2_DecodersForm(ForUnit, ConnectionLossHandler);
				m_DecodersForm.Dock = System.Windows.Forms.DockStyle.Fill;
				tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount - 1].Controls.Add(m_DecodersForm);
			}

			/// GEN DEC
			tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount] = new StiTabPage("General Decoding");
			// Card type MX1_2_8_BB_ASI gets the Xtream variant of this tab; the CAMs, MCD and MCD
			// BISS tabs below choose their form the same way.
			if(ForUnit.SaveToConfigDataPack().CardType == MXCardType.MX1_2_8_BB_ASI)
				m_GenDec = new MX_Xtream_GeneralDecoding(ForUnit, m_ConnectionLossHandler);
			else
				m_GenDec = new MX1_2_GeneralDecoding(ForUnit, m_ConnectionLossHandler);
			m_GenDec.Dock = System.Windows.Forms.DockStyle.Fill;
			tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount].Controls.Add(m_GenDec);

			///Cams
			if(camCount == 1)
			{
				// Because camCount is 1 here, this is the slot right after General Decoding (slot
				// 5 in the example).
				tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount + camCount] = new StiTabPage("CAMs");
				if(ForUnit.SaveToConfigDataPack().CardType == MXCardType.MX1_2_8_BB_ASI)
					m_CamForm = new MX_Xtream_CAMForm(ForUnit, ConnectionLossHandler);
				else
					m_CamForm = new MX1_2_CAMForm(ForUnit, ConnectionLossHandler);
				m_CamForm.Dock = System.Windows.Forms.DockStyle.Fill;
				tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount + camCount].Controls.Add(m_CamForm);
			}
	
			// Adding each 0/1 flag to the index puts a present tab in the next free slot and lets
			// an absent one take no slot.
			if(MCD == 1)
			{
				/// MCD
				tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount + camCount + MCD] = new StiTabPage("MCD");
				if(ForUnit.SaveToConfigDataPack().CardType == MXCardType.MX1_2_8_BB_ASI)
					m_MCDForm = new MX_Xtream_MCDForm(ForUnit, ConnectionLossHandler);
				else
					m_MCDForm = new MX1_2_MCDForm(ForUnit, ConnectionLossHandler);
				m_MCDForm.Dock = System.Windows.Forms.DockStyle.Fill;
				tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount + camCount + MCD].Controls.Add(m_MCDForm);
			}

			/// MCDBISS
			if (MCDBISS == 1)
			{
				// In the example MCD is 0, so MCD BISS takes base+1+1+0+1 = slot 6.
				tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount + camCount + MCD + MCDBISS] = new StiTabPage("MCD BISS");
				if(ForUnit.SaveToConfigDataPack().CardType == MXCardType.MX1_2_8_BB_ASI)
				{
					m_MCDBISS = new MX_Xtream_MCDBISSForm(ForUnit, ConnectionLossHandler);
				}
				else
				{
					m_MCDBISS = new MX1_2_MCDBISSForm(ForUnit, ConnectionLossHandler);
				}
				m_MCDBISS.Dock = System.Windows.Forms.DockStyle.Fill;
				tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount + camCount + MCD + MCDBISS].Controls.Add(m_MCDBISS);
			}

			
			/// IP Outout
			for(byte i = 0; i < IPOutCount; i++)
			{
               
				// The +1 places output 0 right after the last flag tab; in the example the two IP
				// Output tabs take slots 7 and 8.
				tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount + camCount + MCD + MCDBISS + i + 1] = new StiTabPage("IP Output " +(i+1).ToString());
				if (ForUnit.SaveToConfigDataPack().CardType == MXCardType.MX1_2_8_BB_ASI)
				{
                    
                    m_IPOut = new MX1_2_IpOutputForm(ForUnit, ConnectionLossHandler, i);
				}
				else
				{
					m_IPOut = new MX1_2_IpOutputForm(ForUnit, ConnectionLossHandler, i);
				}
				m_IPOut.Dock = System.Windows.Forms.DockStyle.Fill;

				tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount + camCount + MCD + MCDBISS + i + 1].Controls.Add(m_IPOut);

			}
			/// Links
			if(Links.Count > 0)
			{
				// The IP Input tab follows all IP Output tabs and receives the full list of
				// IP-input receiver positions.
				tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount + camCount + MCD + MCDBISS + IPOutCount + LinkCount] = new StiTabPage("IP Input");
				m_Streaming = new MX1_2_LanVideo(ForUnit, Links);
				m_Streaming.Dock = System.Windows.Forms.DockStyle.Fill;
				tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount + camCount + MCD + MCDBISS + IPOutCount + LinkCount].Controls.Add(m_Streaming);
			}

			/// MUX
			if (MuxCount > 0)
			{
				// The MUX tab always uses the Xtream form, whatever the card type.
				m_MuxForm = new MX_Xtream_MUXForm(ForUnit, ConnectionLossHandler);
				m_MuxForm.Dock = System.Windows.Forms.DockStyle.Fill;
				tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount + camCount + MCD + MCDBISS + IPOutCount + LinkCount + MuxCount] = new StiTabPage("MUX");
				tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount + camCount + MCD + MCDBISS + IPOutCount + LinkCount + MuxCount].Controls.Add(m_MuxForm);
			}
			/// Maintenance
			tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount + camCount + MCD + MCDBISS + IPOutCount + LinkCount + MuxCount + 1] = new StiTabPage("Maintenance");
			// Maintenance takes the last slot, length minus 1; in the example that is
			// base+1+1+0+1+2+0+0+1 = 9.
			m_Maitanance = new MX1_2_MaitananceForm(ForUnit);
			m_Maitanance.Dock = System.Windows.Forms.DockStyle.Fill;
			tabs[receiver_count + DVB_recCount + QAM_recCount + DVB_T_recCount0 + DecCount + camCount + MCD + MCDBISS + IPOutCount + LinkCount + MuxCount + 1].Controls.Add(m_Maitanance);
			
			return tabs;
		}
	}
}
