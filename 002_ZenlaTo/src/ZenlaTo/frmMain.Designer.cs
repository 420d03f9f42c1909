using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization; 

using System.Threading;
using System.Windows.Forms;

using GpsViewNET;
using GpsToolsNET;
using GpsShapeNET;

namespace ZenlaTo 
{
	public partial class frmMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Reads _StringGpsIdle and _StringUnknown for label text, so set those before calling
        /// this.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlAsset = new System.Windows.Forms.Panel();
            this.btnAssetItemCreate = new NORSALIO.ColorButton.ColorButton();
            this.btnAssetImageRemove = new NORSALIO.ColorButton.ColorButton();
            this.btnAssetImageAdd = new NORSALIO.ColorButton.ColorButton();
            this.btnAssetItemAttributes = new NORSALIO.ColorButton.ColorButton();
            this.colorButton4 = new NORSALIO.ColorButton.ColorButton();
            this.btnAssetImageView = new NORSALIO.ColorButton.ColorButton();
            this.pnlCropScout = new System.Windows.Forms.Panel();
            this.btnCropScoutAddRecord = new NORSALIO.ColorButton.ColorButton();
            this.label9 = new System.Windows.Forms.Label();
            this.pnlLiveMap = new System.Windows.Forms.Panel();
            this.lblAddPointMode = new System.Windows.Forms.Label();
            this.btnLiveMapStop = new NORSALIO.ColorButton.ColorButton();
            this.btnLiveMapStart = new NORSALIO.ColorButton.ColorButton();
            this.label5 = new System.Windows.Forms.Label();
            this.btnWayPoint = new NORSALIO.ColorButton.ColorButton();
            this.lblGPSStatus = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblLiveObject = new System.Windows.Forms.Label();
            this.lblAutoSave = new System.Windows.Forms.Label();
            this.pbGPSActivityIndicator = new System.Windows.Forms.PictureBox();
            this.pnlGoTo = new System.Windows.Forms.Panel();
            this.cboPOI = new System.Windows.Forms.ComboBox();
            this.lblPOIName = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pbPOIArrow = new System.Windows.Forms.PictureBox();
            this.lblPOIDistance = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlScale = new System.Windows.Forms.Panel();
            this.pbScaleBar = new System.Windows.Forms.PictureBox();
            this.lblScale = new System.Windows.Forms.Label();
            this.lblSpeed = new System.Windows.Forms.Label();
            this.pnlNorthIndicator = new System.Windows.Forms.Panel();
            this.pbNorthArrow = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlPosition = new System.Windows.Forms.Panel();
            this.lblLat = new System.Windows.Forms.Label();
            this.lblLong = new System.Windows.Forms.Label();
            this.pnlMeasure = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblDistance = new System.Windows.Forms.Label();
            this.btnAreaReset = new NORSALIO.ColorButton.ColorButton();
            this.lblArea = new System.Windows.Forms.Label();
            this.pnlDraw = new System.Windows.Forms.Panel();
            this.btnDrawPosition = new NORSALIO.ColorButton.ColorButton();
            this.btnDrawMeasure = new NORSALIO.ColorButton.ColorButton();
            this.btnDrawAttributes = new NORSALIO.ColorButton.ColorButton();
            this.btnDrawCenter = new NORSALIO.ColorButton.ColorButton();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDrawDelete = new NORSALIO.ColorButton.ColorButton();
            this.btnDrawProperties = new NORSALIO.ColorButton.ColorButton();
            this.lblDrawObject = new System.Windows.Forms.Label();
            this.CurrentMap = new GpsViewNET.Map();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.miSetupGPS = new System.Windows.Forms.MenuItem();
            this.miSetup = new System.Windows.Forms.MenuItem();
            this.miSetupOptions = new System.Windows.Forms.MenuItem();
            this.miLayerLoad = new System.Windows.Forms.MenuItem();
            this.miLayerLoadImage = new System.Windows.Forms.MenuItem();
            this.miLayerMain = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.miLayerNew = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.miZoom = new System.Windows.Forms.MenuItem();
            this.miLayerZoomAll = new System.Windows.Forms.MenuItem();
            this.miLayerZoomCurrent = new System.Windows.Forms.MenuItem();
            this.miSave = new System.Windows.Forms.MenuItem();
            this.miLayerSaveAllSHP = new System.Windows.Forms.MenuItem();
            this.miLayerSaveCurrentSHP = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.miLayerSaveAllKML = new System.Windows.Forms.MenuItem();
            this.miLayerSaveCurrentKML = new System.Windows.Forms.MenuItem();
            this.miLayerUnload = new System.Windows.Forms.MenuItem();
            this.miLayerClearAll = new System.Windows.Forms.MenuItem();
            this.miLayerClearCurrent = new System.Windows.Forms.MenuItem();
            this.miLayerSeperator = new System.Windows.Forms.MenuItem();
            this.miHelpAbout = new System.Windows.Forms.MenuItem();
            this.miHelpContents = new System.Windows.Forms.MenuItem();
            this.miHelp = new System.Windows.Forms.MenuItem();
            this.miExit = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.miModeMain = new System.Windows.Forms.MenuItem();
            this.miModeLive = new System.Windows.Forms.MenuItem();
            this.miModeDraw = new System.Windows.Forms.MenuItem();
            this.miModeCompass = new System.Windows.Forms.MenuItem();
            this.miModeGoTo = new System.Windows.Forms.MenuItem();
            this.miModeCropScout = new System.Windows.Forms.MenuItem();
            this.miViews = new System.Windows.Forms.MenuItem();
            this.miViewManage = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.imageListMain = new System.Windows.Forms.ImageList();
            this.tmrGPSActivity = new System.Windows.Forms.Timer();
            this.tmrAutoSave = new System.Windows.Forms.Timer();
            this.pnlCompass = new System.Windows.Forms.Panel();
            this.pbCompassGPSActivityIndicator = new System.Windows.Forms.PictureBox();
            this.lblCompassAltitude = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.lblCompassBearing = new System.Windows.Forms.Label();
            this.lblCompassSpeed = new System.Windows.Forms.Label();
            this.lblCompassLong = new System.Windows.Forms.Label();
            this.lblCompassLat = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.pbCompass = new System.Windows.Forms.PictureBox();
            this.tmrCompassGPSActivity = new System.Windows.Forms.Timer();
            this.tmrCropScoutModeChecker = new System.Windows.Forms.Timer();
            this.btnDrawCreate = new NORSALIO.ColorButton.ColorButton();
            this.pnlMain.SuspendLayout();
            this.pnlAsset.SuspendLayout();
            this.pnlCropScout.SuspendLayout();
            this.pnlLiveMap.SuspendLayout();
            this.pnlGoTo.SuspendLayout();
            this.pnlScale.SuspendLayout();
            this.pnlNorthIndicator.SuspendLayout();
            this.pnlPosition.SuspendLayout();
            this.pnlMeasure.SuspendLayout();
            this.pnlDraw.SuspendLayout();
            this.pnlCompass.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlAsset);
            this.pnlMain.Controls.Add(this.pnlCropScout);
            this.pnlMain.Controls.Add(this.pnlLiveMap);
            this.pnlMain.Controls.Add(this.lblAutoSave);
            this.pnlMain.Controls.Add(this.pbGPSActivityIndicator);
            this.pnlMain.Controls.Add(this.pnlGoTo);
            this.pnlMain.Controls.Add(this.pnlScale);
            this.pnlMain.Controls.Add(this.lblSpeed);
            this.pnlMain.Controls.Add(this.pnlNorthIndicator);
            this.pnlMain.Controls.Add(this.pnlPosition);
            this.pnlMain.Controls.Add(this.pnlMeasure);
            this.pnlMain.Controls.Add(this.pnlDraw);
            this.pnlMain.Controls.Add(this.CurrentMap);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(240, 268);
            // 
            // pnlAsset
            // 
            this.pnlAsset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAsset.BackColor = System.Drawing.Color.Transparent;
            this.pnlAsset.Controls.Add(this.btnAssetItemCreate);
            this.pnlAsset.Controls.Add(this.btnAssetImageRemove);
            this.pnlAsset.Controls.Add(this.btnAssetImageAdd);
            this.pnlAsset.Controls.Add(this.btnAssetItemAttributes);
            this.pnlAsset.Controls.Add(this.colorButton4);
            this.pnlAsset.Controls.Add(this.btnAssetImageView);
            this.pnlAsset.Location = new System.Drawing.Point(1, 193);
            this.pnlAsset.Name = "pnlAsset";
            this.pnlAsset.Size = new System.Drawing.Size(238, 22);
            this.pnlAsset.Visible = false;
            // 
            // btnAssetItemCreate
            // 
            this.btnAssetItemCreate.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnAssetItemCreate.BackColor = System.Drawing.Color.LightBlue;
            this.btnAssetItemCreate.BackDownColor = System.Drawing.Color.White;
            this.btnAssetItemCreate.DrawGradient = true;
            this.btnAssetItemCreate.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnAssetItemCreate.ForeDownColor = System.Drawing.Color.Black;
            this.btnAssetItemCreate.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnAssetItemCreate.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnAssetItemCreate.Icon")));
            this.btnAssetItemCreate.IconDisabled = null;
            this.btnAssetItemCreate.IconMargin = 3;
            this.btnAssetItemCreate.IconShift = true;
            this.btnAssetItemCreate.IconTextMargin = 3;
            this.btnAssetItemCreate.ImageDisabled = null;
            this.btnAssetItemCreate.ImageDown = null;
            this.btnAssetItemCreate.ImageUp = null;
            this.btnAssetItemCreate.Location = new System.Drawing.Point(116, 0);
            this.btnAssetItemCreate.Name = "btnAssetItemCreate";
            this.btnAssetItemCreate.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnAssetItemCreate.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnAssetItemCreate.ShowBorder = true;
            this.btnAssetItemCreate.Size = new System.Drawing.Size(22, 22);
            this.btnAssetItemCreate.TabIndex = 20;
            this.btnAssetItemCreate.TextShift = true;
            this.btnAssetItemCreate.Transparent = true;
            this.btnAssetItemCreate.TransparentIcon = true;
            this.btnAssetItemCreate.TransparentImage = true;
            // 
            // btnAssetImageRemove
            // 
            this.btnAssetImageRemove.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnAssetImageRemove.BackColor = System.Drawing.Color.LightBlue;
            this.btnAssetImageRemove.BackDownColor = System.Drawing.Color.White;
            this.btnAssetImageRemove.DrawGradient = true;
            this.btnAssetImageRemove.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnAssetImageRemove.ForeDownColor = System.Drawing.Color.Black;
            this.btnAssetImageRemove.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnAssetImageRemove.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnAssetImageRemove.Icon")));
            this.btnAssetImageRemove.IconDisabled = null;
            this.btnAssetImageRemove.IconMargin = 3;
            this.btnAssetImageRemove.IconShift = true;
            this.btnAssetImageRemove.IconTextMargin = 3;
            this.btnAssetImageRemove.ImageDisabled = null;
            this.btnAssetImageRemove.ImageDown = null;
            this.btnAssetImageRemove.ImageUp = null;
            this.btnAssetImageRemove.Location = new System.Drawing.Point(93, 0);
            this.btnAssetImageRemove.Name = "btnAssetImageRemove";
            this.btnAssetImageRemove.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnAssetImageRemove.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnAssetImageRemove.ShowBorder = true;
            this.btnAssetImageRemove.Size = new System.Drawing.Size(22, 22);
            this.btnAssetImageRemove.TabIndex = 19;
            this.btnAssetImageRemove.TextShift = true;
            this.btnAssetImageRemove.Transparent = true;
            this.btnAssetImageRemove.TransparentIcon = true;
            this.btnAssetImageRemove.TransparentImage = true;
            // 
            // btnAssetImageAdd
            // 
            this.btnAssetImageAdd.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnAssetImageAdd.BackColor = System.Drawing.Color.LightBlue;
            this.btnAssetImageAdd.BackDownColor = System.Drawing.Color.White;
            this.btnAssetImageAdd.DrawGradient = true;
            this.btnAssetImageAdd.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnAssetImageAdd.ForeDownColor = System.Drawing.Color.Black;
            this.btnAssetImageAdd.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnAssetImageAdd.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnAssetImageAdd.Icon")));
            this.btnAssetImageAdd.IconDisabled = null;
            this.btnAssetImageAdd.IconMargin = 3;
            this.btnAssetImageAdd.IconShift = true;
            this.btnAssetImageAdd.IconTextMargin = 3;
            this.btnAssetImageAdd.ImageDisabled = null;
            this.btnAssetImageAdd.ImageDown = null;
            this.btnAssetImageAdd.ImageUp = null;
            this.btnAssetImageAdd.Location = new System.Drawing.Point(70, 0);
            this.btnAssetImageAdd.Name = "btnAssetImageAdd";
            this.btnAssetImageAdd.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnAssetImageAdd.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnAssetImageAdd.ShowBorder = true;
            this.btnAssetImageAdd.Size = new System.Drawing.Size(22, 22);
            this.btnAssetImageAdd.TabIndex = 18;
            this.btnAssetImageAdd.TextShift = true;
            this.btnAssetImageAdd.Transparent = true;
            this.btnAssetImageAdd.TransparentIcon = true;
            this.btnAssetImageAdd.TransparentImage = true;
            // 
            // btnAssetItemAttributes
            // 
            this.btnAssetItemAttributes.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnAssetItemAttributes.BackColor = System.Drawing.Color.LightBlue;
            this.btnAssetItemAttributes.BackDownColor = System.Drawing.Color.White;
            this.btnAssetItemAttributes.DrawGradient = true;
            this.btnAssetItemAttributes.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnAssetItemAttributes.ForeDownColor = System.Drawing.Color.Black;
            this.btnAssetItemAttributes.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnAssetItemAttributes.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnAssetItemAttributes.Icon")));
            this.btnAssetItemAttributes.IconDisabled = null;
            this.btnAssetItemAttributes.IconMargin = 3;
            this.btnAssetItemAttributes.IconShift = true;
            this.btnAssetItemAttributes.IconTextMargin = 3;
            this.btnAssetItemAttributes.ImageDisabled = null;
            this.btnAssetItemAttributes.ImageDown = null;
            this.btnAssetItemAttributes.ImageUp = null;
            this.btnAssetItemAttributes.Location = new System.Drawing.Point(1, 0);
            this.btnAssetItemAttributes.Name = "btnAssetItemAttributes";
            this.btnAssetItemAttributes.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnAssetItemAttributes.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnAssetItemAttributes.ShowBorder = true;
            this.btnAssetItemAttributes.Size = new System.Drawing.Size(22, 22);
            this.btnAssetItemAttributes.TabIndex = 15;
            this.btnAssetItemAttributes.TextShift = true;
            this.btnAssetItemAttributes.Transparent = true;
            this.btnAssetItemAttributes.TransparentIcon = true;
            this.btnAssetItemAttributes.TransparentImage = true;
            // 
            // colorButton4
            // 
            this.colorButton4.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.colorButton4.BackColor = System.Drawing.Color.Tomato;
            this.colorButton4.BackDownColor = System.Drawing.Color.White;
            this.colorButton4.DrawGradient = true;
            this.colorButton4.ForeColorDisabled = System.Drawing.Color.Gray;
            this.colorButton4.ForeDownColor = System.Drawing.Color.Black;
            this.colorButton4.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.colorButton4.Icon = ((System.Drawing.Bitmap)(resources.GetObject("colorButton4.Icon")));
            this.colorButton4.IconDisabled = null;
            this.colorButton4.IconMargin = 3;
            this.colorButton4.IconShift = true;
            this.colorButton4.IconTextMargin = 3;
            this.colorButton4.ImageDisabled = null;
            this.colorButton4.ImageDown = null;
            this.colorButton4.ImageUp = null;
            this.colorButton4.Location = new System.Drawing.Point(24, 0);
            this.colorButton4.Name = "colorButton4";
            this.colorButton4.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.colorButton4.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.colorButton4.ShowBorder = true;
            this.colorButton4.Size = new System.Drawing.Size(22, 22);
            this.colorButton4.TabIndex = 12;
            this.colorButton4.TextShift = true;
            this.colorButton4.Transparent = true;
            this.colorButton4.TransparentIcon = true;
            this.colorButton4.TransparentImage = true;
            // 
            // btnAssetImageView
            // 
            this.btnAssetImageView.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnAssetImageView.BackColor = System.Drawing.Color.LightBlue;
            this.btnAssetImageView.BackDownColor = System.Drawing.Color.White;
            this.btnAssetImageView.DrawGradient = true;
            this.btnAssetImageView.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnAssetImageView.ForeDownColor = System.Drawing.Color.Black;
            this.btnAssetImageView.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnAssetImageView.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnAssetImageView.Icon")));
            this.btnAssetImageView.IconDisabled = null;
            this.btnAssetImageView.IconMargin = 3;
            this.btnAssetImageView.IconShift = true;
            this.btnAssetImageView.IconTextMargin = 3;
            this.btnAssetImageView.ImageDisabled = null;
            this.btnAssetImageView.ImageDown = null;
            this.btnAssetImageView.ImageUp = null;
            this.btnAssetImageView.Location = new System.Drawing.Point(47, 0);
            this.btnAssetImageView.Name = "btnAssetImageView";
            this.btnAssetImageView.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnAssetImageView.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnAssetImageView.ShowBorder = true;
            this.btnAssetImageView.Size = new System.Drawing.Size(22, 22);
            this.btnAssetImageView.TabIndex = 8;
            this.btnAssetImageView.TextShift = true;
            this.btnAssetImageView.Transparent = true;
            this.btnAssetImageView.TransparentIcon = true;
            this.btnAssetImageView.TransparentImage = true;
            // 
            // pnlCropScout
            // 
            this.pnlCropScout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCropScout.BackColor = System.Drawing.Color.Transparent;
            this.pnlCropScout.Controls.Add(this.btnCropScoutAddRecord);
            this.pnlCropScout.Controls.Add(this.label9);
            this.pnlCropScout.Location = new System.Drawing.Point(1, 151);
            this.pnlCropScout.Name = "pnlCropScout";
            this.pnlCropScout.Size = new System.Drawing.Size(239, 36);
            this.pnlCropScout.Visible = false;
            // 
            // btnCropScoutAddRecord
            // 
            this.btnCropScoutAddRecord.Align = NORSALIO.ColorButton.ButtonAlign.Bottom;
            this.btnCropScoutAddRecord.BackColor = System.Drawing.Color.LightBlue;
            this.btnCropScoutAddRecord.BackDownColor = System.Drawing.Color.White;
            this.btnCropScoutAddRecord.DrawGradient = true;
            this.btnCropScoutAddRecord.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnCropScoutAddRecord.ForeDownColor = System.Drawing.Color.Black;
            this.btnCropScoutAddRecord.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnCropScoutAddRecord.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnCropScoutAddRecord.Icon")));
            this.btnCropScoutAddRecord.IconDisabled = null;
            this.btnCropScoutAddRecord.IconMargin = 3;
            this.btnCropScoutAddRecord.IconShift = true;
            this.btnCropScoutAddRecord.IconTextMargin = 3;
            this.btnCropScoutAddRecord.ImageDisabled = null;
            this.btnCropScoutAddRecord.ImageDown = null;
            this.btnCropScoutAddRecord.ImageUp = null;
            this.btnCropScoutAddRecord.Location = new System.Drawing.Point(36, 0);
            this.btnCropScoutAddRecord.Name = "btnCropScoutAddRecord";
            this.btnCropScoutAddRecord.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnCropScoutAddRecord.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnCropScoutAddRecord.ShowBorder = true;
            this.btnCropScoutAddRecord.Size = new System.Drawing.Size(165, 22);
            this.btnCropScoutAddRecord.TabIndex = 11;
            this.btnCropScoutAddRecord.Text = "Add Crop Scout Record";
            this.btnCropScoutAddRecord.TextShift = true;
            this.btnCropScoutAddRecord.Transparent = true;
            this.btnCropScoutAddRecord.TransparentIcon = true;
            this.btnCropScoutAddRecord.TransparentImage = true;
            this.btnCropScoutAddRecord.Click += new System.EventHandler(this.btnCropScoutAddRecord_Click);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(11, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(214, 14);
            this.label9.Text = "Tap a label to view Crop Scout record";
            // 
            // pnlLiveMap
            // 
            this.pnlLiveMap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLiveMap.BackColor = System.Drawing.Color.Transparent;
            this.pnlLiveMap.Controls.Add(this.lblAddPointMode);
            this.pnlLiveMap.Controls.Add(this.btnLiveMapStop);
            this.pnlLiveMap.Controls.Add(this.btnLiveMapStart);
            this.pnlLiveMap.Controls.Add(this.label5);
            this.pnlLiveMap.Controls.Add(this.btnWayPoint);
            this.pnlLiveMap.Controls.Add(this.lblGPSStatus);
            this.pnlLiveMap.Controls.Add(this.label1);
            this.pnlLiveMap.Controls.Add(this.lblLiveObject);
            this.pnlLiveMap.Location = new System.Drawing.Point(1, 49);
            this.pnlLiveMap.Name = "pnlLiveMap";
            this.pnlLiveMap.Size = new System.Drawing.Size(239, 36);
            this.pnlLiveMap.Visible = false;
            // 
            // lblAddPointMode
            // 
            this.lblAddPointMode.Location = new System.Drawing.Point(99, 23);
            this.lblAddPointMode.Name = "lblAddPointMode";
            this.lblAddPointMode.Size = new System.Drawing.Size(48, 15);
            this.lblAddPointMode.Text = "(Auto)";
            this.lblAddPointMode.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnLiveMapStop
            // 
            this.btnLiveMapStop.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnLiveMapStop.BackColor = System.Drawing.Color.Tomato;
            this.btnLiveMapStop.BackDownColor = System.Drawing.Color.White;
            this.btnLiveMapStop.DrawGradient = true;
            this.btnLiveMapStop.Enabled = false;
            this.btnLiveMapStop.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnLiveMapStop.ForeDownColor = System.Drawing.Color.Black;
            this.btnLiveMapStop.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnLiveMapStop.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnLiveMapStop.Icon")));
            this.btnLiveMapStop.IconDisabled = null;
            this.btnLiveMapStop.IconMargin = 3;
            this.btnLiveMapStop.IconShift = true;
            this.btnLiveMapStop.IconTextMargin = 3;
            this.btnLiveMapStop.ImageDisabled = null;
            this.btnLiveMapStop.ImageDown = null;
            this.btnLiveMapStop.ImageUp = null;
            this.btnLiveMapStop.Location = new System.Drawing.Point(63, 1);
            this.btnLiveMapStop.Name = "btnLiveMapStop";
            this.btnLiveMapStop.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnLiveMapStop.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnLiveMapStop.ShowBorder = true;
            this.btnLiveMapStop.Size = new System.Drawing.Size(55, 22);
            this.btnLiveMapStop.TabIndex = 11;
            this.btnLiveMapStop.Text = "Stop";
            this.btnLiveMapStop.TextShift = true;
            this.btnLiveMapStop.Transparent = true;
            this.btnLiveMapStop.TransparentIcon = true;
            this.btnLiveMapStop.TransparentImage = true;
            this.btnLiveMapStop.Click += new System.EventHandler(this.btnLiveMapStop_Click);
            // 
            // btnLiveMapStart
            // 
            this.btnLiveMapStart.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnLiveMapStart.BackColor = System.Drawing.Color.LightBlue;
            this.btnLiveMapStart.BackDownColor = System.Drawing.Color.White;
            this.btnLiveMapStart.DrawGradient = true;
            this.btnLiveMapStart.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnLiveMapStart.ForeDownColor = System.Drawing.Color.Black;
            this.btnLiveMapStart.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnLiveMapStart.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnLiveMapStart.Icon")));
            this.btnLiveMapStart.IconDisabled = null;
            this.btnLiveMapStart.IconMargin = 3;
            this.btnLiveMapStart.IconShift = true;
            this.btnLiveMapStart.IconTextMargin = 3;
            this.btnLiveMapStart.ImageDisabled = null;
            this.btnLiveMapStart.ImageDown = null;
            this.btnLiveMapStart.ImageUp = null;
            this.btnLiveMapStart.Location = new System.Drawing.Point(2, 1);
            this.btnLiveMapStart.Name = "btnLiveMapStart";
            this.btnLiveMapStart.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnLiveMapStart.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnLiveMapStart.ShowBorder = true;
            this.btnLiveMapStart.Size = new System.Drawing.Size(55, 22);
            this.btnLiveMapStart.TabIndex = 10;
            this.btnLiveMapStart.Text = "Start";
            this.btnLiveMapStart.TextShift = true;
            this.btnLiveMapStart.Transparent = true;
            this.btnLiveMapStart.TransparentIcon = true;
            this.btnLiveMapStart.TransparentImage = true;
            this.btnLiveMapStart.Click += new System.EventHandler(this.btnLiveMapStart_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(151, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(85, 15);
            this.label5.Text = "Draw Object:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnWayPoint
            // 
            this.btnWayPoint.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnWayPoint.BackColor = System.Drawing.Color.LightBlue;
            this.btnWayPoint.BackDownColor = System.Drawing.Color.White;
            this.btnWayPoint.DrawGradient = true;
            this.btnWayPoint.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnWayPoint.ForeDownColor = System.Drawing.Color.Black;
            this.btnWayPoint.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnWayPoint.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnWayPoint.Icon")));
            this.btnWayPoint.IconDisabled = null;
            this.btnWayPoint.IconMargin = 3;
            this.btnWayPoint.IconShift = true;
            this.btnWayPoint.IconTextMargin = 3;
            this.btnWayPoint.ImageDisabled = null;
            this.btnWayPoint.ImageDown = null;
            this.btnWayPoint.ImageUp = null;
            this.btnWayPoint.Location = new System.Drawing.Point(124, 1);
            this.btnWayPoint.Name = "btnWayPoint";
            this.btnWayPoint.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnWayPoint.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnWayPoint.ShowBorder = true;
            this.btnWayPoint.Size = new System.Drawing.Size(22, 22);
            this.btnWayPoint.TabIndex = 12;
            this.btnWayPoint.TextShift = true;
            this.btnWayPoint.Transparent = true;
            this.btnWayPoint.TransparentIcon = true;
            this.btnWayPoint.TransparentImage = true;
            this.btnWayPoint.Click += new System.EventHandler(this.btnWayPoint_Click);
            // 
            // lblGPSStatus
            // 
            this.lblGPSStatus.Location = new System.Drawing.Point(34, 23);
            this.lblGPSStatus.Name = "lblGPSStatus";
            this.lblGPSStatus.Size = new System.Drawing.Size(71, 15);
            this.lblGPSStatus.Text = _StringGpsIdle;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 15);
            this.label1.Text = "GPS:";
            // 
            // lblLiveObject
            // 
            this.lblLiveObject.Location = new System.Drawing.Point(151, 16);
            this.lblLiveObject.Name = "lblLiveObject";
            this.lblLiveObject.Size = new System.Drawing.Size(85, 15);
            this.lblLiveObject.Text = _StringUnknown;
            this.lblLiveObject.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblAutoSave
            // 
            this.lblAutoSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAutoSave.BackColor = System.Drawing.Color.Red;
            this.lblAutoSave.ForeColor = System.Drawing.Color.White;
            this.lblAutoSave.Location = new System.Drawing.Point(73, 119);
            this.lblAutoSave.Name = "lblAutoSave";
            this.lblAutoSave.Size = new System.Drawing.Size(90, 14);
            this.lblAutoSave.Text = "...Auto Save...";
            this.lblAutoSave.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblAutoSave.Visible = false;
            // 
            // pbGPSActivityIndicator
            // 
            this.pbGPSActivityIndicator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom)));
            this.pbGPSActivityIndicator.Image = ((System.Drawing.Image)(resources.GetObject("pbGPSActivityIndicator.Image")));
            this.pbGPSActivityIndicator.Location = new System.Drawing.Point(1, 236);
            this.pbGPSActivityIndicator.Name = "pbGPSActivityIndicator";
            this.pbGPSActivityIndicator.Size = new System.Drawing.Size(16, 16);
            // 
            // pnlGoTo
            // 
            this.pnlGoTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlGoTo.BackColor = System.Drawing.Color.Transparent;
            this.pnlGoTo.Controls.Add(this.cboPOI);
            this.pnlGoTo.Controls.Add(this.lblPOIName);
            this.pnlGoTo.Controls.Add(this.label6);
            this.pnlGoTo.Controls.Add(this.pbPOIArrow);
            this.pnlGoTo.Controls.Add(this.lblPOIDistance);
            this.pnlGoTo.Controls.Add(this.label4);
            this.pnlGoTo.Location = new System.Drawing.Point(1, 111);
            this.pnlGoTo.Name = "pnlGoTo";
            this.pnlGoTo.Size = new System.Drawing.Size(239, 36);
            this.pnlGoTo.Visible = false;
            // 
            // cboPOI
            // 
            this.cboPOI.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboPOI.Location = new System.Drawing.Point(41, 0);
            this.cboPOI.Name = "cboPOI";
            this.cboPOI.Size = new System.Drawing.Size(151, 22);
            this.cboPOI.TabIndex = 17;
            // 
            // lblPOIName
            // 
            this.lblPOIName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblPOIName.Location = new System.Drawing.Point(41, 3);
            this.lblPOIName.Name = "lblPOIName";
            this.lblPOIName.Size = new System.Drawing.Size(111, 14);
            this.lblPOIName.Text = "None Selected";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(5, 3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 14);
            this.label6.Text = "POI: ";
            // 
            // pbPOIArrow
            // 
            this.pbPOIArrow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbPOIArrow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pbPOIArrow.Location = new System.Drawing.Point(200, 2);
            this.pbPOIArrow.Name = "pbPOIArrow";
            this.pbPOIArrow.Size = new System.Drawing.Size(32, 32);
            this.pbPOIArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lblPOIDistance
            // 
            this.lblPOIDistance.Location = new System.Drawing.Point(63, 22);
            this.lblPOIDistance.Name = "lblPOIDistance";
            this.lblPOIDistance.Size = new System.Drawing.Size(113, 14);
            this.lblPOIDistance.Text = "0 m";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 14);
            this.label4.Text = "Distance:";
            // 
            // pnlScale
            // 
            this.pnlScale.BackColor = System.Drawing.Color.Transparent;
            this.pnlScale.Controls.Add(this.pbScaleBar);
            this.pnlScale.Controls.Add(this.lblScale);
            this.pnlScale.Location = new System.Drawing.Point(166, 252);
            this.pnlScale.Name = "pnlScale";
            this.pnlScale.Size = new System.Drawing.Size(50, 15);
            // 
            // pbScaleBar
            // 
            this.pbScaleBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom)));
            this.pbScaleBar.Image = ((System.Drawing.Image)(resources.GetObject("pbScaleBar.Image")));
            this.pbScaleBar.Location = new System.Drawing.Point(0, 10);
            this.pbScaleBar.Name = "pbScaleBar";
            this.pbScaleBar.Size = new System.Drawing.Size(50, 5);
            // 
            // lblScale
            // 
            this.lblScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom)));
            this.lblScale.BackColor = System.Drawing.Color.Transparent;
            this.lblScale.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblScale.Location = new System.Drawing.Point(0, -2);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(50, 11);
            this.lblScale.Text = "100 m";
            this.lblScale.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSpeed
            // 
            this.lblSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSpeed.Location = new System.Drawing.Point(1, 252);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new System.Drawing.Size(105, 15);
            this.lblSpeed.Text = "Speed: 0.00";
            this.lblSpeed.Visible = false;
            // 
            // pnlNorthIndicator
            // 
            this.pnlNorthIndicator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlNorthIndicator.Controls.Add(this.pbNorthArrow);
            this.pnlNorthIndicator.Controls.Add(this.label3);
            this.pnlNorthIndicator.Location = new System.Drawing.Point(218, 236);
            this.pnlNorthIndicator.Name = "pnlNorthIndicator";
            this.pnlNorthIndicator.Size = new System.Drawing.Size(20, 30);
            this.pnlNorthIndicator.Visible = false;
            // 
            // pbNorthArrow
            // 
            this.pbNorthArrow.Location = new System.Drawing.Point(0, 10);
            this.pbNorthArrow.Name = "pbNorthArrow";
            this.pbNorthArrow.Size = new System.Drawing.Size(20, 20);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, -3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(12, 14);
            this.label3.Text = "N";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pnlPosition
            // 
            this.pnlPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPosition.BackColor = System.Drawing.Color.Transparent;
            this.pnlPosition.Controls.Add(this.lblLat);
            this.pnlPosition.Controls.Add(this.lblLong);
            this.pnlPosition.Location = new System.Drawing.Point(136, 24);
            this.pnlPosition.Name = "pnlPosition";
            this.pnlPosition.Size = new System.Drawing.Size(104, 22);
            this.pnlPosition.Visible = false;
            // 
            // lblLat
            // 
            this.lblLat.Location = new System.Drawing.Point(0, -2);
            this.lblLat.Name = "lblLat";
            this.lblLat.Size = new System.Drawing.Size(97, 12);
            this.lblLat.Text = "Lat:";
            // 
            // lblLong
            // 
            this.lblLong.Location = new System.Drawing.Point(0, 8);
            this.lblLong.Name = "lblLong";
            this.lblLong.Size = new System.Drawing.Size(97, 14);
            this.lblLong.Text = "Lng:";
            // 
            // pnlMeasure
            // 
            this.pnlMeasure.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMeasure.BackColor = System.Drawing.Color.Transparent;
            this.pnlMeasure.Controls.Add(this.label12);
            this.pnlMeasure.Controls.Add(this.label11);
            this.pnlMeasure.Controls.Add(this.lblDistance);
            this.pnlMeasure.Controls.Add(this.btnAreaReset);
            this.pnlMeasure.Controls.Add(this.lblArea);
            this.pnlMeasure.Location = new System.Drawing.Point(1, 86);
            this.pnlMeasure.Name = "pnlMeasure";
            this.pnlMeasure.Size = new System.Drawing.Size(238, 22);
            this.pnlMeasure.Visible = false;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(91, -2);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(44, 14);
            this.label12.Text = "Area:";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(5, -2);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(62, 14);
            this.label11.Text = "Length:";
            // 
            // lblDistance
            // 
            this.lblDistance.Location = new System.Drawing.Point(5, 10);
            this.lblDistance.Name = "lblDistance";
            this.lblDistance.Size = new System.Drawing.Size(85, 14);
            this.lblDistance.Text = "0 m";
            // 
            // btnAreaReset
            // 
            this.btnAreaReset.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnAreaReset.BackColor = System.Drawing.Color.LightBlue;
            this.btnAreaReset.BackDownColor = System.Drawing.Color.White;
            this.btnAreaReset.DrawGradient = true;
            this.btnAreaReset.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnAreaReset.ForeDownColor = System.Drawing.Color.Black;
            this.btnAreaReset.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnAreaReset.Icon = null;
            this.btnAreaReset.IconDisabled = null;
            this.btnAreaReset.IconMargin = 3;
            this.btnAreaReset.IconShift = true;
            this.btnAreaReset.IconTextMargin = 3;
            this.btnAreaReset.ImageDisabled = null;
            this.btnAreaReset.ImageDown = null;
            this.btnAreaReset.ImageUp = null;
            this.btnAreaReset.Location = new System.Drawing.Point(179, 0);
            this.btnAreaReset.Name = "btnAreaReset";
            this.btnAreaReset.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnAreaReset.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnAreaReset.ShowBorder = true;
            this.btnAreaReset.Size = new System.Drawing.Size(57, 22);
            this.btnAreaReset.TabIndex = 16;
            this.btnAreaReset.Text = "Reset";
            this.btnAreaReset.TextShift = true;
            this.btnAreaReset.Transparent = true;
            this.btnAreaReset.TransparentIcon = true;
            this.btnAreaReset.TransparentImage = true;
            this.btnAreaReset.Click += new System.EventHandler(this.btnAreaReset_Click);
            // 
            // lblArea
            // 
            this.lblArea.Location = new System.Drawing.Point(91, 10);
            this.lblArea.Name = "lblArea";
            this.lblArea.Size = new System.Drawing.Size(85, 14);
            this.lblArea.Text = "0 ha";
            // 
            // pnlDraw
            // 
            this.pnlDraw.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDraw.BackColor = System.Drawing.Color.Transparent;
            this.pnlDraw.Controls.Add(this.btnDrawPosition);
            this.pnlDraw.Controls.Add(this.btnDrawMeasure);
            this.pnlDraw.Controls.Add(this.btnDrawAttributes);
            this.pnlDraw.Controls.Add(this.btnDrawCenter);
            this.pnlDraw.Controls.Add(this.btnDrawCreate);
            this.pnlDraw.Controls.Add(this.label2);
            this.pnlDraw.Controls.Add(this.btnDrawDelete);
            this.pnlDraw.Controls.Add(this.btnDrawProperties);
            this.pnlDraw.Controls.Add(this.lblDrawObject);
            this.pnlDraw.Location = new System.Drawing.Point(1, 1);
            this.pnlDraw.Name = "pnlDraw";
            this.pnlDraw.Size = new System.Drawing.Size(238, 22);
            // 
            // btnDrawPosition
            // 
            this.btnDrawPosition.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnDrawPosition.BackColor = System.Drawing.Color.LightBlue;
            this.btnDrawPosition.BackDownColor = System.Drawing.Color.White;
            this.btnDrawPosition.DrawGradient = true;
            this.btnDrawPosition.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnDrawPosition.ForeDownColor = System.Drawing.Color.Black;
            this.btnDrawPosition.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnDrawPosition.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnDrawPosition.Icon")));
            this.btnDrawPosition.IconDisabled = null;
            this.btnDrawPosition.IconMargin = 3;
            this.btnDrawPosition.IconShift = true;
            this.btnDrawPosition.IconTextMargin = 3;
            this.btnDrawPosition.ImageDisabled = null;
            this.btnDrawPosition.ImageDown = null;
            this.btnDrawPosition.ImageUp = null;
            this.btnDrawPosition.Location = new System.Drawing.Point(93, 0);
            this.btnDrawPosition.Name = "btnDrawPosition";
            this.btnDrawPosition.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnDrawPosition.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnDrawPosition.ShowBorder = true;
            this.btnDrawPosition.Size = new System.Drawing.Size(22, 22);
            this.btnDrawPosition.TabIndex = 19;
            this.btnDrawPosition.TextShift = true;
            this.btnDrawPosition.Transparent = true;
            this.btnDrawPosition.TransparentIcon = true;
            this.btnDrawPosition.TransparentImage = true;
            this.btnDrawPosition.Click += new System.EventHandler(this.btnDrawPosition_Click);
            // 
            // btnDrawMeasure
            // 
            this.btnDrawMeasure.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnDrawMeasure.BackColor = System.Drawing.Color.LightBlue;
            this.btnDrawMeasure.BackDownColor = System.Drawing.Color.White;
            this.btnDrawMeasure.DrawGradient = true;
            this.btnDrawMeasure.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnDrawMeasure.ForeDownColor = System.Drawing.Color.Black;
            this.btnDrawMeasure.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnDrawMeasure.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnDrawMeasure.Icon")));
            this.btnDrawMeasure.IconDisabled = null;
            this.btnDrawMeasure.IconMargin = 3;
            this.btnDrawMeasure.IconShift = true;
            this.btnDrawMeasure.IconTextMargin = 3;
            this.btnDrawMeasure.ImageDisabled = null;
            this.btnDrawMeasure.ImageDown = null;
            this.btnDrawMeasure.ImageUp = null;
            this.btnDrawMeasure.Location = new System.Drawing.Point(47, 0);
            this.btnDrawMeasure.Name = "btnDrawMeasure";
            this.btnDrawMeasure.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnDrawMeasure.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnDrawMeasure.ShowBorder = true;
            this.btnDrawMeasure.Size = new System.Drawing.Size(22, 22);
            this.btnDrawMeasure.TabIndex = 18;
            this.btnDrawMeasure.TextShift = true;
            this.btnDrawMeasure.Transparent = true;
            this.btnDrawMeasure.TransparentIcon = true;
            this.btnDrawMeasure.TransparentImage = true;
            this.btnDrawMeasure.Click += new System.EventHandler(this.btnDrawMeasure_Click);
            // 
            // btnDrawAttributes
            // 
            this.btnDrawAttributes.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnDrawAttributes.BackColor = System.Drawing.Color.LightBlue;
            this.btnDrawAttributes.BackDownColor = System.Drawing.Color.White;
            this.btnDrawAttributes.DrawGradient = true;
            this.btnDrawAttributes.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnDrawAttributes.ForeDownColor = System.Drawing.Color.Black;
            this.btnDrawAttributes.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnDrawAttributes.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnDrawAttributes.Icon")));
            this.btnDrawAttributes.IconDisabled = null;
            this.btnDrawAttributes.IconMargin = 3;
            this.btnDrawAttributes.IconShift = true;
            this.btnDrawAttributes.IconTextMargin = 3;
            this.btnDrawAttributes.ImageDisabled = null;
            this.btnDrawAttributes.ImageDown = null;
            this.btnDrawAttributes.ImageUp = null;
            this.btnDrawAttributes.Location = new System.Drawing.Point(1, 0);
            this.btnDrawAttributes.Name = "btnDrawAttributes";
            this.btnDrawAttributes.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnDrawAttributes.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnDrawAttributes.ShowBorder = true;
            this.btnDrawAttributes.Size = new System.Drawing.Size(22, 22);
            this.btnDrawAttributes.TabIndex = 15;
            this.btnDrawAttributes.TextShift = true;
            this.btnDrawAttributes.Transparent = true;
            this.btnDrawAttributes.TransparentIcon = true;
            this.btnDrawAttributes.TransparentImage = true;
            this.btnDrawAttributes.Click += new System.EventHandler(this.btnDrawAttributes_Click);
            // 
            // btnDrawCenter
            // 
            this.btnDrawCenter.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnDrawCenter.BackColor = System.Drawing.Color.Tomato;
            this.btnDrawCenter.BackDownColor = System.Drawing.Color.White;
            this.btnDrawCenter.DrawGradient = true;
            this.btnDrawCenter.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnDrawCenter.ForeDownColor = System.Drawing.Color.Black;
            this.btnDrawCenter.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnDrawCenter.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnDrawCenter.Icon")));
            this.btnDrawCenter.IconDisabled = null;
            this.btnDrawCenter.IconMargin = 3;
            this.btnDrawCenter.IconShift = true;
            this.btnDrawCenter.IconTextMargin = 3;
            this.btnDrawCenter.ImageDisabled = null;
            this.btnDrawCenter.ImageDown = null;
            this.btnDrawCenter.ImageUp = null;
            this.btnDrawCenter.Location = new System.Drawing.Point(70, 0);
            this.btnDrawCenter.Name = "btnDrawCenter";
            this.btnDrawCenter.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnDrawCenter.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnDrawCenter.ShowBorder = true;
            this.btnDrawCenter.Size = new System.Drawing.Size(22, 22);
            this.btnDrawCenter.TabIndex = 12;
            this.btnDrawCenter.TextShift = true;
            this.btnDrawCenter.Transparent = true;
            this.btnDrawCenter.TransparentIcon = true;
            this.btnDrawCenter.TransparentImage = true;
            this.btnDrawCenter.Click += new System.EventHandler(this.btnCenter_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(163, -2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 14);
            this.label2.Text = "Draw Object:";
            // 
            // btnDrawDelete
            // 
            this.btnDrawDelete.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnDrawDelete.BackColor = System.Drawing.Color.LightBlue;
            this.btnDrawDelete.BackDownColor = System.Drawing.Color.White;
            this.btnDrawDelete.DrawGradient = true;
            this.btnDrawDelete.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnDrawDelete.ForeDownColor = System.Drawing.Color.Black;
            this.btnDrawDelete.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnDrawDelete.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnDrawDelete.Icon")));
            this.btnDrawDelete.IconDisabled = null;
            this.btnDrawDelete.IconMargin = 3;
            this.btnDrawDelete.IconShift = true;
            this.btnDrawDelete.IconTextMargin = 3;
            this.btnDrawDelete.ImageDisabled = null;
            this.btnDrawDelete.ImageDown = null;
            this.btnDrawDelete.ImageUp = null;
            this.btnDrawDelete.Location = new System.Drawing.Point(116, 0);
            this.btnDrawDelete.Name = "btnDrawDelete";
            this.btnDrawDelete.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnDrawDelete.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnDrawDelete.ShowBorder = true;
            this.btnDrawDelete.Size = new System.Drawing.Size(22, 22);
            this.btnDrawDelete.TabIndex = 9;
            this.btnDrawDelete.TextShift = true;
            this.btnDrawDelete.Transparent = true;
            this.btnDrawDelete.TransparentIcon = true;
            this.btnDrawDelete.TransparentImage = true;
            this.btnDrawDelete.Click += new System.EventHandler(this.btnDrawDelete_Click);
            // 
            // btnDrawProperties
            // 
            this.btnDrawProperties.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnDrawProperties.BackColor = System.Drawing.Color.LightBlue;
            this.btnDrawProperties.BackDownColor = System.Drawing.Color.White;
            this.btnDrawProperties.DrawGradient = true;
            this.btnDrawProperties.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnDrawProperties.ForeDownColor = System.Drawing.Color.Black;
            this.btnDrawProperties.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnDrawProperties.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnDrawProperties.Icon")));
            this.btnDrawProperties.IconDisabled = null;
            this.btnDrawProperties.IconMargin = 3;
            this.btnDrawProperties.IconShift = true;
            this.btnDrawProperties.IconTextMargin = 3;
            this.btnDrawProperties.ImageDisabled = null;
            this.btnDrawProperties.ImageDown = null;
            this.btnDrawProperties.ImageUp = null;
            this.btnDrawProperties.Location = new System.Drawing.Point(24, 0);
            this.btnDrawProperties.Name = "btnDrawProperties";
            this.btnDrawProperties.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnDrawProperties.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnDrawProperties.ShowBorder = true;
            this.btnDrawProperties.Size = new System.Drawing.Size(22, 22);
            this.btnDrawProperties.TabIndex = 8;
            this.btnDrawProperties.TextShift = true;
            this.btnDrawProperties.Transparent = true;
            this.btnDrawProperties.TransparentIcon = true;
            this.btnDrawProperties.TransparentImage = true;
            this.btnDrawProperties.Click += new System.EventHandler(this.btnProperties_Click);
            // 
            // lblDrawObject
            // 
            this.lblDrawObject.Location = new System.Drawing.Point(165, 9);
            this.lblDrawObject.Name = "lblDrawObject";
            this.lblDrawObject.Size = new System.Drawing.Size(71, 14);
            this.lblDrawObject.Text = _StringUnknown;
            this.lblDrawObject.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // CurrentMap
            // 
            this.CurrentMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CurrentMap.Location = new System.Drawing.Point(0, 0);
            this.CurrentMap.Name = "CurrentMap";
            this.CurrentMap.Size = new System.Drawing.Size(240, 268);
            this.CurrentMap.TabIndex = 1;
            this.CurrentMap.OnObjectDown += new GpsViewNET.OnObjectDown(this.CurrentMap_OnObjectDown);
            this.CurrentMap.OnMouseMove += new GpsViewNET.OnMouseMove(this.CurrentMap_OnMouseMove);
            this.CurrentMap.OnMouseDown += new GpsViewNET.OnMouseDown(this.CurrentMap_OnMouseDown);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // miSetupGPS
            // 
            this.miSetupGPS.Text = "GPS...";
            this.miSetupGPS.Click += new System.EventHandler(this.miGPSSetup_Click);
            // 
            // miSetup
            // 
            this.miSetup.MenuItems.Add(this.miSetupGPS);
            this.miSetup.MenuItems.Add(this.miSetupOptions);
            this.miSetup.Text = "Tools";
            // 
            // miSetupOptions
            // 
            this.miSetupOptions.Text = "Options...";
            this.miSetupOptions.Click += new System.EventHandler(this.miOptions_Click);
            // 
            // miLayerLoad
            // 
            this.miLayerLoad.Text = "Layers...";
            this.miLayerLoad.Click += new System.EventHandler(this.miLayerLoad_Click);
            // 
            // miLayerLoadImage
            // 
            this.miLayerLoadImage.Text = "Image...";
            this.miLayerLoadImage.Click += new System.EventHandler(this.miLayerLoadImage_Click);
            // 
            // miLayerMain
            // 
            this.miLayerMain.MenuItems.Add(this.menuItem2);
            this.miLayerMain.MenuItems.Add(this.menuItem5);
            this.miLayerMain.MenuItems.Add(this.miZoom);
            this.miLayerMain.MenuItems.Add(this.miSave);
            this.miLayerMain.MenuItems.Add(this.miLayerUnload);
            this.miLayerMain.MenuItems.Add(this.miLayerSeperator);
            this.miLayerMain.Text = "Layers";
            // 
            // menuItem2
            // 
            this.menuItem2.MenuItems.Add(this.miLayerLoad);
            this.menuItem2.MenuItems.Add(this.miLayerNew);
            this.menuItem2.MenuItems.Add(this.miLayerLoadImage);
            this.menuItem2.Text = "Load";
            // 
            // miLayerNew
            // 
            this.miLayerNew.Text = "New Layer...";
            this.miLayerNew.Click += new System.EventHandler(this.miLayerNew_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "-";
            // 
            // miZoom
            // 
            this.miZoom.MenuItems.Add(this.miLayerZoomAll);
            this.miZoom.MenuItems.Add(this.miLayerZoomCurrent);
            this.miZoom.Text = "Zoom To";
            // 
            // miLayerZoomAll
            // 
            this.miLayerZoomAll.Text = "All";
            this.miLayerZoomAll.Click += new System.EventHandler(this.miLayerZoomAll_Click);
            // 
            // miLayerZoomCurrent
            // 
            this.miLayerZoomCurrent.Text = "Current";
            this.miLayerZoomCurrent.Click += new System.EventHandler(this.miLayerZoomCurrent_Click);
            // 
            // miSave
            // 
            this.miSave.MenuItems.Add(this.miLayerSaveAllSHP);
            this.miSave.MenuItems.Add(this.miLayerSaveCurrentSHP);
            this.miSave.MenuItems.Add(this.menuItem3);
            this.miSave.MenuItems.Add(this.miLayerSaveAllKML);
            this.miSave.MenuItems.Add(this.miLayerSaveCurrentKML);
            this.miSave.Text = "Save";
            // 
            // miLayerSaveAllSHP
            // 
            this.miLayerSaveAllSHP.Text = "All (SHP)";
            this.miLayerSaveAllSHP.Click += new System.EventHandler(this.miLayerSaveAll_Click);
            // 
            // miLayerSaveCurrentSHP
            // 
            this.miLayerSaveCurrentSHP.Text = "Current (SHP)";
            this.miLayerSaveCurrentSHP.Click += new System.EventHandler(this.miLayerSaveCurrent_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // miLayerSaveAllKML
            // 
            this.miLayerSaveAllKML.Text = "All (KML)";
            this.miLayerSaveAllKML.Click += new System.EventHandler(this.miLayerSaveAllKML_Click);
            // 
            // miLayerSaveCurrentKML
            // 
            this.miLayerSaveCurrentKML.Text = "Current (KML)";
            this.miLayerSaveCurrentKML.Click += new System.EventHandler(this.miLayerSaveCurrentKML_Click);
            // 
            // miLayerUnload
            // 
            this.miLayerUnload.MenuItems.Add(this.miLayerClearAll);
            this.miLayerUnload.MenuItems.Add(this.miLayerClearCurrent);
            this.miLayerUnload.Text = "Unload";
            // 
            // miLayerClearAll
            // 
            this.miLayerClearAll.Text = "All";
            this.miLayerClearAll.Click += new System.EventHandler(this.miLayerUnloadAll_Click);
            // 
            // miLayerClearCurrent
            // 
            this.miLayerClearCurrent.Text = "Current";
            this.miLayerClearCurrent.Click += new System.EventHandler(this.miLayerUnloadCurrent_Click);
            // 
            // miLayerSeperator
            // 
            this.miLayerSeperator.Text = "-";
            // 
            // miHelpAbout
            // 
            this.miHelpAbout.Text = "About...";
            this.miHelpAbout.Click += new System.EventHandler(this.miHelpAbout_Click);
            // 
            // miHelpContents
            // 
            this.miHelpContents.Text = "Contents...";
            this.miHelpContents.Click += new System.EventHandler(this.miHelpContents_Click);
            // 
            // miHelp
            // 
            this.miHelp.MenuItems.Add(this.miExit);
            this.miHelp.MenuItems.Add(this.menuItem1);
            this.miHelp.MenuItems.Add(this.miHelpAbout);
            this.miHelp.MenuItems.Add(this.miHelpContents);
            this.miHelp.Text = "Help";
            // 
            // miExit
            // 
            this.miExit.Text = "Exit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.miSetup);
            this.mainMenu.MenuItems.Add(this.miModeMain);
            this.mainMenu.MenuItems.Add(this.miLayerMain);
            this.mainMenu.MenuItems.Add(this.miViews);
            this.mainMenu.MenuItems.Add(this.miHelp);
            // 
            // miModeMain
            // 
            this.miModeMain.MenuItems.Add(this.miModeLive);
            this.miModeMain.MenuItems.Add(this.miModeDraw);
            this.miModeMain.MenuItems.Add(this.miModeCompass);
            this.miModeMain.MenuItems.Add(this.miModeGoTo);
            this.miModeMain.MenuItems.Add(this.miModeCropScout);
            this.miModeMain.Text = "Mode";
            // 
            // miModeLive
            // 
            this.miModeLive.Text = "Live Mapping";
            this.miModeLive.Click += new System.EventHandler(this.miMode_Click);
            // 
            // miModeDraw
            // 
            this.miModeDraw.Checked = true;
            this.miModeDraw.Text = "Draw";
            this.miModeDraw.Click += new System.EventHandler(this.miMode_Click);
            // 
            // miModeCompass
            // 
            this.miModeCompass.Text = "Compass";
            this.miModeCompass.Click += new System.EventHandler(this.miMode_Click);
            // 
            // miModeGoTo
            // 
            this.miModeGoTo.Text = "GoTo";
            this.miModeGoTo.Click += new System.EventHandler(this.miMode_Click);
            // 
            // miModeCropScout
            // 
            this.miModeCropScout.Text = "Crop Scout";
            this.miModeCropScout.Click += new System.EventHandler(this.miMode_Click);
            // 
            // miViews
            // 
            this.miViews.MenuItems.Add(this.miViewManage);
            this.miViews.MenuItems.Add(this.menuItem4);
            this.miViews.Text = "Views";
            // 
            // miViewManage
            // 
            this.miViewManage.Text = "Manage...";
            this.miViewManage.Click += new System.EventHandler(this.miViewManage_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "-";
            // 
            // toolBar1
            // 
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.Visible = false;
            // 
            // imageListMain
            // 
            this.imageListMain.Images.Clear();
            this.imageListMain.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageListMain.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imageListMain.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imageListMain.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            // 
            // tmrGPSActivity
            // 
            this.tmrGPSActivity.Interval = 1000;
            this.tmrGPSActivity.Tick += new System.EventHandler(this.tmrGPSIndicatorTimer_Tick);
            // 
            // tmrAutoSave
            // 
            this.tmrAutoSave.Interval = 60000;
            this.tmrAutoSave.Tick += new System.EventHandler(this.tmrAutoSave_Tick);
            // 
            // pnlCompass
            // 
            this.pnlCompass.Controls.Add(this.pbCompassGPSActivityIndicator);
            this.pnlCompass.Controls.Add(this.lblCompassAltitude);
            this.pnlCompass.Controls.Add(this.label14);
            this.pnlCompass.Controls.Add(this.lblCompassBearing);
            this.pnlCompass.Controls.Add(this.lblCompassSpeed);
            this.pnlCompass.Controls.Add(this.lblCompassLong);
            this.pnlCompass.Controls.Add(this.lblCompassLat);
            this.pnlCompass.Controls.Add(this.label10);
            this.pnlCompass.Controls.Add(this.label8);
            this.pnlCompass.Controls.Add(this.label7);
            this.pnlCompass.Controls.Add(this.pbCompass);
            this.pnlCompass.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCompass.Location = new System.Drawing.Point(0, 0);
            this.pnlCompass.Name = "pnlCompass";
            this.pnlCompass.Size = new System.Drawing.Size(240, 268);
            this.pnlCompass.Visible = false;
            this.pnlCompass.Resize += new System.EventHandler(this.pnlCompass_Resize);
            // 
            // pbCompassGPSActivityIndicator
            // 
            this.pbCompassGPSActivityIndicator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom)));
            this.pbCompassGPSActivityIndicator.Image = ((System.Drawing.Image)(resources.GetObject("pbCompassGPSActivityIndicator.Image")));
            this.pbCompassGPSActivityIndicator.Location = new System.Drawing.Point(4, 216);
            this.pbCompassGPSActivityIndicator.Name = "pbCompassGPSActivityIndicator";
            this.pbCompassGPSActivityIndicator.Size = new System.Drawing.Size(16, 16);
            // 
            // lblCompassAltitude
            // 
            this.lblCompassAltitude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom)));
            this.lblCompassAltitude.Location = new System.Drawing.Point(145, 251);
            this.lblCompassAltitude.Name = "lblCompassAltitude";
            this.lblCompassAltitude.Size = new System.Drawing.Size(92, 15);
            this.lblCompassAltitude.Text = "0.00";
            // 
            // label14
            // 
            this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom)));
            this.label14.Location = new System.Drawing.Point(145, 235);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(55, 15);
            this.label14.Text = "Altitude:";
            // 
            // lblCompassBearing
            // 
            this.lblCompassBearing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCompassBearing.Location = new System.Drawing.Point(51, 251);
            this.lblCompassBearing.Name = "lblCompassBearing";
            this.lblCompassBearing.Size = new System.Drawing.Size(68, 15);
            this.lblCompassBearing.Text = "0.00";
            // 
            // lblCompassSpeed
            // 
            this.lblCompassSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCompassSpeed.Location = new System.Drawing.Point(3, 235);
            this.lblCompassSpeed.Name = "lblCompassSpeed";
            this.lblCompassSpeed.Size = new System.Drawing.Size(116, 15);
            this.lblCompassSpeed.Text = "Speed: 0.00";
            // 
            // lblCompassLong
            // 
            this.lblCompassLong.Location = new System.Drawing.Point(1, 16);
            this.lblCompassLong.Name = "lblCompassLong";
            this.lblCompassLong.Size = new System.Drawing.Size(90, 15);
            this.lblCompassLong.Text = "0.00";
            // 
            // lblCompassLat
            // 
            this.lblCompassLat.Location = new System.Drawing.Point(125, 16);
            this.lblCompassLat.Name = "lblCompassLat";
            this.lblCompassLat.Size = new System.Drawing.Size(108, 15);
            this.lblCompassLat.Text = "0.00";
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label10.Location = new System.Drawing.Point(3, 251);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(50, 15);
            this.label10.Text = "Bearing:";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(1, 1);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(63, 15);
            this.label8.Text = "Longitude:";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(124, 1);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 15);
            this.label7.Text = "Latitude:";
            // 
            // pbCompass
            // 
            this.pbCompass.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbCompass.Location = new System.Drawing.Point(0, 21);
            this.pbCompass.Name = "pbCompass";
            this.pbCompass.Size = new System.Drawing.Size(239, 224);
            // 
            // tmrCompassGPSActivity
            // 
            this.tmrCompassGPSActivity.Interval = 1000;
            this.tmrCompassGPSActivity.Tick += new System.EventHandler(this.tmrCompassGPSActivity_Tick);
            // 
            // tmrCropScoutModeChecker
            // 
            this.tmrCropScoutModeChecker.Interval = 2000;
            this.tmrCropScoutModeChecker.Tick += new System.EventHandler(this.tmrCropScoutModeChecker_Tick);
            // 
            // btnDrawCreate
            // 
            this.btnDrawCreate.Align = NORSALIO.ColorButton.ButtonAlign.Left;
            this.btnDrawCreate.BackColor = System.Drawing.Color.LightBlue;
            this.btnDrawCreate.BackDownColor = System.Drawing.Color.White;
            this.btnDrawCreate.DrawGradient = true;
            this.btnDrawCreate.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnDrawCreate.ForeDownColor = System.Drawing.Color.Black;
            this.btnDrawCreate.GradientDirection = NORSALIO.ColorButton.Direction.Down;
            this.btnDrawCreate.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnDrawCreate.Icon")));
            this.btnDrawCreate.IconDisabled = null;
            this.btnDrawCreate.IconMargin = 3;
            this.btnDrawCreate.IconShift = true;
            this.btnDrawCreate.IconTextMargin = 3;
            this.btnDrawCreate.ImageDisabled = null;
            this.btnDrawCreate.ImageDown = null;
            this.btnDrawCreate.ImageUp = null;
            this.btnDrawCreate.Location = new System.Drawing.Point(139, 0);
            this.btnDrawCreate.Name = "btnDrawCreate";
            this.btnDrawCreate.Orientation = NORSALIO.ColorButton.ButtonOrientation.Horizontal;
            this.btnDrawCreate.Shape = NORSALIO.ColorButton.ButtonShape.Standard;
            this.btnDrawCreate.ShowBorder = true;
            this.btnDrawCreate.Size = new System.Drawing.Size(22, 22);
            this.btnDrawCreate.TabIndex = 11;
            this.btnDrawCreate.TextShift = true;
            this.btnDrawCreate.Transparent = true;
            this.btnDrawCreate.TransparentIcon = true;
            this.btnDrawCreate.TransparentImage = true;
            this.btnDrawCreate.Click += new System.EventHandler(this.btnDrawCreate_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlCompass);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Menu = this.mainMenu;
            this.Name = "frmMain";
            this.Text = "ZenlaTo";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            this.pnlMain.ResumeLayout(false);
            this.pnlAsset.ResumeLayout(false);
            this.pnlCropScout.ResumeLayout(false);
            this.pnlLiveMap.ResumeLayout(false);
            this.pnlGoTo.ResumeLayout(false);
            this.pnlScale.ResumeLayout(false);
            this.pnlNorthIndicator.ResumeLayout(false);
            this.pnlPosition.ResumeLayout(false);
            this.pnlMeasure.ResumeLayout(false);
            this.pnlDraw.ResumeLayout(false);
            this.pnlCompass.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}
