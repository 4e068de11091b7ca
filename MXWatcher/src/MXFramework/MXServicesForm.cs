/*
 * Lets the user choose from a decoder's services and their streams, then hands the choice back
 * through properties or the SaveUITo methods. The constructor fills the services list and sets the
 * streams list's visibility and check boxes by mode. Selecting a service asks the unit for its
 * streams through LoadElements and lists them. Ticks are kept in three parallel lists. OK checks
 * the picks, fills MosaicPid and closes with OK.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using Stimulsoft.Controls;

namespace MXFramework
{
	/// <summary>
	/// Picks a service of a decoder or consumer, and the elementary streams of the services it
	/// offers. ServicesOnly picks a service; ElementsOnly and AllOpen also pick one of its streams
	/// (MosaicPid); MCDMode ticks streams of any number of services (SelectedElements, with the
	/// service of each in ElementsService and ElementsServiceName). The streams of a service are
	/// asked from the unit when the service is selected.
	/// </summary>
	public class MXServicesForm : System.Windows.Forms.Form
	{
		private MXServiceCollection m_Services;
		/// <summary>
		/// Sent as the decoder number in stream requests, and used one-based as an index into
		/// Decoders in SaveUIToMX4_16_DataPack.
		/// </summary>
		private int m_ConsumerId;
		private MXCommunicator m_Communicator;
		private MXServiceFormOpenType m_OpenType;
		private string m_UnitAlias;
		private MXType m_Type;
		private IMXWatcherConfig m_Config = MXWatcherConfigGetter.GetConfig();

		/// <summary>
		/// These three lists are parallel: entry i of each is the same ticked stream, its service
		/// ID as text, and its service name. Every add and remove touches all three at the same
		/// index.
		/// </summary>
		private MXElementCollection m_SelectedElements = new MXElementCollection();
		private StringCollection m_ElementsService = new StringCollection();
		private StringCollection m_ElementsServiceName = new StringCollection();
		private MXService m_SelectedService;
		private MXMosaicPids m_MosaicPid = new MXMosaicPids();

		private System.Windows.Forms.ListView ServicesListView;
		private System.Windows.Forms.ListView ElementsListView;
		private Stimulsoft.Controls.StiButton OKButton;
		private Stimulsoft.Controls.StiButton CancelBtn;

		public MXServicesForm(MXServiceCollection Services, int ConsumerId, MXCommunicator Communicator, MXServiceFormOpenType OpenType, string UnitAlias, MXType Type)
		{
			m_Services = Services;
			m_ConsumerId = ConsumerId;
			m_Communicator = Communicator;
			m_OpenType = OpenType;
			m_UnitAlias = UnitAlias;
			m_Type = Type;
			InitializeComponent();
			// InitializeComponent has to run first, since it creates the list view that is filled
			// here.
			m_Services.FillListViewWithMXServices(ref ServicesListView, m_Config.IsDec);
			ElementsListView.Visible = m_OpenType != MXServiceFormOpenType.ServicesOnly;
			ElementsListView.CheckBoxes = m_OpenType == MXServiceFormOpenType.MCDMode;
		}

		private void InitializeComponent()
		{
			this.ServicesListView = new System.Windows.Forms.ListView();
			this.ElementsListView = new System.Windows.Forms.ListView();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.CancelBtn = new Stimulsoft.Controls.StiButton();
			foreach (string Column in new string[] { "Name", "Provider", "ID", "Type", "PMT PID", "PCR PID", "Bit Rate", "Error" })
				this.ServicesListView.Columns.Add(Column, 70);
			this.ServicesListView.FullRowSelect = true;
			this.ServicesListView.HideSelection = false;
			this.ServicesListView.Location = new System.Drawing.Point(8, 8);
			this.ServicesListView.MultiSelect = false;
			this.ServicesListView.Name = "ServicesListView";
			this.ServicesListView.Size = new System.Drawing.Size(576, 176);
			this.ServicesListView.View = System.Windows.Forms.View.Details;
			this.ServicesListView.SelectedIndexChanged += new System.EventHandler(this.ServicesListView_SelectedIndexChanged);
			this.ServicesListView.DoubleClick += new System.EventHandler(this.OKButton_Click);
			foreach (string Column in new string[] { "Type", "Language", "PID", "Bit Rate", "Encrypted" })
				this.ElementsListView.Columns.Add(Column, 100);
			this.ElementsListView.FullRowSelect = true;
			this.ElementsListView.HideSelection = false;
			this.ElementsListView.Location = new System.Drawing.Point(8, 192);
			this.ElementsListView.MultiSelect = false;
			this.ElementsListView.Name = "ElementsListView";
			this.ElementsListView.Size = new System.Drawing.Size(576, 136);
			this.ElementsListView.View = System.Windows.Forms.View.Details;
			this.ElementsListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.ElementsListView_ItemChecked);
			this.OKButton.Location = new System.Drawing.Point(440, 336);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(64, 24);
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(520, 336);
			this.CancelBtn.Size = new System.Drawing.Size(64, 24);
			this.CancelBtn.Text = "Cancel";
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(592, 368);
			this.Controls.AddRange(new Control[] { this.ServicesListView, this.ElementsListView, this.OKButton, this.CancelBtn });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "MXServicesForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Services - " + m_UnitAlias;
		}

		/// <summary>
		/// The streams of a service, as the unit gives them; empty when it does not answer.
		/// </summary>
		private MXElementCollection LoadElements(MXService Service)
		{
			IMXMessage Request;
			MXElementDataPack DataPack;
			// Both request types expose an MXElementDataPack. The pack is kept before sending so
			// its Elements can be read after a successful send.
			if (m_Type == MXType.MX1_2)
			{
				ElementMX1_2_RequestMessage Message = new ElementMX1_2_RequestMessage();
				DataPack = Message.DataPack;
				Request = Message;
			}
			else
			{
				ElementMX4_16_RequestMessage Message = new ElementMX4_16_RequestMessage();
				DataPack = Message.DataPack;
				Request = Message;
			}
			DataPack.DecoderNumber = m_ConsumerId;
			DataPack.ServiceID = (int)Service.ServiceID;
			// A failed send yields an empty collection, so the streams list is simply left empty.
			if (!m_Communicator.SendMXMessage(Request, m_UnitAlias, false))
				return new MXElementCollection();
			return DataPack.Elements;
		}

		private void ServicesListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The event also fires when the selection is cleared; with nothing selected, the
			// previous service stays in m_SelectedService.
			if (ServicesListView.SelectedIndices.Count == 0)
				return;
			m_SelectedService = m_Services[ServicesListView.SelectedIndices[0]];
			if (m_OpenType == MXServiceFormOpenType.ServicesOnly)
				return;
			ElementsListView.Items.Clear();
			foreach (MXElement Element in LoadElements(m_SelectedService))
			{
				ListViewItem Item = Element.CreateMXElementListViewItem(m_Config.IsDec);
				Item.Tag = Element;
				// Streams ticked earlier under this service show as ticked again when the service
				// is reselected.
				Item.Checked = IndexOfSelected(Element) >= 0;
				ElementsListView.Items.Add(Item);
			}
		}

		/// <summary>
		/// The place of a stream of the selected service among the ticked ones, or -1.
		/// </summary>
		private int IndexOfSelected(MXElement Element)
		{
			for (int i = 0; i < m_SelectedElements.Count; i++)
				if (m_SelectedElements[i].PID == Element.PID && m_ElementsService[i] == m_SelectedService.ServiceID.ToString())
					return i;
			return -1;
		}

		private void ElementsListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			MXElement Element = (MXElement)e.Item.Tag;
			if (Element == null)
				return;
			int Index = IndexOfSelected(Element);
			// A tick for a stream already recorded, or an untick for one not recorded, changes
			// nothing, so repeated events cannot add duplicates.
			if (e.Item.Checked && Index < 0)
			{
				m_SelectedElements.AddElement(Element);
				m_ElementsService.Add(m_SelectedService.ServiceID.ToString());
				m_ElementsServiceName.Add(m_SelectedService.ServiceName);
			}
			else if (!e.Item.Checked && Index >= 0)
			{
				m_SelectedElements.RemoveAtElement(Index);
				m_ElementsService.RemoveAt(Index);
				m_ElementsServiceName.RemoveAt(Index);
			}
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			if (m_SelectedService == null)
			{
				MessageBox.Show("Please select a service", "Services");
				return;
			}
			m_MosaicPid.ServicePID = (int)m_SelectedService.ServiceID;
			m_MosaicPid.ServiceName = m_SelectedService.ServiceName;
			// In ServicesOnly and MCDMode no stream row is needed; MosaicPid then keeps its PID
			// and Encrypted values unchanged.
			if (ElementsListView.SelectedItems.Count > 0)
			{
				MXElement Element = (MXElement)ElementsListView.SelectedItems[0].Tag;
				m_MosaicPid.PID = (int)Element.PID;
				m_MosaicPid.Encrypted = Element.Encrypted;
			}
			else if (m_OpenType == MXServiceFormOpenType.ElementsOnly || m_OpenType == MXServiceFormOpenType.AllOpen)
			{
				MessageBox.Show("Please select a stream of the service", "Services");
				return;
			}
			// The early returns above leave the form open, and setting DialogResult here closes a
			// modal form. Double-clicking a service also runs this handler.
			this.DialogResult = DialogResult.OK;
		}

		public MXService SelectedService
		{
			get { return m_SelectedService; }
		}

		public uint SelectedServicePID
		{
			// Returns the service ID. With no service selected, m_SelectedService is null and this
			// throws.
			get { return m_SelectedService.ServiceID; }
		}

		public MXElementCollection SelectedElements
		{
			get { return m_SelectedElements; }
		}

		public StringCollection ElementsService
		{
			get { return m_ElementsService; }
		}

		public StringCollection ElementsServiceName
		{
			get { return m_ElementsServiceName; }
		}

		public MXMosaicPids MosaicPid
		{
			get { return m_MosaicPid; }
		}

		/// <summary>
		/// The decoder (number ConsumerId, from 1) decodes the chosen service.
		/// </summary>
		public void SaveUIToMX4_16_DataPack(ref MXDecoderDataPack Decoders, ref MXOutputDataPack Output)
		{
			// Decoders is indexed from zero, so ConsumerId 3 writes Decoders[2]. That entry must
			// be an MX4_16 decoder pack, or the cast throws.
			MX4_16_DecoderInfoDataPack Decoder = (MX4_16_DecoderInfoDataPack)Decoders.Decoders[m_ConsumerId - 1];
			Decoder.ServiceOrManual = MXServiceOrManualType.Service;
			Decoder.ServiceIdOrVideoPid = m_SelectedService.ServiceID;
		}

		public void SaveUIToMX1_2_DataPack(ref MX1_2_DecoderInfoDataPack Decoder)
		{
			Decoder.ServiceId = m_SelectedService.ServiceID;
		}
	}
}
