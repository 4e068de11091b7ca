/*
 * Builds, for one mux output, the set of selected services and their PID remapping, held as
 * MX_Xtream_MUXDataPack objects keyed by new service ID in m_HashOfSelectedServices. Choosing an
 * input loads that input's services from the unit into ServicesFromInput, then rebuilds the
 * selected rows for that input from the saved packs. Checking a service copies it to
 * SelectedServicesListView and saves a pack built from the PID rows showing at that moment.
 * Selecting a selected row asks the unit for the service's elements and overlays the saved PID
 * entries. The table must be assigned through HashOfSelectedServices before handlers that read it
 * run, and the two static helpers move the table to and from XML.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using MXMessageClasses;
using MXMessageClasses.DataPacks;

#endregion

namespace MXFramework
{
  public class MX_Xtream_MUXServicesForm : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Panel ServicesPanel;
    private System.Windows.Forms.ListView SelectedServicesListView;
    private System.Windows.Forms.ColumnHeader ServiceNameColumn;
    private System.Windows.Forms.ColumnHeader ServiceProviderNameColumn;
    private System.Windows.Forms.ColumnHeader ServiceIDColumn;
    private System.Windows.Forms.ColumnHeader ServiceTypeColumn;
    private System.Windows.Forms.ColumnHeader InputColumn;
    private System.Windows.Forms.ColumnHeader OriginalIDColumn;
    private System.Windows.Forms.Panel ElementsPanel;
    private System.Windows.Forms.Label label1;
    
    private System.Windows.Forms.ColumnHeader StreamTypeColumn;
    private System.Windows.Forms.ColumnHeader LanguageColumn;
    private System.Windows.Forms.ColumnHeader PIDNumberColumn;
    private System.Windows.Forms.ColumnHeader OriginalPIDColumn;
    private System.Windows.Forms.ColumnHeader EncryptedColumn;
    private System.Windows.Forms.ListView PIDsListView;

    /// <summary>
    /// Unit that resolves board inputs, loads an input's services and sends the element requests.
    /// </summary>
    private MXUnit m_Unit;
    private IConnectionLossHandler m_ConnectionLossHandler;
    /// <summary>
    /// Bit index of this output in every PID row's Outputs mask.
    /// </summary>
    private int m_MuxN;
    /// <summary>
    /// Read once from config. It picks decimal or "0x" upper-case hex for every ID and PID text,
    /// and all row matching compares that text, so every formatter here must follow it.
    /// </summary>
    private bool m_IsDec;

    /// <summary>
    /// Services of the current input. Row i of ServicesFromInput comes from item i here, which
    /// ServicesFromInput_ItemCheck relies on.
    /// </summary>
    private MXServiceCollection m_ServicesFromTheInput;
    private System.Windows.Forms.Label SelectedServicesLabel;
    private Stimulsoft.Controls.StiButton RemoveService;
    private Stimulsoft.Controls.StiComboBox InputComboBox;
    private Stimulsoft.Controls.StiButton OKButton;
    private System.Windows.Forms.Label OutputLabel;
    private System.Windows.Forms.Label InputLabel;
    private System.Windows.Forms.Label ServicesLabel;
    private System.Windows.Forms.ListView ServicesListView;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Windows.Forms.ColumnHeader columnHeader3;
    private System.Windows.Forms.ColumnHeader columnHeader4;
    private System.Windows.Forms.ColumnHeader ServicePMTPIDColumn;
    private System.Windows.Forms.ColumnHeader ServicePCRPIDColumn;
    private System.Windows.Forms.ColumnHeader BitRateColumn;
    private System.Windows.Forms.ListView ServicesFromInput;
    private System.Windows.Forms.ColumnHeader columnHeader5;
    private System.Windows.Forms.ColumnHeader columnHeader6;
    private System.Windows.Forms.ColumnHeader ServicesFromInputServiceIDColumn;
    private System.Windows.Forms.ColumnHeader columnHeader8;
    private System.Windows.Forms.ColumnHeader columnHeader9;
    private System.Windows.Forms.ColumnHeader columnHeader10;
    private System.Windows.Forms.ColumnHeader columnHeader11;
    private System.Windows.Forms.Label label2;
    private Stimulsoft.Controls.StiButton UpdateButton;
    private System.Windows.Forms.ColumnHeader OutputsColumn;
    private System.Windows.Forms.ColumnHeader InfoColumn;
    private IMXWatcherConfig m_Config;
    private Label label3;
    private Stimulsoft.Controls.StiButton stiButton1;
    private Stimulsoft.Controls.StiButton stiButton2;

    /// <summary>
    /// Setting this walks the inputs from last to first and sets the combo text to each one, so
    /// InputComboBox_SelectedIndexChanged can add that input's saved services to the selected list.
    /// It ends on the first input, which is the one left showing.
    /// </summary>
    public Hashtable HashOfSelectedServices
    {
        set
        {
            m_HashOfSelectedServices = value;

            for (int i = InputComboBox.Items.Count - 1; i >= 0; i--)
            {
                InputComboBox.Text = InputComboBox.Items[i].ToString();
            }
        }
        get
        {
            return m_HashOfSelectedServices;
        }
    }
    public MXService SelectedService
    {
        get
        {
            if (0 < SelectedServicesListView.SelectedItems.Count)
            {
                string tmp = MXWatcherConfigGetter.GetConfig().StringHexOrDecToInt(SelectedServicesListView.SelectedItems[0].SubItems[2].Text).ToString();
            }
            return null;
        }
    }
    private System.ComponentModel.Container components = null;
    
    /// <summary>
    /// Cleared only for the length of CleanZombies_Click, so that missing services get no ghost
    /// row.
    /// </summary>
    private bool m_include_zobmies = true;

    private MXElementCollection m_SelectedElements = new MXElementCollection();
    private StringCollection m_ElementsService = new StringCollection();
    private StringCollection m_ElementsServiceName = new StringCollection();
    /// <summary>
    /// Keys are boxed ushort new service IDs, so every lookup and removal casts to ushort first,
    /// because an int with the same value would not match. Null until the setter runs.
    /// </summary>
    private Hashtable m_HashOfSelectedServices = null;

    #region Initialization
    
    /// <summary>
    /// Each input object's text becomes the Input string used everywhere. An optional "N:" prefix
    /// gives the mux input number and the rest names the board input.
    /// </summary>
    public MX_Xtream_MUXServicesForm(MXUnit ForUnit, IConnectionLossHandler ConnectionLossHandler, object[] inputs, int MuxN, string OutputName)
    {
      //
      // Required for Windows Form Designer support
      //
        InitializeComponent();

        m_Unit = ForUnit;
        m_ConnectionLossHandler = ConnectionLossHandler;
        m_MuxN = MuxN;
        m_Config = MXWatcherConfigGetter.GetConfig();
        m_IsDec = m_Config.IsDec;

        InputComboBox.Items.AddRange(inputs);

        OutputLabel.Text = "Output: " + OutputName;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Joins each pack's XML with no separator or wrapper element. Table order decides the output
    /// order.
    /// </summary>
    public static string ConvertHashTableToXmlString(Hashtable table)
    {
        string Xmlstring = "";
        foreach (MX_Xtream_MUXDataPack Pack in table.Values)
        {
            // An empty table gives an empty string.
            Xmlstring += Pack.ToXmlString();
        }

        return Xmlstring;
    }

    /// <summary>
    /// Keys the result by NewServiceID, the same key SaveServiceInformaion uses. Children that give
    /// no pack are skipped. If two packs share a new ID, the later one replaces the earlier.
    /// </summary>
    public static Hashtable FromXmlNodeToHashTable(XmlNode node)
    {
        Hashtable ServicesHashTable = new Hashtable();
        MX_Xtream_MUXDataPack Pack;

        foreach (XmlNode PackNode in node.ChildNodes)
        {
            Pack = MX_Xtream_MUXDataPack.FromXmlNode(PackNode);
            if (null == Pack) continue;
            // Uses the indexer rather than Add, so a duplicate key overwrites instead of throwing.
            ServicesHashTable[Pack.NewServiceID] = Pack;
        }

        return ServicesHashTable;
    }

    /// <summary>
    /// Returns entries shaped like "ID) Name". The name is cut at its first NUL character, so
    /// padding from the device does not show.
    /// </summary>
    public string[] GetListOfServices()
    {
        // One entry per selected row, in list order. For example, ID "0x1F" with name "Sport\0\0"
        // gives "0x1F) Sport".
        string[] ret = new string[SelectedServicesListView.Items.Count];
        for (int i = 0; i < ret.Length; i++)
        {
            // The ID is the shown, possibly renumbered, text, in whichever format m_IsDec chose.
            string ID = SelectedServicesListView.Items[i].SubItems[ServiceIDColumn.Index].Text;
            string Name = SelectedServicesListView.Items[i].SubItems[ServiceNameColumn.Index].Text;
            // A name with no NUL is kept whole.
            if (-1 != Name.IndexOf('\0')) Name = Name.Remove(Name.IndexOf('\0'));
            
            ret[i] = ID + ") " + Name;
        }
        return ret;
    }
    #endregion

    #region Windows Form Designer generated code
    
    private void InitializeComponent()
    {
        this.ServicesPanel = new System.Windows.Forms.Panel();
        this.UpdateButton = new Stimulsoft.Controls.StiButton();
        this.ServicesLabel = new System.Windows.Forms.Label();
        this.ServicesListView = new System.Windows.Forms.ListView();
        this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
        this.ServicePMTPIDColumn = new System.Windows.Forms.ColumnHeader();
        this.ServicePCRPIDColumn = new System.Windows.Forms.ColumnHeader();
        this.BitRateColumn = new System.Windows.Forms.ColumnHeader();
        this.OutputLabel = new System.Windows.Forms.Label();
        this.SelectedServicesLabel = new System.Windows.Forms.Label();
        this.SelectedServicesListView = new System.Windows.Forms.ListView();
        this.ServiceIDColumn = new System.Windows.Forms.ColumnHeader();
        this.ServiceNameColumn = new System.Windows.Forms.ColumnHeader();
        this.ServiceProviderNameColumn = new System.Windows.Forms.ColumnHeader();
        this.ServiceTypeColumn = new System.Windows.Forms.ColumnHeader();
        this.InputColumn = new System.Windows.Forms.ColumnHeader();
        this.OriginalIDColumn = new System.Windows.Forms.ColumnHeader();
        this.RemoveService = new Stimulsoft.Controls.StiButton();
        this.OKButton = new Stimulsoft.Controls.StiButton();
        this.InputComboBox = new Stimulsoft.Controls.StiComboBox();
        this.ElementsPanel = new System.Windows.Forms.Panel();
        this.label3 = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.PIDsListView = new System.Windows.Forms.ListView();
        this.PIDNumberColumn = new System.Windows.Forms.ColumnHeader();
        this.StreamTypeColumn = new System.Windows.Forms.ColumnHeader();
        this.LanguageColumn = new System.Windows.Forms.ColumnHeader();
        this.EncryptedColumn = new System.Windows.Forms.ColumnHeader();
        this.OriginalPIDColumn = new System.Windows.Forms.ColumnHeader();
        this.OutputsColumn = new System.Windows.Forms.ColumnHeader();
        this.InfoColumn = new System.Windows.Forms.ColumnHeader();
        this.InputLabel = new System.Windows.Forms.Label();
        this.ServicesFromInput = new System.Windows.Forms.ListView();
        this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
        this.ServicesFromInputServiceIDColumn = new System.Windows.Forms.ColumnHeader();
        this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
        this.label2 = new System.Windows.Forms.Label();
        this.stiButton1 = new Stimulsoft.Controls.StiButton();
        this.stiButton2 = new Stimulsoft.Controls.StiButton();
        this.ServicesPanel.SuspendLayout();
        this.ElementsPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // ServicesPanel
        // 
        this.ServicesPanel.Controls.Add(this.UpdateButton);
        this.ServicesPanel.Controls.Add(this.ServicesLabel);
        this.ServicesPanel.Controls.Add(this.ServicesListView);
        this.ServicesPanel.Controls.Add(this.OutputLabel);
        this.ServicesPanel.Controls.Add(this.SelectedServicesLabel);
        this.ServicesPanel.Controls.Add(this.SelectedServicesListView);
        this.ServicesPanel.Controls.Add(this.stiButton2);
        this.ServicesPanel.Controls.Add(this.stiButton1);
        this.ServicesPanel.Controls.Add(this.RemoveService);
        this.ServicesPanel.Location = new System.Drawing.Point(8, 173);
        this.ServicesPanel.Name = "ServicesPanel";
        this.ServicesPanel.Size = new System.Drawing.Size(600, 173);
        this.ServicesPanel.TabIndex = 8;
        // 
        // UpdateButton
        // 
        this.UpdateButton.Location = new System.Drawing.Point(477, 40);
        this.UpdateButton.Name = "UpdateButton";
        this.UpdateButton.Size = new System.Drawing.Size(120, 22);
        this.UpdateButton.TabIndex = 13;
        this.UpdateButton.Text = "Update";
        this.UpdateButton.UseVisualStyleBackColor = false;
        this.UpdateButton.Click += new System.EventHandler(this.UpdateButton_Click);
        // 
        // ServicesLabel
        // 
        this.ServicesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.ServicesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ServicesLabel.Location = new System.Drawing.Point(0, -164);
        this.ServicesLabel.Name = "ServicesLabel";
        this.ServicesLabel.Size = new System.Drawing.Size(600, 16);
        this.ServicesLabel.TabIndex = 15;
        this.ServicesLabel.Text = "Services";
        // 
        // ServicesListView
        // 
        this.ServicesListView.AllowColumnReorder = true;
        this.ServicesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                    | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.ServicesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.ServicePMTPIDColumn,
            this.ServicePCRPIDColumn,
            this.BitRateColumn});
        this.ServicesListView.FullRowSelect = true;
        this.ServicesListView.GridLines = true;
        this.ServicesListView.Location = new System.Drawing.Point(0, -148);
        this.ServicesListView.MultiSelect = false;
        this.ServicesListView.Name = "ServicesListView";
        this.ServicesListView.Size = new System.Drawing.Size(492, 148);
        this.ServicesListView.TabIndex = 14;
        this.ServicesListView.UseCompatibleStateImageBehavior = false;
        this.ServicesListView.View = System.Windows.Forms.View.Details;
        // 
        // columnHeader1
        // 
        this.columnHeader1.Text = "Service Name";
        this.columnHeader1.Width = 144;
        // 
        // columnHeader2
        // 
        this.columnHeader2.Text = "Provider Name";
        this.columnHeader2.Width = 151;
        // 
        // columnHeader3
        // 
        this.columnHeader3.Text = "ID";
        this.columnHeader3.Width = 44;
        // 
        // columnHeader4
        // 
        this.columnHeader4.Text = "Type";
        this.columnHeader4.Width = 41;
        // 
        // ServicePMTPIDColumn
        // 
        this.ServicePMTPIDColumn.Text = "PMTPID";
        this.ServicePMTPIDColumn.Width = 0;
        // 
        // ServicePCRPIDColumn
        // 
        this.ServicePCRPIDColumn.Text = "PCRPID";
        this.ServicePCRPIDColumn.Width = 52;
        // 
        // BitRateColumn
        // 
        this.BitRateColumn.Text = "Bit Rate";
        this.BitRateColumn.Width = 56;
        // 
        // OutputLabel
        // 
        this.OutputLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.OutputLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.OutputLabel.Location = new System.Drawing.Point(0, 3);
        this.OutputLabel.Name = "OutputLabel";
        this.OutputLabel.Size = new System.Drawing.Size(121, 16);
        this.OutputLabel.TabIndex = 3;
        this.OutputLabel.Text = "Output:";
        // 
        // SelectedServicesLabel
        // 
        this.SelectedServicesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.SelectedServicesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.SelectedServicesLabel.Location = new System.Drawing.Point(125, 3);
        this.SelectedServicesLabel.Name = "SelectedServicesLabel";
        this.SelectedServicesLabel.Size = new System.Drawing.Size(121, 16);
        this.SelectedServicesLabel.TabIndex = 3;
        this.SelectedServicesLabel.Text = "Selected Services:";
        // 
        // SelectedServicesListView
        // 
        this.SelectedServicesListView.AllowColumnReorder = true;
        this.SelectedServicesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                    | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.SelectedServicesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ServiceIDColumn,
            this.ServiceNameColumn,
            this.ServiceProviderNameColumn,
            this.ServiceTypeColumn,
            this.InputColumn,
            this.OriginalIDColumn});
        this.SelectedServicesListView.FullRowSelect = true;
        this.SelectedServicesListView.GridLines = true;
        this.SelectedServicesListView.HideSelection = false;
        this.SelectedServicesListView.LabelEdit = true;
        this.SelectedServicesListView.Location = new System.Drawing.Point(0, 19);
        this.SelectedServicesListView.MultiSelect = false;
        this.SelectedServicesListView.Name = "SelectedServicesListView";
        this.SelectedServicesListView.Size = new System.Drawing.Size(466, 151);
        this.SelectedServicesListView.TabIndex = 2;
        this.SelectedServicesListView.UseCompatibleStateImageBehavior = false;
        this.SelectedServicesListView.View = System.Windows.Forms.View.Details;
        this.SelectedServicesListView.SelectedIndexChanged += new System.EventHandler(this.SelectedServiceChanged);
        this.SelectedServicesListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.SelectedServicesListView_ItemSelectionChanged);
        // 
        // ServiceIDColumn
        // 
        this.ServiceIDColumn.Text = "ID";
        this.ServiceIDColumn.Width = 44;
        // 
        // ServiceNameColumn
        // 
        this.ServiceNameColumn.Text = "Service Name";
        this.ServiceNameColumn.Width = 119;
        // 
        // ServiceProviderNameColumn
        // 
        this.ServiceProviderNameColumn.Text = "Provider Name";
        this.ServiceProviderNameColumn.Width = 127;
        // 
        // ServiceTypeColumn
        // 
        this.ServiceTypeColumn.Text = "Type";
        this.ServiceTypeColumn.Width = 41;
        // 
        // InputColumn
        // 
        this.InputColumn.Text = "Input";
        this.InputColumn.Width = 63;
        // 
        // OriginalIDColumn
        // 
        this.OriginalIDColumn.Text = "Original ID";
        this.OriginalIDColumn.Width = 66;
        // 
        // RemoveService
        // 
        this.RemoveService.Location = new System.Drawing.Point(477, 68);
        this.RemoveService.Name = "RemoveService";
        this.RemoveService.Size = new System.Drawing.Size(120, 22);
        this.RemoveService.TabIndex = 13;
        this.RemoveService.Text = "Remove Service";
        this.RemoveService.UseVisualStyleBackColor = false;
        this.RemoveService.Click += new System.EventHandler(this.RemoveService_Click);
        // 
        // OKButton
        // 
        this.OKButton.Location = new System.Drawing.Point(514, 25);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new System.Drawing.Size(94, 24);
        this.OKButton.TabIndex = 29;
        this.OKButton.Text = "Close";
        this.OKButton.UseVisualStyleBackColor = true;
        this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
        // 
        // InputComboBox
        // 
        this.InputComboBox.Location = new System.Drawing.Point(55, 3);
        this.InputComboBox.Name = "InputComboBox";
        this.InputComboBox.Size = new System.Drawing.Size(96, 21);
        this.InputComboBox.TabIndex = 16;
        this.InputComboBox.SelectedIndexChanged += new System.EventHandler(this.InputComboBox_SelectedIndexChanged);
        // 
        // ElementsPanel
        // 
        this.ElementsPanel.Controls.Add(this.label3);
        this.ElementsPanel.Controls.Add(this.label1);
        this.ElementsPanel.Controls.Add(this.PIDsListView);
        this.ElementsPanel.Location = new System.Drawing.Point(8, 355);
        this.ElementsPanel.Name = "ElementsPanel";
        this.ElementsPanel.Size = new System.Drawing.Size(600, 177);
        this.ElementsPanel.TabIndex = 10;
        // 
        // label3
        // 
        this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
|                    System.Windows.Forms.AnchorStyles.Right)));
        this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label3.Location = new System.Drawing.Point(472, 16);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(120, 75);
        this.label3.TabIndex = 3;
        this.label3.Text = "Tip: In order to change ID select line and then click on ID";
        this.label3.Click += new System.EventHandler(this.label3_Click);
        // 
        // label1
        // 
        this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.Location = new System.Drawing.Point(0, 0);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(600, 16);
        this.label1.TabIndex = 9;
        this.label1.Text = "PIDs:";
        // 
        // PIDsListView
        // 
        this.PIDsListView.AllowColumnReorder = true;
        this.PIDsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                    | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.PIDsListView.CheckBoxes = true;
        this.PIDsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PIDNumberColumn,
            this.StreamTypeColumn,
            this.LanguageColumn,
            this.EncryptedColumn,
            this.OriginalPIDColumn,
            this.OutputsColumn,
            this.InfoColumn});
        this.PIDsListView.FullRowSelect = true;
        this.PIDsListView.GridLines = true;
        this.PIDsListView.LabelEdit = true;
        this.PIDsListView.Location = new System.Drawing.Point(0, 16);
        this.PIDsListView.MultiSelect = false;
        this.PIDsListView.Name = "PIDsListView";
        this.PIDsListView.Size = new System.Drawing.Size(466, 159);
        this.PIDsListView.TabIndex = 5;
        this.PIDsListView.UseCompatibleStateImageBehavior = false;
        this.PIDsListView.View = System.Windows.Forms.View.Details;
        this.PIDsListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.PIDsListView_ItemCheck);
        // 
        // PIDNumberColumn
        // 
        this.PIDNumberColumn.Text = "PID";
        this.PIDNumberColumn.Width = 69;
        // 
        // StreamTypeColumn
        // 
        this.StreamTypeColumn.Text = "Stream Type";
        this.StreamTypeColumn.Width = 182;
        // 
        // LanguageColumn
        // 
        this.LanguageColumn.Text = "Language";
        this.LanguageColumn.Width = 70;
        // 
        // EncryptedColumn
        // 
        this.EncryptedColumn.Text = "Encrypted";
        this.EncryptedColumn.Width = 67;
        // 
        // OriginalPIDColumn
        // 
        this.OriginalPIDColumn.Text = "Original PID";
        this.OriginalPIDColumn.Width = 74;
        // 
        // OutputsColumn
        // 
        this.OutputsColumn.Text = "Outputs (Not Visible)";
        this.OutputsColumn.Width = 0;
        // 
        // InfoColumn
        // 
        this.InfoColumn.Text = "Info (Non Visible)";
        this.InfoColumn.Width = 0;
        // 
        // InputLabel
        // 
        this.InputLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.InputLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.InputLabel.Location = new System.Drawing.Point(12, 6);
        this.InputLabel.Name = "InputLabel";
        this.InputLabel.Size = new System.Drawing.Size(104, 16);
        this.InputLabel.TabIndex = 3;
        this.InputLabel.Text = "Input:";
        // 
        // ServicesFromInput
        // 
        this.ServicesFromInput.AllowColumnReorder = true;
        this.ServicesFromInput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                    | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.ServicesFromInput.CheckBoxes = true;
        this.ServicesFromInput.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6,
            this.ServicesFromInputServiceIDColumn,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11});
        this.ServicesFromInput.FullRowSelect = true;
        this.ServicesFromInput.GridLines = true;
        this.ServicesFromInput.HideSelection = false;
        this.ServicesFromInput.Location = new System.Drawing.Point(8, 25);
        this.ServicesFromInput.MultiSelect = false;
        this.ServicesFromInput.Name = "ServicesFromInput";
        this.ServicesFromInput.Size = new System.Drawing.Size(492, 148);
        this.ServicesFromInput.TabIndex = 17;
        this.ServicesFromInput.UseCompatibleStateImageBehavior = false;
        this.ServicesFromInput.View = System.Windows.Forms.View.Details;
        this.ServicesFromInput.SelectedIndexChanged += new System.EventHandler(this.ServicesFromInput_SelectedIndexChanged);
        this.ServicesFromInput.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ServicesFromInput_ItemCheck);
        this.ServicesFromInput.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ServicesFromInput_ItemSelectionChanged);
        // 
        // columnHeader5
        // 
        this.columnHeader5.Text = "Service Name";
        this.columnHeader5.Width = 144;
        // 
        // columnHeader6
        // 
        this.columnHeader6.Text = "Provider Name";
        this.columnHeader6.Width = 151;
        // 
        // ServicesFromInputServiceIDColumn
        // 
        this.ServicesFromInputServiceIDColumn.Text = "ID";
        this.ServicesFromInputServiceIDColumn.Width = 44;
        // 
        // columnHeader8
        // 
        this.columnHeader8.Text = "Type";
        this.columnHeader8.Width = 41;
        // 
        // columnHeader9
        // 
        this.columnHeader9.Text = "PMTPID";
        this.columnHeader9.Width = 0;
        // 
        // columnHeader10
        // 
        this.columnHeader10.Text = "PCRPID";
        this.columnHeader10.Width = 52;
        // 
        // columnHeader11
        // 
        this.columnHeader11.Text = "Bit Rate";
        this.columnHeader11.Width = 56;
        // 
        // label2
        // 
        this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label2.Location = new System.Drawing.Point(157, 4);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(104, 16);
        this.label2.TabIndex = 18;
        this.label2.Text = "Services:";
        // 
        // stiButton1
        // 
        this.stiButton1.Location = new System.Drawing.Point(477, 96);
        this.stiButton1.Name = "stiButton1";
        this.stiButton1.Size = new System.Drawing.Size(120, 22);
        this.stiButton1.TabIndex = 13;
        this.stiButton1.Text = "Clean All";
        this.stiButton1.UseVisualStyleBackColor = false;
        this.stiButton1.Click += new System.EventHandler(this.CleanAll_Click);
        // 
        // stiButton2
        // 
        this.stiButton2.Location = new System.Drawing.Point(477, 124);
        this.stiButton2.Name = "stiButton2";
        this.stiButton2.Size = new System.Drawing.Size(120, 22);
        this.stiButton2.TabIndex = 13;
        this.stiButton2.Text = "Clean Zombies";
        this.stiButton2.UseVisualStyleBackColor = false;
        this.stiButton2.Click += new System.EventHandler(this.CleanZombies_Click);
        // 
        // MX_Xtream_MUXServicesForm
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(624, 537);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.ServicesFromInput);
        this.Controls.Add(this.InputComboBox);
        this.Controls.Add(this.InputLabel);
        this.Controls.Add(this.ElementsPanel);
        this.Controls.Add(this.ServicesPanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Name = "MX_Xtream_MUXServicesForm";
        this.Text = "Services";
        this.ServicesPanel.ResumeLayout(false);
        this.ElementsPanel.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion

    
    /// <summary>
    /// Closes the modal dialog. Packs are saved as edits happen, so nothing else needs storing
    /// here.
    /// </summary>
    private void OKButton_Click(object sender, System.EventArgs e)
    {
        DialogResult = DialogResult.OK;
    }

    #region Supporting Methods
    /// <summary>
    /// Used for a saved service that the input no longer reports. The columns must stay in
    /// SelectedServicesListView order: ID, name, provider, type, input, original ID.
    /// </summary>
    private ListViewItem CreateGhostMXServiceListViewItem(string OriginalInput, ushort OriginalId, bool IsDec)
    {
        string ServiceID;
        // This formatting must match FindTheService and the ServicesFromInput ID column, because
        // rows are matched by comparing the text.
        if (IsDec) ServiceID = OriginalId.ToString(); else ServiceID = "0x" + Convert.ToString(OriginalId, 16).ToUpper();
        ListViewItem item = new ListViewItem(ServiceID);
        item.SubItems.Add("Ghost");
        item.SubItems.Add("");
        item.SubItems.Add("Ghost");
        item.SubItems.Add(OriginalInput);
        item.SubItems.Add(ServiceID);

        return item;
    }
    /// <summary>
    /// Same column order as the ghost row. Original ID starts equal to ID. Label editing changes
    /// only the first column, ID, so Original ID keeps the key the row is matched by. For example,
    /// service 31 in hex mode shows "0x1F" in both columns.
    /// </summary>
    private ListViewItem CreateMXServiceListViewItem(string OriginalInput, MXService OriginalService, bool IsDec)
    {
        string ServiceID;
        if (IsDec) ServiceID = OriginalService.ServiceID.ToString(); else ServiceID = "0x" + Convert.ToString(OriginalService.ServiceID, 16).ToUpper();
        ListViewItem item = new ListViewItem(ServiceID);
        item.SubItems.Add(OriginalService.ServiceName);
        item.SubItems.Add(OriginalService.ServiceProviderName);
        item.SubItems.Add(OriginalService.ServiceType.ToString());
        item.SubItems.Add(OriginalInput);
        item.SubItems.Add(ServiceID);

        return item;
    }

    /// <summary>
    /// Used for a saved PID that the service no longer reports.
    /// </summary>
    private ListViewItem CreateMXPIDsListViewItem(string OriginalPID, string NewPID, bool checkValue)
    {
        // The caller formats both PIDs. The columns follow PIDsListView order: PID, stream type,
        // language, encrypted, original PID, outputs, info.
        ListViewItem item = new ListViewItem(NewPID);
        item.SubItems.Add("Ghost");
        item.SubItems.Add("");
        item.SubItems.Add("");
        item.SubItems.Add(OriginalPID);
        // Checked is set before the row joins a list, so PIDsListView_ItemCheck does not run and
        // Outputs keeps only this output's bit.
        item.Checked = checkValue;

        // This output's bit in the Outputs mask. For example, m_MuxN = 2 gives 1 << 2 = 4.
        byte Outputs = (byte)(1 << m_MuxN);
        item.SubItems.Add(Outputs.ToString());

        // Info starts at 0, so the stream counts as enabled until UpdatePID or BuildPidsListEntry
        // changes it.
        byte Info = 0;
        item.SubItems.Add(Info.ToString());

        return item;
    }
    /// <summary>
    /// Row for an element the unit reported. The PID is formatted by m_IsDec, so UpdatePID can
    /// match it by text.
    /// </summary>
    private ListViewItem CreateMXPIDsListViewItem(MXElement PID, bool checkValue)
    {
        string PIDNumberString;
        if (m_IsDec) PIDNumberString = PID.PID.ToString(); else PIDNumberString = "0x" + Convert.ToString(PID.PID, 16).ToUpper();
        ListViewItem item = new ListViewItem(PIDNumberString);

        string StreamType;
        // Private data rows show the text from the element's additional info instead of the
        // generic type name.
        if (MXDataType.PrivateData == PID.StreamType)
        {
            StreamType = MX1_2_PrvDataAdditionalInfoConvertor.MX1_2_PrvDataAdditionalInfoToString(PID.AddInfo);
        }
        else
        {
            StreamType = MXDataTypeConvertor.MXDataTypeToString(PID.StreamType);
        }

        item.SubItems.Add(StreamType);

        item.SubItems.Add(PID.Language);
        if (PID.Encrypted) item.SubItems.Add("Yes"); else item.SubItems.Add("No");
        // Original PID starts equal to the shown PID. Only the PID column is edited later.
        item.SubItems.Add(PIDNumberString);
        item.Checked = checkValue;

        byte Outputs = (byte)(1 << m_MuxN);
        item.SubItems.Add(Outputs.ToString());

        byte Info = 0;
        item.SubItems.Add(Info.ToString());

        return item;
    }

    /// <summary>
    /// Rows are matched by input text and original ID text, not by the editable ID, so a renumbered
    /// service is still found.
    /// </summary>
    private ListViewItem FindTheService(string input, string OriginalServiceID)
    {
        foreach (ListViewItem Item in SelectedServicesListView.Items)
        {
            if (Item.SubItems[InputColumn.Index].Text != input) continue;
            if (Item.SubItems[OriginalIDColumn.Index].Text != OriginalServiceID) continue;
            return Item;
        }

        return null;
    }
    /// <summary>
    /// Formats the numeric ID the same way as the row builders, because the string overload
    /// compares text.
    /// </summary>
    private ListViewItem FindTheService(string input, uint OriginalServiceID)
    {
        string str;
        if (m_IsDec) str = OriginalServiceID.ToString(); else str = "0x" + Convert.ToString(OriginalServiceID, 16).ToUpper();
        return FindTheService(input, str);
    }
    /// <summary>
    /// Drops everything up to and including the first ':' before the board input lookup. For
    /// example, "2:ASI1" becomes "ASI1".
    /// </summary>
    private MXServiceConsumers GetConsumerID(string Input)
    {
        string BoardInputString = Input;
        if (-1 != BoardInputString.IndexOf(':'))
        {
            BoardInputString = Input.Remove(0, Input.IndexOf(':') + 1);
        }

        MX1_2_BoardInputs_NEW index = m_Unit.BoardInputs.GetBoardInput(BoardInputString);

        // The consumer ID both selects the service list in InputComboBox_SelectedIndexChanged and
        // is sent as the decoder number in ShowPIDs.
        return MXBoardInputs.GetConsumerID(index);
    }
    private bool FindDecoderOfBoardInput(MX1_2_BoardInputs_NEW BoardIndex, out MXServiceConsumers consumer_id)
    {
        if (null == m_Unit.Decoders) m_Unit.Communicator.SendMXMessage(new ElementMX1_2_DecodersRequestMessage(), m_Unit.Alias, false);

        int i;
        MXDecoder decoder;
        MX1_2_DecoderInfoDataPack DecoderInfo = null;

        consumer_id = MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_DECODER_1;
        for (i = 0; i < m_Unit.Decoders.Count; i++)
        {
            decoder = m_Unit.Decoders[i];
            DecoderInfo = decoder.DecoderInfo as MX1_2_DecoderInfoDataPack;
            if (DecoderInfo.InputSrc == (byte)BoardIndex) break;
        }

        if (null == DecoderInfo) return false;

        switch (DecoderInfo.DecoderId)
        {
            case 0:
                consumer_id = MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_DECODER_1;
                return true;
            case 1:
                consumer_id = MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_DECODER_2;
                return true;
            case 2:
                consumer_id = MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_DECODER_3;
                return true;
            case 3:
                consumer_id = MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_DECODER_4;
                return true;
            case 4:
                consumer_id = MXServiceConsumers.GUI_PSI_CONSUMER_INPUT_DECODER_5;
                return true;
        }

        return false;
    }
    #endregion

    #region Saving Services Information
    /// <summary>
    /// Takes the 1-based number before ':' and returns it 0-based. For example, "3:ASI" gives 2.
    /// Text with no ':' gives 0, and so does text that does not parse. "1:..." and "0:..." also
    /// both give 0.
    /// </summary>
    private byte GetMuxInputID(string Input)
    {
        if (-1 != Input.IndexOf(':'))
        {
            byte ret = 0;
            string t = Input.Remove(Input.IndexOf(':'));
            byte.TryParse(t, out ret);
            if (ret > 0) ret--;
            return ret;
        }
        return 0;
    }
    /// <summary>
    /// Stores the pack under its new service ID. Any earlier pack for the same input and original
    /// ID is removed first, so renumbering leaves no stale entry under the old key.
    /// </summary>
    private void SaveServiceInformaion(string Input, string OriginalServiceID, string ServiceID)
    {
        // The pack is built first, so its parsed input number and original ID are what the search
        // below compares.
        MX_Xtream_MUXDataPack NewPack = BuildDataPack(Input, OriginalServiceID, ServiceID);

        foreach (MX_Xtream_MUXDataPack Pack in m_HashOfSelectedServices.Values)
        {
            if (Pack.MuxInputId != NewPack.MuxInputId) continue;
            if (Pack.OldServiceID != NewPack.OldServiceID) continue;

            // The key removed is the old pack's own new ID, which may differ from NewPack's after
            // a renumber.
            m_HashOfSelectedServices.Remove(Pack.NewServiceID);
            // Stop here, because the table is being enumerated and changing it further would make
            // the enumerator throw.
            break;
        }

        // New IDs share one table across all inputs, so a pack from another input already stored
        // under this ID is replaced.
        m_HashOfSelectedServices[NewPack.NewServiceID] = NewPack;
    }
    /// <summary>
    /// Builds the pack from the current PID rows. It therefore has to run while PIDsListView shows
    /// this service's streams.
    /// </summary>
    private MX_Xtream_MUXDataPack BuildDataPack(string Input, string OriginalServiceID, string ServiceID)
    {
        MX_Xtream_MUXDataPack Pack = new MX_Xtream_MUXDataPack();
        Pack.MuxInputId = GetMuxInputID(Input);

        // Both IDs go through the same config parser used for all ID text, and the ushort cast
        // keeps only the low 16 bits.
        Pack.OldServiceID = (ushort)m_Config.StringHexOrDecToInt(OriginalServiceID);
        Pack.NewServiceID = (ushort)m_Config.StringHexOrDecToInt(ServiceID);

        // Cast to byte. Counts above 255 wrap.
        Pack.PIDsNumber = (byte)PIDsListView.Items.Count;

        Pack.PIDsList = new MUXPidsListEntry[Pack.PIDsNumber];

        // Rows are written in list order, and PIDsNumber ends as the number of entries written.
        byte i = 0;
        foreach (ListViewItem Item in PIDsListView.Items)
        {
            Pack.PIDsList[i] = BuildPidsListEntry(Item, Item.Checked);
            i++;
        }
        Pack.PIDsNumber = i;

        return Pack;
    }
    /// <summary>
    /// Info bit 0x01 means disabled. It follows the row's check box, and the other Info bits loaded
    /// from the pack are kept.
    /// </summary>
    private MUXPidsListEntry BuildPidsListEntry(ListViewItem Item, bool enabled)
    {
        MUXPidsListEntry Entry = new MUXPidsListEntry();

        string str = Item.SubItems[OriginalPIDColumn.Index].Text;
        Entry.OldPID = (ushort)m_Config.StringHexOrDecToInt(str);

        str = Item.SubItems[PIDNumberColumn.Index].Text;
        Entry.NewPID = (ushort)m_Config.StringHexOrDecToInt(str);

        str = Item.SubItems[OutputsColumn.Index].Text;
        // Outputs and Info are stored as plain decimal byte text, not in the m_IsDec format.
        Entry.Outputs = Convert.ToByte(str);

        str = Item.SubItems[InfoColumn.Index].Text;
        Entry.Info = Convert.ToByte(str);

        // For example, Info 6 on an unchecked row becomes 7, and Info 7 on a checked row becomes
        // 6.
        if (!enabled)
        {
            Entry.Info |= 0x01;
        }
        else
        {
            Entry.Info &= 0xFE;
        }
        // The reserved bytes are always written as zero.
        Entry.reserved[0] = 0;
        Entry.reserved[1] = 0;

        return Entry;
    }
    /// <summary>
    /// Removes by the ID currently shown, which is the key the pack was stored under.
    /// </summary>
    private void RemoveServiceInformaion(string Input, string NewServiceID)
    {
        // Must be the shown ID text, since that is what the pack is keyed by. The Input argument
        // plays no part.
        ushort ServiceID = (ushort)m_Config.StringHexOrDecToInt(NewServiceID);
        m_HashOfSelectedServices.Remove(ServiceID);
    }
    #endregion

    #region Loading Service Information
    private void UpdateServiceID(string Input, ushort OriginalServiceID, string ServiceID)
    {
        // Looked up by original ID, so it works after a renumber. If no row exists, nothing
        // changes.
        ListViewItem Item = FindTheService(Input, OriginalServiceID);

        if (null == Item) return;

        Item.SubItems[ServiceIDColumn.Index].Text = ServiceID;
    }
    private void UpdateServiceID(string Input, ushort OriginalServiceID, ushort ServiceID)
    {
        string ServiceIDString;
        // Same formatting as the row builders, so the shown ID looks like one the user could have
        // typed after Update.
        if (m_IsDec) ServiceIDString = ServiceID.ToString(); else ServiceIDString = "0x" + Convert.ToString(ServiceID, 16).ToUpper();
        UpdateServiceID(Input, OriginalServiceID, ServiceIDString);
    }
    /// <summary>
    /// Applies one saved PID entry to the row with the same original PID. A row is checked only
    /// when Info bits 0x01, 0x02 and 0x04 are all clear. The renumbered PID is shown only on
    /// checked rows.
    /// </summary>
    private void UpdatePID(MUXPidsListEntry ThePIDInfo)
    {
        string OriginalPIDString;
        string NewPIDString;

        if (m_IsDec)
        {
            NewPIDString = ThePIDInfo.NewPID.ToString();
            OriginalPIDString = ThePIDInfo.OldPID.ToString();
        }
        else
        {
            OriginalPIDString = "0x" + Convert.ToString(ThePIDInfo.OldPID, 16).ToUpper();
            NewPIDString = "0x" + Convert.ToString(ThePIDInfo.NewPID, 16).ToUpper();
        }

        foreach (ListViewItem Item in PIDsListView.Items)
        {
            // Matched on the original PID text, so the formatting above must equal what
            // CreateMXPIDsListViewItem wrote.
            if (OriginalPIDString != Item.SubItems[OriginalPIDColumn.Index].Text) continue;

            // Outputs is written before Checked, because setting Checked raises
            // PIDsListView_ItemCheck, which then sets or clears this output's bit in the value
            // just loaded.
            Item.SubItems[InfoColumn.Index].Text = ThePIDInfo.Info.ToString();
            Item.SubItems[OutputsColumn.Index].Text = ThePIDInfo.Outputs.ToString();
            // For example, Info 2 leaves the row unchecked, and the PID column keeps the number
            // the unit reported.
            Item.Checked = ((ThePIDInfo.Info & (0x01 | 0x02 | 0x04)) == 0);
            if (Item.Checked)
            {
                Item.SubItems[PIDNumberColumn.Index].Text = NewPIDString;
            }

            return;
        }

        // A saved PID the service no longer lists gets a new row. This row is checked by bit 0x01
        // alone.
        FillListViewWithPID(OriginalPIDString, NewPIDString, ((ThePIDInfo.Info & 0x01) == 0));
    }
    /// <summary>
    /// Lists the service's PIDs unchecked first, then unchecks every row again. After that, only
    /// PIDs enabled in the saved pack end up checked. With no saved pack, the plain list stays as
    /// it is.
    /// </summary>
    private void LoadServiceInformation(string Input, string OriginalServiceID, string NewServiceID)
    {
        // Always requests the service from the unit first, so the rows reflect what it reports
        // now.
        ShowPIDs(Input, OriginalServiceID, false);

        MX_Xtream_MUXDataPack Pack;
        ushort ServiceID = (ushort)m_Config.StringHexOrDecToInt(NewServiceID);

        // The key is the shown ID parsed to ushort, matching how SaveServiceInformaion stored it.
        Pack = (MX_Xtream_MUXDataPack)m_HashOfSelectedServices[ServiceID];
        if (null == Pack) return;
        
        foreach (ListViewItem Item in PIDsListView.Items)
        {
            Item.Checked = false;
        }

        // Rewrites the selected row's ID from the pack in the current m_IsDec format.
        UpdateServiceID(Input, Pack.OldServiceID, Pack.NewServiceID);

        int i;
        for (i = 0; i < Pack.PIDsNumber; i++)
        {
            UpdatePID(Pack.PIDsList[i]);
        }
    }
    #endregion

    #region Button Events Handling
    private void UpdateButton_Click(object sender, System.EventArgs e)
    {
        // Works on the selected row only. Its PIDs are the ones showing, because selecting it ran
        // LoadServiceInformation.
        if (0 == SelectedServicesListView.SelectedItems.Count) return;

        ListViewItem SelectedServiceListViewItem = SelectedServicesListView.SelectedItems[0];

        string Input = SelectedServiceListViewItem.SubItems[InputColumn.Index].Text;
        string ServiceID = SelectedServiceListViewItem.SubItems[ServiceIDColumn.Index].Text;

        // In hex mode an ID typed without a prefix gets one. For example, "1F" becomes "0x1F", so
        // the row text and the parser both read it as hex.
        if (!m_IsDec && ServiceID.IndexOf("0x") != 0)
        {
            ServiceID = "0x" + ServiceID;
            SelectedServiceListViewItem.SubItems[ServiceIDColumn.Index].Text = ServiceID;
        }

        string OriginalID = SelectedServiceListViewItem.SubItems[OriginalIDColumn.Index].Text;

        // Rekeys the pack under the edited ID and rebuilds it from the PID rows showing now.
        SaveServiceInformaion(Input, OriginalID, ServiceID);
    }

    /// <summary>
    /// Returns null when the input differs from the one shown, because ServicesFromInput holds only
    /// the current input's services.
    /// </summary>
    private System.Windows.Forms.ListViewItem FindServiceFromTheInput(string input, string OriginalID)
    {
        // Compares exact text, so the input string must match the combo's text.
        if (InputComboBox.Text != input) return null; 

        foreach (ListViewItem Item in ServicesFromInput.Items)
        {
            if (OriginalID == Item.SubItems[ServicesFromInputServiceIDColumn.Index].Text)
            {
                return Item;
            }
        }

        return null;
    }

    private void RemoveService_Click(object sender, System.EventArgs e)
    {
        if (0 == SelectedServicesListView.SelectedItems.Count) return;
        System.Windows.Forms.ListViewItem SelectedServiceListViewItem = SelectedServicesListView.SelectedItems[0];

        string Input = SelectedServiceListViewItem.SubItems[InputColumn.Index].Text;
        string ServiceID = SelectedServiceListViewItem.SubItems[ServiceIDColumn.Index].Text;
        string OriginalID = SelectedServiceListViewItem.SubItems[OriginalIDColumn.Index].Text;

        // The pack is removed by its shown ID before the row, the only place that ID is held, is
        // deleted.
        RemoveServiceInformaion(Input, ServiceID);

        SelectedServiceListViewItem.Remove();

        // Find corresponding service in "Services from input";
        ListViewItem ServiceFromInput = FindServiceFromTheInput(InputComboBox.Text, OriginalID);
        if (null != ServiceFromInput)
        {
            // Setting Checked raises ServicesFromInput_ItemCheck for the unchecked state. The row
            // is already gone by then.
            ServiceFromInput.Checked = false;
        }

        // Refreshes the PID list with the selected input service's PIDs, all checked, ready for it
        // to be checked in again.
        if (0 != ServicesFromInput.SelectedItems.Count)
        {            
            string OriginalServiceID = ServicesFromInput.SelectedItems[0].SubItems[ServicesFromInputServiceIDColumn.Index].Text;
            ShowPIDs(InputComboBox.Text, OriginalServiceID, true);
        }
    }
    #endregion

    # region New Code

    private void FillListViewWithPID(string OriginalPID, string NewPID, bool checkValue)
    {
        PIDsListView.Items.Add(CreateMXPIDsListViewItem(OriginalPID, NewPID, checkValue));
    }

    private void FillListViewWithPIDs(MXElementCollection PIDsCollection, bool checkValue)
    {
        foreach (MXElement PID in PIDsCollection)
        {
            PIDsListView.Items.Add(CreateMXPIDsListViewItem(PID, checkValue));
        }
    }

    /// <summary>
    /// Clears the list before the request is sent, so a reply with no elements leaves it empty.
    /// </summary>
    private void ShowPIDs(string Input, string ServiceID, bool checkValue)
    {
        PIDsListView.Items.Clear();

        ElementMX1_2_RequestMessage request = new ElementMX1_2_RequestMessage();
        // The decoder number is the consumer ID of the input's board input, and the service ID is
        // parsed from its text.
        request.DataPack.DecoderNumber = (int)GetConsumerID(Input);
        request.DataPack.ServiceID = (int)m_Config.StringHexOrDecToInt(ServiceID);
        m_Unit.Communicator.SendMXMessage(request, m_Unit.Alias, false);

        // The reply elements are read from the request's data pack after SendMXMessage returns.
        if (null != request.DataPack.Elements)
        {
            FillListViewWithPIDs(request.DataPack.Elements, checkValue);
        }
    }
    #endregion

    #region Automatic Events Handling

    /// <summary>
    /// Runs when the selected row changes. It shows that service's PIDs with its saved pack
    /// applied.
    /// </summary>
    private void SelectedServiceChanged(object sender, System.EventArgs e)
    {
        if (0 == SelectedServicesListView.SelectedItems.Count) return;
        System.Windows.Forms.ListViewItem SelectedServiceListViewItem = SelectedServicesListView.SelectedItems[0];
        string ServiceID = SelectedServiceListViewItem.SubItems[ServiceIDColumn.Index].Text;
        string OriginalServiceID = SelectedServiceListViewItem.SubItems[OriginalIDColumn.Index].Text;
        string Input = SelectedServiceListViewItem.SubItems[InputColumn.Index].Text;

        LoadServiceInformation(Input, OriginalServiceID, ServiceID);
    }
    private void InputComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        string Input = InputComboBox.Text;
        // A plain input with no "N:" prefix gives mux input 0.
        MXServiceConsumers ConsumerID = GetConsumerID(Input);
        byte MuxInputId = GetMuxInputID(Input);

        // Reloads the input's services and clears both lists, then rebuilds the selected rows for
        // this input from the saved packs.
        m_ServicesFromTheInput = m_Unit.LoadServicesForMX1_2_MCD((int)ConsumerID);
        ServicesFromInput.Items.Clear();
        PIDsListView.Items.Clear();
        // Filled in collection order, which keeps rows index-aligned with m_ServicesFromTheInput.
        m_ServicesFromTheInput.FillListViewWithMXServices(ref ServicesFromInput, m_IsDec);

        ListViewItem ListedService;
        MXService CorrectService;

        ListViewItem ItemFromInput;

        // First, iterate through the existing service remote ids and add them to the listview and
        // check them in the services list;
        foreach (MX_Xtream_MUXDataPack Pack in m_HashOfSelectedServices.Values)
        {
            // Only packs whose 0-based input number matches this input's prefix are handled.
            if (Pack.MuxInputId != MuxInputId) continue;
            ListedService = FindTheService(Input, Pack.OldServiceID);

            // Already listed, for example on an earlier visit to this input, so it is not added
            // twice.
            if (null != ListedService)
            {
                continue;
            }

            CorrectService = m_ServicesFromTheInput.GetServiceByID(Pack.OldServiceID);
            if (null == CorrectService)
            {
                // Clean Zombies turns this off, so packs whose service the input no longer reports
                // are left out.
                if (!m_include_zobmies) continue;
                // A ghost row keeps the pack visible and removable even though the input no longer
                // lists the service.
                ListedService = CreateGhostMXServiceListViewItem(Input, Pack.OldServiceID, m_IsDec);
            }
            else
            {
                ListedService = CreateMXServiceListViewItem(Input, CorrectService, m_IsDec);
            }

            SelectedServicesListView.Items.Add(ListedService);
            // Shows the saved new ID on the row that was just added. FindTheService needs the row
            // to be in the list already.
            UpdateServiceID(Input, Pack.OldServiceID, Pack.NewServiceID);

            // Find the corresponding item in ServicesFromInput listview
            if (null != CorrectService)
            {
                ItemFromInput = FindServiceFromTheInput(Input, ListedService.SubItems[OriginalIDColumn.Index].Text);
                // Setting Checked raises ServicesFromInput_ItemCheck, but the row is already in
                // the selected list, so no new pack is saved.
                if (null != ItemFromInput) ItemFromInput.Checked = true;
            }
        }

        string OriginaServiceID;

        // Checks every input service that has a selected row, including rows added before this
        // call.
        foreach (ListViewItem Item in ServicesFromInput.Items)
        {
            OriginaServiceID = Item.SubItems[ServicesFromInputServiceIDColumn.Index].Text;
            if (null == FindTheService(Input, OriginaServiceID)) continue;

            // Again raises ServicesFromInput_ItemCheck, which finds the existing row and adds
            // nothing.
            Item.Checked = true;
        }
    }
    private void ServicesFromInput_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        if (0 == ServicesFromInput.SelectedItems.Count) return;
    }

    /// <summary>
    /// Acts only when a row becomes selected. Deselection does nothing here.
    /// </summary>
    private void ServicesFromInput_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
        string ServiceID = e.Item.SubItems[ServicesFromInputServiceIDColumn.Index].Text;
        if (e.IsSelected)
        {
            if (e.Item.Checked)
            {
                // A checked service already has a selected row. Selecting it raises
                // SelectedServiceChanged, which shows its PIDs with the saved pack applied.
                ListViewItem LVItem = FindTheService(InputComboBox.Text, ServiceID);
                if (null != LVItem && !LVItem.Selected) LVItem.Selected = true;
            }
            else
            {                
                if (0 != SelectedServicesListView.SelectedItems.Count)
                {
                    SelectedServicesListView.SelectedItems[0].Selected = false;
                    PIDsListView.Items.Clear();
                }
                // An unchecked service shows its raw PIDs, all checked. Checking the service then
                // saves exactly these rows.
                ShowPIDs(InputComboBox.Text, ServiceID, true);
            }
        }
    }

    private void ServicesFromInput_ItemCheck(object sender, ItemCheckEventArgs e)
    {
        string Input = InputComboBox.Text;

        // Assumes the list view rows are in the same order as m_ServicesFromTheInput, since both
        // are filled from the same collection.
        MXService OriginalService = m_ServicesFromTheInput[e.Index];
        ListViewItem ItemCheckedInListView = ServicesFromInput.Items[e.Index];

        // The ID column here is the unit's original ID text, which is what FindTheService matches
        // against Original ID.
        string OriginalServiceID = ItemCheckedInListView.SubItems[ServicesFromInputServiceIDColumn.Index].Text;

        if (e.NewValue == CheckState.Checked)
        {
            // Checking needs the row to be selected first, so that its PIDs are showing. Otherwise
            // the service must already be in the selected list.
            if (!ItemCheckedInListView.Selected)
            {
                // In this situation we search whether the item have been selected already;
                if (null == FindTheService(Input, OriginalServiceID))
                {
                    MessageBox.Show("You have to select the service, before checking it in.");
                    // Changing NewValue inside ItemCheck cancels the check.
                    e.NewValue = CheckState.Unchecked;
                    return;
                }
            }
            ListViewItem ServiceInInputCombo = FindTheService(Input, OriginalServiceID);

            if (null == ServiceInInputCombo)
            {
                // A newly added service keeps its original ID until it is renumbered. Its pack is
                // built from the PID rows showing now.
                SaveServiceInformaion(Input, OriginalServiceID, OriginalServiceID);
                ServiceInInputCombo = CreateMXServiceListViewItem(Input, OriginalService, m_IsDec);
                SelectedServicesListView.Items.Add(ServiceInInputCombo);
                // Selecting the new row raises SelectedServiceChanged, which reloads the PIDs from
                // the pack just saved.
                ServiceInInputCombo.Selected = true;
            }
        }
        else
        {
            ListViewItem item = FindTheService(Input, OriginalServiceID);
            // Removes by the row's current, possibly renumbered, ID, and falls back to the
            // original ID when no row exists.
            RemoveServiceInformaion(Input, null != item ? item.SubItems[ServiceIDColumn.Index].Text : OriginalServiceID);
            if (null != item)
            {
                item.Remove();
            }
        }
    }

    private void SelectedServicesListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
        System.Windows.Forms.ListViewItem SelectedServiceListViewItem = e.Item;
        string Input = SelectedServiceListViewItem.SubItems[InputColumn.Index].Text;
        string OriginalServiceID = SelectedServiceListViewItem.SubItems[OriginalIDColumn.Index].Text;

        // Find corresponding service in "Services from input";
        ListViewItem ServiceFromInput = FindServiceFromTheInput(InputComboBox.Text, OriginalServiceID);

        if (e.IsSelected)
        {
            if (ServiceFromInput != null && !ServiceFromInput.Selected)
            {
                // This raises ServicesFromInput_ItemSelectionChanged. That row is checked and this
                // row is already selected, so the two handlers stop there instead of looping.
                ServiceFromInput.Selected = true;
            }            
        }
    }

    /// <summary>
    /// Toggles this output's bit in the Outputs mask and leaves the other outputs' bits alone. For
    /// example, with m_MuxN = 1, checking changes 5 to 7 and unchecking changes 7 to 5.
    /// </summary>
    private void PIDsListView_ItemCheck(object sender, ItemCheckEventArgs e)
    {
        // Skips events that do not change the state, so the mask is never toggled twice.
        if (e.NewValue == e.CurrentValue) return;

        ListViewItem Item = PIDsListView.Items[e.Index];
        byte Outputs = Convert.ToByte(Item.SubItems[OutputsColumn.Index].Text);
        if (e.NewValue == CheckState.Checked)
        {
            Outputs |= (byte)(1 << m_MuxN);
        }
        else
        {
            // For example, m_MuxN = 1 gives the mask 0xFF ^ 2 = 0xFD.
            Outputs &= (byte)(0xFF ^ (1 << m_MuxN));
        }
        Item.SubItems[OutputsColumn.Index].Text = Outputs.ToString();
    }
    #endregion    

    private void label3_Click(object sender, EventArgs e)
    {
    }

    private void CleanAll_Click(object sender, EventArgs e)
    {
        // The lists are cleared before the setter runs, so rows from the old table do not survive.
        PIDsListView.Items.Clear();
        SelectedServicesListView.Items.Clear();
        ServicesListView.Items.Clear();
        // Going through the setter reruns the input pass. With an empty table, nothing gets
        // re-added.
        HashOfSelectedServices = new Hashtable();
    }

    /// <summary>
    /// Turns zombies off, then reassigns the same table through the setter. The lists are rebuilt
    /// without ghost rows, and the flag is turned back on afterwards.
    /// </summary>
    private void CleanZombies_Click(object sender, EventArgs e)
    {
        // The setter runs the input handler for each input synchronously, so the flag is off for
        // all of them.
        m_include_zobmies = false;
        PIDsListView.Items.Clear();
        SelectedServicesListView.Items.Clear();
        ServicesListView.Items.Clear();
        // The table itself is not changed, so packs of missing services stay in it. Only their
        // rows are left out.
        HashOfSelectedServices = m_HashOfSelectedServices;
        m_include_zobmies = true;
    }
  }
}
