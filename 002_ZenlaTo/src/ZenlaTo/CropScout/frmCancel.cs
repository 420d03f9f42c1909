/*
 * Shows a borderless, topmost wait dialog while Crop Scout works on a sample. On load it centres
 * itself on the primary screen and starts a one-second timer. Each tick checks for the sample's
 * complete file; once that file parses, the timer stops and the dialog closes with OK. Cancel
 * stops the timer and closes with Cancel. Because the form has no title bar, dragging the header
 * panel moves it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace ZenlaTo.CropScout
{
	/// <summary>
	/// Waits while Crop Scout handles a sample. When its "complete" reply file appears, the reply
	/// is read into the sample and the dialog closes with OK; Cancel stops waiting.
	/// </summary>
	internal class frmCancel : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblWait;
		private System.Windows.Forms.Timer tmrWait;
		private Sample _Sample;
		private NORSALIO.ColorButton.ColorButton btnCancel;
		private Point _MousePos;
		private Point _FormPos;
		private bool _Dragging = false;

		public frmCancel(Sample sample)
		{
			InitializeComponent();
			_Sample = sample;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlHeader = new System.Windows.Forms.Panel();
			this.lblTitle = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblWait = new System.Windows.Forms.Label();
			this.tmrWait = new System.Windows.Forms.Timer();
			this.btnCancel = new NORSALIO.ColorButton.ColorButton();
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
			this.panel1.Size = new System.Drawing.Size(222, 84);
			// 
			// pnlHeader
			// 
			this.pnlHeader.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.pnlHeader.Controls.Add(this.lblTitle);
			this.pnlHeader.Location = new System.Drawing.Point(1, 1);
			this.pnlHeader.Name = "pnlHeader";
			this.pnlHeader.Size = new System.Drawing.Size(220, 21);
			this.pnlHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseDown);
			this.pnlHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseMove);
			this.pnlHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseUp);
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lblTitle.Location = new System.Drawing.Point(5, 3);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(212, 16);
			this.lblTitle.Text = "Crop Scout";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.lblWait);
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Location = new System.Drawing.Point(1, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 60);
			// 
			// lblWait
			// 
			this.lblWait.Location = new System.Drawing.Point(4, 8);
			this.lblWait.Name = "lblWait";
			this.lblWait.Size = new System.Drawing.Size(212, 16);
			this.lblWait.Text = "Waiting for Crop Scout...";
			// 
			// tmrWait
			// 
			this.tmrWait.Interval = 1000;
			this.tmrWait.Tick += new System.EventHandler(this.tmrWait_Tick);
			// 
			// btnCancel
			// 
			this.btnCancel.Align = NORSALIO.ColorButton.ButtonAlign.Center;
			this.btnCancel.BackColor = System.Drawing.Color.LightBlue;
			this.btnCancel.DrawGradient = true;
			this.btnCancel.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
			this.btnCancel.Location = new System.Drawing.Point(74, 36);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
			this.btnCancel.Size = new System.Drawing.Size(72, 18);
			this.btnCancel.TabIndex = 21;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmCancel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(222, 84);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimizeBox = false;
			this.Name = "frmCancel";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmCancel_Load);
			this.panel1.ResumeLayout(false);
			this.pnlHeader.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			tmrWait.Enabled = false;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void frmCancel_Load(object sender, System.EventArgs e)
		{
			Rectangle r = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
			this.Location = new Point((r.Width - this.Width)/2,(r.Height - this.Height)/2);
			tmrWait.Enabled = true;
		}

		private void tmrWait_Tick(object sender, System.EventArgs e)
		{
			// Nothing is read until the file exists, so the dialog waits until the file appears or
			// the user cancels.
			if (!File.Exists(_Sample.CommandFileCompleteFullPath)) return;
			try
			{
				_Sample.ReadFromXML(_Sample.CommandFileCompleteFullPath);
			}
			catch (Exception ex)
			{
				// Crop Scout may still be writing the file; try again on the next tick.
				AppLog.WriteLine("Crop Scout reply not read: " + ex.Message);
				return;
			}
			// The timer is stopped before closing so that no later tick reads the file again.
			tmrWait.Enabled = false;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void pnlHeader_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_Dragging = true;
			// Positions are taken in screen coordinates, so the reference point stays fixed while
			// the form moves under the mouse.
			_MousePos = panel1.PointToScreen(new Point(e.X,e.Y));
			_FormPos = this.Location;
		}

		private void pnlHeader_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(_Dragging==false) return;
			Point newMousePos = panel1.PointToScreen(new Point(e.X,e.Y));
			// Example: the button is pressed at screen x 100 with the form's Left at 50, and the
			// mouse moves to x 130, so Left becomes 80.
			this.Left = _FormPos.X + (newMousePos.X - _MousePos.X);
			this.Top = _FormPos.Y + (newMousePos.Y - _MousePos.Y);
		}

		private void pnlHeader_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_Dragging = false;
		}
	}
}
