/*
 * Shows a small progress window with a connection title, a status line and an attempt number, plus
 * an Abort button. The static ConnectionAttempt class owns one shared form and is the only public
 * way to reach it. ShowForm and the ConnectionAttemptNumber setter write values into the form and
 * then show and repaint it, while HideForm hides it. Pressing Abort or closing the window calls
 * the IAbortBehaviour set through AbortBehaviour, and a user close never actually closes the form.
 * IgnoreShow and IgnoreHide each switch off one direction of visibility on their own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Controls;

namespace MXFramework
{
	internal class ConnectionAttemptForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label ConnectionTitleLabel;
		private System.Windows.Forms.Label ConnectionAttemptNumberLabel;
		private System.Windows.Forms.Label ConnectionInfoLabel;
		private System.Windows.Forms.Label label1;
		private StiButton AbortBtn;
		/// <summary>
		/// Starts at 1 to match the "1" that InitializeComponent puts in the label, so the getter
		/// and the display agree before any set.
		/// </summary>
		private int m_ConnectionAttemptNumber = 1;
		private string m_ConnectionTitle      = KDefaultConnectionTitle;
		private string m_ConnectionInfo       = KDefaultConnectionInfo;
		private IAbortBehaviour m_AbortBehaviour = null;
		private const string KDefaultConnectionTitle = "MX Unit";
		private const string KDefaultConnectionInfo = "Connecting...";
		private System.ComponentModel.Container components = null;
		public ConnectionAttemptForm()
		{
			InitializeComponent();
		}
		public int ConnectionAttempt
		{
			get
			{
				return m_ConnectionAttemptNumber ;
			}
			set
			{
				m_ConnectionAttemptNumber = value ;
				// No range check is made, so zero or negative values are stored and shown as
				// given.
				ConnectionAttemptNumberLabel.Text = m_ConnectionAttemptNumber.ToString() ;
			}
		}
		public string ConnectionTitle
		{
			get
			{
				return m_ConnectionTitle ;
			}
			set
			{
				// Null restores the default title rather than blanking the label.
				if ( value == null )
					m_ConnectionTitle = KDefaultConnectionTitle;
				else
					m_ConnectionTitle = value ;
                ConnectionTitleLabel.Text = m_ConnectionTitle;
			}
		}
		public string ConnectionInfo
		{
			get
			{
				return m_ConnectionInfo ;
			}
			set
			{
				if ( value == null )
					m_ConnectionInfo = KDefaultConnectionInfo;
				else
					m_ConnectionInfo = value ;
				ConnectionInfoLabel.Text = m_ConnectionInfo ;
			}
		}
		/// <summary>
		/// Write-only. Whatever is stored here is called on every abort from the button, Enter, Esc
		/// or the window close.
		/// </summary>
		public IAbortBehaviour AbortBehaviour
		{
			set
			{
				m_AbortBehaviour = value ;
			}
		}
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
			this.ConnectionTitleLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.ConnectionAttemptNumberLabel = new System.Windows.Forms.Label();
			this.ConnectionInfoLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.AbortBtn = new Stimulsoft.Controls.StiButton();
			this.SuspendLayout();
			// 
			// ConnectionTitleLabel
			// 
			this.ConnectionTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ConnectionTitleLabel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.ConnectionTitleLabel.Location = new System.Drawing.Point(16, 16);
			this.ConnectionTitleLabel.Name = "ConnectionTitleLabel";
			this.ConnectionTitleLabel.Size = new System.Drawing.Size(336, 40);
			this.ConnectionTitleLabel.TabIndex = 0;
			this.ConnectionTitleLabel.Text = KDefaultConnectionTitle;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 120);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Connection Attempt";
			// 
			// ConnectionAttemptNumberLabel
			// 
			this.ConnectionAttemptNumberLabel.Location = new System.Drawing.Point(120, 120);
			this.ConnectionAttemptNumberLabel.Name = "ConnectionAttemptNumberLabel";
			this.ConnectionAttemptNumberLabel.Size = new System.Drawing.Size(32, 16);
			this.ConnectionAttemptNumberLabel.TabIndex = 2;
			this.ConnectionAttemptNumberLabel.Text = "1";
			// 
			// ConnectionInfoLabel
			// 
			this.ConnectionInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ConnectionInfoLabel.Location = new System.Drawing.Point(16, 64);
			this.ConnectionInfoLabel.Name = "ConnectionInfoLabel";
			this.ConnectionInfoLabel.Size = new System.Drawing.Size(352, 24);
			this.ConnectionInfoLabel.TabIndex = 3;
			this.ConnectionInfoLabel.Text = KDefaultConnectionInfo;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 88);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "Please Wait...";
			// 
			// AbortBtn
			// 
			this.AbortBtn.BackColor = System.Drawing.Color.Transparent;
			this.AbortBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.AbortBtn.Image = null;
			this.AbortBtn.Location = new System.Drawing.Point(280, 112);
			this.AbortBtn.Name = "AbortBtn";
			this.AbortBtn.Size = new System.Drawing.Size(72, 24);
			this.AbortBtn.TabIndex = 6;
			this.AbortBtn.Text = "Abort";
			this.AbortBtn.Click += new System.EventHandler(this.AbortBtn_Click);
			// 
			// ConnectionAttemptForm
			// 
			this.AcceptButton = this.AbortBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.AbortBtn;
			this.ClientSize = new System.Drawing.Size(368, 143);
			this.Controls.Add(this.AbortBtn);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ConnectionInfoLabel);
            this.Controls.Add(this.ConnectionAttemptNumberLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.ConnectionTitleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConnectionAttemptForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = KDefaultConnectionInfo;
			this.Closing += new CancelEventHandler(this.ConnectionAttemptForm_Closing);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Enter and Esc also land here, since this button is both AcceptButton and CancelButton.
		/// AbortBehaviour must be set before the user can abort, because it is called without a
		/// null check.
		/// </summary>
		private void AbortBtn_Click(object sender, System.EventArgs e)
		{
			m_AbortBehaviour.OnAbort() ;
		}
		/// <summary>
		/// Closing by the user is cancelled, so the one shared form is never disposed and can be shown
		/// again. Closing the window runs the abort behaviour and reports Cancel instead.
		/// </summary>
		private void ConnectionAttemptForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// If the arguments carry no close reason, the close is handled like a user close.
			// Other reasons, such as a system shutdown, skip the cancel and let the form close.
			FormClosingEventArgs fe = e as FormClosingEventArgs ;
			if ( fe != null && fe.CloseReason != CloseReason.UserClosing )
				return ;
			e.Cancel = true ;
			m_AbortBehaviour.OnAbort() ;
			DialogResult = System.Windows.Forms.DialogResult.Cancel ;
		}
	}
    /// <summary>
    /// Static front end over a single form instance shared by the whole process, created by the
    /// static initializer.
    /// </summary>
    public class ConnectionAttempt
    {
        private static bool m_IgnoreHide = false;
        private static bool m_IgnoreShow = false;
        /// <summary>
        /// Built once when the class is first used and reused for every show and hide, so values
        /// left by one caller stay until the next set.
        /// </summary>
        private static ConnectionAttemptForm m_Form = 
            new ConnectionAttemptForm() ;

        private static void DoShowForm()
        {
            // IgnoreShow only keeps the form from appearing. Callers still update its texts and
            // number.
            if (m_IgnoreShow) return;

            // Refresh repaints at once instead of waiting for the message loop, so new text shows
            // even while the caller keeps the thread busy.
            m_Form.Show() ;
			m_Form.Refresh() ;
        }

        public static void ShowForm( string ConnectionTitleString, 
		                             string ConnectionInfoString, 
		                             int ConnectionAttemptNumber )
		{
            // All three values are written before DoShowForm, so the first repaint already shows
            // them. A null title or info falls back to its default.
            m_Form.ConnectionAttempt = ConnectionAttemptNumber ;
            m_Form.ConnectionTitle = ConnectionTitleString ;
            m_Form.ConnectionInfo = ConnectionInfoString ;
            DoShowForm();
        }

		public static void HideForm()
		{
            // The hide is skipped together with its Refresh, so the form stays on screen with its
            // last texts.
            if (m_IgnoreHide) return;

            m_Form.Hide() ;
			m_Form.Refresh() ;
        }

		public static int ConnectionAttemptNumber
		{
			get
			{
                // Reads from the form, so it returns the last number set by either ShowForm or
                // this setter.
                return m_Form.ConnectionAttempt ;
            }
            // Setting the number also shows the form, subject to IgnoreShow.
            set
            {
                m_Form.ConnectionAttempt = value ;
                DoShowForm() ;
            }
        }

        /// <summary>
        /// Both flags are static and stay in force for the whole process until a caller sets them
        /// back.
        /// </summary>
        public static bool IgnoreHide
        {
            get
            {
                return m_IgnoreHide;
            }
            set
            {
                m_IgnoreHide = value;
            }
        }

        public static bool IgnoreShow
        {
            get
            {
                return m_IgnoreShow;
            }
            set
            {
                m_IgnoreShow = value;
            }
        }

        public static IAbortBehaviour AbortBehaviour
        {
            set
            {
                // Passed straight to the shared form. It replaces any earlier behaviour and is
                // used for all aborts that follow.
                m_Form.AbortBehaviour = value ;
            }
        }
    };
}
