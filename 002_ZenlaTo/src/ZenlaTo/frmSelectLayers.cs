/*
 * Lets the user choose map files or folders from a tree in a borderless, topmost dialog. The
 * caller sets DefaultPath, Filter, ShowFiles and MultiSelect on the public expLayers, then calls
 * InitializeDirectoryTree before showing the form, since the tree is built only there. On OK,
 * SelectFiles copies the paths of the ticked or selected entries into FileNames for the caller to
 * read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.IO;

namespace ZenlaTo
{
	/// <summary>
	/// Picks map files (layers or images) under a folder. FileNames in expLayers holds the full
	/// paths chosen with OK; it stays empty on Cancel.
	/// </summary>
	internal class frmSelectLayers : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Label lblTitle;
		public FileExplorer expLayers;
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

		public frmSelectLayers()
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
			this.expLayers = new FileExplorer();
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
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.expLayers);
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Location = new System.Drawing.Point(1, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 220);
			// 
			// expLayers
			// 
			this.expLayers.Location = new System.Drawing.Point(4, 4);
			this.expLayers.Name = "expLayers";
			this.expLayers.Size = new System.Drawing.Size(212, 186);
			this.expLayers.TabIndex = 0;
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
			this.btnCancel.Location = new System.Drawing.Point(56, 196);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
			this.btnCancel.Size = new System.Drawing.Size(72, 18);
			this.btnCancel.TabIndex = 21;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmSelectLayers
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(222, 244);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimizeBox = false;
			this.Name = "frmSelectLayers";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmSelectLayers_Load);
			this.panel1.ResumeLayout(false);
			this.pnlHeader.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The paths are collected before closing, so FileNames is ready when the dialog
			// returns; Cancel skips this and leaves the list as it was.
			expLayers.SelectFiles();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void frmSelectLayers_Load(object sender, System.EventArgs e)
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

	/// <summary>
	/// Tree of the folders and (with ShowFiles) the files matching Filter under DefaultPath. With
	/// MultiSelect the files are ticked, otherwise one is selected.
	/// </summary>
	internal class FileExplorer : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TreeView tvFiles;
		/// <summary>
		/// FileNames hands out this same list object, so a reference kept by the caller is cleared
		/// and refilled by each SelectFiles call.
		/// </summary>
		private ArrayList _FileNames = new ArrayList();

		/// <summary>
		/// An empty or missing path leaves the tree empty, since InitializeDirectoryTree checks
		/// Directory.Exists first.
		/// </summary>
		public string DefaultPath { get; set; } = "";
		public bool ShowFiles { get; set; }
		public bool MultiSelect { get; set; }
		/// <summary>
		/// Patterns separated by ';', e.g. "*.shp;*.kml"
		/// </summary>
		public string Filter { get; set; } = "*.*";
		/// <summary>
		/// The chosen full paths, each beginning with DefaultPath; empty when nothing was chosen
		/// </summary>
		public ArrayList FileNames
		{
			get { return _FileNames; }
		}

		public FileExplorer()
		{
			this.tvFiles = new System.Windows.Forms.TreeView();
			this.tvFiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvFiles.Sorted = true;
			this.Controls.Add(this.tvFiles);
		}

		/// <summary>
		/// Fills the tree from DefaultPath
		/// </summary>
		public void InitializeDirectoryTree()
		{
			// Checkboxes follow MultiSelect only at this point, so set MultiSelect before calling
			// this. SelectFiles reads the same flag to choose between ticks and the selection.
			tvFiles.CheckBoxes = MultiSelect;
			tvFiles.Nodes.Clear();
			if (Directory.Exists(DefaultPath)) AddEntries(tvFiles.Nodes, DefaultPath);
		}

		private void AddEntries(TreeNodeCollection nodes, string dir)
		{
			// The whole folder tree under the path is walked at once, with folders added before
			// files. Exceptions from the Directory calls are not caught here and reach the caller.
			foreach (string subDir in Directory.GetDirectories(dir))
			{
				TreeNode node = nodes.Add(Path.GetFileName(subDir));
				node.Tag = subDir;
				AddEntries(node.Nodes, subDir);
			}
			if (!ShowFiles) return;
			// For example, "*.shp; *.kml" splits into "*.shp" and " *.kml", and Trim turns the
			// second into "*.kml". A file matching two patterns gets one node per pattern.
			foreach (string pattern in Filter.Split(';'))
			{
				foreach (string file in Directory.GetFiles(dir, pattern.Trim()))
				{
					nodes.Add(Path.GetFileName(file)).Tag = file;
				}
			}
		}

		/// <summary>
		/// Puts the ticked files (MultiSelect) or the selected file into FileNames
		/// </summary>
		internal void SelectFiles()
		{
			// Cleared first so that pressing OK again does not pile up earlier choices.
			_FileNames.Clear();
			if (MultiSelect) AddChecked(tvFiles.Nodes);
			else if (tvFiles.SelectedNode != null) AddFile(tvFiles.SelectedNode);
		}

		private void AddChecked(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Checked) AddFile(node);
				// Children are visited whether or not the parent is ticked, because ticking a
				// folder node does not tick what it contains.
				AddChecked(node.Nodes);
			}
		}

		/// <summary>
		/// File.Exists is false for a directory path, so when ShowFiles is on, ticked or selected
		/// folders are dropped.
		/// </summary>
		private void AddFile(TreeNode node)
		{
			// Folders count only when no files are shown.
			if (!ShowFiles || File.Exists((string)node.Tag)) _FileNames.Add(node.Tag);
		}
	}
}
