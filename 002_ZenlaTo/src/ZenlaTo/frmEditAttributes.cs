/*
 * Edits a single attribute value in a borderless dialog that shows a text box, a check box or a
 * date picker depending on the dBase type. The caller sets AttributeName, AttributeType and
 * AttributeValue before showing it, because the Load handler reads all three to choose and fill
 * the editor. On OK the value is replaced by a typed result built from the visible editor. Cancel
 * leaves the value that was passed in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaTo
{
	/// <summary>
	/// Edits one attribute value. The editor matches the dBase type, and after OK AttributeValue is
	/// a string (C), double (N), bool (L) or DateTime (D).
	/// </summary>
	internal class frmEditAttributes : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtValue;
		private System.Windows.Forms.CheckBox chkValue;
		private System.Windows.Forms.DateTimePicker dtpValue;
		private object _AttributeValue;
		private char _AttributeType;
		private string _AttributeName = "";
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
		/// The attribute (column) name
		/// </summary>
		public string AttributeName
		{
			get { return _AttributeName; }
			set { _AttributeName = value; }
		}
		/// <summary>
		/// The dBase type: 'C', 'N', 'L' or 'D'
		/// </summary>
		public char AttributeType
		{
			get { return _AttributeType; }
			set { _AttributeType = value; }
		}
		/// <summary>
		/// The value: the cell value in, the edited value out
		/// </summary>
		public object AttributeValue
		{
			get { return _AttributeValue; }
			set { _AttributeValue = value; }
		}

		public frmEditAttributes()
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
			this.lblName = new System.Windows.Forms.Label();
			this.txtValue = new System.Windows.Forms.TextBox();
			this.chkValue = new System.Windows.Forms.CheckBox();
			this.dtpValue = new System.Windows.Forms.DateTimePicker();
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
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.lblName);
			this.panel2.Controls.Add(this.txtValue);
			this.panel2.Controls.Add(this.chkValue);
			this.panel2.Controls.Add(this.dtpValue);
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Location = new System.Drawing.Point(1, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 84);
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(4, 6);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(212, 16);
			this.lblName.Text = "";
			// 
			// txtValue
			// 
			this.txtValue.Location = new System.Drawing.Point(4, 24);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(212, 21);
			this.txtValue.TabIndex = 0;
			// 
			// chkValue
			// 
			this.chkValue.Location = new System.Drawing.Point(4, 24);
			this.chkValue.Name = "chkValue";
			this.chkValue.Size = new System.Drawing.Size(212, 21);
			this.chkValue.TabIndex = 0;
			// 
			// dtpValue
			// 
			this.dtpValue.Location = new System.Drawing.Point(4, 24);
			this.dtpValue.Name = "dtpValue";
			this.dtpValue.Size = new System.Drawing.Size(212, 21);
			this.dtpValue.TabIndex = 0;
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
			// frmEditAttributes
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(222, 108);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimizeBox = false;
			this.Name = "frmEditAttributes";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmEditAttributes_Load);
			this.panel1.ResumeLayout(false);
			this.pnlHeader.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (_AttributeType == 'N')
			{
				double number;
				// Parsing uses the current culture. An empty or non-numeric entry such as "abc"
				// shows a message and returns, so the form stays open and the old value is kept;
				// "3.5" is stored as the double 3.5.
				if (!double.TryParse(txtValue.Text, out number))
				{
					MessageBox.Show("Please enter a number.", "ZenlaTo");
					return;
				}
				_AttributeValue = number;
			}
			else if (_AttributeType == 'L')
			{
				_AttributeValue = chkValue.Checked;
			}
			else if (_AttributeType == 'D')
			{
				_AttributeValue = dtpValue.Value;
			}
			else
			{
				// Type C and any other letter keep the raw text.
				_AttributeValue = txtValue.Text;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void frmEditAttributes_Load(object sender, System.EventArgs e)
		{
			Rectangle r = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
			this.Location = new Point((r.Width - this.Width)/2,(r.Height - this.Height)/2);
			lblName.Text = _AttributeName + ":";
			// All three editors sit at the same position, so only one is made visible: the text
			// box for C, N or any other letter.
			txtValue.Visible = _AttributeType != 'L' && _AttributeType != 'D';
			chkValue.Visible = _AttributeType == 'L';
			dtpValue.Visible = _AttributeType == 'D';
			txtValue.Text = Convert.ToString(_AttributeValue);
			// Only a boolean true ticks the box; null, DBNull or any other type leaves it
			// unticked.
			chkValue.Checked = _AttributeValue is bool && (bool)_AttributeValue;
			// Assigning a date outside the picker's range would throw, so out-of-range dates and
			// non-dates leave the picker at its own default.
			if (_AttributeValue is DateTime && (DateTime)_AttributeValue >= DateTimePicker.MinimumDateTime && (DateTime)_AttributeValue <= DateTimePicker.MaximumDateTime)
			{
				dtpValue.Value = (DateTime)_AttributeValue;
			}
		}

		private void pnlHeader_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_Dragging = true;
			// Starts a drag by keeping the mouse-down point in screen coordinates and the form's
			// location, so MouseMove can add the offset.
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
