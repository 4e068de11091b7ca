/*
 * A Windows Forms user control that fills its area with child panels and reports clicks and mouse
 * presses on them by panel index. Outer panels form a near-square grid; when inner panels exist,
 * outer panels sit in two outer columns with the inner panels stacked in a middle column. Setting
 * PanelCount or InnerPanelCount recomputes the side count and then rebuilds every panel, while
 * resizing only moves and sizes the existing ones. Each panel, and each label added to one, sends
 * its mouse events to shared handlers that turn the sender into an index, and a left press gives
 * that panel a 3D border.
 */
namespace PanelsComponent {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Mouse event data plus the index of the panel in the component's panel array that received
    /// the event.
    /// </summary>
    public class PanelMouseEventArgs : MouseEventArgs {
	    private int m_PanelNumber;

	    public PanelMouseEventArgs(int APanelNumber, MouseButtons button, int clicks, int x, int y, int delta) :
		    base(button, clicks, x, y, delta) {
		    m_PanelNumber = APanelNumber;
	    }

	    public int PanelNumber {
		    get {
			    return m_PanelNumber;
		    }
	    }
    }

    public class PanelEventArgs : EventArgs {
	    private int m_PanelNumber;

	    public PanelEventArgs(int APanelNumber) {
		    m_PanelNumber = APanelNumber;
	    }

	    public int PanelNumber {
		    get {
			    return m_PanelNumber;
		    }
	    }
    }

    public class PanelsComponent : System.Windows.Forms.UserControl {
	   
	    private int m_SideCount;    //the number of max panels in one side
	    private int m_PanelCount;   //The count of outer panels
	    private int m_InnerPanelCount = 0; //The count of inner panels: 0 or 1;

	    /// <summary>
	    /// Outer panels occupy indexes 0 to m_PanelCount - 1 and inner panels follow them, so an
	    /// inner panel's index is m_PanelCount plus its inner number.
	    /// </summary>
	    private Panel[] m_Panels;
	    /// <summary>
	    /// -1 means no panel is active; BuildPanels resets it to -1 on every rebuild.
	    /// </summary>
	    private int m_ActivePanel = -1;
 
	    // Required designer variable.
	    private System.ComponentModel.Container components = null;

	    public PanelsComponent() {
		    // This call is required by the Windows.Forms Component Designer.
		    InitializeComponent();
	    }

	    #region Events & Delegates

	    public event PanelClickedEventHandler PanelClicked;
	    public delegate void PanelClickedEventHandler(
		    object sender,
		    PanelEventArgs e);

	    public event PanelDoubleClickedEventHandler PanelDoubleClicked;
	    public delegate void PanelDoubleClickedEventHandler(
		    object sender,
		    PanelEventArgs e);

	    public event MouseDownEventHandler PanelMouseDown;
	    public delegate void MouseDownEventHandler(
		    object sender,
		    PanelMouseEventArgs e);

	    public event MouseUpEventHandler PanelMouseUp;
	    public delegate void MouseUpEventHandler(
		    object sender,
		    PanelMouseEventArgs e);

		#endregion

		#region Private Methods

		/// <summary>
		/// Must run before the size calculations, which divide by m_SideCount. With inner panels,
		/// outer panels go two per row, so this is the row count: 5 panels gives (5 + 1) / 2 = 3
		/// rows. Without inner panels it is the smallest square side: 5 panels gives ceil(sqrt 5) =
		/// 3, a 3 by 3 grid with 5 cells filled.
		/// </summary>
		private void CalculateSideCount() {
			if (m_InnerPanelCount > 0)
				m_SideCount = (m_PanelCount + 1) / 2;
			else
				m_SideCount = (int)Math.Ceiling(Math.Sqrt(m_PanelCount));
	    }

	    /// <summary>
	    /// Applies the same layout as BuildPanel and BuildInnerPanel to panels that already exist,
	    /// so labels on them are kept across a resize.
	    /// </summary>
	    private void ReCalculatePanelsPosition() {
		    int i;
		    int EachPanelHeight = CalculateEachPanelHeight();
		    int EachPanelWidth = CalculateEachPanelWidth();
		    int EachInnerPanelHeight = CalculateEachInnerPanelHeight();
		    int EachInnerPanelWidth = CalculateEachInnerPanelWidth();

		    //Outer panels
		    for(i=0; i < m_PanelCount; i++) {
			    m_Panels[i].Height = EachPanelHeight;
			    m_Panels[i].Width = EachPanelWidth;
			    if (m_InnerPanelCount > 0) {
				    // Outer panel i goes to row i / 2, on the left or right of the inner column.
				    // For a width of 400, outer panels are 100 wide and inner ones 200, so panel 3
				    // lands at Left = 1 * (100 + 200) = 300.
				    m_Panels[i].Top = i / 2 * EachPanelHeight;
				    m_Panels[i].Left = (i % 2) * (EachPanelWidth + EachInnerPanelWidth);
			    }
			    else {
				    m_Panels[i].Top = i / m_SideCount * EachPanelHeight;
				    m_Panels[i].Left = i % m_SideCount * EachPanelWidth;
			    }
		    }

		    //Inner panels
		    for(i=0; i < m_InnerPanelCount; i++) {
			    m_Panels[m_PanelCount + i].Height = EachInnerPanelHeight;
			    m_Panels[m_PanelCount + i].Width = EachInnerPanelWidth;
			    m_Panels[m_PanelCount + i].Top = i * EachInnerPanelHeight;
			    // Inner panels share one column that starts right after the left outer column.
			    m_Panels[m_PanelCount + i].Left = EachPanelWidth;
		    }
		}

	    private Panel BuildPanel(int PanelNumber) {
		    Panel p = new Panel();

		    // Setting Parent adds the panel to this control's Controls, which makes it show inside
		    // the component.
		    p.Parent = this;

		    int EachPanelHeight = CalculateEachPanelHeight();
		    int EachPanelWidth = CalculateEachPanelWidth();
		    int EachInnerPanelWidth = CalculateEachInnerPanelWidth();

		    p.Height = EachPanelHeight;
		    p.Width = EachPanelWidth;

		    if (m_InnerPanelCount > 0) {
			    p.Top = PanelNumber / 2 * EachPanelHeight;
			    p.Left = (PanelNumber % 2) * (EachPanelWidth + EachInnerPanelWidth);
		    }
		    else {
			    p.Top = PanelNumber / m_SideCount * EachPanelHeight;
			    p.Left = PanelNumber % m_SideCount * EachPanelWidth;
		    }

		    p.Visible = true;

		    // These handlers are shared by every panel, and GetIndexOfPanelControl later tells the
		    // panels apart.
		    p.Click += new EventHandler(this.PanelsComponent_PanelClicked);
		    p.DoubleClick += new EventHandler(this.PanelsComponent_PanelDoubleClicked);
		    p.MouseDown += new MouseEventHandler(this.PanelsComponent_PanelMouseDown);
		    p.MouseUp += new MouseEventHandler(this.PanelsComponent_PanelMouseUp);

		    return p;
	    }

	    private Panel BuildInnerPanel(int InnerPanelNumber) {
		    Panel p = new Panel();

		    p.Parent = this;

		    int EachInnerPanelHeight = CalculateEachInnerPanelHeight();
		    int EachInnerPanelWidth = CalculateEachInnerPanelWidth();
		    int EachPanelWidth = CalculateEachPanelWidth();

		    p.Height = EachInnerPanelHeight;
		    p.Width = EachInnerPanelWidth;

		    p.Top = InnerPanelNumber * EachInnerPanelHeight;
		    p.Left = EachPanelWidth;

		    p.Visible = true;

		    p.Click += new EventHandler(this.PanelsComponent_PanelClicked);
		    p.DoubleClick += new EventHandler(this.PanelsComponent_PanelDoubleClicked);
		    p.MouseDown += new MouseEventHandler(this.PanelsComponent_PanelMouseDown);
		    p.MouseUp += new MouseEventHandler(this.PanelsComponent_PanelMouseUp);

		    return p;
	    }

	    /// <summary>
	    /// Rebuilds every panel from scratch, so labels added earlier are discarded along with the
	    /// old panels.
	    /// </summary>
	    private void BuildPanels() {
		    m_ActivePanel = -1;

		    if (m_Panels != null) {
			    Panel p;
			    foreach(Panel pp in m_Panels) {
				    p = pp;
				    p.Dispose();
			    }
		    }

		    // Sized for both kinds, keeping outer panels first and inner panels after them.
		    m_Panels = new Panel[m_PanelCount + m_InnerPanelCount];
		    int i;
		    for(i=0; i < m_PanelCount; i++) {
			    m_Panels[i] = BuildPanel(i);
		    }

		    for(i = 0; i < m_InnerPanelCount; i++) {
			    m_Panels[m_PanelCount + i] = BuildInnerPanel(i);
		    }

		    // Gives every new panel the single border of an inactive panel, because a new Panel
		    // has no border of its own.
		    for (i=0; i < m_Panels.Length; i++) {
			    UIDeActivatePanel(i);
		    }
	    }

	    private void UIActivatePanel(int PanelNumber) {
		    // -1 is the no-active-panel value, so the call does nothing.
		    if (PanelNumber == -1)
			    return;
		    m_Panels[PanelNumber].BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
	    }

	    private void UIDeActivatePanel(int PanelNumber) {
		    if (PanelNumber == -1)
			    return;
		    m_Panels[PanelNumber].BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	    }

	    private void SomePanelClicked(int PanelNumber) {

	    }

	    private void SomePanelDoubleClicked(int PanelNumber) {

	    }

	    private void SomePanelMouseUp(int PanelNumber) {

	    }

	    /// <summary>
	    /// A repeated press on the active panel changes nothing. Otherwise the old active panel
	    /// goes back to a single border and the pressed one gets the 3D border.
	    /// </summary>
	    private void SomePanelMouseDown(int PanelNumber) {
		    if (m_ActivePanel == PanelNumber)
			    return;
		    if (m_ActivePanel != -1)
			    UIDeActivatePanel(m_ActivePanel);
		    m_ActivePanel = PanelNumber;
		    UIActivatePanel(m_ActivePanel);
	    }

	    /// <summary>
	    /// Matches either a panel itself or a direct child of a panel, such as a label from
	    /// addLabelToPanel. Any other control yields -1.
	    /// </summary>
	    private int GetIndexOfPanelControl(System.Windows.Forms.Control PanelControl) {
		    int i;
		    for(i=0; i < m_Panels.Length; i++) {
			    if (m_Panels[i] == PanelControl)
				    return i;
			    if (m_Panels[i] == PanelControl.Parent)
				    return i;
		    }

		    return -1;
	    }

		#endregion

	    #region Public Prperties

	    public int PanelCount {
		    get {
			    return m_PanelCount;
		    }
		    set {
			    // Setting the same count again returns early, so it neither rebuilds nor clears
			    // labels.
			    if (m_PanelCount == value)
				    return;
			    m_PanelCount = value;
			    CalculateSideCount();
			    BuildPanels();
		    }
	    }

	    public int InnerPanelCount {
		    get {
			    return m_InnerPanelCount;
		    }
		    set {
			    if (m_InnerPanelCount == value)
				    return;
			    m_InnerPanelCount = value;
			    CalculateSideCount();
			    BuildPanels();
		    }
	    }

	    public int SelectedPanel {
		    get {
			    return m_ActivePanel;
		    }
	    }
	
	    #endregion

	    #region Public methods

	    /// <summary>
	    /// Same as the overload below, with black text.
	    /// </summary>
	    public void addLabelToPanel(int Panel, Point Location, String Text, Font TextFont, DockStyle Dock, String labelName) {
		    addLabelToPanel(Panel, Location, Text, TextFont, System.Drawing.Color.Black, Dock, labelName);
	    }
				
	    public void addLabelToPanel(int Panel, Point Location, String Text, Font TextFont, System.Drawing.Color TextColor, DockStyle Dock, String labelName) {

		    Label label = new Label();

		    label.DoubleClick += new System.EventHandler(this.PanelsComponent_PanelDoubleClicked);
		    label.Click += new EventHandler(this.PanelsComponent_PanelClicked);
		    label.MouseDown += new MouseEventHandler(this.PanelsComponent_PanelMouseDown);
		    label.MouseUp += new MouseEventHandler(PanelsComponent_PanelMouseUp);
		    // Point.Empty, which is (0,0), counts as not given and leaves the label's default
		    // location. A null Text or Font likewise keeps the default.
		    if (!Location.Equals(System.Drawing.Point.Empty))
			    label.Location = Location;
		    if (Text != null)
			    label.Text = Text;
		    if (TextFont != null)
			    label.Font = TextFont;
		    label.ForeColor = TextColor;
		    label.Dock = Dock;
		    label.Name = labelName;
		    label.AutoSize = true;
		    // When Panel is not below the array length, the label is created but added to no
		    // panel, so it never appears.
		    if (m_Panels.Length > Panel)
			    label.Parent = m_Panels[Panel];

	    }

	    /// <summary>
	    /// Searches only the direct children of the given panel and returns the first Label whose
	    /// Name matches, or null if none does.
	    /// </summary>
	    public Label GetLabelByName(int panelNum, String labelName) {

		    Panel p = m_Panels[panelNum];
		    foreach(Control c in p.Controls) {
			    if (c is Label && c.Name == labelName) {
				    return c as Label;
			    }
		    }

		    return null;
	    }
				
	    public void ClearPanel(int PanelNumber) {
		    m_Panels[PanelNumber].Dispose();
		    // Swaps in an empty panel of the same kind, dropping its labels. An index at or past
		    // m_PanelCount is an inner panel, for example PanelCount 4 and index 5 rebuilds inner
		    // panel 1.
		    m_Panels[PanelNumber] = PanelNumber >= m_PanelCount ? BuildInnerPanel(PanelNumber - m_PanelCount) : BuildPanel(PanelNumber);
		    // Restores the 3D border on the selected panel, which matters when the cleared panel
		    // was the selected one.
		    UIActivatePanel(SelectedPanel);
	    }

	    public void ClearPanels() {
		    BuildPanels();
	    }

	    /// <summary>
	    /// Returns -1 when there are no inner panels; the -1 is then unused, because the callers
	    /// apply inner sizes only to existing inner panels.
	    /// </summary>
	    public int CalculateEachInnerPanelHeight() {
		    if (m_InnerPanelCount > 0)
			    return this.Height / m_InnerPanelCount;
		    else
			    return -1;
	    }

	    public int CalculateEachInnerPanelWidth() {
		    if (m_InnerPanelCount > 0)
			    return this.Width / 2;
		    else
			    return -1;
	    }

	    public int CalculateEachPanelHeight() {
		    // With two outer panels there is a single row: without inner panels the side count is
		    // ceil(sqrt 2) = 2, and with them it is (2 + 1) / 2 = 1, so each panel takes the full
		    // height.
		    if (m_PanelCount == 2)
			    return this.Height;
		    else
			    return this.Height / m_SideCount;
	    }

	    public int CalculateEachPanelWidth() {
		    // With inner panels the width is split 1/4, 1/2 and 1/4: a width of 400 gives outer
		    // columns of 100 around an inner column of 200.
		    if (m_InnerPanelCount > 0)
			    return this.Width / 4;
		    else
			    return this.Width / m_SideCount;
	    }

	    #endregion

	    #region Auto generated Code
	    /// <summary> 
	    /// Clean up any resources being used.
	    /// </summary>
	    protected override void Dispose( bool disposing ) {
		    if (disposing) {
			    if (components != null) {
				    components.Dispose();
			    }
		    }
		    base.Dispose( disposing );
	    }

	    #region Component Designer generated code
	    /// <summary>
	    /// Required method for Designer support - do not modify 
	    /// the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent() {
		    System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelsComponent));
		    this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
		    this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
		    this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
		    this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
		    this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
		    this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
		    this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
		    this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
		    this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
		    this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
		    this.Name = "PanelsComponent";
		    this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
		    this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		    this.Resize += new System.EventHandler(this.PanelsComponent_Resize);

	    }
	    #endregion
	    #endregion

	    #region UI Events
	
	    /// <summary>
	    /// Does nothing until a panel count is set, builds the panels on the first resize after
	    /// that if none exist yet, and otherwise only repositions them.
	    /// </summary>
	    private void PanelsComponent_Resize(object sender, System.EventArgs e) {
		    if (m_PanelCount == 0)
			    return;
		    if (m_Panels == null) {
			    BuildPanels();
		    }
		    else
			    ReCalculatePanelsPosition();
	    }

	    private void PanelsComponent_PanelClicked(object sender, System.EventArgs e) {
		    if (!(sender is Control))
			    return;
		    // For a label, the index of the panel holding it is used, so clicks on labels count as
		    // clicks on their panel.
		    int index = GetIndexOfPanelControl((Control)sender);
		    if (index != -1) {
			    // SomePanelClicked is called first, then PanelClicked is raised with the index if
			    // anyone subscribed.
			    SomePanelClicked(index);
			    if (PanelClicked != null)
				    PanelClicked(this, new PanelEventArgs(index));
	        }
        }

	    private void PanelsComponent_PanelDoubleClicked(object sender, System.EventArgs e) {
		    if (!(sender is Control))
			    return;
		    int index = GetIndexOfPanelControl((Control)sender);
		    if (index != -1) {
			    SomePanelDoubleClicked(index);
			    if (PanelDoubleClicked != null)
				    PanelDoubleClicked(this, new PanelEventArgs(index));
	        }
        }

	    private void PanelsComponent_PanelMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
		    if (!(sender is Control))
			    return;
		    int index = GetIndexOfPanelControl((Control)sender);
		    if (index != -1) {
			    // Only the left button activates a panel and raises PanelMouseDown; other buttons
			    // are ignored here, while PanelMouseUp below is raised for any button.
			    if (e.Button == MouseButtons.Left) {
				    SomePanelMouseDown(index);
				    if (PanelMouseDown != null)
					    PanelMouseDown(this, new PanelMouseEventArgs(index, e.Button, e.Clicks, e.X, e.Y, e.Delta));
			    }
		    }
	    }

	    private void PanelsComponent_PanelMouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
		    if (!(sender is Control))
			    return;
		    int index = GetIndexOfPanelControl((Control)sender);
		    if (index != -1) {
			    // The event carries the sender's own coordinates, so for a label X and Y are
			    // relative to the label, not the panel.
			    SomePanelMouseUp(index);
			    if (PanelMouseUp != null)
				    PanelMouseUp(this, new PanelMouseEventArgs(index, e.Button, e.Clicks, e.X, e.Y, e.Delta));
		    }
	    }
	
	    #endregion
    }
}
