/*
 * A borderless, always-on-top dialog that shows the shared waypoint prefix list in a list box and
 * lets the user add or remove prefixes, writing the list to XML when OK is pressed. The
 * constructor builds the controls and then fills the list box from the shared list. Each add or
 * remove edits that list directly and then refills the list box from it. Because the form has no
 * border, the header panel's mouse handlers let the user drag it, sharing _Dragging, _MousePos and
 * _FormPos between press, move and release.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenlaTo.Lib;

namespace ZenlaTo
{
	/// <summary>
	/// Lets the user add and remove waypoint prefixes
	/// </summary>
	internal class frmWaypointPrefixManager : System.Windows.Forms.Form
	{
		private Panel			panel1;
		private Panel			panel2;
		private Panel			pnlHeader;
		private Label			lblTitle;
		/// <summary>
		/// Pointer position in screen coordinates, taken when the header is pressed.
		/// </summary>
		private Point			_MousePos;
		/// <summary>
		/// Form location when the header is pressed, so each move is measured from the start of the
		/// drag rather than added up step by step.
		/// </summary>
		private Point			_FormPos;
		/// <summary>
		/// Shared single instance, so add and remove change the list everywhere at once, and Cancel
		/// does not roll them back.
		/// </summary>
		private XMLWaypointPrefixList	_WaypointPrefixList = XMLWaypointPrefixList.GetInstance();
		private ListBox			lbPrefix;
		private NORSALIO.ColorButton.ColorButton	btnPrefixAdd;
		private NORSALIO.ColorButton.ColorButton	btnPrefixRemove;
		/// <summary>
		/// True only between MouseDown and MouseUp on the header; MouseMove does nothing while it
		/// is false.
		/// </summary>
		private bool			_Dragging;
		private Button			btnOK;
		private Button			btnCancel;

        /// <summary>
        /// Reads and writes the header label, which stands in for the caption the borderless form
        /// lacks.
        /// </summary>
        public string Title
        {
            get{ return this.lblTitle.Text; }
            set{ this.lblTitle.Text = value; }
        }

		public frmWaypointPrefixManager()
		{
            // Must run first, because LoadPrefixList fills lbPrefix, which is created here.
            InitializeComponent();
            LoadPrefixList();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) { base.Dispose( disposing ); }
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWaypointPrefixManager));
			panel1			= new System.Windows.Forms.Panel();
			pnlHeader		= new System.Windows.Forms.Panel();
			lblTitle		= new System.Windows.Forms.Label();
			panel2			= new System.Windows.Forms.Panel();
            btnOK = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
			this.btnPrefixAdd = new NORSALIO.ColorButton.ColorButton();
			this.btnPrefixRemove = new NORSALIO.ColorButton.ColorButton();
			this.lbPrefix = new System.Windows.Forms.ListBox();
			panel1.SuspendLayout();
			pnlHeader.SuspendLayout();
			panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			panel1.BackColor = System.Drawing.Color.Black;
			panel1.Controls.Add(pnlHeader);
			panel1.Controls.Add(panel2);
			panel1.Location = new System.Drawing.Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(216, 166);
			// 
			// pnlHeader
			// 
			pnlHeader.BackColor = System.Drawing.SystemColors.ActiveCaption;
			pnlHeader.Controls.Add(lblTitle);
			pnlHeader.Location = new System.Drawing.Point(1, 1);
			pnlHeader.Name = "pnlHeader";
			pnlHeader.Size = new System.Drawing.Size(214, 21);
			pnlHeader.MouseDown +=new MouseEventHandler(this.pnlHeader_MouseDown);
			pnlHeader.MouseMove +=new MouseEventHandler(this.pnlHeader_MouseMove);
			pnlHeader.MouseUp +=new MouseEventHandler(this.pnlHeader_MouseUp);
			// 
			// lblTitle
			// 
			lblTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
			lblTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			lblTitle.Location = new System.Drawing.Point(5, 3);
			lblTitle.Name = "lblTitle";
			lblTitle.Size = new System.Drawing.Size(206, 16);
			lblTitle.Text = "Waypoint Prefix Manager";
			// 
			// panel2
			// 
			panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			panel2.BackColor = System.Drawing.Color.White;
            panel2.Controls.Add(btnOK);
            panel2.Controls.Add(btnCancel);
            panel2.Controls.Add(btnPrefixAdd);
            panel2.Controls.Add(btnPrefixRemove);
			panel2.Controls.Add(lbPrefix);
			panel2.Location = new System.Drawing.Point(1, 23);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(214, 142);
			//
            // btnOK
            //
            this.btnOK.Location = new System.Drawing.Point(111, 114);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 18);
            this.btnOK.TabIndex = 17;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);

            //
            // btnCancel
            //
            this.btnCancel.Location = new System.Drawing.Point(25, 114);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 18);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnPrefixAdd
			// 
			this.btnPrefixAdd.Align = NORSALIO.ColorButton.ButtonAlign.Left;
			this.btnPrefixAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top));
			this.btnPrefixAdd.BackColor = System.Drawing.Color.LightBlue;
			this.btnPrefixAdd.BackDownColor = System.Drawing.Color.White;
			this.btnPrefixAdd.DrawGradient = true;
			this.btnPrefixAdd.ForeColorDisabled = System.Drawing.Color.Gray;
			this.btnPrefixAdd.ForeDownColor = System.Drawing.Color.Black;
			this.btnPrefixAdd.GradientDirection = NORSALIO.ColorButton.Direction.Left2Right;
			this.btnPrefixAdd.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnPrefixAdd.Icon")));
			this.btnPrefixAdd.IconMargin = 3;
			this.btnPrefixAdd.IconShift = true;
			this.btnPrefixAdd.ImageDown = null;
			this.btnPrefixAdd.ImageUp = null;
            this.btnPrefixAdd.Location = new System.Drawing.Point(186, 31);
			this.btnPrefixAdd.Name = "btnPrefixAdd";
			this.btnPrefixAdd.Shape = NORSALIO.ColorButton.ButtonShape.Rect;
			this.btnPrefixAdd.Size = new System.Drawing.Size(22, 22);
			this.btnPrefixAdd.TabIndex = 16;
			this.btnPrefixAdd.TextShift = true;
			this.btnPrefixAdd.TransparentIcon = true;
			this.btnPrefixAdd.TransparentImage = true;
			this.btnPrefixAdd.Click += new System.EventHandler(this.btnPrefixAdd_Click);
			// 
			// btnPrefixRemove
			// 
			this.btnPrefixRemove.Align = NORSALIO.ColorButton.ButtonAlign.Left;
			this.btnPrefixRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top));
			this.btnPrefixRemove.BackColor = System.Drawing.Color.LightBlue;
			this.btnPrefixRemove.BackDownColor = System.Drawing.Color.White;
			this.btnPrefixRemove.DrawGradient = true;
			this.btnPrefixRemove.ForeColorDisabled = System.Drawing.Color.Gray;
			this.btnPrefixRemove.ForeDownColor = System.Drawing.Color.Black;
			this.btnPrefixRemove.GradientDirection = NORSALIO.ColorButton.Direction.Left2Right;
			this.btnPrefixRemove.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnPrefixRemove.Icon")));
			this.btnPrefixRemove.IconMargin = 3;
			this.btnPrefixRemove.IconShift = true;
			this.btnPrefixRemove.ImageDown = null;
			this.btnPrefixRemove.ImageUp = null;
            this.btnPrefixRemove.Location = new System.Drawing.Point(186, 59);
			this.btnPrefixRemove.Name = "btnPrefixRemove";
			this.btnPrefixRemove.Shape = NORSALIO.ColorButton.ButtonShape.Rect;
			this.btnPrefixRemove.Size = new System.Drawing.Size(22, 22);
			this.btnPrefixRemove.TabIndex = 15;
			this.btnPrefixRemove.TextShift = true;
			this.btnPrefixRemove.TransparentIcon = true;
			this.btnPrefixRemove.TransparentImage = true;
			this.btnPrefixRemove.Click += new System.EventHandler(this.btnPrefixRemove_Click);
			// 
			// lbPrefix
			// 
            this.lbPrefix.Location = new System.Drawing.Point(3, 6);
			this.lbPrefix.Name = "lbPrefix";
			this.lbPrefix.Size = new System.Drawing.Size(178, 100);
			this.lbPrefix.TabIndex = 3;
			// 
			// frmWaypointPrefixManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(216, 166);
			this.ControlBox = false;
			this.Controls.Add(panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimizeBox = false;
			this.Name = "frmWaypointPrefixManager";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmWaypointPrefixManager_Load);
			panel1.ResumeLayout(false);
			pnlHeader.ResumeLayout(false);
			panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if (this.btnOK.Text.Length > 0)
            {
                // SaveToXML is called only here; Cancel closes the form without calling it.
                _WaypointPrefixList.SaveToXML();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void frmWaypointPrefixManager_Load(object sender, System.EventArgs e)
        {
            //Center Form
            Rectangle r = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            // Centres on the primary screen, e.g. a 240x320 screen and a 216x166 form give (12,
            // 77).
            this.Location = new Point((r.Width - this.Width) / 2, (r.Height - this.Height) / 2);
        }

		private void pnlHeader_MouseDown(object sender, MouseEventArgs e)
		{
			_Dragging	= true;
			// Start and move both convert through panel1, so any fixed offset cancels out of the
			// difference taken below.
			_MousePos	= panel1.PointToScreen(new Point(e.X, e.Y));
			// Stored once per press, so every move computes the new position from this fixed
			// origin.
			_FormPos	= this.Location;
		}

		private void pnlHeader_MouseMove(object sender, MouseEventArgs e)
		{
			if (_Dragging == false)
			{
				return;
			}

			Point	currentMousePos = panel1.PointToScreen(new Point(e.X, e.Y));

			// Moves the form by how far the pointer travelled, e.g. pressed at (50,10) with the
			// form at (12,40), then moved to (60,15), puts the form at (22,45).
			this.Left   = _FormPos.X + currentMousePos.X - _MousePos.X;
			this.Top    = _FormPos.Y + currentMousePos.Y - _MousePos.Y;
		}
		private void pnlHeader_MouseUp(object sender, MouseEventArgs e)
		{
			// Ends the drag, so later moves over the header return early until the next press.
			_Dragging = false;
		}
        private void btnPrefixRemove_Click(object sender, System.EventArgs e)
        {
            // SelectedIndex is -1 when no row is selected, so Remove does nothing in that case.
            if (this.lbPrefix.SelectedIndex < 0)
            {
                return;
            }
            // List rows are rebuilt in list order, so a row index is also the index into Prefix.
            _WaypointPrefixList.Prefix.RemoveAt(this.lbPrefix.SelectedIndex);
            // Refilling also clears the selection, so a second click needs a new row to be chosen.
            LoadPrefixList();
        }

        private void LoadPrefixList()
        {
            // Clearing first keeps repeated calls from adding the same rows twice.
            this.lbPrefix.Items.Clear();
            foreach (string prefix in _WaypointPrefixList.Prefix)
            {
                this.lbPrefix.Items.Add(prefix);
            }
        }

        private void btnPrefixAdd_Click(object sender, System.EventArgs e)
        {
            frmTextInputDialog f        = new frmTextInputDialog();

            f.Title 	= "New Waypoint Prefix";
            f.Name      = "Waypoint Prefix";
            if (f.ShowDialog() == DialogResult.OK)
            {
                // The new prefix is read from f.Name only after the dialog returns OK.
                _WaypointPrefixList.Prefix.Add(f.Name);
            }
            // Reloads even after Cancel; since Prefix sorts on every add, a new entry shows in
            // sorted position, not at the end.
            LoadPrefixList();
        }
	}
}
