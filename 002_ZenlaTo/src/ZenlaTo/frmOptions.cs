/*
 * Lists every public field of the XMLSettings instance as a row holding its name and value as
 * text, and lets the values be edited. OK converts each value back to its field's type, writes it
 * into the instance and saves the instance to XML. Rows and fields are paired by position, because
 * the constructor and OK both walk GetFields. Two more buttons open the prefix and preset managers
 * as modal dialogs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using ZenlaTo.Lib;

namespace ZenlaTo
{
	/// <summary>
	/// Tools > Options: every setting as a name/value row. OK converts the values back to the
	/// settings' types, stores them and saves the settings file. Also opens the waypoint prefix and
	/// preset attribute managers.
	/// </summary>
	internal class frmOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.DataGridView dgSettings;
		/// <summary>
		/// Instance returned by XMLSettings.GetInstance; OK writes the edited values straight into
		/// it.
		/// </summary>
		private XMLSettings _Settings = XMLSettings.GetInstance();
		private NORSALIO.ColorButton.ColorButton btnPrefixes;
		private NORSALIO.ColorButton.ColorButton btnPresets;
		private NORSALIO.ColorButton.ColorButton btnOK;
		private NORSALIO.ColorButton.ColorButton btnCancel;
		private Point _MousePos;
		private Point _FormPos;
		private bool _Dragging = false;

		public frmOptions()
		{
			InitializeComponent();
			foreach (FieldInfo field in _Settings.GetType().GetFields())
			{
				// Row i holds field i, and btnOK_Click depends on that order to pair each cell
				// with its field.
				dgSettings.Rows.Add(field.Name, field.GetValue(_Settings).ToString());
			}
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
			this.dgSettings = new System.Windows.Forms.DataGridView();
			this.btnPrefixes = new NORSALIO.ColorButton.ColorButton();
			this.btnPresets = new NORSALIO.ColorButton.ColorButton();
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
			this.panel1.Size = new System.Drawing.Size(222, 244);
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
			this.lblTitle.Text = "Options";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.dgSettings);
			this.panel2.Controls.Add(this.btnPrefixes);
			this.panel2.Controls.Add(this.btnPresets);
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Location = new System.Drawing.Point(1, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 220);
			// 
			// dgSettings
			// 
			this.dgSettings.AllowUserToAddRows = false;
			this.dgSettings.AllowUserToDeleteRows = false;
			this.dgSettings.ColumnCount = 2;
			this.dgSettings.Columns[0].HeaderText = "Setting";
			this.dgSettings.Columns[0].ReadOnly = true;
			this.dgSettings.Columns[1].HeaderText = "Value";
			this.dgSettings.Location = new System.Drawing.Point(4, 4);
			this.dgSettings.Name = "dgSettings";
			this.dgSettings.RowHeadersVisible = false;
			this.dgSettings.Size = new System.Drawing.Size(212, 162);
			this.dgSettings.TabIndex = 0;
			// 
			// btnPrefixes
			// 
			this.btnPrefixes.Align = NORSALIO.ColorButton.ButtonAlign.Center;
			this.btnPrefixes.BackColor = System.Drawing.Color.LightBlue;
			this.btnPrefixes.DrawGradient = true;
			this.btnPrefixes.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
			this.btnPrefixes.Location = new System.Drawing.Point(56, 172);
			this.btnPrefixes.Name = "btnPrefixes";
			this.btnPrefixes.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
			this.btnPrefixes.Size = new System.Drawing.Size(72, 18);
			this.btnPrefixes.TabIndex = 20;
			this.btnPrefixes.Text = "Prefixes";
			this.btnPrefixes.Click += new System.EventHandler(this.btnPrefixes_Click);
			// 
			// btnPresets
			// 
			this.btnPresets.Align = NORSALIO.ColorButton.ButtonAlign.Center;
			this.btnPresets.BackColor = System.Drawing.Color.LightBlue;
			this.btnPresets.DrawGradient = true;
			this.btnPresets.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
			this.btnPresets.Location = new System.Drawing.Point(142, 172);
			this.btnPresets.Name = "btnPresets";
			this.btnPresets.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
			this.btnPresets.Size = new System.Drawing.Size(72, 18);
			this.btnPresets.TabIndex = 21;
			this.btnPresets.Text = "Presets";
			this.btnPresets.Click += new System.EventHandler(this.btnPresets_Click);
			// 
			// btnOK
			// 
			this.btnOK.Align = NORSALIO.ColorButton.ButtonAlign.Center;
			this.btnOK.BackColor = System.Drawing.Color.LightBlue;
			this.btnOK.DrawGradient = true;
			this.btnOK.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
			this.btnOK.Location = new System.Drawing.Point(142, 196);
			this.btnOK.Name = "btnOK";
			this.btnOK.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
			this.btnOK.Size = new System.Drawing.Size(72, 18);
			this.btnOK.TabIndex = 22;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Align = NORSALIO.ColorButton.ButtonAlign.Center;
			this.btnCancel.BackColor = System.Drawing.Color.LightBlue;
			this.btnCancel.DrawGradient = true;
			this.btnCancel.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
			this.btnCancel.Location = new System.Drawing.Point(56, 196);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
			this.btnCancel.Size = new System.Drawing.Size(72, 18);
			this.btnCancel.TabIndex = 23;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmOptions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(222, 244);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimizeBox = false;
			this.Name = "frmOptions";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmOptions_Load);
			this.panel1.ResumeLayout(false);
			this.pnlHeader.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Commits any cell still being edited, so its typed text is read below.
			dgSettings.EndEdit();
			FieldInfo[] fields = _Settings.GetType().GetFields();
			object[] values = new object[fields.Length];
			// Every value is converted before any field is set, so one invalid entry leaves all
			// settings unchanged.
			for (int i = 0; i < fields.Length; i++)
			{
				// Converted as LoadFromXML does, so what is saved here reads back the same.
				try
				{
					// For example, "True" in a bool row becomes true, while "abc" in an int row
					// throws and stops the save.
					values[i] = Convert.ChangeType(Convert.ToString(dgSettings.Rows[i].Cells[1].Value), fields[i].FieldType, CultureInfo.CurrentCulture);
				}
				catch (Exception)
				{
					MessageBox.Show("Invalid value for " + fields[i].Name + ".", "ZenlaTo");
					return;
				}
			}
			for (int i = 0; i < fields.Length; i++)
			{
				fields[i].SetValue(_Settings, values[i]);
			}
			// The file is saved only after every field has been set, so it receives the complete
			// edited set.
			_Settings.SaveToXML();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void frmOptions_Load(object sender, System.EventArgs e)
		{
			Rectangle r = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
			this.Location = new Point((r.Width - this.Width)/2,(r.Height - this.Height)/2);
		}

		private void btnPrefixes_Click(object sender, System.EventArgs e)
		{
			new frmWaypointPrefixManager().ShowDialog();
		}

		private void btnPresets_Click(object sender, System.EventArgs e)
		{
			new frmPresetAttributeManager().ShowDialog();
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
