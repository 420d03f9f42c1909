/*
 * Lists the attribute columns of a DataTable in a read-only details view. Each row holds a
 * column's name, its dBase type letter, and the Length and DecimalCount stored in the column's
 * extended properties. The caller sets Title and AttributesTable before showing the form; OK
 * closes it, Load centres it, and dragging the header moves it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace ZenlaTo
{
	/// <summary>
	/// Shows the attribute columns of a table read-only: name, dBase type, field size and decimal
	/// places.
	/// </summary>
	internal class frmAttributesInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.ListView lvInfo;
		private NORSALIO.ColorButton.ColorButton btnOK;
		private Point _MousePos;
		private Point _FormPos;
		private bool _Dragging = false;

		/// <summary>
		/// Gets or Sets the form title
		/// </summary>
		public string Title
		{
			get { return lblTitle.Text; }
			set { lblTitle.Text = value; }
		}
		/// <summary>
		/// Sets the table whose columns are listed
		/// </summary>
		public DataTable AttributesTable
		{
			set
			{
				// Clearing first means a second assigned table replaces the rows instead of adding
				// to them; value must not be null.
				lvInfo.Items.Clear();
				foreach (DataColumn col in value.Columns)
				{
					// The shape ID column is the program's own, not an attribute.
					if (col.ColumnName == ZenlaTo.Lib.MapFileInfo.MapShapeIDField) continue;
					// The type letter comes from the column's .NET data type, while size and
					// decimals come from extended properties. A missing property converts to an
					// empty cell rather than failing.
					lvInfo.Items.Add(new ListViewItem(new string[] {
						col.ColumnName,
						Geotools.IO.DbaseFieldDescriptor.GetDbaseType(col.DataType).ToString(),
						Convert.ToString(col.ExtendedProperties["Length"]),
						Convert.ToString(col.ExtendedProperties["DecimalCount"])}));
				}
			}
		}

		public frmAttributesInfo()
		{
			InitializeComponent();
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
			this.lvInfo = new System.Windows.Forms.ListView();
			this.btnOK = new NORSALIO.ColorButton.ColorButton();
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
			this.panel1.Size = new System.Drawing.Size(222, 204);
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
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.lvInfo);
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Location = new System.Drawing.Point(1, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 180);
			// 
			// lvInfo
			// 
			this.lvInfo.Columns.Add("Name", 90, System.Windows.Forms.HorizontalAlignment.Left);
			this.lvInfo.Columns.Add("Type", 38, System.Windows.Forms.HorizontalAlignment.Left);
			this.lvInfo.Columns.Add("Size", 38, System.Windows.Forms.HorizontalAlignment.Left);
			this.lvInfo.Columns.Add("Dec.", 38, System.Windows.Forms.HorizontalAlignment.Left);
			this.lvInfo.FullRowSelect = true;
			this.lvInfo.Location = new System.Drawing.Point(4, 4);
			this.lvInfo.Name = "lvInfo";
			this.lvInfo.Size = new System.Drawing.Size(212, 148);
			this.lvInfo.TabIndex = 0;
			this.lvInfo.View = System.Windows.Forms.View.Details;
			// 
			// btnOK
			// 
			this.btnOK.Align = NORSALIO.ColorButton.ButtonAlign.Center;
			this.btnOK.BackColor = System.Drawing.Color.LightBlue;
			this.btnOK.DrawGradient = true;
			this.btnOK.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
			this.btnOK.Location = new System.Drawing.Point(74, 156);
			this.btnOK.Name = "btnOK";
			this.btnOK.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
			this.btnOK.Size = new System.Drawing.Size(72, 18);
			this.btnOK.TabIndex = 20;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmAttributesInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(222, 204);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimizeBox = false;
			this.Name = "frmAttributesInfo";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmAttributesInfo_Load);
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

		private void frmAttributesInfo_Load(object sender, System.EventArgs e)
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
			// Both points go through the same conversion, so only their difference matters and the
			// header's offset inside panel1 cancels out.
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
