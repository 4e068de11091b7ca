/*
 * A user control that shows and edits the QAM receiver settings (input frequency, symbol rate and
 * QAM type) of one receiver slot of an MXUnit. GotSelected sends a request message built from the
 * unit's stored pack for that slot, passes the message's pack to the unit's
 * LoadAndReplaceReceiverDataPack, then projects the stored pack onto the controls.
 * ApplyButton_Click validates both text boxes, copies the controls back into the slot's pack and
 * sends it as a command message. A failed send in either path calls the shared connection loss
 * handler.
 */
using System;
using System.Windows.Forms;
using MXMessageClasses.DataPacks;
using MXMessageClasses;
using MXFramework;
using Stimulsoft.Controls;

namespace MXWatcher
{
    public partial class MX1_2_QAMForm : System.Windows.Forms.UserControl, IMXUnitControl, IUITab
    {
        private MXUnit m_Unit;
        /// <summary>
        /// Index into the collection from Unit.SaveToReceiverCollection(); every read and send in
        /// this form uses it to pick its receiver pack.
        /// </summary>
        private int m_PlaceInIndex;
        private IConnectionLossHandler m_ConnectionLossHandler;

        public MXUnit Unit
        {
            get { return m_Unit;}
            set { m_Unit = value; }
        }

        public MX1_2_QAMForm(MXUnit NewUnit, int PlaceInIndex, IConnectionLossHandler ConnectionLossHandler)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            m_Unit = NewUnit;
            m_PlaceInIndex = PlaceInIndex;
            m_ConnectionLossHandler = ConnectionLossHandler;
        }

        /// <summary>
        /// Exactly one sync LED is visible at a time, and both picture boxes sit at the same
        /// location. A QAMType outside the five cases leaves the radio buttons unchanged.
        /// </summary>
        private void ProjectReceiverDataPack(MX1_2_ReceiverDataPack DataPack)
        {
            if (DataPack.InputSyncStatus)
            {
                GreenSyncLedPictureBox.Visible = true;
                RedSyncLedPictureBox.Visible = false;
            }
            else
            {
                GreenSyncLedPictureBox.Visible = false;
                RedSyncLedPictureBox.Visible = true;
            }

            InputFrequencyTextBox.Text = DataPack.Parameters.QAMGetParams.Frequency.ToString();
            SymbolRateTextBox.Text = DataPack.Parameters.QAMGetParams.SymbolRate.ToString();
            switch (DataPack.Parameters.QAMGetParams.QAMType)
            {
                case MXQAMType.QAM16: QAM16.Checked = true; break;
                case MXQAMType.QAM32: QAM32.Checked = true; break;
                case MXQAMType.QAM64: QAM64.Checked = true; break;
                case MXQAMType.QAM128: QAM128.Checked = true; break;
                case MXQAMType.QAM256: QAM256.Checked = true; break;
            }
        }


        /// <summary>
        /// Convert.ToUInt32 throws on non-numeric text, so ApplyButton_Click validates both boxes
        /// before calling this. The radio checks run in order, so if several were checked the last
        /// one checked wins; if none is, QAMType keeps its prior value.
        /// </summary>
        private void SaveUIToReceiverDataPack(ref MX1_2_ReceiverDataPack DataPackToSave)
        {
            DataPackToSave.Parameters.QAMGetParams.Frequency = Convert.ToUInt32(InputFrequencyTextBox.Text);
            DataPackToSave.Parameters.QAMGetParams.SymbolRate = Convert.ToUInt32(SymbolRateTextBox.Text);
            if (QAM16.Checked) DataPackToSave.Parameters.QAMGetParams.QAMType = MXQAMType.QAM16;
            if (QAM32.Checked) DataPackToSave.Parameters.QAMGetParams.QAMType = MXQAMType.QAM32;
            if (QAM64.Checked) DataPackToSave.Parameters.QAMGetParams.QAMType = MXQAMType.QAM64;
            if (QAM128.Checked) DataPackToSave.Parameters.QAMGetParams.QAMType = MXQAMType.QAM128;
            if (QAM256.Checked) DataPackToSave.Parameters.QAMGetParams.QAMType = MXQAMType.QAM256;
        }

        private void UpdateForm()
        {
            ProjectReceiverDataPack(Unit.SaveToReceiverCollection()[m_PlaceInIndex] as MX1_2_ReceiverDataPack);
        }

        private void ApplyButton_Click(object sender, System.EventArgs e)
        {
           

           int tempinput;
           try 
           {
               // Bad text makes Convert.ToInt32 throw, which the catch reports before returning.
               // In-range example: "6900" passes; "12000" is above 11700 and gets the range
               // message.
               tempinput = Convert.ToInt32(SymbolRateTextBox.Text);
               if ( (tempinput<870) || (tempinput>11700))
               {
                   MessageBox.Show("Please insert Symbol Rate values between 870 and 11700");
                    return;
               }
             
           }
            
           catch (Exception except)
           {
               MessageBox.Show("Symbol Rate Value inserted is illegal");
               return;
           }


           try 
           {
               tempinput = Convert.ToInt32(InputFrequencyTextBox.Text);
               if ( (tempinput<80) || (tempinput>850))
               {
                    MessageBox.Show("Please insert Input Frequency values between 80Mhz and 850Mhz");
                    return;
               }
             
           }
            
           catch (Exception except)
           {
               MessageBox.Show("Input Frequency Value inserted is illegal");
               return;
           }

            
            // Both values are now known to be in range (80 to 850 and 870 to 11700), so the
            // unsigned conversions in SaveUIToReceiverDataPack succeed.
            MX1_2_ReceiverDataPack CurrentReceiverDataPack = Unit.SaveToReceiverCollection()[m_PlaceInIndex] as MX1_2_ReceiverDataPack;
            SaveUIToReceiverDataPack(ref CurrentReceiverDataPack);

            ReceiverMX1_2_CommandMessage ApplyMessage = new ReceiverMX1_2_CommandMessage();
            ApplyMessage.DataPack = CurrentReceiverDataPack;
            // On a failed command send the unit is marked disconnected before the handler runs;
            // GotSelected only calls the handler.
            if (!Unit.Communicator.SendMXMessage(ApplyMessage, false))
            {
                Unit.Connected = false;
                m_ConnectionLossHandler.HandleConnectionLoss();
            }


        }

        public void GotSelected()
        {
            ReceiverMX1_2_RequestMessage RequestMessage = new ReceiverMX1_2_RequestMessage();
            RequestMessage.DataPack = Unit.SaveToReceiverCollection()[m_PlaceInIndex] as MX1_2_ReceiverDataPack;
            // On a failed request the method returns early, so the stored pack is not replaced and
            // the form keeps its previous values.
            if (!m_Unit.Communicator.SendMXMessage(RequestMessage, false))
            {
                m_ConnectionLossHandler.HandleConnectionLoss();
                return;
            }

            m_Unit.LoadAndReplaceReceiverDataPack(RequestMessage.DataPack);
            UpdateForm();
        }

        public MX1_2_FormType GetFormType()
        {
            return MX1_2_FormType.MX1_2_QAMFormType;
        }

        private void LNBStatusButton_Click(object sender, System.EventArgs e)
        {
            // Create the LNBStatus Form
            MX1_2_LNBStat LNBStatus = new MX1_2_LNBStat(Unit, m_PlaceInIndex, m_ConnectionLossHandler);
            // Each click opens a new status window for the same unit, slot and connection loss
            // handler.
            LNBStatus.Show();
        }

    }
}
