/*
 * Shows a borderless, always-on-top About box whose labels are filled from the owning main form's
 * build version, build date, web address, contact and demo flag. The constructor copies those
 * values once, the Load handler centres the box on the primary screen, and OK closes it with
 * DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaTo
{
	/// <summary>
	/// Help > About: version, build date, web site, contact and whether this copy runs as demo.
	/// </summary>
	internal class frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblBuildDate;
		private System.Windows.Forms.Label lblURL;
		private System.Windows.Forms.Label lblContact;
		private System.Windows.Forms.Label lblRegistration;
		private System.Windows.Forms.Button btnOK;

		/// <summary>
		/// Constructor
		/// </summary>
		public frmAbout(frmMain owner)
		{
			// The labels exist only after this call, so their Text is set below it. Each owner
			// field is read here, so owner must not be null.
			InitializeComponent();
			lblVersion.Text = "Version: v" + owner.BuildVersion;
			lblBuildDate.Text = "Build Date: " + owner.BuildDate;
			lblURL.Text = owner.BuildURL;
			lblContact.Text = owner.BuildContact;
			// The owner's _IsDemo flag picks one of the two registration texts, and it is read
			// only when the box is built.
			lblRegistration.Text = owner._IsDemo ? "Demo version (unregistered)" : "Registered version";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlHeader = new System.Windows.Forms.Panel();
			this.lblTitle = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblBuildDate = new System.Windows.Forms.Label();
			this.lblURL = new System.Windows.Forms.Label();
			this.lblContact = new System.Windows.Forms.Label();
			this.lblRegistration = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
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
			// 
			// pnlHeader
			// 
			this.pnlHeader.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.pnlHeader.Controls.Add(this.lblTitle);
			this.pnlHeader.Location = new System.Drawing.Point(1, 1);
			this.pnlHeader.Name = "pnlHeader";
			this.pnlHeader.Size = new System.Drawing.Size(220, 21);
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lblTitle.Location = new System.Drawing.Point(5, 3);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(212, 16);
			this.lblTitle.Text = "About ZenlaTo";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.lblVersion);
			this.panel2.Controls.Add(this.lblBuildDate);
			this.panel2.Controls.Add(this.lblURL);
			this.panel2.Controls.Add(this.lblContact);
			this.panel2.Controls.Add(this.lblRegistration);
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Location = new System.Drawing.Point(1, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 140);
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(5, 5);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(210, 18);
			// 
			// lblBuildDate
			// 
			this.lblBuildDate.Location = new System.Drawing.Point(5, 25);
			this.lblBuildDate.Name = "lblBuildDate";
			this.lblBuildDate.Size = new System.Drawing.Size(210, 18);
			// 
			// lblURL
			// 
			this.lblURL.Location = new System.Drawing.Point(5, 45);
			this.lblURL.Name = "lblURL";
			this.lblURL.Size = new System.Drawing.Size(210, 18);
			// 
			// lblContact
			// 
			this.lblContact.Location = new System.Drawing.Point(5, 65);
			this.lblContact.Name = "lblContact";
			this.lblContact.Size = new System.Drawing.Size(210, 18);
			// 
			// lblRegistration
			// 
			this.lblRegistration.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8F, System.Drawing.FontStyle.Bold);
			this.lblRegistration.Location = new System.Drawing.Point(5, 88);
			this.lblRegistration.Name = "lblRegistration";
			this.lblRegistration.Size = new System.Drawing.Size(210, 18);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(74, 114);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 18);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmAbout
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(222, 164);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmAbout_Load);
			this.panel1.ResumeLayout(false);
			this.pnlHeader.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Handles the OK button click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Handles form load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmAbout_Load(object sender, System.EventArgs e)
		{
			// Centres on the primary screen's full bounds. For example, a 240×320 screen and this
			// 222×164 form give Location (9, 78).
			Rectangle r = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
			this.Location = new Point((r.Width - this.Width)/2,(r.Height - this.Height)/2);
		}
	}
}
