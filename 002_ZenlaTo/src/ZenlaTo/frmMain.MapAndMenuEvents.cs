/*
 * Handles the main form's map and menu events: presses and mouse moves on the live map, mode
 * switching, loading, creating, saving, zooming and unloading layers, and help and exit. Layers
 * are tracked in three places that must stay in step: the map control's layer collection,
 * _LoadedMapFileInfos keyed by layer name, and the items below the "-" spacer in miLayerMain,
 * whose text is that name. Most menu handlers first call ContinueLiveMapping and abandon the
 * action when it returns true. The current mode and tool, held in _CurrentMappingMode and
 * _CurrentFunction, decide what a press on the map does.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using GpsToolsNET;
using GpsViewNET;
using Label = GpsViewNET.Label;
using GpsShapeNET;

namespace ZenlaTo
{
    /// <summary>
    /// Main application form for ZenlaTo
    /// </summary>
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region Live Map definition, control, and event handlers
        /// <summary>
        /// Dispatches a press on the map. In Crop Scout mode a press on a label starts a sample
        /// exchange. Every other press is routed by the selected tool in _CurrentFunction. A Crop
        /// Scout press on anything other than a label also falls through to the tool switch.
        /// </summary>
        private void CurrentMap_OnObjectDown(System.Windows.Forms.MouseButtons Button, short Shift, Position objPosition, GpsViewNET.Point objPoint, IDrawObject objDrawObject)
        {
            // Any exception in either branch is logged by the catch at the end and swallowed, so a
            // failing action never propagates back into the map control's event.
            try
            {
                if (_CurrentMappingMode == MappingMode.CropScout && objDrawObject != null && objDrawObject.ObjectType == ObjectType.otLabel)
                {
                    // The demo check comes before any sample or command file is created, so a demo
                    // build leaves no files behind.
                    if (_IsDemo == true)
                    {
                        MessageBox.Show(@"Crop Scout functionality available in registered version only.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        return;
                    }

                    // Get the sample from the long mouse click
                    Label oLabel = (Label)objDrawObject;

                    // Get the map file info of the selected Crop Scout Layer
                    ZenlaTo.Lib.MapFileInfo oInfo = _LoadedMapFileInfos.GetMapFileInfo(ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItemText(miLayerMain));

                    // Create the sample
                    ZenlaTo.CropScout.Sample oSample = new ZenlaTo.CropScout.Sample();

                    // Delete old files in sample directory
                    oSample.CleanUpOldSampleFiles();
                                                
                    // Log it
                    AppLog.WriteLine("------------------------");
                    // The label text becomes the sample ID, and the label's position becomes the
                    // sample coordinate.
                    AppLog.WriteLine("Create Crop Scout Sample To View");
                    
                    // Set the parameters of the sample to the label
                    oSample.SampleID = oLabel.Text;
                    // The business unit is derived from the file path of the layer selected in
                    // miLayerMain, not from the label itself.
                    oSample.BusinessUnit = oSample.GetBusinessUnitFromFullPath(oInfo.MapFilePath);
                    oSample.Coord.Lat = oLabel.Position.Latitude;
                    oSample.Coord.Long = oLabel.Position.Longitude;
                    // The command file name is an eight-digit date, a literal T, then a six-digit
                    // 24-hour time. Names therefore sort by creation time and differ only for
                    // samples made at least one second apart.
                    oSample.CommandFileNameNoExtension = System.DateTime.Now.ToString("yyyyMMddTHHmmss");
                    // The command file is written here, before the installation check. The check
                    // below must delete it again if the external tool is absent.
                    AppLog.WriteLine("sample.WriteToXML Complete: " + oSample.WriteToXML().ToString());

                    // Can't call crop scout if it is missing
                    if (ZenlaTo.CropScout.FairportInterface.GPSScoutExists() == false)
                    {
                        // The return that follows skips the external call and the wait dialog, so
                        // the exchange ends with no command file left on disk.
                        MessageBox.Show(@"Fenleza Crop Scout .NET does not seem to be installed.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        System.IO.File.Delete(oSample.CommandFileFullPath);
                        return;
                    }

                    // The external tool is launched and this handler continues at once. The wait
                    // for its answer happens in the modal dialog below.
                    AppLog.WriteLine("Call Crop Scout...");

                    // Call Crop Scout
                    ZenlaTo.CropScout.FairportInterface.CallGPSScout();

                    AppLog.WriteLine("Crop Scout Called");

                    // Start and wait for command to return result back to ZenlaTo
                    using ZenlaTo.CropScout.frmCancel oNGSWait = new ZenlaTo.CropScout.frmCancel(oSample);
                    oNGSWait.ShowDialog();
                }
                else
                {
                    // All other modes
                    switch (_CurrentFunction)
                    {
                        // Deletion needs an object under the press, and that object must belong to
                        // the layer selected in miLayerMain. A press on empty map does nothing.
                        case Function.ObjectDelete:
                            if (objDrawObject != null)
                            {
                                // Make sure selected object is on active layer
                                if (CurrentMap.ActiveLayer(ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItemText(miLayerMain)).IsObjectOnLayer(objDrawObject))
                                {
                                    // Cancel is the default button, so pressing Enter on the
                                    // confirmation keeps the object.
                                    if (MessageBox.Show("Confirm Delete?", "ZenlaTo Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                                    {
                                        // The attribute row is removed while the object reference
                                        // is still valid. Labels are cast to Label and every other
                                        // object to MapShape, since both expose an ID. Any
                                        // non-label object must therefore be a MapShape, or the
                                        // cast throws into the outer catch.
                                        AppLog.WriteLine("Deleting Object: " + objDrawObject.ObjectType.ToString());

                                        // Remove from attribute table
                                        if (objDrawObject.ObjectType != ObjectType.otLabel)
                                        {
                                            _LoadedMapFileInfos.GetMapFileInfo(GetActiveLayerName()).RemoveMapShapeIDRowFromAttributeTable(((MapShape)objDrawObject).ID);
                                        }
                                        else
                                        {
                                            // Remove label
                                            _LoadedMapFileInfos.GetMapFileInfo(GetActiveLayerName()).RemoveMapShapeIDRowFromAttributeTable(((Label)objDrawObject).ID);                                            
                                        }

                                        // Delete removes the object from the map, and Update
                                        // redraws it so the object disappears at once.
                                        CurrentMap.Delete(objDrawObject);
                                        CurrentMap.Update();
                                        AppLog.WriteLine("Object Deleted");
                                    }
                                }
                                else
                                {
                                    // This message appears when the pressed object lies on a layer
                                    // other than the selected one.
                                    MessageBox.Show("Unable to select a map object on layer: '" + ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItemText(miLayerMain) + "' at that position.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                                }
                            }
                            break;

                        // Only MapShape objects carry a Shape for the properties dialog. Labels
                        // and other draw objects fail the cast below and get a warning instead.
                        case Function.ObjectProperties:
                            if (objDrawObject != null)
                            {
                                AppLog.WriteLine("----------------------");
                                AppLog.WriteLine("Get object properties");

                                AppLog.WriteLine("Extract selected object");
                                Shape objShape;

                                #region Extract object
                                // The cast is the type test here. An InvalidCastException is
                                // caught locally, and the return leaves the whole handler without
                                // reaching the dialog.
                                try
                                {
                                    MapShape objMapShape = (MapShape)objDrawObject;
                                    objShape = objMapShape.Shape;
                                }
                                catch (System.Exception)
                                {
                                    AppLog.WriteLine("No details for selected object");
                                    MessageBox.Show("No details for selected object", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                    return;
                                }
                                #endregion

                                // Show properties
                                ShowPropertiesDialog(objShape);
                            }
                            break;

                        // The map is centered on the pressed point before zooming, so the zoom
                        // keeps that point in the middle. Zoom Out below uses the same order.
                        case Function.ZoomIn:
                            AppLog.WriteLine("----------------------");
                            CenterMap(Button, Shift, objPosition, objPoint);
                            ZoomIn();
                            break;

                        case Function.ZoomOut:
                            AppLog.WriteLine("----------------------");
                            CenterMap(Button, Shift, objPosition, objPoint);
                            ZoomOut();
                            break;

                        case Function.Center:
                            AppLog.WriteLine("----------------------");
                            CenterMap(Button, Shift, objPosition, objPoint);
                            break;

                        case Function.Position:
                            // A press on a map object arrives here instead of through OnMouseDown.
                            if (objDrawObject != null) DisplayPosition(objPosition);
                            break;

                        // Measuring receives the same press data as centering. MeasureDistance
                        // gets each press in turn, and MeasureAreaReset elsewhere clears what it
                        // has gathered.
                        case Function.Measure:
                            AppLog.WriteLine("----------------------");
                            MeasureDistance(Button, Shift, objPosition, objPoint);
                            break;

                        // A node is added only when at least one layer exists. The pressed
                        // position is appended to the shape under construction, and the map is
                        // redrawn.
                        case Function.ObjectCreate:
                            if (CurrentMap.Layers.Count > 0)
                            {
                                AppLog.WriteLine("Create: Add node");
                                AddNodeToShape(objPosition);
                                CurrentMap.Update();
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                AppLog.WriteLine("CurrentMap_OnObjectDown; ERROR: " + ex.ToString());
            }
        }

        /// <summary>
        /// While the Position tool is selected, the readout follows the pointer continuously.
        /// Presses that land on a map object are handled by the Position case in
        /// CurrentMap_OnObjectDown.
        /// </summary>
        private void CurrentMap_OnMouseMove(System.Windows.Forms.MouseButtons Button, short Shift, Position objPosition, GpsViewNET.Point objPoint)
        {
            if (_CurrentFunction == Function.Position)
            {
                DisplayPosition(objPosition);
            }
        }
        #endregion
        
        #region Menu Event Handlers
        //----------------------------------------------------------

        public void SetCropScoutMode()
        {
        }

        /// <summary>
        /// Exports every loaded layer to KML. Layer names are taken from the menu items below the
        /// "-" spacer, not from _LoadedMapFileInfos, so the two must hold the same names.
        /// </summary>
        private void miLayerSaveAllKML_Click(object sender, System.EventArgs e)
        {
            if (ContinueLiveMapping() == true)
            {
                return;
            }

            // ValidMapsPathExists returning false stops the export before any file is written.
            if (ValidMapsPathExists() == false)
            {
                return;
            }

            AppLog.WriteLine("-----------------------");
            AppLog.WriteLine("Save All Layers (KML)");
            AppLog.WriteLine("Layer Count: " + _LoadedMapFileInfos.Count);

            // The wait cursor is set before the loop and restored after it.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The loop walks upward from the last menu item and stops at the first "-" item. Every
            // item after the spacer is treated as a layer name. Index 0 is never visited, so the
            // loop also ends there if no spacer is found.
            for (int i = (miLayerMain.MenuItems.Count - 1); i > 0 ; i--)
            {
                if (miLayerMain.MenuItems[i].Text == "-")
                {
                    break;
                }
                else
                {
                    SaveLayerToKML(miLayerMain.MenuItems[i].Text);
                }
            }
            
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Exports only the layer checked in miLayerMain. An empty selected text means no layer is
        /// selected, and then nothing is saved.
        /// </summary>
        private void miLayerSaveCurrentKML_Click(object sender, System.EventArgs e)
        {
            if (ContinueLiveMapping() == true)
            {
                return;
            }

            if (ValidMapsPathExists() == false)
            {
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            if (ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItemText(miLayerMain) != "")
            {
                SaveLayerToKML(ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItemText(miLayerMain));
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Every layer menu item is wired to this handler, including those made in
        /// miLayerNew_Click. The clicked item becomes the active layer.
        /// </summary>
        private void miLayers_Click(object sender, System.EventArgs e)
        {
            if (ContinueLiveMapping() == true)
            {
                return;
            }

            SetActiveLayer((MenuItem)sender);

            // Changing layers clears any measurement in progress, so points from different layers
            // are never combined.
            if (_CurrentFunction == Function.Measure)
            {
                MeasureAreaReset();
            }

            // The add-record button is enabled only when the chosen layer is a Crop Scout layer.
            // Outside Crop Scout mode the button is left as it was.
            if (_CurrentMappingMode == MappingMode.CropScout)
            {
                btnCropScoutAddRecord.Enabled = _LoadedMapFileInfos.IsCropScoutLayer(((MenuItem)sender).Text);
            }
        }

        /// <summary>
        /// The setup dialog receives the shared NMEA parser. After it closes, the status label is
        /// reset to the idle text, whatever state the port was left in.
        /// </summary>
        private void miGPSSetup_Click(object sender, System.EventArgs e)
        {
            frmGPSSetup MyGPSSetup = new frmGPSSetup(_NMEAParser);
            MyGPSSetup.ShowDialog();

            // Display GPS Status
            lblGPSStatus.Text = _StringGpsIdle;
        }

        /// <summary>
        /// After the options dialog closes, the on-screen indicators, scale bar and power behaviour
        /// are reapplied from _Settings, so stored changes take effect without a restart.
        /// </summary>
        private void miOptions_Click(object sender, System.EventArgs e)
        {
            frmOptions oOptions = new frmOptions();
            oOptions.ShowDialog();

            // Set current mode to e.g. 'Live Mapping (Collecting)'
            lblAddPointMode.Text = "(" + _Settings.LiveAddPointMode + ")";

            // Show live information?
            pnlNorthIndicator.Visible = _Settings.LiveShowNorth;
            lblSpeed.Visible  = _Settings.LiveShowSpeed;
            pnlScale.Visible = _Settings.ShowScale;
            pbGPSActivityIndicator.Visible = _Settings.GPSShowActivityIndicator;
            SetScaleBar();

            // With zoom-to-object enabled, the accumulated bounding box is cleared, so the next
            // fit starts from the next object instead of older extents.
            if (_Settings.LiveZoomToObject == true)
            {
                _MapBoundingBox.Reset();
            }

            // Suspend is disabled or re-enabled on every close of the options dialog, matching the
            // current setting either way.
            if (_Settings.DisableDeviceSuspendMode == true)
            {
                _Power.DisableSuspend();
            }
            else
            {
                _Power.EnableSuspend();
            }
        }
        #endregion Menu Event Handlers

        #region Right Menu Event Handlers
        /// <summary>
        /// Switches the working mode by the text of the clicked item, which must match one of the
        /// case labels exactly. All panels are hidden first, and then only the chosen mode's panel
        /// is shown. Only the "Draw" and "GoTo" items ask ContinueLiveMapping first, and a true
        /// result leaves the mode unchanged.
        /// </summary>
        private void miMode_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Check to see if Live Mapping is on, but not if go to POI
                // There my be no currently loaded map!
                if (((MenuItem)sender).Text == "Draw" || ((MenuItem)sender).Text == "GoTo")
                {
                    if (ContinueLiveMapping() == true)
                    {
                        return;
                    }
                }

                // Uncheck all items
                ZenlaTo.Lib.MenuItemUtils.CheckMenuItems(miModeMain, false, false);
                // Check selected item
                ((MenuItem)sender).Checked = true;

                // Display proper panel (and hide the others)
                if (pnlDraw.Top != 1)
                {
                    // All mode panels share the same top position, so visibility alone decides
                    // which one is seen.
                    pnlDraw.Top = 1;
                }
                if(pnlLiveMap.Top != 1)
                {
                    pnlLiveMap.Top = 1;
                }
                if (pnlGoTo.Top != 1)
                {
                    pnlGoTo.Top = 1;
                }
                if (pnlCropScout.Top != 1)
                {
                    pnlCropScout.Top = 1;
                }


                // The compass timer is stopped while the compass panel is still visible, just
                // before that panel is hidden below.
                if (pnlCompass.Visible == true)
                {
                    tmrCompassGPSActivity.Enabled = false;
                }

                if (pnlMeasure.Visible == true)
                {
                    pnlMeasure.Visible = false;
                }
                if (pnlDraw.Visible == true)
                {
                    pnlDraw.Visible = false;
                }
                if (pnlLiveMap.Visible == true)
                {
                    pnlLiveMap.Visible = false;
                }
                if (pnlPosition.Visible == true)
                {
                    pnlPosition.Visible = false;
                }
                if (pnlCompass.Visible == true)
                {
                    pnlCompass.Visible = false;
                }
                if (pnlGoTo.Visible == true)
                {
                    pnlGoTo.Visible = false;
                }
                if (pnlCropScout.Visible == true)
                {
                    pnlCropScout.Visible = false;
                }

                // Some modes require new initialization?
                AppLog.WriteLine("-----------------------------");
                AppLog.WriteLine("Set mode: " + ((MenuItem)sender).Text);
                switch (((MenuItem)sender).Text)
                {
                    // Re-selecting Live Mapping while mapping is already on returns early. The
                    // panel is shown, but the tool, the shape in progress and the add-point label
                    // are left untouched, and the closing "Set" log line is skipped.
                    case "Live Mapping":
                        _CurrentMappingMode = MappingMode.Live;
                        pnlLiveMap.Visible = true;
                        // _TopOffset records the height of the panel now shown. Compass and Crop
                        // Scout leave it unchanged.
                        _TopOffset = pnlLiveMap.Height;
                        if (_LiveMapOn == false)
                        {
                            lblAddPointMode.Text = "(" + _Settings.LiveAddPointMode + ")";
                            SetSelectedButton(btnLiveMapStop);
                            _CurrentFunction = Function.Center;
                            // A new, empty shape is started so nodes added in this mode do not
                            // extend a shape from the previous mode.
                            CreateNewShape();
                        }
                        else
                        {
                            return;
                        }
                        break;
                    case "Draw":
                        _CurrentMappingMode = MappingMode.Draw;
                        pnlDraw.Visible = true;
                        _TopOffset = pnlDraw.Height;
                        SetSelectedButton(btnDrawCenter);
                        _CurrentFunction = Function.Center;
                        CreateNewShape();
                        break;
                    // Compass changes neither _CurrentMappingMode nor _CurrentFunction, so map
                    // presses keep behaving as in the previous mode. The needle is first drawn at
                    // heading 0.0, and the panel is brought to the front.
                    case "Compass":
                        pnlCompass.BringToFront();
                        tmrCompassGPSActivity.Enabled = true;
                        pbCompass.Image = Lib.Compass.Draw(0.0, pbCompass.Width, pbCompass.Height, true);
                        pnlCompass.Visible = true;
                        break;
                    case "GoTo":
                        SetSelectedButton(btnDrawCenter);
                        _TopOffset = pnlGoTo.Height;
                        _CurrentFunction = Function.Center;
                        _CurrentMappingMode = MappingMode.GoTo;
                        pnlGoTo.Visible = true;
                        // The point-of-interest list is rebuilt each time GoTo is entered, so it
                        // reflects the layers loaded at that moment.
                        FillPOICombo();
                        break;
                    // Entering Crop Scout mode selects the center tool. This is the mode in which
                    // a press on a label starts a sample in CurrentMap_OnObjectDown.
                    case "Crop Scout":
                        SetSelectedButton(btnDrawCenter);
                        pnlCropScout.Visible = true;
                        _CurrentMappingMode = MappingMode.CropScout;
                        _CurrentFunction = Function.Center;
                        break;
                    // Unknown item text leaves every panel hidden while the clicked item stays
                    // checked.
                    default:
                        break;
                }
                AppLog.WriteLine(((MenuItem)sender).Text + " Set");
            }
            catch (System.Exception ex)
            {
                AppLog.WriteLine("frmMain.miMode_Click; ERROR: " + ex.ToString());
            }
        }
        #endregion Right Menu Event Handlers

        #region Layer Menu Event Handlers
        /// <summary>
        /// Opens the layer chooser and loads the selected files. In Crop Scout mode the chooser is
        /// rooted at a fixed Crop Scout folder and lists only .kml files. Otherwise it starts at
        /// the configured maps path and lists .shp and .kml files.
        /// </summary>
        private void miLayerLoad_Click(object sender, System.EventArgs e)
        {
            if (ContinueLiveMapping() == true)
            {
                return;
            }

            if (ValidMapsPathExists() == false)
            {
                return;
            }

            // Show Selected Directory
            using frmSelectLayers frmLayerSelect = new frmSelectLayers();

            if (_CurrentMappingMode == MappingMode.CropScout)
            {
                frmLayerSelect.Title = "Crop Scout Layers";
                frmLayerSelect.expLayers.DefaultPath = @"\My Documents\ZenlaTo\CropScout\";
                frmLayerSelect.expLayers.ShowFiles = true;
                frmLayerSelect.expLayers.Filter = "*.kml";
                frmLayerSelect.expLayers.MultiSelect = true;
                frmLayerSelect.expLayers.InitializeDirectoryTree();
            }
            else
            {
                frmLayerSelect.Title = "Layer Manager";
                frmLayerSelect.expLayers.DefaultPath = _Settings.MapsPath;
                frmLayerSelect.expLayers.ShowFiles = true;
                frmLayerSelect.expLayers.Filter = "*.shp;*.kml";
                frmLayerSelect.expLayers.MultiSelect = true;
                frmLayerSelect.expLayers.InitializeDirectoryTree();
            }
            
            // The dialog result is not examined. Whether anything loads depends only on whether
            // the chooser returned any file names.
            frmLayerSelect.ShowDialog();

            // Nothing chosen...
            if (frmLayerSelect.expLayers.FileNames.Count == 0)
            {
                return;
            }

            ArrayList fileNames = frmLayerSelect.expLayers.FileNames;
            // Reverse reorders the returned list in place, so files selected as A, B, C are handed
            // to LoadMapFiles as C, B, A.
            fileNames.Reverse();

            // Load the set of maps . . .
            LoadMapFiles(fileNames);

            // Reset Measure Tool if in use
            if (_CurrentFunction == Function.Measure)
            {
                MeasureAreaReset();
            }

            // The add-record button follows the layer selected after loading, in every mode, not
            // only Crop Scout.
            btnCropScoutAddRecord.Enabled = _LoadedMapFileInfos.IsCropScoutLayer(ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItemText(miLayerMain));

            // Clean up
            frmLayerSelect.Dispose();
            SetScaleBar();
        }

        private void miHelpAbout_Click(object sender, System.EventArgs e)
        {
            frmAbout MyAbout = new frmAbout(this);
            MyAbout.ShowDialog();
        }

        /// <summary>
        /// Creates an empty layer from the new-layer dialog. The layer is registered in
        /// _LoadedMapFileInfos, added to the layer menu below the spacer and made active, and no
        /// file is written here.
        /// </summary>
        private void miLayerNew_Click(object sender, System.EventArgs e)
        {
            #region Standard
            if (ContinueLiveMapping() == true)
            {
                return;
            }

            if (ValidMapsPathExists() == false)
            {
                return;
            }

            // Show the layer creation screen
            frmNewLayer newLayer = new frmNewLayer();
            newLayer.Title = "New Layer:";
            newLayer.Name = "New Layer";
            newLayer.DefaultPath = _Settings.MapsPath;
            // Cancel leaves everything unchanged. A blank or whitespace-only name is rejected just
            // below.
            if (newLayer.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }

            // A layer needs a name
            if (newLayer.Name.Trim().Equals("") || newLayer.Name.Equals(null))
            {
                return;
            }
            
            AppLog.WriteLine("--------------------");
            AppLog.WriteLine("Create new layer: " + newLayer.Name);
            
            // Add new layer
            ZenlaTo.Lib.MapFileInfo oMapFileInfo = new ZenlaTo.Lib.MapFileInfo();
            // The target path is built by plain concatenation, so MapsPath must already end in a
            // separator. For example, MapsPath "\Maps\", group "Farm" and name "North" give
            // "\Maps\Farm\North.shp". The extension is always .shp.
            oMapFileInfo.MapFilePath = _Settings.MapsPath + newLayer.LayerGroupName + "\\" + newLayer.Name + ".shp";
            oMapFileInfo.LayerName = newLayer.Name;

            // Set the default shape operation
            switch (newLayer.LayerType)
            {
                case _StringPolygon:
                    oMapFileInfo.MapFileType = ShapeFileType.sfPolygon;
                    AppLog.WriteLine("Set layer type: " + oMapFileInfo.MapFileType.ToString());
                    break;
                case _StringLine:
                    oMapFileInfo.MapFileType = ShapeFileType.sfPolyline;
                    AppLog.WriteLine("Set layer type: " + oMapFileInfo.MapFileType.ToString());
                    break;
                case _StringEllipse:
                    oMapFileInfo.MapFileType = ShapeFileType.sfPoint;
                    AppLog.WriteLine("Set layer type: " + oMapFileInfo.MapFileType.ToString());
                    break;
                case _StringLabel:
                    oMapFileInfo.MapFileType = ShapeFileType.sfPoint;
                    AppLog.WriteLine("Set layer type: " + oMapFileInfo.MapFileType.ToString());
                    oMapFileInfo.IsLabelLayer = true;
                    break;
                case _StringPoint:
                    oMapFileInfo.MapFileType = ShapeFileType.sfPoint;
                    AppLog.WriteLine("Set layer type: " + oMapFileInfo.MapFileType.ToString());
                    break;
                default:
                    break;
            }

            #endregion

            AppLog.WriteLine("Update reference");
           // The file info and the menu item are linked only by the layer name, since other
           // handlers look up infos with GetMapFileInfo using menu text.
           _LoadedMapFileInfos.Add(oMapFileInfo);
           
            AppLog.WriteLine("Update layer menu");
            MenuItem oNewMenuItem = new MenuItem();
            oNewMenuItem.Click += new System.EventHandler(this.miLayers_Click);
            oNewMenuItem.Text = newLayer.Name;
            // The item must go below the spacer, because the save-all loops treat every item after
            // "-" as a layer name.
            ZenlaTo.Lib.MenuItemUtils.InsertMenuItemBelowSpacer(miLayerMain, oNewMenuItem);

            AppLog.WriteLine("Set layer active: " + newLayer.Name);
            SetActiveLayer(oNewMenuItem);

            // Reset Measure Tool if in use
            if (_CurrentFunction == Function.Measure)
            {
                MeasureAreaReset();
            }

            // In GoTo mode the point-of-interest list is refreshed to include the new layer.
            if (_CurrentMappingMode == MappingMode.GoTo)
            {
                FillPOICombo();
            }

            SetScaleBar();

            AppLog.WriteLine("_LoadedMapFileInfo Count: " + _LoadedMapFileInfos.Count);
        }

        /// <summary>
        /// Saves every layer as a shape file, using the same upward walk from the last menu item to
        /// the "-" spacer as the KML export. Each name is passed to SaveLayerToSHP.
        /// </summary>
        private void miLayerSaveAll_Click(object sender, System.EventArgs e)
        {
            if (ContinueLiveMapping() == true)
            {
                return;
            }

            if (ValidMapsPathExists() == false)
            {
                return;
            }

            AppLog.WriteLine("-----------------------");
            AppLog.WriteLine("Save All Layers (SHP)");
            AppLog.WriteLine("Layer Count: " + _LoadedMapFileInfos.Count);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            for (int i = (miLayerMain.MenuItems.Count - 1); i > 0; i--)
            {
                if (miLayerMain.MenuItems[i].Text == "-")
                { break; }
                else
                {
                    AppLog.WriteLine("Save layer: " + miLayerMain.MenuItems[i].Text);
                    SaveLayerToSHP(miLayerMain.MenuItems[i].Text);
                }
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        
        private void miLayerSaveCurrent_Click(object sender, System.EventArgs e)
        {
            if (ContinueLiveMapping() == true)
            {
                return;
            }

            if (ValidMapsPathExists() == false)
            {
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            if (ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItemText(miLayerMain) != "")
            {
                SaveLayerToSHP(ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItemText(miLayerMain));
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Confirmation is asked only when something is loaded. Clearing then runs in a fixed
        /// order: unload all layers, empty the point-of-interest list, build a blank map and
        /// recompute the scale bar.
        /// </summary>
        private void miLayerUnloadAll_Click(object sender, System.EventArgs e)
        {
            if (ContinueLiveMapping() == true)
            {
                return;
            }

            if (_LoadedMapFileInfos.Count > 0)
            {
                if (MessageBox.Show("Any changes will be lost...\nContinue unloading layers?", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                {
                    return;
                }
            }

            UnloadAllLayers();
            FillPOICombo();
            CreateBlankMap();
            SetScaleBar();

        }
        
        /// <summary>
        /// The warning is shown before the selection is checked. A user may therefore confirm and
        /// then see nothing happen when no layer is selected.
        /// </summary>
        private void miLayerUnloadCurrent_Click(object sender, System.EventArgs e)
        {
            if (ContinueLiveMapping() == true)
            {
                return;
            }

            if (_LoadedMapFileInfos.Count > 0)
            {
                if (MessageBox.Show("Any changes will be lost...\nContinue unloading layer?", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                {
                    return;
                }
            }

            if (ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItemText(miLayerMain) == "")
            {
                return;
            }

            // Unload it here
            MenuItem Mi = ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItem(miLayerMain);
            UnloadLayer(Mi);
        }

        /// <summary>
        /// Removes one layer from the map, from _LoadedMapFileInfos and from the layer menu, then
        /// activates the next item or falls back to a blank map. A layer whose file type is sfNull
        /// is not a map layer, so ClearMapData is called instead of deleting from Layers.
        /// </summary>
        private void UnloadLayer(MenuItem mi)
        {
            try
            {
                Layers Layers = CurrentMap.Layers;

                AppLog.WriteLine("--------------------");
                
                // If there is an active base map unload it
                if (_LoadedMapFileInfos.GetMapFileInfo(mi.Text).MapFileType != ShapeFileType.sfNull)
                {
                    AppLog.WriteLine("Unload Layer: " + mi.Text);
                    // ActiveLayer is looked up by the menu text, so the map layer name must equal
                    // the item text.
                    Layers.Delete(CurrentMap.ActiveLayer(mi.Text));
                }
                else
                {
                    AppLog.WriteLine("Unload Map Data: " + mi.Text);
                    ClearMapData();
                }

                AppLog.WriteLine("Unload memory reference: " + mi.Text);
                // The info is found and removed by name. GetMapFileInfo is called here before the
                // menu item is gone, because the menu text is the only key.
                _LoadedMapFileInfos.Remove(_LoadedMapFileInfos.GetMapFileInfo(mi.Text));

                // Remove item from layer collection
                mi = ZenlaTo.Lib.MenuItemUtils.DeleteSelectedMenuItem(miLayerMain);

                // Activate the next highest layer
                if (mi != null)
                {
                    AppLog.WriteLine("Set active layer: " + mi.Text);
                    SetActiveLayer(mi);
                }
                else
                {
                    // Create a default map
                    CreateBlankMap();
                }

                // Refresh the POI list
                FillPOICombo();

                // The point-of-interest list, the map drawing and the scale bar are all refreshed
                // after every unload, whichever branch ran above.
                CurrentMap.Update();
                SetScaleBar();
            }
            catch (System.Exception ex)
            {
                AppLog.WriteLine("frmMain.UnloadLayer; ERROR: " + ex.ToString());
            }
        }
        #endregion Layer Menu Event Handlers

        #region Help Menu Event Handlers

        private void miHelpContents_Click(object sender, System.EventArgs e)
        {
            Lib.ProcessInfo lProcessInfo = new Lib.ProcessInfo();
            // The help page is opened by starting the browser process directly. The process and
            // thread handles filled into lProcessInfo are not needed, so they are closed.
            CreateProcess(@"iexplore.exe", @"\Program Files\ZenlaTo\Help\Help.htm", IntPtr.Zero, IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero, new byte[128], lProcessInfo);
            CloseHandle((IntPtr)lProcessInfo.Process);
            CloseHandle((IntPtr)lProcessInfo.Thread);
        }

        #endregion
        
        /// <summary>
        /// Shuts down in a fixed order. The GPS port is disabled before the parser is disposed.
        /// Device suspend is re-enabled only when the settings had disabled it. The application
        /// exits last.
        /// </summary>
        private void miExit_Click(object sender, System.EventArgs e)
        {
            if (ContinueLiveMapping() == true)
            {
                return;
            }

            AppLog.WriteLine("--------------------------");
            AppLog.WriteLine("Exit application");

            AppLog.WriteLine("Close GPS port");
            _NMEAParser.PortEnabled = false;

            AppLog.WriteLine("Reset suspend mode");
            if (_Settings.DisableDeviceSuspendMode == true)
            {
                _Power.EnableSuspend();
            }

            AppLog.WriteLine("Dispose NMEA Parser");
            _NMEAParser.Dispose();

            AppLog.WriteLine("Application Closed: " + System.DateTime.Now.ToLongDateString() + " " + System.DateTime.Now.ToLongTimeString());
            Application.Exit();
        }

        #region Measure Tools Menu Event Handlers
        /// <summary>
        /// Fits the map to every object on every layer. Each layer is activated in turn, every map
        /// object is tested for membership in that layer, and the bounds of each non-empty shape
        /// are folded into _MapBoundingBox, which then scales the map. The work grows with layers
        /// times objects.
        /// </summary>
        private void miLayerZoomAll_Click(object sender, System.EventArgs e)
        {
            if (ContinueLiveMapping() == true)
            {
                return;
            }

            GpsViewNET.Layer Layer;

            // Create our layers collection
            Layers objLayers = CurrentMap.Layers;

            GpsViewNET.IDrawObject objDrawObject;
            Shape objShape = new Shape();
            double dAzimuth = 0;

            GpsViewNET.MapShape objMapShape;
            double dSouthLat, dNorthLat, dWestLong, dEastLong, dCentroidY, dCentroidX, dArea, dPerimeter;
            // All eight outputs start from dAzimuth, which is 0 here. Each one is zeroed again per
            // object below.
            dCentroidX = dCentroidY = dArea = dPerimeter = dSouthLat = dNorthLat = dWestLong = dEastLong = dAzimuth;
            
            // Both layer and object indexes start at 1. Each loop ends when GetByIndex returns
            // null.
            int i = 1, j = 1, iObjectCount = 0;

            // Cache current layer name
            string strCurrentLayer = GetActiveLayerName();

            AppLog.WriteLine("-----------------------");
            AppLog.WriteLine("Zoom To All");

            try
            {
                _MapBoundingBox.Reset();

                // Activating each layer moves the active layer away from the one the user picked.
                // This is why the name is cached above and restored after the scan.
                while ((Layer = objLayers.GetByIndex(i)) != null)
                {
                    AppLog.WriteLine("Include Layer Bounds: " + Layer.Name);
                    // Activate the layer
                    CurrentMap.ActiveLayer(Layer.Name);

                    // Parse out shapes on the current layer...
                    while ((objDrawObject = CurrentMap.GetByIndex(j)) != null)
                    {
                        j++;
                        dPerimeter = dArea = dCentroidX = dCentroidY = dEastLong = dWestLong = dNorthLat = dSouthLat = dAzimuth = 0;
                        objShape = null;

                        if (Layer.IsObjectOnLayer(objDrawObject))
                        {
                            // If it is a label and the active layer is a label layer, handle it
                            if (_LoadedMapFileInfos.GetMapFileInfo(Layer.Name).IsLabelLayer == true && objDrawObject.ObjectType == ObjectType.otLabel)
                            {
                                objShape = new Shape();
                                Label lblLocation = (Label)objDrawObject;
                                objShape.NewNode(-1);
                                objShape.SetNode(lblLocation.Position);
                            }

                            // Otherwise, if it isn't a label handle it
                            if (objShape == null)
                            {
                                objShape = new Shape();
                                objMapShape = (MapShape)objDrawObject;
                                objShape = objMapShape.Shape;
                            }

                            int iNodeCount = objShape.TotalNodeCount;
                            // Shapes with no nodes are skipped and not counted, so a layer holding
                            // only empty shapes counts as having nothing to zoom to.
                            if (iNodeCount != 0)
                            {
                                iObjectCount++;
                                objShape.GetBoundingBox(out dSouthLat, out dNorthLat, out dEastLong, out dWestLong, out dCentroidY, out dCentroidX, out dArea, out dPerimeter);
                                _MapBoundingBox.KeepExtremes(dSouthLat, dNorthLat, dEastLong, dWestLong);
                            }
                        }
                    }

                    i++;
                    // j is reset so the next layer scans the map's objects from the first one
                    // again.
                    j = 1;
                }

                // if Found some objects
                if (iObjectCount != 0)
                {
                    _MapBoundingBox.ScaleMap(CurrentMap);

                    SetMapData();
                    CurrentMap.Update();
                    SetScaleBar();
                }
                else
                {
                    MessageBox.Show("There are no map objects to zoom to.", "ZenlaTo", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }

                // Restore current layer reference
                SetActiveLayerByName(strCurrentLayer);
            }
            catch (System.Exception ex)
            {
                AppLog.WriteLine("Error parsing map shapes: " + ex.Message);
            }
        }

        /// <summary>
        /// Fits the map to the objects of the selected layer only. The layer is fetched by name
        /// from the menu selection and is never activated, so nothing needs restoring afterwards.
        /// </summary>
        private void miLayerZoomCurrent_Click(object sender, System.EventArgs e)
        {
            if (ContinueLiveMapping() == true)
            {
                return;
            }

            int j = 1;

            // Get the selected layer
            Layer LyrActiveLayer = CurrentMap.Layers.GetByName(ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItemText(miLayerMain));

            // Get selected layer map objects
            GpsViewNET.IDrawObject objDrawObject;

            Shape objShape = new Shape();
            double dAzimuth = 0;
        
            GpsViewNET.MapShape objMapShape;
            double dSouthLat, dNorthLat, dWestLong, dEastLong, dCentroidY, dCentroidX, dArea, dPerimeter;
            dCentroidX = dCentroidY = dArea = dPerimeter = dSouthLat = dNorthLat = dWestLong = dEastLong = dAzimuth;
            int iObjectCount = 0;

            AppLog.WriteLine("-----------------------");
            AppLog.WriteLine("Zoom To Current");
            AppLog.WriteLine("Include Layer Bounds: " + ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItem(miLayerMain).Text);

            try
            {
                _MapBoundingBox.Reset();

                // Every map object is visited, and objects on other layers are skipped by the
                // membership test below.
                while ((objDrawObject = CurrentMap.GetByIndex(j)) != null)
                {
                    j++;

                    // Include object only if they are on the current layer
                    if (LyrActiveLayer.IsObjectOnLayer(objDrawObject))
                    {
                        dPerimeter = dArea = dCentroidX = dCentroidY = dEastLong = dWestLong = dNorthLat = dSouthLat = dAzimuth = 0;
                        objShape = null;

                        // If it is a label and the active layer is a label layer, handle it
                        if (_LoadedMapFileInfos.GetMapFileInfo(LyrActiveLayer.Name).IsLabelLayer == true && objDrawObject.ObjectType == ObjectType.otLabel)
                        {
                            objShape = new Shape();
                            Label lblLocation = (Label)objDrawObject;
                            objShape.NewNode(-1);
                            objShape.SetNode(lblLocation.Position);
                        }

                        // Otherwise, if it isn't a label handle it
                        if (objShape == null)
                        {
                            objShape = new Shape();
                            objMapShape = (MapShape)objDrawObject;
                            objShape = objMapShape.Shape;
                        }

                        int iNodeCount = objShape.TotalNodeCount;
                        if (iNodeCount != 0)
                        {
                            iObjectCount++;
                            objShape.GetBoundingBox(out dSouthLat, out dNorthLat, out dEastLong, out dWestLong, out dCentroidY, out dCentroidX, out dArea, out dPerimeter);
                            _MapBoundingBox.KeepExtremes(dSouthLat, dNorthLat, dEastLong, dWestLong);
                        }
                    }
                }

                // The map is scaled only when at least one object with nodes was found. Otherwise
                // the warning below is shown and the view is kept.
                if (iObjectCount != 0)
                {
                    // Zoom in
                    _MapBoundingBox.ScaleMap(CurrentMap);

                    SetMapData();
                    CurrentMap.Update();
                    SetScaleBar();
                }
                else
                {
                    MessageBox.Show("There are no map objects to zoom to.", "ZenlaTo", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            catch (System.Exception ex)
            {
                AppLog.WriteLine("Error parsing map shapes: " + ex.Message);
            }
        }
        #endregion Measure Tools Menu Event Handlers
    }
}
