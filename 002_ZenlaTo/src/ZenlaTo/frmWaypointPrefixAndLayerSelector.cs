/*
 * Lets the user pick a waypoint prefix and the label layer it goes into, then stores both in the
 * shared XMLSettings. The constructor fills the prefix list from XMLWaypointPrefixList and the
 * layer list from the loaded map files that are label layers, preselecting the stored values. OK
 * writes the choices back, and Cancel leaves the settings untouched. When WaypointAutoSelectLayer
 * is set, the layer controls are hidden and OK keeps the stored layer. Centring and header
 * dragging work as in the text input dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenlaTo.Lib;

namespace ZenlaTo
{
	/// <summary>
	/// Picks the prefix for a new waypoint and, unless WaypointAutoSelectLayer is set, the loaded
	/// label layer it goes into. OK writes both choices to the settings (WaypointPrefix,
	/// WaypointLayer).
	/// </summary>
	internal class frmWaypointPrefixAndLayerSelector : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblPrefix;
		private System.Windows.Forms.ComboBox cboPrefix;
		private System.Windows.Forms.Label lblLayer;
		private System.Windows.Forms.ComboBox cboLayer;
		/// <summary>
		/// Shared settings instance, read in the constructor and written only by OK.
		/// </summary>
		private XMLSettings _Settings = XMLSettings.GetInstance();
		private NORSALIO.ColorButton.ColorButton btnOK;
		private NORSALIO.ColorButton.ColorButton btnCancel;
		private Point _MousePos;
		private Point _FormPos;
		private bool _Dragging = false;

		public frmWaypointPrefixAndLayerSelector()
		{
			InitializeComponent();
			foreach (string prefix in XMLWaypointPrefixList.GetInstance().Prefix)
			{
				cboPrefix.Items.Add(prefix);
			}
			// Text is used instead of a selection because the prefix box is editable, so a stored
			// prefix shows even when it is not in the list.
			cboPrefix.Text = _Settings.WaypointPrefix;
			foreach (MapFileInfo mapFileInfo in LoadedMapFileInfos.GetInstance())
			{
				if (mapFileInfo.IsLabelLayer) cboLayer.Items.Add(mapFileInfo.LayerName);
			}
			// IndexOf gives -1 when the stored layer is not loaded, which leaves no selection and
			// an empty cboLayer.Text.
			cboLayer.SelectedIndex = cboLayer.Items.IndexOf(_Settings.WaypointLayer);
			// One assignment shows or hides both the label and the list together.
			lblLayer.Visible = cboLayer.Visible = !_Settings.WaypointAutoSelectLayer;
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
			this.lblPrefix = new System.Windows.Forms.Label();
			this.cboPrefix = new System.Windows.Forms.ComboBox();
			this.lblLayer = new System.Windows.Forms.Label();
			this.cboLayer = new System.Windows.Forms.ComboBox();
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
			this.lblTitle.Text = "Waypoint Prefix and Layer";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.lblPrefix);
			this.panel2.Controls.Add(this.cboPrefix);
			this.panel2.Controls.Add(this.lblLayer);
			this.panel2.Controls.Add(this.cboLayer);
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Location = new System.Drawing.Point(1, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 126);
			// 
			// lblPrefix
			// 
			this.lblPrefix.Location = new System.Drawing.Point(4, 6);
			this.lblPrefix.Name = "lblPrefix";
			this.lblPrefix.Size = new System.Drawing.Size(212, 16);
			this.lblPrefix.Text = "Prefix:";
			// 
			// cboPrefix
			// 
			this.cboPrefix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.cboPrefix.Location = new System.Drawing.Point(4, 24);
			this.cboPrefix.Name = "cboPrefix";
			this.cboPrefix.Size = new System.Drawing.Size(212, 22);
			this.cboPrefix.TabIndex = 0;
			// 
			// lblLayer
			// 
			this.lblLayer.Location = new System.Drawing.Point(4, 54);
			this.lblLayer.Name = "lblLayer";
			this.lblLayer.Size = new System.Drawing.Size(212, 16);
			this.lblLayer.Text = "Layer:";
			// 
			// cboLayer
			// 
			this.cboLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLayer.Location = new System.Drawing.Point(4, 72);
			this.cboLayer.Name = "cboLayer";
			this.cboLayer.Size = new System.Drawing.Size(212, 22);
			this.cboLayer.TabIndex = 1;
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
			// frmWaypointPrefixAndLayerSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(222, 150);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimizeBox = false;
			this.Name = "frmWaypointPrefixAndLayerSelector";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmWaypointPrefixAndLayerSelector_Load);
			this.panel1.ResumeLayout(false);
			this.pnlHeader.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			_Settings.WaypointPrefix = cboPrefix.Text;
			// The layer is written only when its list was shown, matching the visibility set in
			// the constructor.
			if (!_Settings.WaypointAutoSelectLayer) _Settings.WaypointLayer = cboLayer.Text;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void frmWaypointPrefixAndLayerSelector_Load(object sender, System.EventArgs e)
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
			// E.g. a form at (400,300) with the press at (450,310) and the mouse now at (470,330)
			// moves to (420,320).
			this.Left = _FormPos.X + (newMousePos.X - _MousePos.X);
			this.Top = _FormPos.Y + (newMousePos.Y - _MousePos.Y);
		}

		private void pnlHeader_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_Dragging = false;
		}
	}
}
