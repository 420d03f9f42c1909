/*
 * Main form of a Windows CE / Pocket PC GPS field-mapping app. On load it reads settings, decides
 * demo or registered mode, wires the NMEA parser's status, fix and movement events, builds a blank
 * map and loads the saved views menu. After that, GPS data drives the form: status events set the
 * connection label, movement events store the heading and rotate the map or compass, and fix
 * events update the display, the GoTo arrow and, in live mapping, add nodes to the shape being
 * recorded. The handlers share _CurrentHeading, the last-used position and heading, and the
 * one-shot _ManualAddPoint and _DropWayPoint flags.
 */
using System;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Collections;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using ZenlaTo.Lib;
using GpsToolsNET;
using GpsViewNET;
using GpsShapeNET;
using NORSALIO.ColorButton;
using NORSALIO.Utils.WindowsCE.PocketPC;

namespace ZenlaTo
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Version and build date are written to the app log header during frmMain_Load.
		/// </summary>
		public string BuildVersion = "1.5.8";
		public string BuildDate = "25th August 2011";
		public string BuildURL = "www.farmtracks.example";
		public string BuildContact = "support@farmtracks.example";
		private System.Windows.Forms.Panel pnlMain;
		private GpsViewNET.Map CurrentMap;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.MenuItem miSetupGPS;
		private System.Windows.Forms.MenuItem miSetup;
		private System.Windows.Forms.MenuItem miLayerMain;
		private System.Windows.Forms.MenuItem miHelpAbout;
		private System.Windows.Forms.MenuItem miHelpContents;
		private System.Windows.Forms.MenuItem miHelp;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem miModeMain;
		private System.Windows.Forms.MenuItem miModeLive;
		private System.Windows.Forms.MenuItem miSetupOptions;
		private System.Windows.Forms.MenuItem miLayerLoad;
		private System.Windows.Forms.MenuItem miSave;
		private System.Windows.Forms.MenuItem miLayerSaveCurrentSHP;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem miZoom;
		private System.Windows.Forms.MenuItem miLayerZoomAll;
		private System.Windows.Forms.MenuItem miLayerZoomCurrent;
		private System.Windows.Forms.MenuItem miLayerSaveAllSHP;
		private System.Windows.Forms.MenuItem miLayerUnload;
		private System.Windows.Forms.MenuItem miLayerClearAll;
		private System.Windows.Forms.MenuItem miLayerClearCurrent;
		private System.Windows.Forms.Panel pnlDraw;
		private System.Windows.Forms.MenuItem miLayerSeperator;
		private System.Windows.Forms.MenuItem miModeDraw;
		private System.Windows.Forms.Panel pnlMeasure;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label lblDistance;
		private System.Windows.Forms.Label lblArea;
		private NORSALIO.ColorButton.ColorButton btnDrawProperties;
		private NORSALIO.ColorButton.ColorButton btnDrawDelete;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel pnlPosition;
		private System.Windows.Forms.Label lblDrawObject;
		private System.Windows.Forms.Panel pnlLiveMap;
		private NORSALIO.ColorButton.ColorButton btnLiveMapStart;
		private NORSALIO.ColorButton.ColorButton btnLiveMapStop;
		private System.Windows.Forms.Label lblLiveObject;
		private System.Windows.Forms.Label label5;
		private NORSALIO.ColorButton.ColorButton btnDrawCenter;
		private System.Windows.Forms.Label lblGPSStatus;
		private System.Windows.Forms.Label label1;
		private NORSALIO.ColorButton.ColorButton btnWayPoint;
		private System.Windows.Forms.MenuItem miExit;
		private System.Windows.Forms.Panel pnlNorthIndicator;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.PictureBox pbNorthArrow;
		private System.Windows.Forms.Label lblSpeed;
		private System.Windows.Forms.Label lblLat;
		private System.Windows.Forms.Label lblLong;
		private NORSALIO.ColorButton.ColorButton btnAreaReset;
		private System.Windows.Forms.MenuItem miLayerLoadImage;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem miModeCompass;
		private System.Windows.Forms.Label lblAddPointMode;
		private System.Windows.Forms.MenuItem miViews;
		private System.Windows.Forms.MenuItem miViewManage;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem miLayerNew;
		private System.Windows.Forms.Panel pnlScale;
		private System.Windows.Forms.PictureBox pbScaleBar;
		private System.Windows.Forms.Label lblScale;
		private System.Windows.Forms.Panel pnlGoTo;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label lblPOIDistance;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.PictureBox pbPOIArrow;
		private System.Windows.Forms.Label lblPOIName;
		private System.Windows.Forms.MenuItem miModeGoTo;
		private System.Windows.Forms.ComboBox cboPOI;
		private System.Windows.Forms.PictureBox pbGPSActivityIndicator;
		private System.Windows.Forms.ImageList imageListMain;
		private System.Windows.Forms.Timer tmrGPSActivity;
		/// <summary>
		/// Stamped with the current time on every fix handled by NMEAParser_OnGpsFix.
		/// </summary>
		private DateTime _GPSIndicatorStartTime;

		// Settings
		private XMLSettings _Settings;
		private Power _Power;
		private System.Windows.Forms.Timer tmrAutoSave;
		private System.Windows.Forms.Label lblAutoSave;
		private System.Windows.Forms.Panel pnlCompass;
		private System.Windows.Forms.PictureBox pbCompass;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label lblCompassLong;
		private System.Windows.Forms.Label lblCompassLat;
		private System.Windows.Forms.Label lblCompassBearing;
		private System.Windows.Forms.Label lblCompassSpeed;
		private System.Windows.Forms.Label lblCompassAltitude;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.PictureBox pbCompassGPSActivityIndicator;
		private System.Windows.Forms.Timer tmrCompassGPSActivity;
		private ZenlaTo.Lib.Views _Views;
		private int _TopOffset = 0;
		private ZenlaTo.Lib.LoadedMapFileInfos _LoadedMapFileInfos;
		private System.Windows.Forms.MenuItem menuItem2;
		private NORSALIO.ColorButton.ColorButton btnDrawAttributes;
		private NORSALIO.ColorButton.ColorButton btnDrawMeasure;
		private NORSALIO.ColorButton.ColorButton btnDrawPosition;
		private System.Windows.Forms.MenuItem miLayerSaveAllKML;
		private System.Windows.Forms.MenuItem miLayerSaveCurrentKML;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.Panel pnlCropScout;
		private NORSALIO.ColorButton.ColorButton btnCropScoutAddRecord;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.MenuItem miModeCropScout;
		private System.Windows.Forms.Timer tmrCropScoutModeChecker;
		private System.Windows.Forms.Panel pnlAsset;
		private NORSALIO.ColorButton.ColorButton btnAssetImageRemove;
		private NORSALIO.ColorButton.ColorButton btnAssetImageAdd;
		private NORSALIO.ColorButton.ColorButton btnAssetItemAttributes;
		private NORSALIO.ColorButton.ColorButton colorButton4;
		private NORSALIO.ColorButton.ColorButton btnAssetImageView;
		private NORSALIO.ColorButton.ColorButton btnAssetItemCreate;
		private NORSALIO.ColorButton.ColorButton btnDrawCreate;
		const string _StringLine = "Line";
		const string _StringPolygon = "Polygon";
		const string _StringEllipse = "Ellipse";
		const string _StringLabel = "Label";
		const string _StringPoint = "Point";
		const string _StringUnknown = "*Unknown*";
		/// <summary>
		/// Status label texts. NMEAParser_OnComStatus chooses one from the ValidNmea/ValidFix pair,
		/// and NMEAParser_OnGpsFix also sets Receiving on every fix.
		/// </summary>
		const string _StringGpsOK = "Receiving";
		const string _StringGpsConnected = "Connected";
		const string _StringGpsIdle = "Idle";

		/// <summary>
		/// Win32 process calls imported from the Windows CE core library; ProcessInfo receives the
		/// created process and thread information.
		/// </summary>
		[DllImport("coredll.Dll")]
		static extern int CreateProcess(string strImageName, string strCmdLine, IntPtr pProcessAttributes, IntPtr pThreadAttributes, int bInheritsHandle, int wCreationFlags, IntPtr pEnvironment, IntPtr pCurrentDir, byte[] bArray, ZenlaTo.Lib.ProcessInfo oProc);
		[DllImport("coredll.Dll")]
		static extern int CloseHandle(IntPtr hObject);

		// Internal Variables
		private Lib.MapBoundingBox _MapBoundingBox = new Lib.MapBoundingBox();
		/// <summary>
		/// Starts true and turns false only when the registration check in frmMain_Load passes.
		/// </summary>
		public bool _IsDemo = true;

		// Mapping modes
		private MappingMode _CurrentMappingMode = MappingMode.Draw;

		// Current functions
		private Function _CurrentFunction = Function.Center;

		// Button Colors
		private Color _ButtonSelectedBackColor = System.Drawing.Color.Tomato;
		private Color _ButtonNonSelectedBackColor = System.Drawing.Color.LightBlue;

		// Editing
		private GpsShapeNET.Shape _Shape = new GpsShapeNET.Shape();
		private GpsViewNET.MapShape _MapShape;

		// local copy of last used position (auto add etc)
		private GpsToolsNET.Position _LastUsedPosition = null;
		/// <summary>
		/// Heading at the last node added in Auto mode, compared against _CurrentHeading when the
		/// auto point mode is Direction.
		/// </summary>
		private double _LastUsedHeading = 0;

		// Nmea information
		private GpsToolsNET.Position _CurrentPosition = null;
		/// <summary>
		/// When true, NMEAParser_OnGpsFix adds nodes to _Shape, and ContinueLiveMapping asks before
		/// anything interrupts it.
		/// </summary>
		private bool _LiveMapOn = false;
		/// <summary>
		/// One-shot request used when the add point mode is not Auto: the next fix is added as a
		/// node and the flag is cleared, so the node comes from the fix after the request.
		/// </summary>
		private bool _ManualAddPoint = false;
		/// <summary>
		/// One-shot request consumed by the next fix, which drops the waypoint at that fix's
		/// position (offset position when a live offset applies).
		/// </summary>
		private bool _DropWayPoint = false;
		/// <summary>
		/// Written only by NMEAParser_OnMovement; fix handling reads it for the GoTo arrow, the
		/// live offset direction and direction-based auto points.
		/// </summary>
		private double _CurrentHeading = 0;
		private DateTime _GPSAutoSaveStartTime;
		private NmeaParser _NMEAParser = new NmeaParser();

		// POI Stuff
		private ArrayList _POIList = new ArrayList();

		// Regosplash (Used for WM)
		private frmRegoSplash _RegoSplash;

		#region Windows.Forms.Designer
		private System.ComponentModel.IContainer components;
		#endregion

		public frmMain()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The whole setup runs in one try block, so an exception logs the error and skips every
		/// later step. The form can then show with, for example, no parser events wired or no views
		/// loaded.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Creates the app's working folder on first run; later runs find it and skip the
				// call.
				if(!Directory.Exists("\\My Documents\\ZenlaTo\\"))
				{
					Directory.CreateDirectory("\\My Documents\\ZenlaTo\\");
				}

				// _Settings is assigned before the log check below and before the parser events
				// are wired, because every NMEA handler reads it.
				_Settings = XMLSettings.GetInstance();
				_Power = Power.GetInstance();

				// Clear the log at startup if required
				if(!_Settings.KeepExistingAppLog)
				{
					// The old log is removed before the first AppLog.WriteLine below, so with
					// KeepExistingAppLog off each session starts a fresh file.
					if(File.Exists(AppLog.FilePath))
					{
						File.Delete(AppLog.FilePath);
					}
				}

				// Check registration first
				if(Safety.IsValidP(Device.GetDeviceID(),_Settings.PassKey))
				{
					// Enable saving
					miSave.Enabled = true;
					_IsDemo = false;
				}
				else
				{
					// Disable saving
					miSave.Enabled = false;
					_IsDemo = true;

					// Display splash screen
					Thread splashThread = new Thread(new ThreadStart(this.StartSplash));
					// Background, so a splash still up when the main form exits does not keep the
					// process running.
					splashThread.IsBackground = true;
					// The splash runs on its own thread, so loading carries on while it is shown.
					splashThread.Start();
				}

				// Session header: separator, version, build date and demo state.
				AppLog.WriteLine("---------------------------------");
				AppLog.WriteLine("Version: " + BuildVersion);
				AppLog.WriteLine("Build Date: " + BuildDate);
				AppLog.WriteLine("Is Demo: " + _IsDemo.ToString());

				// Set license key
				GpsToolsNET.License license = new GpsToolsNET.License();
				// The GpsTools license object is created and keyed before the NMEA parser is
				// configured below.
				license.LicenseKey = "YOUR-GPSTOOLS-LICENSE-KEY";
				
				// Setup nmea parser
				_NMEAParser.Parent = this;
				// These three events are the only route by which GPS data reaches the form.
				_NMEAParser.OnComStatus += new OnComStatus(NMEAParser_OnComStatus);
				_NMEAParser.OnGpsFix += new OnGpsFix(NMEAParser_OnGpsFix);
				_NMEAParser.OnMovement += new OnMovement(NMEAParser_OnMovement);

				AppLog.WriteLine("----------------------");
				AppLog.WriteLine("Main Form Loaded: " + System.DateTime.Now.ToLongDateString() + " " + System.DateTime.Now.ToLongTimeString());

				// Removes the "Crop Scout" entry from the mode menu at startup, so that mode
				// cannot be picked from the menu.
				MenuItemUtils.DeleteMenuItem(miModeMain,"Crop Scout");


				_LoadedMapFileInfos = LoadedMapFileInfos.GetInstance();

				// The blank map is built before DoEvents, so the pending paint messages can draw
				// it before views load.
				CreateBlankMap();

				// Processes pending window messages so the form can repaint before the rest of
				// setup runs.
				Application.DoEvents();

				// Load/Create views
				XMLViews.Load();
				// Views are fetched after XMLViews.Load has filled them and before LoadViews
				// builds the menu from them.
				_Views = Views.GetInstance();
				LoadViews();

				// Show or hide indicators as per settings
				pnlScale.Visible = _Settings.ShowScale;
				lblSpeed.Visible = _Settings.LiveShowSpeed;
				pbGPSActivityIndicator.Visible = _Settings.GPSShowActivityIndicator;
				// The arrow is first drawn for heading 0; NMEAParser_OnMovement redraws it on each
				// movement event.
				if(_Settings.LiveShowNorth == true)
				{
					this.pbNorthArrow.Image = NorthIndicator.Draw(0,pbNorthArrow.Width,pbNorthArrow.Height);
					this.pnlNorthIndicator.Visible = true;
				}

				if(_Settings.DisableDeviceSuspendMode == true)
				{
					// Applied only when the setting is on; nothing here re-enables suspend.
					_Power.DisableSuspend();
				}

			}
			catch(Exception ex)
			{
				// Only the exception text is logged; no message is shown to the user.
				AppLog.WriteLine("frmMain_Load; Error: " + ex.ToString());
			}
		}
		#region Menu Events
		#endregion

		#region Controls Events


		#endregion

		#region Misc
		/// <summary>
		/// When the map library holds more than one map data entry, makes the entry at index 2
		/// active; otherwise the active data is left alone. LoadMapFiles calls this after scaling
		/// the map.
		/// </summary>
		private void SetMapData()
		{
			GpsViewNET.MapLib mapLib = this.CurrentMap.MapLib;

			if(mapLib.MapDataCount > 1)
			{
				GpsViewNET.MapData mapData = mapLib.GetMapDataByIndex(2);
				this.CurrentMap.ActiveMapData(mapData.Name);
			}
		}

		/// <summary>
		/// Deletes the same index-2 map data entry, switches back to the blank layer and redraws.
		/// It does nothing when the library holds one entry or none.
		/// </summary>
		private void ClearMapData()
		{
			GpsViewNET.MapLib mapLib = this.CurrentMap.MapLib;
			if(mapLib.MapDataCount > 1)
			{
				GpsViewNET.MapData mapData = mapLib.GetMapDataByIndex(2);
				mapLib.Delete(mapData);
				this.CurrentMap.ActiveMapData(_SysBlankLayer);
				this.CurrentMap.Update();
			}
		}


		/// <summary>
		/// Returns true only when live mapping is running and the user cancels, meaning the caller
		/// should leave mapping running and drop its own action. Returns false when mapping is off,
		/// or when the user confirms and mapping is stopped through SetLiveMapStatus(false).
		/// </summary>
		private bool ContinueLiveMapping()
		{
			if(_LiveMapOn)
			{
				if(MessageBox.Show("Stop current live mapping?", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1) != DialogResult.Cancel)
				{
					SetLiveMapStatus(false);
					return false;
				}
				else
				{
					return true;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns true when the configured maps folder exists. Otherwise the user is asked: Yes
		/// creates the default maps folder, stores it in settings and returns true; No returns
		/// false and leaves the setting unchanged.
		/// </summary>
		private bool ValidMapsPathExists()
		{
			string path = _Settings.MapsPath;
			path.Replace("\\","\\");
			if(!Directory.Exists(path))
			{
				if(MessageBox.Show("Maps path directory not available, reset default?","Maps path",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					Directory.CreateDirectory("\\My Documents\\ZenlaTo\\Maps\\");
					_Settings.MapsPath = "\\My Documents\\ZenlaTo\\Maps\\";
					return true;
				}
				else
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Rebuilds the view entries of the Views menu, keeping the items above the spacer.
		/// </summary>
		private void LoadViews()
		{
			// This is done first to ensure that clear all does not kill name
			MenuItemUtils.ClearAllUpToSpacer(miViews);
			// Each item is inserted directly below the spacer, so walking backwards keeps the
			// stored order: for views A, B, C it inserts C, then B above C, then A above B, giving
			// A, B, C.
			for(int i = _Views.Count - 1; i >= 0; i--)
			{
				MenuItem tMenu = new MenuItem();
				tMenu.Text = _Views[i].Name;
				// Every view item shares one click handler.
				tMenu.Click += new System.EventHandler(this.miViews_Click);
				MenuItemUtils.InsertMenuItemBelowSpacer(miViews,tMenu);
			}
		}

		/// <summary>
		/// Keeps cboPOI and _POIList in step with the labels on the active layer. A first pass
		/// walks map objects from index 1 until GetByIndex returns null and checks whether each
		/// label's text is already in the combo. Only if any label is missing does a second pass
		/// clear both lists and refill them in the same order.
		/// </summary>
		private void FillPOICombo()
		{
			// Compare the current points and the current
			GpsViewNET.Layer tLayer = GetActiveLayer();
			IDrawObject tObj;
			// Object indexes are walked starting at 1, in both passes.
			int tIndex = 1;
			bool tAddPoints = true;
			bool tLabelMissing = false;

			try
			{
				// Firstly scan the combo to see if this layer has been loaded
				while((tObj = CurrentMap.GetByIndex(tIndex)) != null)
				{
					// Only objects on the active layer count; labels from other layers never enter
					// the combo.
					if(tLayer.IsObjectOnLayer(tObj))
					{
						try
						{
							if(tObj.ObjectType == ObjectType.Label)
							{
								// tAddPoints is reset for every label; tLabelMissing keeps whether
								// any label was not in the combo.
								tAddPoints = true;
								GpsViewNET.Label lab = (GpsViewNET.Label)tObj;
								foreach(string tPOI in cboPOI.Items)
								{
									if(tPOI == lab.Text)
									{
										tAddPoints = false;
									}
								}
								tLabelMissing |= tAddPoints;
							}
						}
						catch(Exception) { }
					}
					tIndex++;
				}
			
				// if all points exists in combo then exit
				if(tAddPoints == false && !tLabelMissing)
				{
					// The early return happens only when every label scanned was found in the
					// combo. If the layer has no labels at all, tAddPoints stays true and the
					// combo is rebuilt, ending up empty.
					return;
				}
			}
			catch(Exception) { }

			// Need to update the combo so clear it first
			cboPOI.Items.Clear();
			// _POIList is cleared and refilled in lockstep with the combo, so combo index i always
			// refers to _POIList[i]; NMEAParser_OnGpsFix relies on this in GoTo mode.
			_POIList.Clear();
			tIndex = 1;

			// User has loaded another map
			// Rescan and load all points
			try
			{
				while((tObj = CurrentMap.GetByIndex(tIndex)) != null)
				{
					if(tLayer.IsObjectOnLayer(tObj))
					{
						try
						{
							if(tObj.ObjectType == ObjectType.Label)
							{
								GpsViewNET.Label lab = (GpsViewNET.Label)tObj;
								cboPOI.Items.Add(lab.Text);
								// An object that throws while being read is skipped in both lists,
								// keeping them parallel.
								_POIList.Add(lab);
							}
						}
						catch(Exception) { }
					}
					tIndex++;
				}
			}
			catch(Exception) { }
	
		}


		#region NMEA
		//Other ComPort setup stuff
		private void NMEAParser_OnComStatus(ComStatus objComStatus)
		{
			try
			{
				if ((objComStatus.ValidNmea == true) && (objComStatus.ValidFix == true))
				{
					this.lblGPSStatus.Text = _StringGpsOK;
				}
				if ((objComStatus.ValidNmea == false) && (objComStatus.ValidFix == false))
				{
					this.lblGPSStatus.Text = _StringGpsIdle;
					// After this the parser's port stays off until something else sets PortEnabled
					// again.
					this._NMEAParser.PortEnabled = false;
				}
				if ((objComStatus.ValidNmea == true) && (objComStatus.ValidFix == false))
				{
					this.lblGPSStatus.Text = _StringGpsConnected;
				}

				if ((objComStatus.ValidNmea == true) && (objComStatus.ValidFix == true))
				{
					this.lblGPSStatus.Text = _StringGpsOK;
				}
				if ((objComStatus.ValidNmea == true) && (objComStatus.ValidFix == false))
				{
					this.lblGPSStatus.Text = _StringGpsConnected;
				}
			}
			catch(Exception ex)
			{
				AppLog.WriteLine("OnComStatus Error: " + ex.Message);
			}
		}

		/// <summary>
		/// Handles each fix. It logs the fix if enabled, then either fills the compass panel or
		/// updates the map view. In the map view it updates the position marker, centring, the GoTo
		/// arrow and distance, live-mapping nodes, zoom and waypoints. The map is redrawn once at
		/// the end.
		/// </summary>
		private void NMEAParser_OnGpsFix(GpsFix objFix)
		{
			try
			{
				// Toggle the indicator on/off
				_GPSIndicatorStartTime = System.DateTime.Now;

				// Each fix is logged as latitude, longitude and altitude strings.
				if(_Settings.LiveLogGPS)
				{
					// Log message includes latitude, longitude and altitude
					Lib.GPSLog.GetInstance().WriteLine(new string[]{objFix.Position.Latitude.ToString(),objFix.Position.Longitude.ToString(),objFix.Position.Altitude(0).ToString()});
				}

				// Check which mode we are in
				if(pnlCompass.Visible == true)
				{
					// Set indicator
					if(!tmrGPSActivity.Enabled)
					{
						// In compass view the activity timer starts whatever
						// GPSShowActivityIndicator says, unlike the map branch below.
						tmrGPSActivity.Enabled = true;
					}

					// Coordinates are rounded to 6 decimal places for display.
					this.lblCompassLat.Text = (Math.Round(objFix.Position.Latitude,6)).ToString();
					this.lblCompassLong.Text = (Math.Round(objFix.Position.Longitude,6)).ToString();
					this.lblCompassAltitude.Text = this.GetAltitudeString(objFix);
				}
				else
				{					
					// Set indicator
					if(_Settings.GPSShowActivityIndicator)
					{
						if(!tmrGPSActivity.Enabled)
						{
							tmrGPSActivity.Enabled = true;
						}
					}

					this.lblGPSStatus.Text = _StringGpsOK;

					// Show position on maps
					if(_Settings.LiveShowPosition == true)
					{
						DrawPositionMarker(objFix.Position, true);
					}

					// Start moving the map around
					if(_Settings.LiveCenterOnPosition == true)
					{
						this.CurrentMap.Position = objFix.Position;
					}
					

					// Two copies are taken: tPos may be moved by the live offset below, while
					// _CurrentPosition keeps the raw fix.
					GpsToolsNET.Position tPos = objFix.Position.Copy();
					_CurrentPosition = objFix.Position.Copy();
					
					if(_CurrentMappingMode == MappingMode.GoTo)
					{
						if(this.cboPOI.SelectedIndex > -1)
						{
							// The combo's selected index is used directly as the _POIList index,
							// which holds because FillPOICombo fills both in the same order.
							double tDistance = tPos.Distance(((GpsViewNET.Label)_POIList[this.cboPOI.SelectedIndex]).Position,DistanceMethod.Vincenty);
							double tBearing;
							if(tDistance > 1)
							{
								// Update bearing data to account for heading.
								tBearing = tPos.Bearing(((GpsViewNET.Label)_POIList[this.cboPOI.SelectedIndex]).Position,DistanceMethod.Vincenty);
								// Subtracting the heading makes the arrow relative to the
								// direction of travel: a POI at bearing 90 while heading 30 draws
								// the arrow at 60.
								tBearing = tBearing - _CurrentHeading;
								pbPOIArrow.Image = GoToArrow.DrawArrow(tBearing,pbPOIArrow.Width,pbPOIArrow.Height);
							}
							else
							{
								// In this case we can assume that we have basically arrived at the POI and can draw a tick.
								pbPOIArrow.Image = imageListMain.Images[3];
							}
							// Only the exact value "U.S." selects imperial; any other value shows
							// metric.
							if(_Settings.MeasurementSystem == "U.S.")
							{
								this.lblPOIDistance.Text = NumericConverter.MetresToImperialDistanceString(tDistance,2);
							}
							else
							{
								this.lblPOIDistance.Text = NumericConverter.MetresToMetricDistanceString(tDistance,2);
							}
						}
					}
					// Use position as is when updating live map
					if(_LiveMapOn)
					{
						// Try hard not to change the positioning, doesn't work with offset
						if(_Settings.LiveOffset > 0)
						{
							// Need to offset the position to the correct spot (measured in metres)
							double tOffsetDirection = _CurrentHeading;
							// LiveOffset is in metres, or in feet with "U.S."; Move takes metres.
							double tOffsetDistance = _Settings.LiveOffset;
							if(_Settings.MeasurementSystem == "U.S.")
							{
								// Feet are divided by the feet-per-metre figure: if
								// MetresToFeet(1) gives about 3.28, an offset of 10 feet becomes
								// about 3.05 metres.
								tOffsetDistance = tOffsetDistance / NumericConverter.MetresToFeet(1);
							}

							// Add adjust for right or left side mounting
							if(_Settings.LiveOffsetOrientation == "Right")
							{
								// The offset is at right angles to travel: heading 0 with "Right"
								// moves the position toward 90 (east). Any other orientation value
								// moves it toward -90 (west).
								tOffsetDirection += 90;
							}
							else
							{
								tOffsetDirection -= 90;
							}

							// Moves tPos itself, so every later use in this fix (nodes, offset
							// marker, waypoint) gets the offset position.
							tPos.Move(tOffsetDistance, tOffsetDirection, DistanceMethod.Vincenty);

							// If draw indicator
							if(_Settings.LiveShowOffsetPosition == true)
							{
								DrawPositionMarker(tPos, false);
							}
						}

						// Proceed with normal operations				
						if(_Settings.LiveAddPointMode == "Auto")
						{
							// The first fix after _LastUsedPosition is null is added at once and
							// becomes the reference for later checks.
							if(_LastUsedPosition == null)
							{
								// Ignore time/direction, add during first pass
								AddNodeToShape(tPos);
								_LastUsedPosition = tPos.Copy();
								_LastUsedHeading = _CurrentHeading;
							}
							else
							{
								if(_Settings.LiveAutoPointTime == true)
								{
									// The time rule adds a node whenever the wall-clock second is
									// a multiple of the setting. With 5, fixes at seconds 0, 5, 10
									// and so on are added, and two fixes within such a second both
									// are. It does not move _LastUsedPosition, and it runs
									// alongside the Direction or Distance rule.
									if(Convert.ToDecimal(DateTime.Now.Second) % _Settings.LiveAutoPointTimeValue == 0)
									{
										AddNodeToShape(tPos);
									}
								}
								if(_Settings.LiveAutoPointMode == "Direction")
								{
									// The change is taken the short way round: turning from 359° to
									// 1° counts as 2°.
									if(Math.Abs((_CurrentHeading - _LastUsedHeading + 540) % 360 - 180) >= (int)_Settings.LiveAutoPointDirectionValue)
									{
										// The threshold is cast to int before comparing, so a
										// setting of 10.7 degrees acts as 10.
										AddNodeToShape(tPos);
										_LastUsedPosition = tPos.Copy();
										_LastUsedHeading = _CurrentHeading;
									}
								}
								else if(_Settings.LiveAutoPointMode == "Distance")
								{
									// Distance is measured in metres from the last added node,
									// against the setting truncated to int.
									if(tPos.Distance(_LastUsedPosition,DistanceMethod.Vincenty) >= (int)_Settings.LiveAutoPointDistanceValue)
									{
										AddNodeToShape(tPos);
										_LastUsedPosition = tPos.Copy();
										_LastUsedHeading = _CurrentHeading;
									}
								}
							}

						}
						else
						{
							// In any non-Auto add point mode, nodes come only from the one-shot
							// manual request.
							if(_ManualAddPoint == true)
							{
								AddNodeToShape(tPos);
								_ManualAddPoint = false;
							}
						}
						// The bounding box only grows to include the shape's extremes, then the
						// map scale is fitted to it.
						if(_Settings.LiveZoomToObject == true)
						{
							// Set scale and bounding box
							if(_Shape.NodeCount > 0)
							{
								// First adjust the bounding box as required
								this._MapBoundingBox.KeepExtremes(_Shape);
								// Resize scale to match
								this._MapBoundingBox.ScaleMap(this.CurrentMap);
							}
						}
					}// End of if Live Map On

					// The flag is cleared before the waypoint is dropped.
					if(_DropWayPoint)
					{
						_DropWayPoint = false;
						DropWayPoint(tPos);
					}
					// One redraw per fix after all changes. The scale bar is recomputed afterwards
					// because it reads positions from the current view.
					this.CurrentMap.Update();
					SetScaleBar();
				}
			}
			catch(Exception ex)
			{
				AppLog.WriteLine("Error OnGpsFix: " + ex.Message);
			}


		}
		
		/// <summary>
		/// Stores the heading first, so the next fix uses it. The compass panel, when visible, gets
		/// the compass image, speed and bearing. Otherwise the map view gets speed, rotation and
		/// the north arrow.
		/// </summary>
		private void NMEAParser_OnMovement(Movement objMove)
		{
			try
			{
				_CurrentHeading = objMove.Heading;
				if(pnlCompass.Visible == true)
				{
					pbCompass.Image = Lib.Compass.Draw(objMove.Heading,this.pbCompass.Width,this.pbCompass.Height,true);
					this.lblCompassSpeed.Text = GetSpeedString(objMove);
					this.lblCompassBearing.Text = objMove.Heading.ToString();
				}
				else
				{

					if(lblSpeed.Visible) 
					{
						lblSpeed.Text = GetSpeedString(objMove);
					}

					#region Rotate Map
					if(_Settings.LiveRotateMapForDirection)
					{
						// With the setting off, rotation is forced back to 0 on every movement
						// event.
						CurrentMap.Rotation = objMove.Heading;
					}
					else
					{
						CurrentMap.Rotation = 0;
					}
					#endregion

					#region Show North
					if(_Settings.LiveShowNorth)
					{
						pbNorthArrow.Image = NorthIndicator.Draw(objMove.Heading,pbNorthArrow.Width,pbNorthArrow.Height);
					}
					#endregion
				}
			}
			catch(Exception ex)
			{
				AppLog.WriteLine("Error OnMovement: " + ex.Message);
			}
		}
		/// <summary>
		/// Only the exact value "Metric" gives metres rounded to 2 places; any other value, "U.S."
		/// included, gives feet.
		/// </summary>
		private string GetAltitudeString(GpsFix oFix)
		{
			if(_Settings.MeasurementSystem == "Metric")
			{
				return Convert.ToString(Math.Round(oFix.Position.Altitude(0),2)) + " metres";
			}
			else
			{
				return Convert.ToString(NumericConverter.MetresToFeet(oFix.Position.Altitude(0),2)) + " feet"; 
			}
		}

		/// <summary>
		/// Unit label and speed unit follow the same "Metric" test as GetAltitudeString.
		/// </summary>
		private string GetSpeedString(Movement oMove)
		{
			if(_Settings.MeasurementSystem == "Metric")
			{
				return "Speed: " + Math.Round(oMove.Speed(2),2).ToString() + " km/h";
			}
			else
			{
				return "Speed: " + Math.Round(oMove.Speed(3),2).ToString() + " mi/h"; 
			}
		}

		/// <summary>
		/// Converts pixels 0 and 50 of the map's top row to positions and labels the ground
		/// distance between them. If those 50 pixels span 125 metres, the label shows 125 metres at
		/// 1 decimal in the chosen system. It does nothing while the scale panel is hidden.
		/// </summary>
		private void SetScaleBar()
		{
			if(pnlScale.Visible == true)
			{
				// Get first 50 px as a guide
				GpsViewNET.Point sPos = new GpsViewNET.Point(0,0);
				GpsToolsNET.Position tPos1 = this.CurrentMap.Point2Position(sPos);
				GpsViewNET.Point ePos = new GpsViewNET.Point(50,0);
				GpsToolsNET.Position tPos2 = this.CurrentMap.Point2Position(ePos);
				// Convert to meters
				double tDistance = tPos1.Distance(tPos2,DistanceMethod.Vincenty);
				if(_Settings.MeasurementSystem.Equals("Metric"))
				{
					lblScale.Text = NumericConverter.MetresToMetricDistanceString(tDistance,1);
				}
				else
				{
					lblScale.Text = NumericConverter.MetresToImperialDistanceString(tDistance,1);
				}

			}
		}	

		#endregion NMEA

		#region Drawing Stuff
		/// <summary>
		/// Node template: a 3 by 3 ellipse with a red outline 1 pixel wide.
		/// </summary>
		private GpsViewNET.Ellipse MakePointEllipseTemplate()
		{
			GpsViewNET.Ellipse ellipse = CurrentMap.NewEllipse();
			ellipse.Width = 3;
			ellipse.Height = 3;
			ellipse.Pen.Width = 1;
			ellipse.Pen.Red = 255;
			return ellipse;
		}

		/// <summary>
		/// Opaque solid yellow brush (red 255, green 255, blue 0).
		/// </summary>
		private GpsViewNET.Brush MakeBrush()
		{
			GpsViewNET.Brush brush = new GpsViewNET.Brush();
			brush.Red = 255;
			brush.Green = 255;
			brush.Blue = 0;
			brush.Transparent = false;
			return brush;
		}

		/// <summary>
		/// Loads each listed file in turn. A name matching an existing user layer is refused, a
		/// missing file is reported, and then the file is dispatched by extension. Files that are
		/// neither .shp nor .kml are passed over without a message. An exception stops the
		/// remaining files, but the scaling step after the loop still runs.
		/// </summary>
		private void LoadMapFiles(System.Collections.ArrayList files)
		{

			// Reset the bounding box
			_MapBoundingBox.Reset();

			AppLog.WriteLine("-------------------------");
			AppLog.WriteLine("Load files");

			try
			{
				foreach (string tFile in files)
				{
					
					AppLog.WriteLine("Inspecting File: " + tFile);

					// Layers are keyed by file name without extension, so two files with the same
					// name in different folders clash.
					if(_LoadedMapFileInfos.UserLayerExists(System.IO.Path.GetFileNameWithoutExtension(tFile)))
					{
						MessageBox.Show("Unable to load duplicate layer: " + System.IO.Path.GetFileNameWithoutExtension(tFile),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
					}
					else
					{

						if(!System.IO.File.Exists(tFile))
						{
							 MessageBox.Show("File: " + tFile + " does not exist",this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
						}
						else
						{
							AppLog.WriteLine("Loading File: " + tFile);
							bool tLoaded = false;
							// ToLower makes the extension test case-insensitive.
							if(System.IO.Path.GetExtension(tFile).ToLower() == ".shp")
							{
								tLoaded = LoadSHPFile(tFile);
								if(tLoaded)
								{
									// Add menu to layer list
									MenuItem tMenu = new MenuItem();
									tMenu.Click += new System.EventHandler(this.miLayers_Click);
									tMenu.Text = System.IO.Path.GetFileNameWithoutExtension(tFile);
									MenuItemUtils.InsertMenuItemBelowSpacer(miLayerMain,tMenu);
									// A newly loaded shapefile gets a layer menu item below the
									// spacer and becomes the active layer.
									SetActiveLayer(tMenu);
								}
							}
							else if(System.IO.Path.GetExtension(tFile).ToLower() == ".kml")
							{
								// KML files are also checked by full path against files already
								// loaded.
								if(_LoadedMapFileInfos.FileHasBeenLoaded(tFile))
								{
									MessageBox.Show("File: " + tFile + " has already been loaded",this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
								}
								else
								{
									tLoaded = LoadKMLFile(tFile);
								}
							}
						} // End of check if file exists
					}
				} // end of for each file
			}
			catch(Exception ex)
			{
				AppLog.WriteLine("Error LoadMapFiles: " + ex.Message);
				MessageBox.Show("Error loading map files.",this.Text);
			}
			// Runs when any map file is loaded, including files from earlier calls.
			if(_LoadedMapFileInfos.Count > 0)
			{
				_MapBoundingBox.ScaleMap(this.CurrentMap);
				SetMapData();
				CurrentMap.Update();
			}
		}


		#endregion

		#region Drawing/Editing Helpers
	
		#endregion

		#region Position Marker
		/// <summary>
		/// Draws a marker on the "_CurrentPosition" layer and then restores the previously active
		/// layer by name. An actual-position marker clears that layer first, so only one blue
		/// marker remains. Offset markers are red and are not cleared, so OnGpsFix's order (actual
		/// marker first, then offset) leaves both visible for the current fix.
		/// </summary>
		private void DrawPositionMarker(GpsToolsNET.Position pos, bool actualPos)
		{
			try
			{
				string tOldLayerName = GetActiveLayerName();
				CurrentMap.Layers.SetIndex(SetActiveLayerByName("_CurrentPosition"),-1);
				if(actualPos)
				{
					SetActiveLayerByName("_CurrentPosition").Clear();
				}
				GpsShapeNET.Shape tShape = new GpsShapeNET.Shape();
				GpsViewNET.MapShape tMapShape = CurrentMap.NewMapShape(tShape);
				GpsViewNET.Ellipse ellipse = CurrentMap.NewEllipse();
				ellipse.Brush.Style = GpsViewNET.BrushStyle.SolidStyle;
				ellipse.Brush.Transparent = false;
				if(actualPos)
				{
					ellipse.Brush.Blue = 255;
					ellipse.Width = (int)_Settings.LiveShowPositionSize;
					ellipse.Height = (int)_Settings.LiveShowPositionSize;
				}
				else
				{
					ellipse.Brush.Red = 255;
					ellipse.Width = (int)_Settings.LiveShowOffsetPositionSize;
					ellipse.Height = (int)_Settings.LiveShowOffsetPositionSize;
				}

				// The ellipse is the node template, so the marker is the styled node itself.
				tMapShape.NodeTemplate = ellipse;

				// A single node is created, and the shape's position places it at pos.
				tShape.NewNode(-1);
				tShape.Position = pos;
				
				SetActiveLayerByName(tOldLayerName);
			}
			catch(Exception ex)
			{
				AppLog.WriteLine("Error creating position marker (Actual): " + actualPos.ToString() + "; " + ex.Message);
			}
		}
		#endregion

	}

	#endregion
}
