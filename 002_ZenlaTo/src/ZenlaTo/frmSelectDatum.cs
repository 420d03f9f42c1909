/*
 * Lets the user pick a datum from a fixed list in a borderless, topmost dialog and reports it as a
 * 1-based number through Datum. The constructor preselects the stored default from XMLSettings,
 * and Load centres the window. The header mouse handlers drag the window using the shared mouse
 * and form positions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenlaTo.Lib;

namespace ZenlaTo
{
	/// <summary>
	/// Asks for the datum of a shapefile being loaded (Settings: PromptImportCoordSystem). The list
	/// order is TorvoMex's, and Datum is the list index + 1, the GpsToolsNET.Datum value.
	/// </summary>
	internal class frmSelectDatum : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblDatum;
		private System.Windows.Forms.ComboBox cboDatum;
		private NORSALIO.ColorButton.ColorButton btnOK;
		private NORSALIO.ColorButton.ColorButton btnCancel;
		private Point _MousePos;
		private Point _FormPos;
		private bool _Dragging = false;
		/// <summary>
		/// The chosen datum: list index + 1
		/// </summary>
		public int Datum
		{
			get { return cboDatum.SelectedIndex + 1; }
		}

		public frmSelectDatum()
		{
			InitializeComponent();
			int d = XMLSettings.GetInstance().DefaultDatum;
			// A stored default outside 1..item count falls back to the first entry. For example, 3
			// selects index 2, "OSGB 36", and Datum then returns 3, while 0 or 99 selects "WGS
			// 84". This must run after InitializeComponent, which fills the list.
			cboDatum.SelectedIndex = (d >= 1 && d <= cboDatum.Items.Count) ? d - 1 : 0;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The order of the Items added below fixes the number each datum maps to, so inserting or
		/// moving an entry renumbers every entry after it.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlHeader = new System.Windows.Forms.Panel();
			this.lblTitle = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblDatum = new System.Windows.Forms.Label();
			this.cboDatum = new System.Windows.Forms.ComboBox();
			this.btnOK = new NORSALIO.ColorButton.ColorButton();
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
			this.panel1.Size = new System.Drawing.Size(222, 108);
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
			this.lblTitle.Text = "Select Datum:";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.lblDatum);
			this.panel2.Controls.Add(this.cboDatum);
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Location = new System.Drawing.Point(1, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 84);
			// 
			// lblDatum
			// 
			this.lblDatum.Location = new System.Drawing.Point(4, 6);
			this.lblDatum.Name = "lblDatum";
			this.lblDatum.Size = new System.Drawing.Size(212, 16);
			this.lblDatum.Text = "Datum:";
			// 
			// cboDatum
			// 
			this.cboDatum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDatum.Location = new System.Drawing.Point(4, 24);
			this.cboDatum.Name = "cboDatum";
			this.cboDatum.Size = new System.Drawing.Size(212, 22);
			this.cboDatum.TabIndex = 0;
			this.cboDatum.Items.AddRange(new object[] {
				"WGS 84",
				"ETRS 89",
				"OSGB 36",
				"CH 1903 PLUS",
				"RT 90",
				"IRELAND 65",
				"FINLAND HAYFORD",
				"LUREF",
				"WGS 72",
				"AGD 84",
				"GDA 94",
				"MGI",
				"NZGD 49",
				"NZGD 2000",
				"NTF",
				"BD 72",
				"ED 50",
				"DHDN RAUENBERG",
				"NAD 83",
				"NAD 27 US ALASKA",
				"NAD 27 US EAST",
				"NAD 27 US CONUS",
				"NAD 27 US WEST",
				"AMERSFOORT",
				"ROME 40",
				"NGO 48",
				"ED 50 DENMARK"});
			// 
			// btnOK
			// 
			this.btnOK.Align = NORSALIO.ColorButton.ButtonAlign.Center;
			this.btnOK.BackColor = System.Drawing.Color.LightBlue;
			this.btnOK.DrawGradient = true;
			this.btnOK.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
			this.btnOK.Location = new System.Drawing.Point(142, 60);
			this.btnOK.Name = "btnOK";
			this.btnOK.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
			this.btnOK.Size = new System.Drawing.Size(72, 18);
			this.btnOK.TabIndex = 20;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Align = NORSALIO.ColorButton.ButtonAlign.Center;
			this.btnCancel.BackColor = System.Drawing.Color.LightBlue;
			this.btnCancel.DrawGradient = true;
			this.btnCancel.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
			this.btnCancel.Location = new System.Drawing.Point(56, 60);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
			this.btnCancel.Size = new System.Drawing.Size(72, 18);
			this.btnCancel.TabIndex = 21;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmSelectDatum
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(222, 108);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimizeBox = false;
			this.Name = "frmSelectDatum";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmSelectDatum_Load);
			this.panel1.ResumeLayout(false);
			this.pnlHeader.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void frmSelectDatum_Load(object sender, System.EventArgs e)
		{
			Rectangle r = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
			this.Location = new Point((r.Width - this.Width)/2,(r.Height - this.Height)/2);
		}

		private void pnlHeader_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_Dragging = true;
			_MousePos = panel1.PointToScreen(new Point(e.X,e.Y));
			_FormPos = this.Location;
		}

		private void pnlHeader_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(_Dragging==false) return;
			Point newMousePos = panel1.PointToScreen(new Point(e.X,e.Y));
			this.Left = _FormPos.X + (newMousePos.X - _MousePos.X);
			this.Top = _FormPos.Y + (newMousePos.Y - _MousePos.Y);
		}

		private void pnlHeader_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_Dragging = false;
		}
	}
}
