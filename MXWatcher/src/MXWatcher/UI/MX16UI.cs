/*
 * Builds the per-unit UI for this unit type. It returns a configuration control through the out
 * parameter and a set of tab pages, each filled by one control that shares the same unit and
 * connection-loss handler. The MCD flag fixed in the constructor decides whether a fourth MCD tab
 * is added. Each call creates new controls and overwrites the stored references.
 */
using System.Windows.Forms;
using MXFramework;

namespace MXWatcher.UI
{
	/// <summary>
	/// Summary description for MX16UI.
	/// </summary>
	public class MX16UI: IMXUnitUI
	{
		/// <summary>
		/// Set once in the constructor; true gives four tabs, false gives three.
		/// </summary>
		private bool m_IsMCD;
		private ConfigurationForm m_ConfigurationForm;
		private MX16DecodersForm m_DecodersForm;
		private MX16GeneralDecoding m_GeneralDecodingForm;
		private MX4_16_ReceiverForm m_ReceiverForm;
		private MX4_16_MCDForm m_MCDForm;
		private IConnectionLossHandler m_ConnectionLossHandler;

		public MX16UI(bool IsMCD)
		{
			m_IsMCD = IsMCD;
		}

		#region IMXUnitUI Members

		/// <summary>
		/// Both branches assign ConfigForm, as the out parameter requires, and build the first
		/// three tabs the same way.
		/// </summary>
		public  Stimulsoft.Controls.StiTabPage[] CreateTabPages(MXFramework.MXUnit ForUnit , out UserControl ConfigForm, IConnectionLossHandler ConnectionLossHandler)
		{
			if (m_IsMCD)
			{
				// The handler is kept in a field as well as passed to each form.
				m_ConnectionLossHandler = ConnectionLossHandler;
				m_ConfigurationForm = new ConfigurationForm(ForUnit, ConnectionLossHandler);
				m_ConfigurationForm.Dock = DockStyle.Fill;
				ConfigForm = m_ConfigurationForm;

				// The array length must match the pages filled: index 3 holds the MCD tab only in
				// this branch.
				Stimulsoft.Controls.StiTabPage[] retVal = new Stimulsoft.Controls.StiTabPage[4];
				retVal[0] = new Stimulsoft.Controls.StiTabPage("Receiver");
				m_ReceiverForm = new MX4_16_ReceiverForm(ForUnit, ConnectionLossHandler);
				m_ReceiverForm.Dock = DockStyle.Fill;
				retVal[0].Controls.Add(m_ReceiverForm);

				retVal[1] = new Stimulsoft.Controls.StiTabPage("Decoders");
				// The decoders form gets a new empty ArrayList on every call.
				m_DecodersForm = new MX16DecodersForm(ForUnit, ConnectionLossHandler, new System.Collections.ArrayList());
				m_DecodersForm.Dock = DockStyle.Fill;
				retVal[1].Controls.Add(m_DecodersForm);

				retVal[2] = new Stimulsoft.Controls.StiTabPage("General Decoding");
				m_GeneralDecodingForm = new MX16GeneralDecoding(ForUnit, ConnectionLossHandler);
				m_GeneralDecodingForm.Dock = DockStyle.Fill;
				retVal[2].Controls.Add(m_GeneralDecodingForm);
				
				retVal[3] = new Stimulsoft.Controls.StiTabPage("MCD");
				m_MCDForm = new MX4_16_MCDForm(ForUnit, ConnectionLossHandler);
				m_MCDForm.Dock = DockStyle.Fill;
				retVal[3].Controls.Add(m_MCDForm);

				return retVal;
			}
			else
			{
				m_ConnectionLossHandler = ConnectionLossHandler;
				m_ConfigurationForm = new ConfigurationForm(ForUnit, ConnectionLossHandler);
				m_ConfigurationForm.Dock = DockStyle.Fill;
				ConfigForm = m_ConfigurationForm;

				// Without MCD the array stops at three pages, ending with General Decoding.
				Stimulsoft.Controls.StiTabPage[] retVal = new Stimulsoft.Controls.StiTabPage[3];
				retVal[0] = new Stimulsoft.Controls.StiTabPage("Receiver");
				m_ReceiverForm = new MX4_16_ReceiverForm(ForUnit, ConnectionLossHandler);
				m_ReceiverForm.Dock = DockStyle.Fill;
				retVal[0].Controls.Add(m_ReceiverForm);

				retVal[1] = new Stimulsoft.Controls.StiTabPage("Decoders");
				m_DecodersForm = new MX16DecodersForm(ForUnit, ConnectionLossHandler, new System.Collections.ArrayList());
				m_DecodersForm.Dock = DockStyle.Fill;
				retVal[1].Controls.Add(m_DecodersForm);

				retVal[2] = new Stimulsoft.Controls.StiTabPage("General Decoding");
				m_GeneralDecodingForm = new MX16GeneralDecoding(ForUnit, ConnectionLossHandler);
				m_GeneralDecodingForm.Dock = DockStyle.Fill;
				retVal[2].Controls.Add(m_GeneralDecodingForm);
				
				return retVal;
			}


		}

		#endregion
	}
}
