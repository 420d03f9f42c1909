namespace ZenlaTo
{
    partial class frmViewManager
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewManager));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btnLayerUp = new NORSALIO.ColorButton.ColorButton();
            this.btnLayerDown = new NORSALIO.ColorButton.ColorButton();
            this.lbLayers = new System.Windows.Forms.ListBox();
            this.lbViews = new System.Windows.Forms.ListBox();
            this.btnLayerAdd = new NORSALIO.ColorButton.ColorButton();
            this.btnLayerRemove = new NORSALIO.ColorButton.ColorButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnViewRemove = new NORSALIO.ColorButton.ColorButton();
            this.btnViewAdd = new NORSALIO.ColorButton.ColorButton();
            this.SuspendLayout();
            // 
            // btnLayerUp
            // 
            this.btnLayerUp.Align = NORSALIO.ColorButton.ButtonAlign.Center;
            this.btnLayerUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLayerUp.BackColor = System.Drawing.Color.LightBlue;
            this.btnLayerUp.BackDownColor = System.Drawing.Color.White;
            this.btnLayerUp.DrawGradient = true;
            this.btnLayerUp.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnLayerUp.ForeDownColor = System.Drawing.Color.Black;
            this.btnLayerUp.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
            this.btnLayerUp.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnLayerUp.Icon")));
            this.btnLayerUp.IconMargin = 3;
            this.btnLayerUp.IconShift = true;
            this.btnLayerUp.ImageDown = null;
            this.btnLayerUp.ImageUp = null;
            this.btnLayerUp.Location = new System.Drawing.Point(214, 95);
            this.btnLayerUp.Name = "btnLayerUp";
            this.btnLayerUp.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
            this.btnLayerUp.Size = new System.Drawing.Size(22, 22);
            this.btnLayerUp.TabIndex = 17;
            this.btnLayerUp.TextShift = true;
            this.btnLayerUp.TransparentIcon = true;
            this.btnLayerUp.TransparentImage = true;
            this.btnLayerUp.Click += new System.EventHandler(this.btnLayerUp_Click);
            // 
            // btnLayerDown
            // 
            this.btnLayerDown.Align = NORSALIO.ColorButton.ButtonAlign.Center;
            this.btnLayerDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLayerDown.BackColor = System.Drawing.Color.LightBlue;
            this.btnLayerDown.BackDownColor = System.Drawing.Color.White;
            this.btnLayerDown.DrawGradient = true;
            this.btnLayerDown.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnLayerDown.ForeDownColor = System.Drawing.Color.Black;
            this.btnLayerDown.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
            this.btnLayerDown.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnLayerDown.Icon")));
            this.btnLayerDown.IconMargin = 3;
            this.btnLayerDown.IconShift = true;
            this.btnLayerDown.ImageDown = null;
            this.btnLayerDown.ImageUp = null;
            this.btnLayerDown.Location = new System.Drawing.Point(214, 123);
            this.btnLayerDown.Name = "btnLayerDown";
            this.btnLayerDown.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
            this.btnLayerDown.Size = new System.Drawing.Size(22, 22);
            this.btnLayerDown.TabIndex = 16;
            this.btnLayerDown.TextShift = true;
            this.btnLayerDown.TransparentIcon = true;
            this.btnLayerDown.TransparentImage = true;
            this.btnLayerDown.Click += new System.EventHandler(this.btnLayerDown_Click);
            // 
            // lbLayers
            // 
            this.lbLayers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbLayers.Location = new System.Drawing.Point(3, 95);
            this.lbLayers.Name = "lbLayers";
            this.lbLayers.Size = new System.Drawing.Size(205, 170);
            this.lbLayers.TabIndex = 20;
            // 
            // lbViews
            // 
            this.lbViews.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbViews.Location = new System.Drawing.Point(3, 17);
            this.lbViews.Name = "lbViews";
            this.lbViews.Size = new System.Drawing.Size(205, 58);
            this.lbViews.TabIndex = 23;
            this.lbViews.SelectedIndexChanged += new System.EventHandler(this.lbViews_SelectedIndexChanged);
            // 
            // btnLayerAdd
            // 
            this.btnLayerAdd.Align = NORSALIO.ColorButton.ButtonAlign.Center;
            this.btnLayerAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLayerAdd.BackColor = System.Drawing.Color.LightBlue;
            this.btnLayerAdd.BackDownColor = System.Drawing.Color.White;
            this.btnLayerAdd.DrawGradient = true;
            this.btnLayerAdd.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnLayerAdd.ForeDownColor = System.Drawing.Color.Black;
            this.btnLayerAdd.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
            this.btnLayerAdd.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnLayerAdd.Icon")));
            this.btnLayerAdd.IconMargin = 3;
            this.btnLayerAdd.IconShift = true;
            this.btnLayerAdd.ImageDown = null;
            this.btnLayerAdd.ImageUp = null;
            this.btnLayerAdd.Location = new System.Drawing.Point(214, 151);
            this.btnLayerAdd.Name = "btnLayerAdd";
            this.btnLayerAdd.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
            this.btnLayerAdd.Size = new System.Drawing.Size(22, 22);
            this.btnLayerAdd.TabIndex = 25;
            this.btnLayerAdd.TextShift = true;
            this.btnLayerAdd.TransparentIcon = true;
            this.btnLayerAdd.TransparentImage = true;
            this.btnLayerAdd.Click += new System.EventHandler(this.btnLayerAdd_Click);
            // 
            // btnLayerRemove
            // 
            this.btnLayerRemove.Align = NORSALIO.ColorButton.ButtonAlign.Center;
            this.btnLayerRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLayerRemove.BackColor = System.Drawing.Color.LightBlue;
            this.btnLayerRemove.BackDownColor = System.Drawing.Color.White;
            this.btnLayerRemove.DrawGradient = true;
            this.btnLayerRemove.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnLayerRemove.ForeDownColor = System.Drawing.Color.Black;
            this.btnLayerRemove.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
            this.btnLayerRemove.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnLayerRemove.Icon")));
            this.btnLayerRemove.IconMargin = 3;
            this.btnLayerRemove.IconShift = true;
            this.btnLayerRemove.ImageDown = null;
            this.btnLayerRemove.ImageUp = null;
            this.btnLayerRemove.Location = new System.Drawing.Point(214, 179);
            this.btnLayerRemove.Name = "btnLayerRemove";
            this.btnLayerRemove.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
            this.btnLayerRemove.Size = new System.Drawing.Size(22, 22);
            this.btnLayerRemove.TabIndex = 24;
            this.btnLayerRemove.TextShift = true;
            this.btnLayerRemove.TransparentIcon = true;
            this.btnLayerRemove.TransparentImage = true;
            this.btnLayerRemove.Click += new System.EventHandler(this.btnLayerRemove_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 78);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 15);
            this.label1.Text = "Layers:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 15);
            this.label2.Text = "Views:";
            // 
            // btnViewRemove
            // 
            this.btnViewRemove.Align = NORSALIO.ColorButton.ButtonAlign.Center;
            this.btnViewRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewRemove.BackColor = System.Drawing.Color.LightBlue;
            this.btnViewRemove.BackDownColor = System.Drawing.Color.White;
            this.btnViewRemove.DrawGradient = true;
            this.btnViewRemove.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnViewRemove.ForeDownColor = System.Drawing.Color.Black;
            this.btnViewRemove.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
            this.btnViewRemove.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnViewRemove.Icon")));
            this.btnViewRemove.IconMargin = 3;
            this.btnViewRemove.IconShift = true;
            this.btnViewRemove.ImageDown = null;
            this.btnViewRemove.ImageUp = null;
            this.btnViewRemove.Location = new System.Drawing.Point(214, 47);
            this.btnViewRemove.Name = "btnViewRemove";
            this.btnViewRemove.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
            this.btnViewRemove.Size = new System.Drawing.Size(22, 22);
            this.btnViewRemove.TabIndex = 13;
            this.btnViewRemove.TextShift = true;
            this.btnViewRemove.TransparentIcon = true;
            this.btnViewRemove.TransparentImage = true;
            this.btnViewRemove.Click += new System.EventHandler(this.btnViewRemove_Click);
            // 
            // btnViewAdd
            // 
            this.btnViewAdd.Align = NORSALIO.ColorButton.ButtonAlign.Center;
            this.btnViewAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewAdd.BackColor = System.Drawing.Color.LightBlue;
            this.btnViewAdd.BackDownColor = System.Drawing.Color.White;
            this.btnViewAdd.DrawGradient = true;
            this.btnViewAdd.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnViewAdd.ForeDownColor = System.Drawing.Color.Black;
            this.btnViewAdd.GradientDirection = NORSALIO.ColorButton.Direction.Vertical;
            this.btnViewAdd.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnViewAdd.Icon")));
            this.btnViewAdd.IconMargin = 3;
            this.btnViewAdd.IconShift = true;
            this.btnViewAdd.ImageDown = null;
            this.btnViewAdd.ImageUp = null;
            this.btnViewAdd.Location = new System.Drawing.Point(214, 19);
            this.btnViewAdd.Name = "btnViewAdd";
            this.btnViewAdd.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
            this.btnViewAdd.Size = new System.Drawing.Size(22, 22);
            this.btnViewAdd.TabIndex = 14;
            this.btnViewAdd.TextShift = true;
            this.btnViewAdd.TransparentIcon = true;
            this.btnViewAdd.TransparentImage = true;
            this.btnViewAdd.Click += new System.EventHandler(this.btnViewAdd_Click);
            // 
            // frmViewManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnLayerAdd);
            this.Controls.Add(this.btnLayerRemove);
            this.Controls.Add(this.lbViews);
            this.Controls.Add(this.lbLayers);
            this.Controls.Add(this.btnLayerUp);
            this.Controls.Add(this.btnLayerDown);
            this.Controls.Add(this.btnViewAdd);
            this.Controls.Add(this.btnViewRemove);
            this.Menu = this.mainMenu1;
            this.Name = "frmViewManager";
            this.Text = "ZenlaTo - Views";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmViewManager_Closing);
            this.Load += new System.EventHandler(this.frmViewManager_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private NORSALIO.ColorButton.ColorButton btnLayerUp;
        private NORSALIO.ColorButton.ColorButton btnLayerDown;
        private System.Windows.Forms.ListBox lbLayers;
        private System.Windows.Forms.ListBox lbViews;
        private NORSALIO.ColorButton.ColorButton btnLayerAdd;
        private NORSALIO.ColorButton.ColorButton btnLayerRemove;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private NORSALIO.ColorButton.ColorButton btnViewRemove;
        private NORSALIO.ColorButton.ColorButton btnViewAdd;
    }
}
