/*
 * Lets the user pick a grid from a fixed list and a zone number in a borderless, topmost dialog,
 * returned through Grid (1-based) and Zone. The constructor seeds both from the XMLSettings
 * defaults, and Load centres the window. The header mouse handlers share the drag fields to move
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenlaTo.Lib;

namespace ZenlaTo
{
	/// <summary>
	/// Asks for the grid and zone of a shapefile being loaded (Settings: PromptImportCoordSystem).
	/// The list order is TorvoMex's, and Grid is the list index + 1, the GpsToolsNET.Grid value.
	/// </summary>
	internal class frmSelectGrid : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblGrid;
		private System.Windows.Forms.ComboBox cboGrid;
		private System.Windows.Forms.Label lblZone;
		private System.Windows.Forms.NumericUpDown nudZone;
		private NORSALIO.ColorButton.ColorButton btnOK;
		private NORSALIO.ColorButton.ColorButton btnCancel;
		private Point _MousePos;
		private Point _FormPos;
		private bool _Dragging = false;
		/// <summary>
		/// The chosen grid: list index + 1
		/// </summary>
		public int Grid
		{
			get { return cboGrid.SelectedIndex + 1; }
		}
		/// <summary>
		/// The chosen zone
		/// </summary>
		public int Zone
		{
			get { return (int)nudZone.Value; }
		}

		public frmSelectGrid()
		{
			InitializeComponent();
			XMLSettings settings = XMLSettings.GetInstance();
			// A stored grid outside 1..item count falls back to index 0, "UTM NORTH". For example,
			// 2 selects "UTM SOUTH" and Grid returns 2.
			cboGrid.SelectedIndex = (settings.DefaultGrid >= 1 && settings.DefaultGrid <= cboGrid.Items.Count) ? settings.DefaultGrid - 1 : 0;
			// NumericUpDown.Value throws when set outside Minimum..Maximum, so the default is
			// clamped to 0..9999 first: 33 stays 33, -5 becomes 0 and 12000 becomes 9999.
			nudZone.Value = Math.Max(nudZone.Minimum, Math.Min(nudZone.Maximum, settings.DefaultZone));
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Grid numbers come from positions in cboGrid's Items, so reordering that list changes
		/// what Grid returns. The 0..9999 range set on nudZone also bounds the clamp in the
		/// constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlHeader = new System.Windows.Forms.Panel();
			this.lblTitle = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblGrid = new System.Windows.Forms.Label();
			this.cboGrid = new System.Windows.Forms.ComboBox();
			this.lblZone = new System.Windows.Forms.Label();
			this.nudZone = new System.Windows.Forms.NumericUpDown();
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
			this.panel1.Size = new System.Drawing.Size(222, 150);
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
			this.lblTitle.Text = "Select Grid:";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.lblGrid);
			this.panel2.Controls.Add(this.cboGrid);
			this.panel2.Controls.Add(this.lblZone);
			this.panel2.Controls.Add(this.nudZone);
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Location = new System.Drawing.Point(1, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 126);
			// 
			// lblGrid
			// 
			this.lblGrid.Location = new System.Drawing.Point(4, 6);
			this.lblGrid.Name = "lblGrid";
			this.lblGrid.Size = new System.Drawing.Size(212, 16);
			this.lblGrid.Text = "Grid:";
			// 
			// cboGrid
			// 
			this.cboGrid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGrid.Location = new System.Drawing.Point(4, 24);
			this.cboGrid.Name = "cboGrid";
			this.cboGrid.Size = new System.Drawing.Size(212, 22);
			this.cboGrid.TabIndex = 0;
			this.cboGrid.Items.AddRange(new object[] {
				"UTM NORTH",
				"UTM SOUTH",
				"BRITISH GRID",
				"IRISH GRID",
				"IRISH GRID ITM",
				"SWEDISH GRID",
				"SWISS GRID",
				"SWISS GRID LV95",
				"FINNISH GRID ZONE 1",
				"FINNISH GRID ZONE 2",
				"FINNISH GRID ZONE 3",
				"FINNISH GRID ZONE 4",
				"UTM ETRS 89",
				"LUXEMBOURG GRID",
				"UTM AMG 84",
				"UTM MGA 94",
				"AUSTRIAN GRID M28",
				"AUSTRIAN GRID M31",
				"AUSTRIAN GRID M34",
				"NZTM",
				"NZMG",
				"BELGIUM GRID",
				"FRENCH GRID ZONE 1",
				"FRENCH GRID ZONE 2",
				"FRENCH GRID ZONE 3",
				"FRENCH GRID ZONE 4",
				"FRENCH GRID RGF 93",
				"UTM ED 50",
				"DHDN",
				"SPCS 27",
				"SPCS 83",
				"UTM NAD 27",
				"UTM NAD 83",
				"DUTCH GRID",
				"ITALIAN GRID ZONE 1",
				"ITALIAN GRID ZONE 2",
				"NORWEGIAN GRID ZONE 1",
				"NORWEGIAN GRID ZONE 2",
				"NORWEGIAN GRID ZONE 3",
				"NORWEGIAN GRID ZONE 4",
				"NORWEGIAN GRID ZONE 5",
				"NORWEGIAN GRID ZONE 6",
				"NORWEGIAN GRID ZONE 7",
				"NORWEGIAN GRID ZONE 8",
				"FRENCH GRID ZONE 2 ETENDU",
				"FRENCH GRID GRAND CHAMP",
				"UTM ED 50 DENMARK",
				"SYSTEM 34",
				"SYSTEM 45",
				"SWEDEN LINKOPING"});
			// 
			// lblZone
			// 
			this.lblZone.Location = new System.Drawing.Point(4, 54);
			this.lblZone.Name = "lblZone";
			this.lblZone.Size = new System.Drawing.Size(212, 16);
			this.lblZone.Text = "Zone:";
			// 
			// nudZone
			// 
			this.nudZone.Location = new System.Drawing.Point(4, 72);
			this.nudZone.Maximum = new decimal(9999);
			this.nudZone.Minimum = new decimal(0);
			this.nudZone.Name = "nudZone";
			this.nudZone.Size = new System.Drawing.Size(72, 22);
			this.nudZone.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Align = NORSALIO.ColorButton.ButtonAlign.Center;
			this.btnOK.BackColor = System.Drawing.Color.LightBlue;
			this.btnOK.DrawGradient = true;
			this.btnOK.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
			this.btnOK.Location = new System.Drawing.Point(142, 102);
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
			this.btnCancel.Location = new System.Drawing.Point(56, 102);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
			this.btnCancel.Size = new System.Drawing.Size(72, 18);
			this.btnCancel.TabIndex = 21;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmSelectGrid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(222, 150);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimizeBox = false;
			this.Name = "frmSelectGrid";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmSelectGrid_Load);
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

		private void frmSelectGrid_Load(object sender, System.EventArgs e)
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
