/*
 * Builds the device-specific tabs and the configuration panel for a unit, choosing between two
 * layouts with a flag given at construction. Each call to CreateTabPages creates a new
 * configuration form and returns it through the out parameter. It also creates a Receiver,
 * Decoders and General Decoding tab, and in the MCD layout a fourth MCD tab. Every form gets the
 * same unit and connection-loss handler and is docked to fill its container. References to the
 * created forms and the handler are stored in fields, so a later call replaces them.
 */
using MXFramework;
using System.Windows.Forms;

namespace MXWatcher.UI
{
    public class MX4UI : IMXUnitUI
    {
        /// <summary>
        /// Set once by the constructor; selects whether CreateTabPages adds the MCD tab.
        /// </summary>
        bool m_IsMCD;
        ConfigurationForm m_ConfigurationForm;
        DecodersForm m_DecodersForm;
        GeneralDecodingForm m_GeneralDecodingForm;
        MX4_16_ReceiverForm m_ReceiverForm;
        MX4_16_MCDForm m_MCDForm;
        IConnectionLossHandler m_ConnectionLossHandler;


        public MX4UI(bool IsMCD)
        {
            m_IsMCD = IsMCD;
        }

        /// <summary>
        /// The returned tabs are in display order, Receiver first. The configuration form is
        /// returned through the out parameter rather than in the array, so the caller places it
        /// separately. Both branches assign ConfigForm, as an out parameter requires.
        /// </summary>
        public Stimulsoft.Controls.StiTabPage[] CreateTabPages(MXUnit ForUnit, 
        out UserControl ConfigForm, IConnectionLossHandler ConnectionLossHandler)
        {
            // Both branches build the same first three forms in the same order; only the MCD
            // branch goes on to add the MCD form.
            if (m_IsMCD) //MX4_16_MCD
            {
                m_ConnectionLossHandler = ConnectionLossHandler;
                m_ConfigurationForm = new ConfigurationForm(ForUnit, ConnectionLossHandler);
                m_ConfigurationForm.Dock = DockStyle.Fill;
                ConfigForm = m_ConfigurationForm;

                Stimulsoft.Controls.StiTabPage ReceiverPage = new Stimulsoft.Controls.StiTabPage("Receiver");
                m_ReceiverForm = new MX4_16_ReceiverForm(ForUnit, ConnectionLossHandler);
                m_ReceiverForm.Dock = DockStyle.Fill;
                ReceiverPage.Controls.Add(m_ReceiverForm);

                Stimulsoft.Controls.StiTabPage DecodersPage = new Stimulsoft.Controls.StiTabPage("Decoders");
                m_DecodersForm = new DecodersForm(ForUnit, ConnectionLossHandler);
                m_DecodersForm.Dock = DockStyle.Fill;
                DecodersPage.Controls.Add(m_DecodersForm);

                Stimulsoft.Controls.StiTabPage GeneralDecodingPage = new Stimulsoft.Controls.StiTabPage("General Decoding");
                m_GeneralDecodingForm = new GeneralDecodingForm(ForUnit, ConnectionLossHandler);
                m_GeneralDecodingForm.Dock = DockStyle.Fill;
                GeneralDecodingPage.Controls.Add(m_GeneralDecodingForm);


                Stimulsoft.Controls.StiTabPage MCDPage = new Stimulsoft.Controls.StiTabPage("MCD");
                m_MCDForm= new MX4_16_MCDForm(ForUnit, ConnectionLossHandler);
                m_MCDForm.Dock = DockStyle.Fill;
                MCDPage.Controls.Add(m_MCDForm);
                

                // Four pages are returned here, in contrast to three in the other branch.
                return new Stimulsoft.Controls.StiTabPage[] { ReceiverPage, DecodersPage, GeneralDecodingPage ,MCDPage};
            }

            else //MX4_16
            {
                
                m_ConnectionLossHandler = ConnectionLossHandler;
                m_ConfigurationForm = new ConfigurationForm(ForUnit, ConnectionLossHandler);
                m_ConfigurationForm.Dock = DockStyle.Fill;
                ConfigForm = m_ConfigurationForm;

                Stimulsoft.Controls.StiTabPage ReceiverPage = new Stimulsoft.Controls.StiTabPage("Receiver");
                m_ReceiverForm = new MX4_16_ReceiverForm(ForUnit, ConnectionLossHandler);
                m_ReceiverForm.Dock = DockStyle.Fill;
                ReceiverPage.Controls.Add(m_ReceiverForm);

                Stimulsoft.Controls.StiTabPage DecodersPage = new Stimulsoft.Controls.StiTabPage("Decoders");
                m_DecodersForm = new DecodersForm(ForUnit, ConnectionLossHandler);
                m_DecodersForm.Dock = DockStyle.Fill;
                DecodersPage.Controls.Add(m_DecodersForm);

                Stimulsoft.Controls.StiTabPage GeneralDecodingPage = new Stimulsoft.Controls.StiTabPage("General Decoding");
                m_GeneralDecodingForm = new GeneralDecodingForm(ForUnit, ConnectionLossHandler);
                m_GeneralDecodingForm.Dock = DockStyle.Fill;
                GeneralDecodingPage.Controls.Add(m_GeneralDecodingForm);

                // Three pages are returned here; MCD is left out.
                return new Stimulsoft.Controls.StiTabPage[] { ReceiverPage, DecodersPage, GeneralDecodingPage };
            }

        }
    }
}
