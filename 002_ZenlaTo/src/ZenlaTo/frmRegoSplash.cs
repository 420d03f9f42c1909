using System;
using System.Drawing;
using System.Windows.Forms;
using NORSALIO.Utils.WindowsCE.PocketPC;

namespace ZenlaTo
{
	/// <summary>
	/// Demo splash shown by frmMain.StartSplash on its own thread while the copy is unregistered.
	/// It shows the device ID to quote when registering; it takes no key.
	/// </summary>
	internal class frmRegoSplash : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Label lblDeviceID;
		private System.Windows.Forms.Label lblContact;
		private System.Windows.Forms.Label lblTap;
		private System.Windows.Forms.Timer tmrClose;
		private frmMain _Owner;
		private bool _CloseRequested = false;
		private bool _Killing = false;

		/// <summary>
		/// Raised on frmMain's thread when the splash wants to close (tap or time-out). The
		/// handler closes it through frmMain.CloseSplash, which calls KillMe. With no handler the
		/// splash closes by itself.
		/// </summary>
		public event EventHandler CloseRequested;

		/// <summary>
		/// Constructor
		/// </summary>
		public frmRegoSplash(frmMain owner)
		{
			_Owner = owner;
			InitializeComponent();
			lblDeviceID.Text = Device.GetDeviceID();
			lblContact.Text = owner.BuildContact + "\n" + owner.BuildURL;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlHeader = new System.Windows.Forms.Panel();
			this.lblTitle = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblMessage = new System.Windows.Forms.Label();
			this.lblDeviceID = new System.Windows.Forms.Label();
			this.lblContact = new System.Windows.Forms.Label();
			this.lblTap = new System.Windows.Forms.Label();
			this.tmrClose = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.pnlHeader.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Black;
			this.panel1.Controls.Add(this.pnlHeader);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(222, 164);
			this.panel1.Click += new System.EventHandler(this.Splash_Click);
			// 
			// pnlHeader
			// 
			this.pnlHeader.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.pnlHeader.Controls.Add(this.lblTitle);
			this.pnlHeader.Location = new System.Drawing.Point(1, 1);
			this.pnlHeader.Name = "pnlHeader";
			this.pnlHeader.Size = new System.Drawing.Size(220, 21);
			this.pnlHeader.Click += new System.EventHandler(this.Splash_Click);
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lblTitle.Location = new System.Drawing.Point(5, 3);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(212, 16);
			this.lblTitle.Text = "ZenlaTo - Demo Version";
			this.lblTitle.Click += new System.EventHandler(this.Splash_Click);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.lblMessage);
			this.panel2.Controls.Add(this.lblDeviceID);
			this.panel2.Controls.Add(this.lblContact);
			this.panel2.Controls.Add(this.lblTap);
			this.panel2.Location = new System.Drawing.Point(1, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 140);
			this.panel2.Click += new System.EventHandler(this.Splash_Click);
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(5, 5);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(210, 44);
			this.lblMessage.Text = "This is the unregistered demo version. Saving layers is disabled. To register, quote this device ID:";
			this.lblMessage.Click += new System.EventHandler(this.Splash_Click);
			// 
			// lblDeviceID
			// 
			this.lblDeviceID.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F, System.Drawing.FontStyle.Bold);
			this.lblDeviceID.Location = new System.Drawing.Point(5, 52);
			this.lblDeviceID.Name = "lblDeviceID";
			this.lblDeviceID.Size = new System.Drawing.Size(210, 18);
			this.lblDeviceID.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblDeviceID.Click += new System.EventHandler(this.Splash_Click);
			// 
			// lblContact
			// 
			this.lblContact.Location = new System.Drawing.Point(5, 76);
			this.lblContact.Name = "lblContact";
			this.lblContact.Size = new System.Drawing.Size(210, 34);
			this.lblContact.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblContact.Click += new System.EventHandler(this.Splash_Click);
			// 
			// lblTap
			// 
			this.lblTap.ForeColor = System.Drawing.Color.Gray;
			this.lblTap.Location = new System.Drawing.Point(5, 116);
			this.lblTap.Name = "lblTap";
			this.lblTap.Size = new System.Drawing.Size(210, 16);
			this.lblTap.Text = "Tap to continue";
			this.lblTap.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblTap.Click += new System.EventHandler(this.Splash_Click);
			// 
			// tmrClose
			// 
			this.tmrClose.Interval = 3000;
			this.tmrClose.Tick += new System.EventHandler(this.tmrClose_Tick);
			// 
			// frmRegoSplash
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(222, 164);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimizeBox = false;
			this.Name = "frmRegoSplash";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmRegoSplash_Load);
			this.Click += new System.EventHandler(this.Splash_Click);
			this.panel1.ResumeLayout(false);
			this.pnlHeader.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Closes the splash. Called by frmMain.CloseSplash through Invoke, on the splash's thread.
		/// </summary>
		public void KillMe(object sender, EventArgs e)
		{
			_Killing = true;
			tmrClose.Enabled = false;
			this.Close();
			// frmMain skipped painting while the splash was up. This runs on frmMain's thread
			// after CloseSplash has cleared its field, so the whole form is painted again.
			_Owner.BeginInvoke(new MethodInvoker(delegate { _Owner.Invalidate(true); }));
		}

		/// <summary>
		/// Asks frmMain to close the splash. Returns false when nobody will: no handler, or
		/// frmMain is already gone.
		/// </summary>
		private bool RequestClose()
		{
			tmrClose.Enabled = false;
			if(_CloseRequested) return true;
			EventHandler handler = CloseRequested;
			if(handler == null) return false;
			try
			{
				_Owner.BeginInvoke(handler, new object[] { this, EventArgs.Empty });
			}
			catch(InvalidOperationException)
			{
				return false;
			}
			_CloseRequested = true;
			return true;
		}

		/// <summary>
		/// Tap or time-out: let frmMain close the splash, or close it here when it cannot.
		/// </summary>
		private void Finish()
		{
			if(_Killing) return;
			if(!RequestClose())
			{
				_Killing = true;
				this.Close();
			}
		}

		/// <summary>
		/// A user close also goes through frmMain, so that it learns the splash is gone.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if(!_Killing && e.CloseReason == CloseReason.UserClosing && RequestClose()) e.Cancel = true;
			base.OnFormClosing(e);
		}

		private void Splash_Click(object sender, System.EventArgs e)
		{
			Finish();
		}

		private void tmrClose_Tick(object sender, System.EventArgs e)
		{
			Finish();
		}

		/// <summary>
		/// Handles form load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmRegoSplash_Load(object sender, System.EventArgs e)
		{
			Rectangle r = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
			this.Location = new Point((r.Width - this.Width)/2,(r.Height - this.Height)/2);
			tmrClose.Enabled = true;
		}
	}
}
