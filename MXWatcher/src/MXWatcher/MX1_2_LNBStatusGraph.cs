/*
 * Shows a list of float readings as a scrollable chart in its own form. The constructor widens the
 * chart to fit the data, lifts very low readings to the chart's floor, and then loads the values.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using MXFramework;

namespace MXWatcher
{
    /// <summary>
    /// Summary description for Graph.
    /// </summary>
    public class MX1_2_LNBStatusGraph : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ChartControl.UserControl1 GraphControl;

        public MX1_2_LNBStatusGraph(ArrayList FloatCollection)
        {
            InitializeComponent();
            // Each reading gets two units of width; for example, 150 readings make the inner chart
            // 300 wide. The height matches the control.
            GraphControl.ChangeInnerChartControlSize(
                new System.Drawing.Size(FloatCollection.Count * 2, GraphControl.Height));
            GraphControl.ValueMultiplier = 10;
            // Undoes the Fill docking set in InitializeComponent, so the control's size no longer
            // follows the form; the form's AutoScroll handles overflow.
            GraphControl.Dock = DockStyle.None;

            // Every element must be a boxed float. Readings at or below -10 are replaced in the
            // caller's own list with Minimum divided by ValueMultiplier, truncated to int; for
            // example, a Minimum of -300 stores -30.
            for (int i = 0; i < FloatCollection.Count; i++)
                if ((float)FloatCollection[i] <= -10)
                    FloatCollection[i] = (int)(GraphControl.Minimum / GraphControl.ValueMultiplier);

            GraphControl.LoadFromValues(FloatCollection);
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.GraphControl = new ChartControl.UserControl1(ChartControl.ChartControlOpenType.RecordsTimeComp);
            this.SuspendLayout();
            // 
            // GraphControl
            // 
            this.GraphControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GraphControl.Location = new System.Drawing.Point(0, 0);
            this.GraphControl.Name = "GraphControl";
            this.GraphControl.Size = new System.Drawing.Size(238, 203);
            this.GraphControl.TabIndex = 0;
            this.GraphControl.Load += new System.EventHandler(this.GraphControl_Load);
            // 
            // MX1_2_LNBStatusGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 203);
            this.Controls.Add(this.GraphControl);
            this.Name = "MX1_2_LNBStatusGraph";
            this.Text = "LNB Status Graph";
            this.ResumeLayout(false);

        }

        #endregion

        private void GraphControl_Load(object sender, EventArgs e)
        {

        }
    }
}
