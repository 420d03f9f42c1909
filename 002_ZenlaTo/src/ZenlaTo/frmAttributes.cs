/*
 * Shows a borderless, always-on-top dialog for viewing and editing a DataTable of map shape
 * attributes. A DataGrid shows the rows, a drop-down lists the column names, and buttons add or
 * remove columns or open an info view on a copy of the table. The caller must set AttributesTable
 * before showing the form, because the setter binds the grid and Load fills the drop-down from
 * that same table. Every column change rebinds the grid and refills the drop-down so both keep
 * matching the table. Clicking a grid cell opens an edit dialog whose result is written back to
 * that cell, and dragging the header panel moves the window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZenlaTo.Lib;
using Geotools.IO;

namespace ZenlaTo
{
	/// <summary>
	/// Summary description for frmAttributes.
	/// </summary>
	internal class frmAttributes : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Label lblTitle;
		/// <summary>
		/// The table is held by reference, so column adds, removes and cell edits here change the
		/// caller's table directly.
		/// </summary>
		private DataTable _AttributesTable;
		/// <summary>
		/// Screen point of the cursor when a header drag starts; together with _FormPos it gives
		/// the offset applied on each mouse move.
		/// </summary>
		private Point _MousePos;
		private Point _FormPos;
		private System.Windows.Forms.DataGrid dgAttributes;
		private System.Windows.Forms.Panel pnlAttributes;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.ComboBox cboAttributes;
		private System.Windows.Forms.Label label1;
		private NORSALIO.ColorButton.ColorButton btnAddAttribute;
		private NORSALIO.ColorButton.ColorButton btnRemoveAttribute;
		private NORSALIO.ColorButton.ColorButton btnInfo;
		/// <summary>
		/// True only between a mouse down and a mouse up on the header; mouse moves outside that
		/// span are ignored.
		/// </summary>
		private bool _Dragging = false;
		/// <summary>
		/// This property hides the form's own Name, so the designer's this.Name assignment in
		/// InitializeComponent lands here and it starts as the form's type name.
		/// </summary>
		private string _Name = "";

		/// <summary>
		/// Name of the dialog
		/// </summary>
		public string Name
		{		
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}

		}
		/// <summary>
		/// Gets or Sets the Attribute Table
		/// </summary>
		public DataTable AttributesTable
		{
			get
			{
				return _AttributesTable;
			}
			set
			{
				// Each assignment rebinds the grid at once, so a table set here shows its rows
				// even before Load runs.
				_AttributesTable = value;
				SetGridDataSource();
			}
		}
		/// <summary>
		/// Gets or Sets the form title
		/// </summary>
		public string Title
		{
			get
			{
				return lblTitle.Text;
			}
			set
			{
				lblTitle.Text = value;
			}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public frmAttributes()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAttributes));
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlHeader = new System.Windows.Forms.Panel();
			this.lblTitle = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnInfo = new NORSALIO.ColorButton.ColorButton();
			this.label1 = new System.Windows.Forms.Label();
			this.pnlAttributes = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.btnAddAttribute = new NORSALIO.ColorButton.ColorButton();
			this.btnRemoveAttribute = new NORSALIO.ColorButton.ColorButton();
			this.cboAttributes = new System.Windows.Forms.ComboBox();
			this.dgAttributes = new System.Windows.Forms.DataGrid();
			this.panel1.SuspendLayout();
			this.pnlHeader.SuspendLayout();
			this.panel2.SuspendLayout();
			this.pnlAttributes.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.btnOK.Location = new System.Drawing.Point(142, 198);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 18);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.btnCancel.Location = new System.Drawing.Point(56, 198);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 18);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right)); 
			this.panel1.BackColor = System.Drawing.Color.Black;
			this.panel1.Controls.Add(this.pnlHeader);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(222, 244);
			// 
			// pnlHeader
			// 
			this.pnlHeader.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)); 
			this.pnlHeader.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.pnlHeader.Controls.Add(this.lblTitle);
			this.pnlHeader.Location = new System.Drawing.Point(1, 1);
			this.pnlHeader.Name = "pnlHeader";
			this.pnlHeader.Size = new System.Drawing.Size(220, 21);
			this.pnlHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseMove);
			this.pnlHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseDown);
			this.pnlHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseUp);
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)); 
			this.lblTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.lblTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lblTitle.Location = new System.Drawing.Point(5, 3);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(212, 16);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right)); 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.btnInfo);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.pnlAttributes);
			this.panel2.Controls.Add(this.dgAttributes);
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Location = new System.Drawing.Point(1, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 220);
			// 
			// btnInfo
			// 
			this.btnInfo.Align = NORSALIO.ColorButton.ButtonAlign.Center;
			this.btnInfo.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnInfo.BackColor = System.Drawing.Color.LightBlue;
			this.btnInfo.BackDownColor = System.Drawing.Color.White;
			this.btnInfo.DrawGradient = true;
			this.btnInfo.ForeColorDisabled = System.Drawing.Color.Gray;
			this.btnInfo.ForeDownColor = System.Drawing.Color.Black;
			this.btnInfo.GradientDirection = NORSALIO.ColorButton.Direction.LeftToRight;
			this.btnInfo.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnInfo.Icon")));
			this.btnInfo.IconMargin = 3;
			this.btnInfo.IconShift = true;
			this.btnInfo.ImageDown = null;
			this.btnInfo.ImageUp = null;
			this.btnInfo.Location = new System.Drawing.Point(4, 195);
			this.btnInfo.Name = "btnInfo";
			this.btnInfo.Shape = NORSALIO.ColorButton.ButtonShape.Ractangle;
			this.btnInfo.Size = new System.Drawing.Size(22, 22);
			this.btnInfo.TabIndex = 17;
			this.btnInfo.TextShift = true;
			this.btnInfo.TransparentIcon = true;
			this.btnInfo.TransparentImage = true;
			this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.label1.Location = new System.Drawing.Point(7, 147);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(62, 15);
			this.label1.Text = "Attributes:";
			// 
			// pnlAttributes
			// 
			this.pnlAttributes.BackColor = System.Drawing.Color.DarkGray;
			this.pnlAttributes.Controls.Add(this.panel4);
			this.pnlAttributes.Location = new System.Drawing.Point(3, 153);
			this.pnlAttributes.Name = "pnlAttributes";
			this.pnlAttributes.Size = new System.Drawing.Size(214, 40);
			// 
			// panel4
			// 
			this.panel4.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right)); 
			this.panel4.Controls.Add(this.btnAddAttribute);
			this.panel4.Controls.Add(this.btnRemoveAttribute);
			this.panel4.Controls.Add(this.cboAttributes);
			this.panel4.Location = new System.Drawing.Point(1, 1);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(212, 38);
			// 
			// btnAddAttribute
			// 
			this.btnAddAttribute.Align = NORSALIO.ColorButton.ButtonAlign.Center;
			this.btnAddAttribute.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnAddAttribute.BackColor = System.Drawing.Color.LightBlue;
			this.btnAddAttribute.BackDownColor = System.Drawing.Color.White;
			this.btnAddAttribute.DrawGradient = true;
			this.btnAddAttribute.ForeColorDisabled = System.Drawing.Color.Gray;
			this.btnAddAttribute.ForeDownColor = System.Drawing.Color.Black;
			this.btnAddAttribute.GradientDirection = NORSALIO.ColorButton.Direction.LeftToRight;
			this.btnAddAttribute.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnAddAttribute.Icon")));
			this.btnAddAttribute.IconMargin = 3;
			this.btnAddAttribute.IconShift = true;
			this.btnAddAttribute.ImageDown = null;
			this.btnAddAttribute.ImageUp = null;
			this.btnAddAttribute.Location = new System.Drawing.Point(161, 10);
			this.btnAddAttribute.Name = "btnAddAttribute";
			this.btnAddAttribute.Shape = NORSALIO.ColorButton.ButtonShape.Ractangle;
			this.btnAddAttribute.Size = new System.Drawing.Size(22, 22);
			this.btnAddAttribute.TabIndex = 16;
			this.btnAddAttribute.TextShift = true;
			this.btnAddAttribute.TransparentIcon = true;
			this.btnAddAttribute.TransparentImage = true;
			this.btnAddAttribute.Click += new System.EventHandler(this.btnAddAttribute_Click);
			// 
			// btnRemoveAttribute
			// 
			this.btnRemoveAttribute.Align = NORSALIO.ColorButton.ButtonAlign.Center;
			this.btnRemoveAttribute.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnRemoveAttribute.BackColor = System.Drawing.Color.LightBlue;
			this.btnRemoveAttribute.BackDownColor = System.Drawing.Color.White;
			this.btnRemoveAttribute.DrawGradient = true;
			this.btnRemoveAttribute.ForeColorDisabled = System.Drawing.Color.Gray;
			this.btnRemoveAttribute.ForeDownColor = System.Drawing.Color.Black;
			this.btnRemoveAttribute.GradientDirection = NORSALIO.ColorButton.Direction.LeftToRight;
			this.btnRemoveAttribute.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnRemoveAttribute.Icon")));
			this.btnRemoveAttribute.IconMargin = 3;
			this.btnRemoveAttribute.IconShift = true;
			this.btnRemoveAttribute.ImageDown = null;
			this.btnRemoveAttribute.ImageUp = null;
			this.btnRemoveAttribute.Location = new System.Drawing.Point(187, 10);
			this.btnRemoveAttribute.Name = "btnRemoveAttribute";
			this.btnRemoveAttribute.Shape = NORSALIO.ColorButton.ButtonShape.Ractangle;
			this.btnRemoveAttribute.Size = new System.Drawing.Size(22, 22);
			this.btnRemoveAttribute.TabIndex = 15;
			this.btnRemoveAttribute.TextShift = true;
			this.btnRemoveAttribute.TransparentIcon = true;
			this.btnRemoveAttribute.TransparentImage = true;
			this.btnRemoveAttribute.Click += new System.EventHandler(this.btnRemoveAttribute_Click);
			// 
			// cboAttributes
			// 
			this.cboAttributes.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.cboAttributes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAttributes.Location = new System.Drawing.Point(3, 10);
			this.cboAttributes.Name = "cboAttributes";
			this.cboAttributes.Size = new System.Drawing.Size(152, 22);
			this.cboAttributes.TabIndex = 7;
			// 
			// dgAttributes
			// 
			this.dgAttributes.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.dgAttributes.Location = new System.Drawing.Point(3, 3);
			this.dgAttributes.Name = "dgAttributes";
			this.dgAttributes.Size = new System.Drawing.Size(214, 144);
			this.dgAttributes.TabIndex = 3;
			this.dgAttributes.Click += new System.EventHandler(this.dgAttributes_Click);
			// 
			// frmAttributes
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi; 
			this.ClientSize = new System.Drawing.Size(222, 244);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimizeBox = false;
			this.Name = "frmAttributes";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmAttributes_Load);
			this.panel1.ResumeLayout(false);
			this.pnlHeader.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.pnlAttributes.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Sets the datasource for the grid
		/// </summary>
		private void SetGridDataSource()
		{
			AppLog.WriteLine("Apply data to grid");
			// The table passed in must contain the shape ID column. It stays in the grid's column
			// layout (a Hidden mapping would drop its column style), so grid column numbers are
			// the table's column indexes, as dgAttributes_Click expects.
			dgAttributes.DataSource = _AttributesTable;

			// A fresh style is built on each call and the old ones are cleared, so a removed
			// column leaves no stale column style behind.
			DataGridTableStyle myGridTable = new DataGridTableStyle();
			dgAttributes.TableStyles.Clear();
			dgAttributes.TableStyles.Add(myGridTable);
			// The column styles are filled from the table already bound as DataSource, so the
			// style is added after binding. Width 0 hides the shape ID column in the grid.
			myGridTable.GridColumnStyles[MapFileInfo.MapShapeIDField].Width = 0;
		}
		/// <summary>
		/// Handles the OK button click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if(btnOK.Text.Length>0)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}
		/// <summary>
		/// Handles cancel button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Closing with Cancel keeps any column or cell changes already made to the shared
			// table; only the returned result differs.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		/// <summary>
		/// Handles form load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmAttributes_Load(object sender, System.EventArgs e)
		{
			// Centres the form on the primary screen, e.g. a 1920x1080 screen and this 222x244
			// form give the location (849, 418).
			Rectangle r = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
			this.Location = new Point((r.Width - this.Width)/2,(r.Height - this.Height)/2);

			// Needs AttributesTable to be set first, because the drop-down is built from its
			// columns.
			this.FillAttributesCombo();
		}
		/// <summary>
		/// Fills the combo drop down control
		/// </summary>
		private void FillAttributesCombo()
		{
			cboAttributes.Items.Clear();
			// The shape ID column is left out, so it can be neither chosen nor removed.
			foreach(DataColumn col in _AttributesTable.Columns)
			{
				if(col.ColumnName != MapFileInfo.MapShapeIDField) cboAttributes.Items.Add(col.ColumnName);
			}
			// With no other columns the selection stays at -1, which the remove handler treats as
			// nothing to remove.
			if(cboAttributes.Items.Count>0)
			{
				cboAttributes.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// Handles mouse down on the dialog header
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pnlHeader_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_Dragging = true;
			// The press point and the form location are both kept in screen coordinates, and only
			// the later difference is used, so converting through panel1 rather than the header
			// adds a fixed offset that cancels out.
			_MousePos = panel1.PointToScreen(new Point(e.X,e.Y)); 
			_FormPos = this.Location;
		}
		/// <summary>
		/// Handles mouse move on the dialog header
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pnlHeader_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(_Dragging==false) return;
			Point newMousePos = panel1.PointToScreen(new Point(e.X,e.Y));
			// Example: a form at (100,100), a press at screen (150,110) and the cursor now at
			// (170,105) move the form to (120,95).
			this.Left = _FormPos.X + (newMousePos.X - _MousePos.X);
			this.Top = _FormPos.Y + (newMousePos.Y - _MousePos.Y);
		}
		/// <summary>
		/// Handles mouse up on the dialog header
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pnlHeader_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_Dragging = false;
		}
		/// <summary>
		/// Handles Delete Attribute button click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRemoveAttribute_Click(object sender, System.EventArgs e)
		{
			// Only a listed attribute can be removed; an empty list offers none.
			if(cboAttributes.SelectedIndex < 0) return;
			// Cancel in the confirmation ends here; OK goes on to drop the column together with
			// all its values.
			if(MessageBox.Show("Remove attribute: \n" + this.cboAttributes.Text + "?","ZenlaTo",System.Windows.Forms.MessageBoxButtons.OKCancel,System.Windows.Forms.MessageBoxIcon.Question,System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Cancel) return;
			AppLog.WriteLine("Remove attribute: " + this.cboAttributes.Text);
			_AttributesTable.Columns.Remove(cboAttributes.Text);
			// The grid is rebound before the drop-down is refilled, so its column styles are
			// rebuilt without the removed column.
			SetGridDataSource();
			this.FillAttributesCombo();
		}
		/// <summary>
		/// Handles Add Attribute button click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAddAttribute_Click(object sender, System.EventArgs e)
		{		
			// The using declaration disposes the dialog when this handler returns, on every exit
			// path.
			using var f = new frmAddAttributes{Title = "New Attribute:"};
			var r = f.ShowDialog();
			if(r == DialogResult.Cancel) return;
			// A blank or whitespace-only name is rejected, but the duplicate check and the new
			// column use the name untrimmed, so surrounding spaces are kept.
			if(f.AttributeName.Trim().Length==0)
			{
				MessageBox.Show("Attributes must have a name.\nAttribute not created.","ZenlaTo");
				return;
			}
			// Names are compared as exact strings; a match ends the handler without adding
			// anything.
			foreach(DataColumn col in AttributesTable.Columns)
			{
				if(f.AttributeName == col.ColumnName)
				{
					MessageBox.Show("Attribute: '" + f.AttributeName + "' already exists.","ZenlaTo",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
					return;
				}
			}
			// The dBase type letter from the dialog picks the .NET type of the column through
			// DbaseFieldDescriptor.
			var c = new DataColumn(
				f.AttributeName,
				DbaseFieldDescriptor.GetSystemType(f.AttributeType));
			// Add default values and dbfHeader values
			if(f.AttributeType=='C')
			{
				// Each known type letter gets a default that fills existing and new rows: empty
				// text, 0, false or the current time; any other letter gets no default.
				AppLog.WriteLine("New Attribute; Name: " + f.AttributeName + "; Type: 'C'");
				c.DefaultValue = "";
			}
			else if(f.AttributeType=='N')	// Numeric
			{
				AppLog.WriteLine("New Attribute; Name: " + f.AttributeName + "; Type: 'N'");
				c.DefaultValue = 0;
			}
			else if(f.AttributeType=='L')	// Logical
			{
				AppLog.WriteLine("New Attribute; Name: " + f.AttributeName + "; Type: 'L'");
				c.DefaultValue = false;
			}
			else if(f.AttributeType=='D')
			{
				AppLog.WriteLine("New Attribute; Name: " + f.AttributeName + "; Type: 'D'");
				c.DefaultValue = DateTime.Now;
			}
			AppLog.WriteLine("New Attribute; Length:" + f.AttributeFieldSize);
			AppLog.WriteLine("New Attribute; DecimalCount:" + f.AttributeDecimalPlaces);
			// Field size and decimal count travel with the column as extended properties, whatever
			// the type letter is.
			c.ExtendedProperties.Add("Length", f.AttributeFieldSize);
			c.ExtendedProperties.Add("DecimalCount", f.AttributeDecimalPlaces);
			_AttributesTable.Columns.Add(c);

			// The drop-down is refilled before the grid is rebound, the reverse of the remove
			// path; both only read the table, so the order does not change the result.
			this.FillAttributesCombo();
			SetGridDataSource();
		}
		/// <summary>
		/// Handles the Info button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnInfo_Click(object sender, System.EventArgs e)
		{
			using frmAttributesInfo f = new frmAttributesInfo();
			// The info dialog gets its own copy of the table's structure and rows, so nothing done
			// there reaches the table edited here.
			f.AttributesTable = _AttributesTable.Copy();
			f.Title = "Attributes Info";
			f.ShowDialog();
		}
		/// <summary>
		/// Handles Grid item click, Open the Edit form
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgAttributes_Click(object sender, System.EventArgs e)
		{
			// A click on the hidden shape ID column opens no editor. Any exception, such as a
			// number that double.Parse cannot read, is only logged, and the cell keeps its old
			// value.
			try
			{
				// Get the attributes Table Column Collection
		
				if(_AttributesTable.Columns[dgAttributes.CurrentCell.ColumnNumber].ColumnName == MapFileInfo.MapShapeIDField) return;
				using var f = new frmEditAttributes();
				f.Title = "Edit: " + _AttributesTable.Columns[dgAttributes.CurrentCell.ColumnNumber].ColumnName + "; Row: " + Convert.ToString(dgAttributes.CurrentCell.RowNumber+1);
				// The grid row number indexes the table's default view, which is what the grid
				// shows, so it is mapped through DefaultView to the underlying row for both the
				// read and the later write.
				f.AttributeValue = _AttributesTable.DefaultView[dgAttributes.CurrentCell.RowNumber].Row[dgAttributes.CurrentCell.ColumnNumber];
				// The column's .NET type is turned back into a dBase letter, which later decides
				// how the edited value is converted.
				f.AttributeType = DbaseFieldDescriptor.GetDbaseType(_AttributesTable.Columns[dgAttributes.CurrentCell.ColumnNumber].DataType);
				f.AttributeName = _AttributesTable.Columns[dgAttributes.CurrentCell.ColumnNumber].ColumnName;
				AppLog.WriteLine("Edit Attribute: " + f.AttributeName + "; Type: " + f.AttributeType);
				if(f.ShowDialog()==DialogResult.Cancel) return;
		
				// Text is stored as a string, dates and logicals are cast directly, and numbers go
				// through text, so "3.5" becomes the double 3.5; any other letter writes nothing.
				if(f.AttributeType=='C')
				{
					_AttributesTable.DefaultView[dgAttributes.CurrentCell.RowNumber].Row[dgAttributes.CurrentCell.ColumnNumber] = f.AttributeValue.ToString();
				}
				else if(f.AttributeType=='D')
				{
					_AttributesTable.DefaultView[dgAttributes.CurrentCell.RowNumber].Row[dgAttributes.CurrentCell.ColumnNumber] = (DateTime)f.AttributeValue;
				}
				else if(f.AttributeType=='N') // Numeric
				{
					_AttributesTable.DefaultView[dgAttributes.CurrentCell.RowNumber].Row[dgAttributes.CurrentCell.ColumnNumber] = double.Parse(f.AttributeValue.ToString());
				}
				else if(f.AttributeType=='L') // Logical
				{
					_AttributesTable.DefaultView[dgAttributes.CurrentCell.RowNumber].Row[dgAttributes.CurrentCell.ColumnNumber] = (bool)f.AttributeValue;
				}
			}
			catch(System.Exception ex)
			{
				AppLog.WriteLine("Error: Edit Attributes Grid: " + ex.Message);
			}
		}
		#endregion
	}
}
