/*
 * Collects the definition of a new dBase attribute column in a small borderless dialog: a name,
 * one of four types (C, N, L, D), a size and a decimal count. The chosen type decides which number
 * boxes are enabled. The read-only properties turn the controls into final values, forcing size 1
 * for logical, 8 for date and zero decimals for anything not numeric. Dragging the header panel
 * moves the form, using three fields shared by the mouse handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaTo
{
	/// <summary>
	/// Asks for the name, dBase type, field size and decimal places of a new attribute column.
	/// </summary>
	internal class frmAddAttributes : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.ComboBox cboType;
		private System.Windows.Forms.Label lblSize;
		private System.Windows.Forms.NumericUpDown nudSize;
		private System.Windows.Forms.Label lblDecimals;
		private System.Windows.Forms.NumericUpDown nudDecimals;
		private NORSALIO.ColorButton.ColorButton btnOK;
		private NORSALIO.ColorButton.ColorButton btnCancel;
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
		/// The column name
		/// </summary>
		public string AttributeName
		{
			get { return txtName.Text; }
		}
		/// <summary>
		/// The dBase type: 'C', 'N', 'L' or 'D'
		/// </summary>
		public char AttributeType
		{
			// Every list item starts with its type letter, so the first character is the code: "N
			// - Numeric" gives 'N'. This needs an item to be selected, which the constructor
			// ensures.
			get { return cboType.Text[0]; }
		}
		/// <summary>
		/// The field size; logical fields are 1 wide and dates 8
		/// </summary>
		public int AttributeFieldSize
		{
			// For C or N the size comes from nudSize, which is limited to 1..254 and starts at 50.
			get { return AttributeType == 'L' ? 1 : AttributeType == 'D' ? 8 : (int)nudSize.Value; }
		}
		/// <summary>
		/// The decimal places; only numeric fields have any
		/// </summary>
		public int AttributeDecimalPlaces
		{
			get { return AttributeType == 'N' ? (int)nudDecimals.Value : 0; }
		}

		public frmAddAttributes()
		{
			InitializeComponent();
			// Selecting the first item raises SelectedIndexChanged, so the Size and Decimals boxes
			// start in the state for type C: size enabled, decimals disabled.
			cboType.SelectedIndex = 0;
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
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblType = new System.Windows.Forms.Label();
			this.cboType = new System.Windows.Forms.ComboBox();
			this.lblSize = new System.Windows.Forms.Label();
			this.nudSize = new System.Windows.Forms.NumericUpDown();
			this.lblDecimals = new System.Windows.Forms.Label();
			this.nudDecimals = new System.Windows.Forms.NumericUpDown();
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
			this.panel1.Size = new System.Drawing.Size(222, 154);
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
			this.panel2.Controls.Add(this.lblName);
			this.panel2.Controls.Add(this.txtName);
			this.panel2.Controls.Add(this.lblType);
			this.panel2.Controls.Add(this.cboType);
			this.panel2.Controls.Add(this.lblSize);
			this.panel2.Controls.Add(this.nudSize);
			this.panel2.Controls.Add(this.lblDecimals);
			this.panel2.Controls.Add(this.nudDecimals);
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Location = new System.Drawing.Point(1, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 130);
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(4, 6);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(60, 16);
			this.lblName.Text = "Name:";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(70, 4);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(146, 21);
			this.txtName.TabIndex = 0;
			// 
			// lblType
			// 
			this.lblType.Location = new System.Drawing.Point(4, 32);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(60, 16);
			this.lblType.Text = "Type:";
			// 
			// cboType
			// 
			this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboType.Location = new System.Drawing.Point(70, 30);
			this.cboType.Name = "cboType";
			this.cboType.Size = new System.Drawing.Size(146, 22);
			this.cboType.TabIndex = 1;
			this.cboType.Items.AddRange(new object[] {
				"C - Character",
				"N - Numeric",
				"L - Logical",
				"D - Date"});
			this.cboType.SelectedIndexChanged += new System.EventHandler(this.cboType_SelectedIndexChanged);
			// 
			// lblSize
			// 
			this.lblSize.Location = new System.Drawing.Point(4, 58);
			this.lblSize.Name = "lblSize";
			this.lblSize.Size = new System.Drawing.Size(60, 16);
			this.lblSize.Text = "Size:";
			// 
			// nudSize
			// 
			this.nudSize.Location = new System.Drawing.Point(70, 56);
			this.nudSize.Maximum = new decimal(254);
			this.nudSize.Minimum = new decimal(1);
			this.nudSize.Name = "nudSize";
			this.nudSize.Size = new System.Drawing.Size(72, 22);
			this.nudSize.TabIndex = 2;
			this.nudSize.Value = new decimal(50);
			// 
			// lblDecimals
			// 
			this.lblDecimals.Location = new System.Drawing.Point(4, 84);
			this.lblDecimals.Name = "lblDecimals";
			this.lblDecimals.Size = new System.Drawing.Size(60, 16);
			this.lblDecimals.Text = "Decimals:";
			// 
			// nudDecimals
			// 
			this.nudDecimals.Location = new System.Drawing.Point(70, 82);
			this.nudDecimals.Maximum = new decimal(15);
			this.nudDecimals.Minimum = new decimal(0);
			this.nudDecimals.Name = "nudDecimals";
			this.nudDecimals.Size = new System.Drawing.Size(72, 22);
			this.nudDecimals.TabIndex = 3;
			// 
			// btnOK
			// 
			this.btnOK.Align = NORSALIO.ColorButton.ButtonAlign.Center;
			this.btnOK.BackColor = System.Drawing.Color.LightBlue;
			this.btnOK.DrawGradient = true;
			this.btnOK.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
			this.btnOK.Location = new System.Drawing.Point(142, 106);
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
			this.btnCancel.Location = new System.Drawing.Point(56, 106);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
			this.btnCancel.Size = new System.Drawing.Size(72, 18);
			this.btnCancel.TabIndex = 21;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmAddAttributes
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(222, 154);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimizeBox = false;
			this.Name = "frmAddAttributes";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmAddAttributes_Load);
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

		private void frmAddAttributes_Load(object sender, System.EventArgs e)
		{
			Rectangle r = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
			this.Location = new Point((r.Width - this.Width)/2,(r.Height - this.Height)/2);
		}

		private void cboType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			nudSize.Enabled = AttributeType == 'C' || AttributeType == 'N';
			nudDecimals.Enabled = AttributeType == 'N';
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
			// Moves the form by the mouse's screen offset since MouseDown. For example, a form at
			// (10, 50), a press at (100, 60) and the mouse now at (130, 70) put the form at (40,
			// 60).
			this.Left = _FormPos.X + (newMousePos.X - _MousePos.X);
			this.Top = _FormPos.Y + (newMousePos.Y - _MousePos.Y);
		}

		private void pnlHeader_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_Dragging = false;
		}
	}
}
