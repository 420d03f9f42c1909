/*
 * Event handlers and helpers for the main map form: menu commands that load a single map image or
 * a saved view of layers, file helpers that delete or move a shapefile together with its .dbf and
 * .shx siblings, and tool buttons that switch the form's current function. Each tool button goes
 * through SetSelectedButton before it assigns _CurrentFunction, so the previous mode is torn down
 * before the new one takes over. Live mapping, waypoints and crop scout records all depend on the
 * GPS status label and the active layer. Timers drive the GPS activity icons from a shared start
 * time, auto-save the active layer, and poll for a mode command file. Painting is suppressed while
 * the registration splash form exists.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;

using GpsViewNET;
using GpsShapeNET;
using GpsToolsNET;
using ZenlaTo.Lib;
using NORSALIO.Utils.WindowsCE.PocketPC;

namespace ZenlaTo
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Loads one .MapLib image as a new user layer. It rejects the request when nothing is
		/// picked, when the file is gone, or when a layer with the same base name is already
		/// loaded. It then registers the file, adds a menu entry wired to miLayers_Click, makes
		/// that entry active, merges the file into the current map and refreshes the map and scale
		/// bar.
		/// </summary>
		private void miLayerLoadImage_Click(object sender, System.EventArgs e)
		{
            if (ContinueLiveMapping()) { return; }

            // Check if path exists
            if (!ValidMapsPathExists()) return;

			// The picker is limited to a single file under the configured maps folder, filtered to
			// *.MapLib; the directory tree is built only after these options are set.
			frmSelectLayers _FormSelectLayers = new frmSelectLayers();
			_FormSelectLayers.Title = "Image Manager";
			_FormSelectLayers.expLayers.DefaultPath = _Settings.MapsPath;
			_FormSelectLayers.expLayers.ShowFiles = true;
			_FormSelectLayers.expLayers.MultiSelect = false;
			_FormSelectLayers.expLayers.Filter = "*.MapLib";
			_FormSelectLayers.expLayers.InitializeDirectoryTree();
			_FormSelectLayers.ShowDialog();

			if (_FormSelectLayers.expLayers.FileNames.Count == 0)
			{
				return;
			}
            if (!File.Exists(_FormSelectLayers.expLayers.FileNames[0].ToString()))
            {
                return;
            }

            // Check if file already open
            if (_LoadedMapFileInfos.UserLayerExists(Path.GetFileNameWithoutExtension(_FormSelectLayers.expLayers.FileNames[0].ToString())))
            {
                MessageBox.Show("Unable to load duplicate image: " + Path.GetFileNameWithoutExtension(_FormSelectLayers.expLayers.FileNames[0].ToString()), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            AppLog.WriteLine("---------------------------------");
            AppLog.WriteLine("Load MapLib: " + _FormSelectLayers.expLayers.FileNames[0].ToString());

            AppLog.WriteLine("Add MapLib: " + _FormSelectLayers.expLayers.FileNames[0].ToString() + " reference");
            // The image is recorded with ShapeFileType.sfNull, which sets it apart from shapefile
            // layers in the loaded-file list.
            _LoadedMapFileInfos.Add(new MapFileInfo(_FormSelectLayers.expLayers.FileNames[0].ToString(), ShapeFileType.sfNull));

            AppLog.WriteLine("Add the menu item: " + Path.GetFileNameWithoutExtension(_FormSelectLayers.expLayers.FileNames[0].ToString()));
            MenuItem _NewMenu = new MenuItem();
			_NewMenu.Click += new System.EventHandler(this.miLayers_Click);
            _NewMenu.Text = Path.GetFileNameWithoutExtension(_FormSelectLayers.expLayers.FileNames[0].ToString());
			miLayerMain.MenuItems.Add(_NewMenu);

            AppLog.WriteLine("Set menu item selected: " + Path.GetFileNameWithoutExtension(_FormSelectLayers.expLayers.FileNames[0].ToString()));
            // The new menu item becomes the active layer before the merge, so SetMapData and later
            // edits act on it.
            SetActiveLayer(_NewMenu);

            AppLog.WriteLine("Open the MapLib");
            CurrentMap.Merge(_FormSelectLayers.expLayers.FileNames[0].ToString());
            // Merging resets the zoom to a fixed 0.2 on every image load, whatever the previous
            // zoom was.
            CurrentMap.Zoom = .2;

            SetMapData();

            CurrentMap.Update();

            SetScaleBar();
		}

        private void miViewManage_Click(object sender, System.EventArgs e)
        {
            // The view editor is modal; once it closes, the Views menu is cleared down to its
            // spacer and rebuilt so that added, renamed or removed views appear.
            frmViewManager _FormViewManager = new frmViewManager();
            _FormViewManager.ShowDialog();

            MenuItemUtils.ClearAllUpToSpacer(miViews);
            LoadViews();
            SetScaleBar();
        }

        /// <summary>
        /// Replaces every loaded layer with the layers of the view whose name is the clicked menu
        /// item's text. The user is asked to confirm only when layers are already loaded, and a
        /// view with no layers leaves the current map untouched.
        /// </summary>
        private void miViews_Click(object sender, System.EventArgs e)
        {
            if (ContinueLiveMapping()) { return; }

            if (_LoadedMapFileInfos.Count > 0)
            {
                if(MessageBox.Show("Existing layers will be unloaded and any changes lost...\nContinue loading view?",
                                   this.Text, 
                                   MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                {
                    return;
                }
            }


            ArrayList _MapFiles = _Views.GetLayersForView(((MenuItem)sender).Text);

            if (_MapFiles.Count == 0)
            {
                MessageBox.Show("View: " + ((MenuItem)sender).Text + " has no layers.", this.Text);
                return;
            }

            // Each stored layer name is turned into a full path by plain string concatenation with
            // MapsPath. The list is then reversed, so files are loaded in the opposite order to
            // the view's listing.
            for (int _I = 0; _I < _MapFiles.Count; _I++)
            {
                _MapFiles[_I] = _Settings.MapsPath + _MapFiles[_I];
            }
            _MapFiles.Reverse();

            // Unload any other layers

            UnloadAllLayers();
            
            // The old layers are unloaded and a blank map is created before loading, so the view
            // starts from an empty map.
            CreateBlankMap();

            LoadMapFiles(_MapFiles);

            // An active measurement refers to the old map, so it is reset after the new layers
            // load.
            if (_CurrentFunction == Function.Measure)
            {
                MeasureAreaReset();
            }

            SetScaleBar();
        }

		#region IO Routines

		/// <summary>
		/// Deletes a shapefile and its .dbf and .shx siblings, skipping any part that does not
		/// exist. It returns false on the first exception, and parts deleted before that point stay
		/// deleted.
		/// </summary>
		private bool DeleteShapeFile(string shapeFilePath)
		{
			try
			{
				string _Path = "";

				if (File.Exists(shapeFilePath)) File.Delete(shapeFilePath);

				// ChangeExtension swaps only the last extension, so "fields\paddock.shp" gives
				// "fields\paddock.dbf".
				_Path = Path.ChangeExtension(shapeFilePath, ".dbf");
				if (File.Exists(_Path)) File.Delete(_Path);

				_Path = Path.ChangeExtension(shapeFilePath, ".shx");
				if (File.Exists(_Path)) File.Delete(_Path);

				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Moves a shapefile's .shp, .dbf and .shx parts to a new base path. It returns false when
		/// the destination parts cannot be cleared or a move throws, and a failure part-way leaves
		/// some parts moved and others not.
		/// </summary>
		private bool MoveShapeFile(string sourceFilePath, string destFilePath)
		{
			try
			{
				string _PathSource = "";
				string _PathDest = "";

				// The destination set is removed first because File.Move throws when the target
				// file already exists.
				if(!DeleteShapeFile(destFilePath)) return false;

				if (File.Exists(sourceFilePath)) File.Move(sourceFilePath, destFilePath);

				_PathSource = Path.ChangeExtension(sourceFilePath, ".dbf");
				_PathDest = Path.ChangeExtension(destFilePath, ".dbf");
				if (File.Exists(_PathSource)) File.Move(_PathSource, _PathDest);

				_PathSource = Path.ChangeExtension(sourceFilePath, ".shx");
				_PathDest = Path.ChangeExtension(destFilePath, ".shx");
				if (File.Exists(_PathSource)) File.Move(_PathSource, _PathDest);

				return true;
			}
			catch
			{
				return false;
			}
		}

		#endregion

        #region Measure
        private void btnAreaReset_Click(object sender, System.EventArgs e)
        {
            MeasureAreaReset();
        }
#endregion

        #region Buttons
        /// <summary>
        /// Marks btn as the only selected tool among the color buttons that share its parent, and
        /// leaves the measure or position mode when that is the current function. Callers must
        /// change _CurrentFunction only after this call, because it reads the old value to decide
        /// what to tear down. A null button does nothing, including no mode teardown.
        /// </summary>
        private void SetSelectedButton(NORSALIO.ColorButton.ColorButton btn)
        {
            if (btn == null) { return; }

            foreach (Control _C in btn.Parent.Controls)
            {
                if (_C is NORSALIO.ColorButton.ColorButton)
                {
                    _C.BackColor = _ButtonNonSelectedBackColor;
                }
            }

            // Measure mode off
            if (_CurrentFunction == Function.Measure)
            {
                // This undoes the offset that btnDrawMeasure_Click adds. Pressing Measure again
                // while already measuring subtracts the panel height here and adds it back there,
                // so _TopOffset stays balanced.
                _TopOffset -= pnlMeasure.Height;
                UnsetMeasureMode();
            }
            if (_CurrentFunction == Function.Position)
            {
                pnlPosition.Visible = false;
            }

            btn.BackColor = _ButtonSelectedBackColor;
        }

        private void btnCenter_Click(object sender, System.EventArgs e)
        {
            AppLog.WriteLine("-----------------------------");
            AppLog.WriteLine("Set Current Function: Center");

            // sender is cast with as, so a sender that is not a color button leaves the selection
            // and the old mode untouched, while the function still changes to Center.
            SetSelectedButton(sender as NORSALIO.ColorButton.ColorButton);

            _CurrentFunction = Function.Center;
        }

        private void btnProperties_Click(object sender, System.EventArgs e)
        {
            AppLog.WriteLine("-----------------------------");
            AppLog.WriteLine("Set Current Function: Properties");

            SetSelectedButton(btnDrawProperties);

			_CurrentFunction = Function.ObjectProperties;
		}

		private void btnDrawCreate_Click(object sender, System.EventArgs e)
		{
            AppLog.WriteLine("-----------------------------");
            AppLog.WriteLine("Set Current Function: Create");

            SetSelectedButton(btnDrawCreate);

			_CurrentFunction = Function.ObjectCreate;
            // Entering create mode starts a new empty shape straight away.
            CreateNewShape();
		}

		private void btnDrawDelete_Click(object sender, System.EventArgs e)
		{
            AppLog.WriteLine("-----------------------------");
            AppLog.WriteLine("Set Current Function: Delete");

            SetSelectedButton(btnDrawDelete);

			_CurrentFunction = Function.ObjectDelete;
        }

        private void btnLiveMapStop_Click(object sender, System.EventArgs e)
        {
            // _CurrentFunction is not changed here, so SetSelectedButton tears down measure or
            // position mode if either one is active.
            SetLiveMapStatus(false);
            SetSelectedButton(btnLiveMapStop);
        }

        /// <summary>
        /// Starts recording GPS points into a new or continued line or polygon shape on the active
        /// layer. When the GPS is idle, the click only opens the port if the user agrees and then
        /// returns, so a second tap is needed to start mapping. After that, the layer type and GPS
        /// fix are checked before any shape is chosen.
        /// </summary>
        private void btnLiveMapStart_Click(object sender, System.EventArgs e)
        {
            if (lblGPSStatus.Text == _StringGpsIdle)
            {
                    try
                    {
                        if (MessageBox.Show("Start GPS now?\nYou will need to tap the 'Start' button again.", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            // A port or baud of 0 is passed to the parser for the "Auto" setting.
                            // Any other port is stored as "COM n" and passed as n.
                            if (_Settings.GPSPort == "Auto")
                            {
                                _NMEAParser.ComPort = 0;
                            }
                            else
                            {
                                // For example, "COM3" becomes "3" and then 3. A value that is not
                                // numeric after "COM" is removed throws, and the catch below shows
                                // the message.
                                _NMEAParser.ComPort = Convert.ToInt16(_Settings.GPSPort.Replace("COM", ""));
                            }
                            if (_Settings.GPSBaud == "Auto")
                            {
                                _NMEAParser.BaudRate = 0;
                            }
                            else
                            {
                                _NMEAParser.BaudRate = Convert.ToInt32(_Settings.GPSBaud);
                            }
                            _NMEAParser.PortEnabled = true;
                        }

                        return;
                    }
                    catch (Exception _Error)
                    {
                        // Code to trap open communications port error
                        MessageBox.Show(_Error.Message);
                    }
            }

            AppLog.WriteLine("-----------------------------");
            AppLog.WriteLine("Live Map Start");

            // The settings are logged so that each live mapping run's configuration can be traced
            // in the application log.
            AppLog.WriteLine("Offset: " + _Settings.LiveOffset + " " + _Settings.MeasurementSystem + " " + _Settings.LiveOffsetOrientation);

            AppLog.WriteLine("Add Point Mode: " + _Settings.LiveAddPointMode);
            if (_Settings.LiveAddPointMode == "Auto")
            {
                string _Amount = "";

                // Only one threshold is logged: the distance value in Distance mode, and the
                // direction value in any other mode. The time interval is logged as an extra
                // condition.
                if (_Settings.LiveAutoPointMode == "Distance")
                {
                    _Amount = _Settings.LiveAutoPointDistanceValue.ToString();
                }
                else
                {
                    _Amount = _Settings.LiveAutoPointDirectionValue.ToString();
                }

                AppLog.WriteLine("By " + _Settings.LiveAutoPointMode + " with a change of " + _Amount);
                if (_Settings.LiveAutoPointTime)
                {
                    AppLog.WriteLine("AND every: " + _Settings.LiveAutoPointTimeValue.ToString() + " seconds");
                }
            }

            // Live mapping records a vertex list, so only a line or polygon layer is accepted.
            if ( (lblLiveObject.Text != _StringLine) && (lblLiveObject.Text != _StringPolygon) )
            {
                MessageBox.Show("Please select 'line' or 'polygon' type layer.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            if (lblGPSStatus.Text != _StringGpsOK)
            {
                MessageBox.Show("No GPS Connection.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }


            if (_Settings.LiveContinueObject)
            {
                SetSelectedButton(btnLiveMapStart);
                // The last shape on the active layer is offered for continuation. When there is
                // none, or the user declines, a fresh shape is created, so _Shape is set on every
                // path before live mapping turns on.
                Shape _LastObject = GetLastShapeOnLayer(GetActiveLayer());

                AppLog.WriteLine("Continue last map object?");

                if (_LastObject != null)
                {
                    if (MessageBox.Show("Continue last map object?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        AppLog.WriteLine("Setting last object on layer as current");
                        _Shape = _LastObject;
                        CurrentMap.Update();
                    }
                    else
                    {
                        AppLog.WriteLine("Requested to not continue last map object");
                        CreateNewShape();
                    }
                }
                else
                {
                    AppLog.WriteLine("No map object found to continue");
                    CreateNewShape();
                }
            }
            else
            {
                CreateNewShape();
            }

			SetLiveMapStatus(true);

            if (_Settings.LiveZoomToObject)
            {
                // Resetting the bounding box lets the view fit the recorded object from its first
                // new point rather than from earlier extents.
                _MapBoundingBox.Reset();
            }
        }

        private void btnWayPoint_Click(object sender, System.EventArgs e)
        {
            // A waypoint is only flagged here in Live mode while no shape is being recorded. The
            // flag is handled later, on a GPS fix.
            if (_CurrentMappingMode == MappingMode.Live && !_LiveMapOn)
            {
                _DropWayPoint = true;
            }
        }

        private void btnDrawPosition_Click(object sender, System.EventArgs e)
        {
            AppLog.WriteLine("-----------------------------");
            AppLog.WriteLine("Set Current Function: Position");

            SetSelectedButton(btnDrawPosition);

			_CurrentFunction = Function.Position;
            // The position panel is shown here and hidden again by SetSelectedButton when another
            // tool is chosen.
            pnlPosition.Visible = true;
        }        

        private void btnDrawAttributes_Click(object sender, System.EventArgs e)
        {
            // Opens the attribute table of the active layer by its .dbf path, looked up by the
            // active layer's name in the loaded-file list.
            ShowAttributes(_LoadedMapFileInfos.GetMapFileInfo(GetActiveLayerName()).ShapeFileDBFPath);
        }

        private void btnDrawMeasure_Click(object sender, System.EventArgs e)
        {
            AppLog.WriteLine("-----------------------------");
            AppLog.WriteLine("Set Current Function: Measure");

            SetSelectedButton(btnDrawMeasure);

            // Measure mode on
			_CurrentFunction = Function.Measure;
            // Any previous measurement is cleared on entry. The panel is then placed one pixel
            // below the draw panel and the map's top offset grows by the panel's height.
            MeasureAreaReset();

            if (pnlMeasure.Top != pnlDraw.Height + 1) pnlMeasure.Top = pnlDraw.Height + 1;
            _TopOffset += pnlMeasure.Height;

            pnlMeasure.Visible = true;
        }
        /// <summary>
        /// Creates a crop scout sample at the current GPS position and hands it to the external
        /// crop scout application through a command file. When that dialog closes with OK and names
        /// a layer, the layer is loaded, or reloaded if it is already open. Every exception is
        /// written to the log only, with nothing shown to the user.
        /// </summary>
        private void btnCropScoutAddRecord_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (lblGPSStatus.Text != _StringGpsOK)
                {
                    MessageBox.Show("No GPS Connection.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
                if (_IsDemo)
                {
                    MessageBox.Show("Crop Scout functionality available in registered version only.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
                MapFileInfo _MapFileInfo = _LoadedMapFileInfos.GetMapFileInfo(MenuItemUtils.GetSelectedMenuItemText(miLayerMain));

                AppLog.WriteLine("------------------------");
                AppLog.WriteLine("Create Crop Scout Sample");

                ZenlaTo.CropScout.Sample _Sample = new ZenlaTo.CropScout.Sample();

                // Old sample command files are removed before a new one is written.
                _Sample.CleanUpOldSampleFiles();

                _Sample.SampleID = "";
                _Sample.Coord.Lat = _CurrentPosition.Latitude;
                _Sample.Coord.Long = _CurrentPosition.Longitude;
                // The command file name is the local time in yyyyMMddTHHmmss form, so it changes
                // every second and samples sort by creation time.
                _Sample.CommandFileNameNoExtension = System.DateTime.Now.ToString("yyyyMMddTHHmmss");

                AppLog.WriteLine("Crop Scout Written: " + _Sample.WriteToXML().ToString());

                // Make sure Fairport Crop Scout is installed
                if (!ZenlaTo.CropScout.FairportInterface.GPSScoutExists())
                {
                    // The command file is deleted when the external application is not installed,
                    // so no sample is left waiting for it.
                    File.Delete(_Sample.CommandFileFullPath);
                    MessageBox.Show("Fairport Crop Scout .NET does not seem to be installed.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                ZenlaTo.CropScout.FairportInterface.CallGPSScout();

                using ZenlaTo.CropScout.frmCancel _FormCancel = new ZenlaTo.CropScout.frmCancel(_Sample);
                // Cancel means the user gave up waiting for the external application, and the map
                // stays as it was.
                if (_FormCancel.ShowDialog() == DialogResult.Cancel) return;

                // Actual button was pressed
                if (_FormCancel.DialogResult == DialogResult.OK)
                {
                    // If there's no layer selected then return
                    if (_Sample.LoadLayer == "") return;

                    // If layer already loaded then unload it first
                    if (_LoadedMapFileInfos.FileHasBeenLoaded(_Sample.LoadLayer))
                    {
                        // An already loaded layer is unloaded through the menu entry named "<base
                        // name> - Label" before it is loaded again, which stops the same file from
                        // being loaded twice.
                        UnloadLayer(MenuItemUtils.GetMenuItem(miLayerMain, Path.GetFileNameWithoutExtension(_Sample.LoadLayer) + " - Label"));
                    }

                    // Load the Shapefile
                    ArrayList _FilesToLoad = new ArrayList();
                    _FilesToLoad.Add(_Sample.LoadLayer);
                    LoadMapFiles(_FilesToLoad);
                }
            }
            catch (Exception ex) { AppLog.WriteLine("btnCropScoutAddRecord_Click; ERROR: " + ex.ToString()); }
        }
        #endregion
        #region Events

        /// <summary>
        /// The hardware Up and Down keys zoom the map in and out.
        /// </summary>
        private void frmMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { ZoomIn(); }
            if (e.KeyCode == Keys.Down) { ZoomOut(); }
        }

        /// <summary>
        /// Closes the splash form on its own thread through Invoke, then disposes it and clears the
        /// field. Painting of this form resumes once the field is null. It does nothing when no
        /// splash is showing.
        /// </summary>
        private void CloseSplash()
        {
            if (null == _RegoSplash)
                return;

            _RegoSplash.Invoke(new EventHandler(_RegoSplash.KillMe));
            _RegoSplash.Dispose();
            _RegoSplash = null;
        }

        /// <summary>
        /// Application.Run runs a message loop for the splash and blocks the calling thread until
        /// the splash closes. The CloseRequested handler lets the splash ask this form to close it.
        /// </summary>
        public void StartSplash()
        {
            _RegoSplash = new frmRegoSplash(this);
            _RegoSplash.CloseRequested += (s, e) => CloseSplash();
            Application.Run(_RegoSplash);
        }

        /// <summary>
        /// While _RegoSplash is set, painting is skipped so the main form does not draw over the
        /// splash.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Do not draw if still showing splash screen
            if (null != _RegoSplash)
                return;

            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Do not draw if still showing splash screen
            if (null != _RegoSplash)
                return;

            base.OnPaintBackground(e);
        }
        #endregion

        #region GPS Indicator
        /// <summary>
        /// Chooses the GPS activity icon from the seconds since _GPSIndicatorStartTime: under 3
        /// seconds uses image 2, 3 to 10 seconds uses image 1, and over 10 seconds uses image 0.
        /// For example, 5.5 seconds falls in the middle band and shows image 1.
        /// </summary>
        private void tmrGPSIndicatorTimer_Tick(object sender, EventArgs e)
        {
            TimeSpan _ElapsedTime = DateTime.Now.Subtract(_GPSIndicatorStartTime);

            if (_ElapsedTime.TotalSeconds < 3)
            {
                pbGPSActivityIndicator.Image = imageListMain.Images[2];
            }
            else if (_ElapsedTime.TotalSeconds >= 3 && _ElapsedTime.TotalSeconds <= 10)
            {
                pbGPSActivityIndicator.Image = imageListMain.Images[1];
            }
            else if (_ElapsedTime.TotalSeconds > 10)
            {
                pbGPSActivityIndicator.Image = imageListMain.Images[0];
            }
        }
        #endregion
        /// <summary>
        /// Saves the active layer once the minutes since _GPSAutoSaveStartTime reach the configured
        /// interval, cast to int. The clock then restarts, so with an interval of 5 a tick at 5.2
        /// minutes saves, and the next save comes about 5 minutes later.
        /// </summary>
        private void tmrAutoSave_Tick(object sender, EventArgs e)
        {
            TimeSpan _ElapsedTime = DateTime.Now.Subtract(_GPSAutoSaveStartTime);

            if (_ElapsedTime.TotalMinutes >= (int)_Settings.LiveAutoSaveInterval)
            {
                lblAutoSave.BringToFront();
                lblAutoSave.Visible = true;

                AppLog.WriteLine("Auto save layer: " + GetActiveLayerName() + "; " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());

                SaveLayerToSHP(GetActiveLayerName());
                _GPSAutoSaveStartTime = DateTime.Now;

                lblAutoSave.Visible = false;
            }
        }
        /// <summary>
        /// Uses the same thresholds and the same start time as the main GPS indicator, so the
        /// compass icon always shows the same state.
        /// </summary>
        private void tmrCompassGPSActivity_Tick(object sender, EventArgs e)
        {
            TimeSpan _ElapsedTime = DateTime.Now.Subtract(_GPSIndicatorStartTime);

            if (_ElapsedTime.TotalSeconds < 3)
            {
                pbCompassGPSActivityIndicator.Image = imageListMain.Images[2];
            }
            else if (_ElapsedTime.TotalSeconds >= 3 && _ElapsedTime.TotalSeconds <= 10)
            {
                pbCompassGPSActivityIndicator.Image = imageListMain.Images[1];
            }
            else if (_ElapsedTime.TotalSeconds > 10)
            {
                pbCompassGPSActivityIndicator.Image = imageListMain.Images[0];
            }
        }

        /// <summary>
        /// Polls for a SetCropScoutMode.dat command file. When it finds one, it deletes the file
        /// and switches to crop scout mode, unless live mapping is to continue, in which case the
        /// file is left for a later tick. The timer is disabled while the mode switch runs so the
        /// handler does not re-enter, and the finally block turns it back on whatever the outcome,
        /// including the early return.
        /// </summary>
        private void tmrCropScoutModeChecker_Tick(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(ZenlaTo.CropScout.Sample.CommandFilePath + "SetCropScoutMode.dat"))
                {
                    if (ContinueLiveMapping()) { return; }

                    tmrCropScoutModeChecker.Enabled = false;

                    AppLog.WriteLine("SetCropScoutMode.dat found...");
                    File.Delete(ZenlaTo.CropScout.Sample.CommandFilePath + "SetCropScoutMode.dat");

                    SetCropScoutMode();
                }
            }
            catch (Exception ex)
            {
                AppLog.WriteLine("ZenlaTo.frmMain.tmrCropScoutModeChecker_Tick; " + ex.ToString());

            }
            finally
            {
                tmrCropScoutModeChecker.Enabled = true;

            }
        }

        /// <summary>
        /// A resize does not repaint by itself, so the compass panel is invalidated to be redrawn
        /// at its new size.
        /// </summary>
        private void pnlCompass_Resize(object sender, EventArgs e)
        {
            pnlCompass.Invalidate();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
    }

}
