/*
 * Shows and edits the primary-to-redundant unit pairs and the stabilization factor. Add and Remove
 * change MXRedundancyManager's collection and redraw the list view from it through
 * ListViewArranger. OK treats the list view rows as the source: it rebuilds the manager's
 * collection from them, saves it to the XML file named in the watcher configuration, then stores a
 * valid factor and hides the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MXFramework;

namespace MXWatcher
{
	/// <summary>
	/// Класс формы резервирования
	/// </summary>
	public class MXRedundancyForm : System.Windows.Forms.Form
	{

		#region Series
		private System.Windows.Forms.Label label1;
		private Stimulsoft.Controls.StiTextBox StbFactorTextBox;
		private Stimulsoft.Controls.StiGroupBox GeneralSettingsGroupBox;
		private System.Windows.Forms.ListView RedundancyListView;
		private System.Windows.Forms.ColumnHeader PriorityColumn;
		private System.Windows.Forms.ColumnHeader OriginalColumn;
		private System.Windows.Forms.ColumnHeader RedundantColumn;
		private MXFramework.MXUnitCollection m_UnitCollection;
		/// <summary>
		/// Only read by Add to skip units already used as a primary; edits go to
		/// MXRedundancyManager.RedundantCollection instead.
		/// </summary>
		private MXRedundantCollection m_RedundantCollection;
		private Stimulsoft.Controls.StiButton OKButton;
		private Stimulsoft.Controls.StiButton AddButton;
		private Stimulsoft.Controls.StiButton RemoveButton;
		#endregion

		private System.ComponentModel.Container components = null;	

		/// <summary>
		/// Конструктор на основании коллекции резервных точек и коллекции точек,
		/// с которых не производится резервирование
		/// </summary>
		/// <param name="UnitCollection"> Коллекция точек, с которых не производится резервирование</param>
		/// <param name="RedundantCollection">Коллекция резервных точек</param>
		public MXRedundancyForm(MXUnitCollection UnitCollection, MXRedundantCollection RedundantCollection,
													byte StabilizationFactor)
		{
			InitializeComponent();
			m_UnitCollection = UnitCollection;
			m_RedundantCollection = RedundantCollection;
			StbFactorTextBox.Text = StabilizationFactor.ToString();
			ListViewArranger(m_RedundantCollection);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Действие - нажатие кнопки "Добавить"
		/// </summary>
		private void AddButton_Click(object sender, System.EventArgs e)
		{
			MXUnitCollection us = new MXUnitCollection();
			bool IsNinR;

			/// Подготовка коллекции точек, которых нет в резерве и в коллекции точек,
			/// с которых не производится резервирование. Для добавления информации о новых резервных точках.
			foreach(MXUnit unit in m_UnitCollection)
			{
				// A unit is offered only if its IP matches no pair's OrigIP, so one primary cannot
				// be added twice; a unit used only as a redundant target is still offered.
				IsNinR = false;
				foreach(MXRedundant redund in m_RedundantCollection)
					if(unit.IP == redund.OrigIP) IsNinR = true;
				if(!IsNinR) us.AddUnit(unit);
			}
					
			/// Форма выбора точек, для резервирования
			MXRedunAddForm MXRAF = new MXRedunAddForm(us, m_UnitCollection);

			MXRedundant red;

			/// Добавление новой резервной точки в коллекцию и обновлеие списка точек
			if(MXRAF.ShowDialog() == DialogResult.OK)
			{
				red = new MXRedundant(MXRAF.SelectedOrigIP, MXRAF.SelectedRedunIP, MXRAF.SelectedPriority);
				MXRedundancyManager.RedundantCollection.AddRedundant(red);

				// Redraws from the manager's collection, not m_RedundantCollection, so rows follow
				// that collection's order.
				ListViewArranger(MXRedundancyManager.RedundantCollection);
			}
		}

		/// <summary>
		/// Действие - нажатие кнопки OK
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			IMXWatcherConfig CnfgF =  MXWatcherConfigGetter.GetConfig();

			/// Сохраняем коллекцию пар резервирования во внешний файл,
			/// изменяем значение фактора стабилизации
			MXRedundancyManager.RedundantCollection.ClearRedundantList();
			MXRedundant red;
			// Columns are priority, primary, redundant as written by ListViewArranger;
			// Convert.ToByte throws if a priority text is not a whole number from 0 to 255.
			foreach(ListViewItem lvit in  RedundancyListView.Items)
			{
				red = new MXRedundant(lvit.SubItems[1].Text, lvit.SubItems[2].Text, Convert.ToByte(lvit.SubItems[0].Text));
				MXRedundancyManager.RedundantCollection.AddRedundant(red);
			}
			// The pairs are saved before the factor is checked, so an invalid factor still leaves
			// the file written.
			MXRedundancyManager.RedundantCollection.SaveToDataNode().SaveToXMLFile(CnfgF.RedundancyFileName);
			// Empty text keeps the current factor; for example 42 is stored, while 300 or -1 fails
			// TryParse, shows the message and leaves the form open.
			if(StbFactorTextBox.Text != "") 
			{
				byte factor;
				if(!byte.TryParse(StbFactorTextBox.Text, out factor))
				{
					MessageBox.Show("Stabilization Factor must be a whole number from 0 to 255.");
					return;
				}
				MXRedundancyManager.StabilizationFactor = factor;
			}

			// Hide only makes the form invisible; it is not closed or disposed here.
			this.Hide();
		}

		/// <summary>
		/// Действие - нажатие кнопки "Удалить"
		/// </summary>
		private void RemoveButton_Click(object sender, System.EventArgs e)
		{
			if(RedundancyListView.SelectedItems.Count == 0)
				return;

			// The selected row index is used as the collection index, which holds because
			// ListViewArranger adds rows in enumeration order and MultiSelect is off.
			MXRedundancyManager.RedundantCollection.RemoveRedundantAt(
				RedundancyListView.SelectedItems[0].Index);

			ListViewArranger(MXRedundancyManager.RedundantCollection);
		}

		/// <summary>
		/// Метод, заполняющие данными таблицу коллекции резервных точек
		/// </summary>
		private void ListViewArranger(MXRedundantCollection Ru)
		{
			// Clearing first keeps rows from piling up as duplicates on each redraw.
			RedundancyListView.Items.Clear();
			ListViewItem lvItem;

			foreach(MXRedundant redundant in Ru)
			{
				lvItem = new ListViewItem(redundant.Priority.ToString());
				lvItem.SubItems.Add(redundant.OrigIP);
				lvItem.SubItems.Add(redundant.RedunIP);

				RedundancyListView.Items.Add(lvItem);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.StbFactorTextBox = new Stimulsoft.Controls.StiTextBox();
			this.GeneralSettingsGroupBox = new Stimulsoft.Controls.StiGroupBox();
			this.OKButton = new Stimulsoft.Controls.StiButton();
			this.RedundancyListView = new System.Windows.Forms.ListView();
			this.PriorityColumn = new System.Windows.Forms.ColumnHeader();
			this.OriginalColumn = new System.Windows.Forms.ColumnHeader();
			this.RedundantColumn = new System.Windows.Forms.ColumnHeader();
			this.AddButton = new Stimulsoft.Controls.StiButton();
			this.RemoveButton = new Stimulsoft.Controls.StiButton();
			this.GeneralSettingsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(19, 37);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(125, 18);
			this.label1.TabIndex = 0;
			this.label1.Text = "Stabilization Factor";
			// 
			// StbFactorTextBox
			// 
			this.StbFactorTextBox.Location = new System.Drawing.Point(144, 33);
			this.StbFactorTextBox.Name = "StbFactorTextBox";
			this.StbFactorTextBox.Size = new System.Drawing.Size(38, 22);
			this.StbFactorTextBox.TabIndex = 1;
			// 
			// GeneralSettingsGroupBox
			// 
			this.GeneralSettingsGroupBox.Controls.Add(this.label1);
			this.GeneralSettingsGroupBox.Controls.Add(this.StbFactorTextBox);
			this.GeneralSettingsGroupBox.Location = new System.Drawing.Point(29, 18);
			this.GeneralSettingsGroupBox.Name = "GeneralSettingsGroupBox";
			this.GeneralSettingsGroupBox.Padding = new System.Windows.Forms.Padding(6, 16, 6, 6);
			this.GeneralSettingsGroupBox.ResHeight = 0;
			this.GeneralSettingsGroupBox.Size = new System.Drawing.Size(211, 84);
			this.GeneralSettingsGroupBox.TabIndex = 2;
			this.GeneralSettingsGroupBox.Text = "General Settings";
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(557, 332);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(77, 28);
			this.OKButton.TabIndex = 3;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = false;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// RedundancyListView
			// 
			this.RedundancyListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																																					 this.PriorityColumn,
																																					 this.OriginalColumn,
																																					 this.RedundantColumn});
			this.RedundancyListView.FullRowSelect = true;
			this.RedundancyListView.Location = new System.Drawing.Point(259, 28);
			this.RedundancyListView.MultiSelect = false;
			this.RedundancyListView.Name = "RedundancyListView";
			this.RedundancyListView.Size = new System.Drawing.Size(298, 258);
			this.RedundancyListView.TabIndex = 4;
			this.RedundancyListView.UseCompatibleStateImageBehavior = false;
			this.RedundancyListView.View = System.Windows.Forms.View.Details;
			// 
			// PriorityColumn
			// 
			this.PriorityColumn.Text = "Priority";
			this.PriorityColumn.Width = 46;
			// 
			// OriginalColumn
			// 
			this.OriginalColumn.Text = "Primary";
			this.OriginalColumn.Width = 100;
			// 
			// RedundantColumn
			// 
			this.RedundantColumn.Text = "Redundant";
			this.RedundantColumn.Width = 97;
			// 
			// AddButton
			// 
			this.AddButton.Location = new System.Drawing.Point(307, 305);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(67, 27);
			this.AddButton.TabIndex = 5;
			this.AddButton.Text = "Add";
			this.AddButton.UseVisualStyleBackColor = false;
			this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
			// 
			// RemoveButton
			// 
			this.RemoveButton.Location = new System.Drawing.Point(432, 305);
			this.RemoveButton.Name = "RemoveButton";
			this.RemoveButton.Size = new System.Drawing.Size(67, 27);
			this.RemoveButton.TabIndex = 6;
			this.RemoveButton.Text = "Remove";
			this.RemoveButton.UseVisualStyleBackColor = false;
			this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
			// 
			// MXRedundancyForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(647, 374);
			this.Controls.Add(this.RemoveButton);
			this.Controls.Add(this.AddButton);
			this.Controls.Add(this.RedundancyListView);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.GeneralSettingsGroupBox);
			this.Name = "MXRedundancyForm";
			this.Text = "MXRedundancyForm";
			this.GeneralSettingsGroupBox.ResumeLayout(false);
			this.GeneralSettingsGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
