/*
 * Shows a dialog that lists the given elements by PID and stream type, with a check box on each
 * row. Rows whose PID matches an entry in the previously selected collection start checked. On OK,
 * the form counts the checked rows. If more than 10 are checked, it shows an error and leaves the
 * dialog open. Otherwise it clears SelectedElements, refills it with the elements at the checked
 * row positions, and sets DialogResult to OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using MXFramework;

namespace MXWatcher
{
	/// <summary>
	/// Summary description for MX1_2_MCDBISSPidSelection.
	/// </summary>
	public class MX1_2_MCDBISSPidSelectionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView PIDListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private Stimulsoft.Controls.StiButton OKButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public MXElementCollection SelectedElements;
		private MXElementCollection m_Elements;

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

		private void InitializeComponent()
		{
            this.PIDListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.OKButton = new Stimulsoft.Controls.StiButton();
            this.SuspendLayout();
            // 
            // PIDListView
            // 
            this.PIDListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PIDListView.CheckBoxes = true;
            this.PIDListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.PIDListView.FullRowSelect = true;
            this.PIDListView.Location = new System.Drawing.Point(3, 1);
            this.PIDListView.Name = "PIDListView";
            this.PIDListView.Size = new System.Drawing.Size(196, 233);
            this.PIDListView.TabIndex = 0;
            this.PIDListView.UseCompatibleStateImageBehavior = false;
            this.PIDListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "PID";
            this.columnHeader1.Width = 62;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 130;
            // 
            // OKButton
            // 
            this.OKButton.BackColor = System.Drawing.Color.Transparent;
            this.OKButton.Image = null;
            this.OKButton.Location = new System.Drawing.Point(71, 244);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(61, 22);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // MX1_2_MCDBISSPidSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(201, 278);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.PIDListView);
            this.Name = "MX1_2_MCDBISSPidSelectionForm";
            this.Text = "MX1_2_MCDBISSPidSelection";
            this.ResumeLayout(false);

		}


		/// <summary>
		/// Both collections are stored before ProjectElementsToUI runs, because that method reads
		/// SelectedElements to decide which rows start checked.
		/// </summary>
		public MX1_2_MCDBISSPidSelectionForm(MXElementCollection ElementCollection,MXElementCollection PrevSelectedElements)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_Elements = ElementCollection;
			SelectedElements = PrevSelectedElements;

			ProjectElementsToUI(m_Elements);
		}
		private void ProjectElementsToUI(MXElementCollection ElementCollection)
		{
            IMXWatcherConfig CFG = MXWatcherConfigGetter.GetConfig();

			PIDListView.Items.Clear();
			foreach(MXElement elem in ElementCollection)
			{
                ListViewItem item = new ListViewItem(CFG.DecToStringHexOrDec(elem.PID));
				item.SubItems.Add(MXDataTypeConvertor.MXDataTypeToString(elem.StreamType));
				// A row is checked when any previously selected element has the same PID; a second
				// match just sets Checked again.
				foreach(MXElement el in this.SelectedElements)
				{
					if(el.PID == elem.PID)
						item.Checked = true;
				}
				PIDListView.Items.Add(item);
			}
		}
		private int CountSelectedElements()
		{
			int count=0;
			foreach(ListViewItem t in this.PIDListView.Items)
				if(t.Checked == true)
					count++;
			return count;
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// With 11 checked rows the error is shown and SelectedElements keeps its earlier
			// contents; with exactly 10 the selection is accepted.
			if(this.CountSelectedElements() > 10)
			{
				MessageBox.Show("You have selected more than the allowed amount of elements \n Allowed amount is " + 10.ToString(),"Error");
			}
			else
			{
				this.SelectedElements.Clear();
				// Row i maps to m_Elements[i] only because ProjectElementsToUI added one row per
				// element, in collection order, after clearing the list.
				for(int i=0;i<this.PIDListView.Items.Count;i++)
				{
					if(this.PIDListView.Items[i].Checked == true)
						this.SelectedElements.AddElement(m_Elements[i]);
				}
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}
