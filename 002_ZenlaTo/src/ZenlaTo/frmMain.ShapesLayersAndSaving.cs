using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
// Custom Namespaces
using ZenlaTo.Lib;
using NORSALIO.ColorButton;

namespace ZenlaTo
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		#region Methods
		private string FriendlyShapeTypeName(MapFileInfo mfi)
		{
			switch(mfi.MapFileType)
			{
				case GpsShapeNET.ShapeFileType.Point:
                    if (mfi.IsLabelLayer) { return _StringLabel; }
					else { return _StringPoint; }
                case GpsShapeNET.ShapeFileType.PointZ:
                    return _StringPoint;
                case GpsShapeNET.ShapeFileType.PointM:
                    return _StringPoint;
                case GpsShapeNET.ShapeFileType.MultiPoint:
                    return _StringPoint;
                case GpsShapeNET.ShapeFileType.MultiPointZ:
					return _StringPoint; 
                case GpsShapeNET.ShapeFileType.MultiPointM:
                    return _StringPoint;
                case GpsShapeNET.ShapeFileType.PolyLine:
					return _StringLine; 
                case GpsShapeNET.ShapeFileType.PolyLineZ:
                    return _StringLine;
                case GpsShapeNET.ShapeFileType.PolyLineM:
					return _StringLine; 
                case GpsShapeNET.ShapeFileType.Polygon:
					return _StringPolygon; 
                case GpsShapeNET.ShapeFileType.PolygonM:
                    return _StringPolygon;
                case GpsShapeNET.ShapeFileType.PolygonZ:
					return _StringPolygon; 

				default:
					return _StringUnknown;
			}
		}

		private void AddNodeToShape(GpsToolsNET.Position objPosition)
		{
			try
			{
				if (lblDrawObject.Text.Equals(_StringUnknown)) { return; }
				if (lblDrawObject.Text.Equals(_StringLabel))
				{
					frmTextInputDialog tid = new frmTextInputDialog();
					tid.Title = "Label Text";
					tid.Name = "New Label Text";
					//Gets the desired Label text
					if (tid.ShowDialog() == DialogResult.Cancel)
					{
						return;
					}
					// An empty label text cancels the label, just as the Cancel button does.
					if (tid.Name.Length == 0)
					{
						return;
					}
					AppLog.WriteLine("Label Text: " + tid.Name);
					GpsViewNET.Label lbl = CurrentMap.NewLabel();
					// A copy is stored, so later changes to the incoming position object do not
					// move the label.
					lbl.Position = objPosition.Copy();
					lbl.Text = tid.Name;
					lbl.TextFont.Size = _Settings.TextFontSize;
					_LoadedMapFileInfos.GetMapFileInfo(GetActiveLayerName()).AddMapShapeIDToAttributeTable(lbl.ID);
					_LoadedMapFileInfos.GetMapFileInfo(GetActiveLayerName()).InsertLabelToMapShapeID(tid.Name,lbl.ID);
					// A label is finished after one tap. CreateNewShape starts a fresh shape, so
					// the next tap does not add to this one.
					CreateNewShape(); //Reset Shape pointers
				}
				else if(lblDrawObject.Text.Equals(_StringPoint))
				{
					//Done with points because point only has one node
					_Shape.NewNode();
					// Assigning Position sets the coordinates of the node that NewNode just made.
					// The two calls must stay in this order.
					_Shape.Position = objPosition.Copy(); //.Position = now sets the position for the current node
					_LoadedMapFileInfos.GetMapFileInfo(GetActiveLayerName()).AddMapShapeIDToAttributeTable(this._MapShape.ID);
					CreateNewShape();//Reset Shape pointers

				}
				else
				{
					// The row is added only for the first node of a line or polygon. Later nodes
					// belong to the same shape and must not add another row.
					if (_Shape.NodeCount == 0)
					{
						//We only want to add the shape to the table once, when the shape stars
						_LoadedMapFileInfos.GetMapFileInfo(GetActiveLayerName()).AddMapShapeIDToAttributeTable(this._MapShape.ID);
					}
					_Shape.NewNode();
					_Shape.Position= objPosition.Copy();
				}

			} 
			catch (Exception e) 
			{
			  AppLog.WriteLine("Error adding node to: " + lblDrawObject.Text + "; Error: " + e.Message);
			}
		}

		private void DropWayPoint(GpsToolsNET.Position objPosition)
		{
			// Waypoints are dropped only while the GPS status reads OK. Any other status returns
			// quietly without a message.
			if (lblGPSStatus.Text != _StringGpsOK) { return; } //Must have GPS 
			string layerName = GetActiveLayerName();
			try
			{
                //Use Prefixes
				string pfx = "";
                if (_Settings.WayPointLabelPrompt && _Settings.WayPointCreateLabels)
                {
                    AppLog.WriteLine("Show waypoint prefix & layer selector");
                    frmWaypointPrefixAndLayerSelector ppfx = new frmWaypointPrefixAndLayerSelector();
                    if (ppfx.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    pfx = _Settings.WaypointPrefix;
                }

				AppLog.WriteLine("----------------------------");
				AppLog.WriteLine("Drop Way Point");
				AppLog.WriteLine("Check For existing way points layer");
				MapFileInfo mfiwp = new MapFileInfo();
                // Auto-select, or having no prompt, always uses the waypoints layer. Otherwise the
                // configured layer is used only if it exists and is a label layer. If it is not,
                // mfiwp stays empty and a new waypoints layer is made below.
                if( _Settings.WaypointAutoSelectLayer  ||  !_Settings.WayPointLabelPrompt )
                {
                    mfiwp = _LoadedMapFileInfos.GetWayPointsMapFileInfo();
                }
                else
                {
                    if (_LoadedMapFileInfos.UserLayerExists(_Settings.WaypointLayer) &&
                        _LoadedMapFileInfos.GetMapFileInfo(_Settings.WaypointLayer).IsLabelLayer)
                    {
                        mfiwp = _LoadedMapFileInfos.GetMapFileInfo(_Settings.WaypointLayer);
                    }
                }
				// An empty MapFilePath means no usable layer was found.
				if (mfiwp.MapFilePath.Length == 0) //No existing way points table
				{
					AppLog.WriteLine("No existing way points layer");
					// The time stamp in the name, for example "Way Points 2024-Jan-05 143012.shp",
					// keeps each new layer from overwriting an earlier one.
					mfiwp = new MapFileInfo(this.GetUniqueFileName(_Settings.MapsPath + "Way Points\\Way Points.shp"), GpsShapeNET.ShapeFileType.Point);//Create SHP object
					mfiwp.LayerName = Path.GetFileNameWithoutExtension(mfiwp.MapFilePath);
					mfiwp.IsLabelLayer = true;
					AppLog.WriteLine("Created New way points layer: " + mfiwp.MapFilePath);
					//NOTE: Labels are actually points in an SHP table
					//So when selecting a layer (Map - Layers > Way Points) we are actually choosing to make that layer the "target" layer and do not need to load the way points into memory.
					//So in this case, we create the shape file layer in the Map - Layer menu
					MenuItem mi = new MenuItem();
					mi.Click+=new EventHandler(miLayers_Click);
					mi.Text = mfiwp.LayerName; 
					miLayerMain.MenuItems.Add(mi);
					AppLog.WriteLine("Add the new way point layer reference");
					//Add it to the file info list
					_LoadedMapFileInfos.Add(mfiwp);
				}
				else
				{
					AppLog.WriteLine("Existing way points layer: " + mfiwp.MapFilePath);
				}

				AppLog.WriteLine("Create way point");
				// The new label or shape has to go onto the waypoint layer, so that layer is made
				// active for this call. The finally block restores the user's layer.
				SetActiveLayerByName(mfiwp.LayerName);
				GpsShapeNET.Shape objShape = new GpsShapeNET.Shape();

				if (_Settings.WayPointCreateLabels) //If set to true, labels else shapes (icons)
				{
					GpsViewNET.Label lbl = CurrentMap.NewLabel();
					lbl.TextFont.Color.Blue = 255;
                    lbl.TextFont.Size = _Settings.TextFontSize;
					lbl.Position = objPosition.Copy();
					mfiwp.AddMapShapeIDToAttributeTable(lbl.ID);
					
					// This overwrites the prefix taken from the dialog above with the same
					// setting.
					pfx = _Settings.WaypointPrefix;
					if(_Settings.WaypointAutoAddIncrement)
					{
						// The number is the count of labels already on the layer, taken before
						// this label is counted. With 0, 1 and 2 labels the names run "WP 0", "WP
						// 1", "WP 2" for a prefix of "WP".
						pfx = pfx + " " + this.GetNumberOfLabelsOnLayer(mfiwp.LayerName).ToString();
					}
					lbl.Text = pfx;
					mfiwp.InsertLabelToMapShapeID(pfx,lbl.ID);
				}
				else
				{
					GpsViewNET.MapShape shpObj = CurrentMap.NewMapShape(objShape);
					mfiwp.AddMapShapeIDToAttributeTable(shpObj.ID);
					
					//Set the template
					shpObj.NodeTemplate = MakePointEllipseTemplate();

					objShape.NewNode();
					// This branch stores the caller's position object directly, while the label
					// branch stores a copy.
					objShape.Position= objPosition;
					mfiwp.InsertLabelToMapShapeID(pfx,shpObj.ID);
				}
                if (_Settings.LiveZoomToObject)
                {
                    if (!_Settings.WayPointCreateLabels)
                    {
                        // Only icon waypoints widen the bounding box. Labels leave the box as it
                        // was and only rescale the map.
                        _MapBoundingBox.KeepExtremes(objShape);
                    }
                    _MapBoundingBox.ScaleMap(CurrentMap);
                }

				//NOTE: We directly update the map, without saving to the layer's shape file. 
				//This saves time & resources.  Eventually the layer's shape file will be updated.
				CurrentMap.Update();

			} 
			catch (Exception ex) 
			{
				AppLog.WriteLine("Error writing way point: " + ex.Message);
			}
			finally 
			{
				SetActiveLayerByName(layerName);
			}
		}

		private int GetNumberOfLabelsOnLayer(string layerName)
		{
			AppLog.WriteLine("Get number of labels on layer: " + layerName);
			GpsViewNET.Layer lyr = this.CurrentMap.Layers.GetByName(layerName);
			if (lyr == null) { return 0; }

			GpsViewNET.IDrawObject dobj;
			//NOTE: 1st object on a map is for some reason an empty object, 
			//need to skip it.  So we start at index 1
			int lblCount = 0;
			int objectIndex = 1; //Starting index, 1st object is null
			// This scan follows the same rule as the save loop: it starts at index 1 and stops at
			// the first null object.
			while ((dobj=this.CurrentMap.GetByIndex(objectIndex))!= null) 
			{
				//Is label on selected layer
				//If so then: count it
				if (lyr.IsObjectOnLayer(dobj) && dobj.ObjectType == GpsViewNET.ObjectType.Label) { lblCount = lblCount + 1; }
				objectIndex = objectIndex + 1;
			}
			AppLog.WriteLine(lblCount.ToString() + " existing labels found");
			return lblCount;
		}

		private string GetUniqueFileName(string fullPath)
		{
			string lPath = Path.GetDirectoryName(fullPath) + "\\";
			if (!Directory.Exists(lPath))
			{
				Directory.CreateDirectory(lPath);
			}
			// The format has one-second resolution. Two calls within the same second give the same
			// name.
			return lPath + Path.GetFileNameWithoutExtension(fullPath) + " " + DateTime.Now.ToString("yyyy-MMM-dd HHmmss") + Path.GetExtension(fullPath);
		}

		private bool SaveLayerToSHP(string layerName)
		{
			GpsViewNET.Layers lyrs = CurrentMap.Layers;
			GpsShapeNET.ShapeFile shapeFile = new GpsShapeNET.ShapeFile();
			GpsShapeNET.Shape shp = new GpsShapeNET.Shape(); 
			GpsViewNET.MapShape mapshp;
			GpsViewNET.IDrawObject dobj;
			GpsViewNET.Label lbl;
			MapFileInfo mfi = _LoadedMapFileInfos.GetMapFileInfo(layerName);
			string fpath;
			// Any extension other than .shp is swapped for .shp, so both the saved path and the
			// temp path always point at the .shp file of the set.
			if (Path.GetExtension(mfi.MapFilePath).ToLower() != ".shp") //Filter
			{
				fpath = Path.ChangeExtension(mfi.MapFilePath,".shp");
			}
			else
			{
				fpath = mfi.MapFilePath;
			}

			string stempPath;
			if (Path.GetExtension(mfi.MapFileTempPath).ToLower() != ".shp") //Filter
			{
				stempPath = Path.ChangeExtension(mfi.MapFileTempPath,".shp");
			}
			else
			{
				stempPath = mfi.MapFileTempPath;
			}

			// Layers for which IsCropScoutLayer is true are never written, but the method still
			// reports success. Callers looping over all layers therefore carry on.
			if (_LoadedMapFileInfos.IsCropScoutLayer(layerName)) 
			{ 
				AppLog.WriteLine("-----------------------");
				AppLog.WriteLine("Saving layer: " + layerName);
				AppLog.WriteLine("CropScout Layer; Layer not saved");
				return true;
			}
			//Continue, save layer
			AppLog.WriteLine("-----------------------");
			AppLog.WriteLine("Saving layer: " + layerName);
			shapeFile = new GpsShapeNET.ShapeFile();

			//Save temp files in same folder, use the "save" file name
            shapeFile.Open(stempPath, GpsShapeNET.FileMode.Create);
			AppLog.WriteLine("Set shape file type: " + mfi.MapFileType.ToString());
			shapeFile.ShapeFileType = mfi.MapFileType;
			// Saving switches the active layer so that objects can be tested against it. The
			// user's layer is remembered here and put back on both the success path and the error
			// path.
			string activeLayerName = GetActiveLayerName(); //Need to remember which layer if the active one
			GpsViewNET.Layer lyr = this.SetActiveLayerByName(layerName);
			ArrayList pos = new ArrayList();
			//NOTE: 1st object on a map is for some reason an empty object, 
			//need to skip it.  So we start at index 1
			int shapeID = 1;
			int objectIndex = 1; //Starting index, xml object starts at 1 index
			try 
			{
				// Map objects are read by index until GetByIndex returns null, starting at 1
				// because index 0 is skipped. A null at any index ends the scan, so every object
				// after it is left out.
				while ((dobj=CurrentMap.GetByIndex(objectIndex))!= null) 
				{
					//Is shap on selected layer
					//If so then: save it
					if (lyr.IsObjectOnLayer(dobj)) 
					{
						// Reset for each object, so a non-label object on a label layer leaves shp
						// null and is skipped. Without this it would write the previous object's
						// shape again.
						shp = null;
						try
						{
							if (mfi.IsLabelLayer)
							{
								if (dobj.ObjectType == GpsViewNET.ObjectType.Label)
								{
									lbl = (GpsViewNET.Label) dobj;
									//Pseudo-Node
									shp = new GpsShapeNET.Shape();
									shp.NewNode();
									shp.SetNode(lbl.Position);
								}
							}
							else
							{
								// On a non-label layer every object on the layer is cast to
								// MapShape. A label there throws, which the inner catch logs
								// before moving on to the next object.
								mapshp = (GpsViewNET.MapShape) dobj;
								shp = mapshp.Shape;
							}
							if ( shp != null && shp.TotalNodeCount > 0 )
							{
								AppLog.WriteLine("Write out shape: " + dobj.ObjectType.ToString() + "; Node count: " + shp.TotalNodeCount);
								// Shape IDs are numbered from 1 and rise only for shapes actually
								// written. Skipped objects and objects with no nodes leave no
								// gaps, so a layer of three shapes gets IDs 1, 2 and 3.
								shp.ShapeID = shapeID++;
								shapeFile.Write(shp);			
							}
						}
						catch (Exception objEx)
						{
							AppLog.WriteLine("Error writing object: " + objEx.Message);
						}
					}
					objectIndex = objectIndex + 1;
				}
				// The .dbf is written before the .shp is moved. If it throws, the outer catch
				// returns false and the existing shapefile stays in place.
				WriteDBFFile(layerName);

				
				//Copy files to original destination
                if( File.Exists(stempPath) )
                {
                    AppLog.WriteLine("Write Successful");
                    AppLog.WriteLine("Overwrite existing shape file: " + fpath);
                    // The temp file has to be closed before it can be moved over the saved file.
                    shapeFile.Close();//close so we can move it
                    DeleteShapeFile(fpath);//Backup any 
                    MoveShapeFile(stempPath, fpath);//Move and overwrite
                    AppLog.WriteLine("Layer: " + layerName + "... saved");

                }
				SetActiveLayerByName(activeLayerName);
			}
			catch (Exception ex)
			{
				shapeFile.Close();
				AppLog.WriteLine("Error writing layer: " + layerName);
				AppLog.WriteLine(ex.Message);
				SetActiveLayerByName(activeLayerName);
				return false;
			}
			return true;
		}

		private void WriteDBFFile(string layerName)
		{
			MapFileInfo mfi = _LoadedMapFileInfos.GetMapFileInfo(layerName);
			AppLog.WriteLine("Write .DBF file: " + mfi.ShapeFileDBFTempPath);
            // With no attribute columns no .dbf is written, and the saved one is deleted so an old
            // table cannot sit next to the new shapes.
            if (mfi.GetAttributesColumCount() > 0)
            {
                // The table is written from a copy, so the in-memory attribute table is not
                // changed by the write.
                DataTable dt = mfi.GetCleanAttributeTableCopy();

                AppLog.WriteLine("Writing " + dt.Columns.Count.ToString() + " attributes");
                Geotools.IO.DbaseFileWriter dbfWriter = new Geotools.IO.DbaseFileWriter(mfi.ShapeFileDBFTempPath);
                //NOTE: The att table is written to an entirely new .dbf file which is moved over top of the old one once complete
                dbfWriter.WriteDBFFileFromDataTable(dt);
            }
            else 
            {
                AppLog.WriteLine("No attributes to write, .dbf file not created");
                File.Delete(mfi.ShapeFileDBFPath);//If there is no .dbf data, make sure we delete the existing .dbf file
            }
		}

		private bool SaveLayerToKML(string layerName)
		{
			Google.KML.geDocument doc = new Google.KML.geDocument(); //a document
			doc.Name = layerName;
			GpsViewNET.IDrawObject dobj;
			GpsViewNET.Layer lyr;
			MapFileInfo mfi = _LoadedMapFileInfos.GetMapFileInfo(layerName);
			string activeLayerName = GetActiveLayerName(); //Need to remember which layer if the active one;
			if (_LoadedMapFileInfos.IsCropScoutLayer(layerName)) 
			{ 
				AppLog.WriteLine("-----------------------");
				AppLog.WriteLine("Saving layer: " + layerName);
				AppLog.WriteLine("CropScout Layer; Layer not saved");
				return true;
			}
			//Continue, save layer
			Google.KML.geStyle polyStyle = new Google.KML.geStyle("polyStyle"); //polystyle
			
			//And another styleinthis case a line
			Google.KML.geStyle lineStyle = new Google.KML.geStyle("lineStyle"); //polystyle

			//and a label style
			Google.KML.geStyle labelStyle = new Google.KML.geStyle("labelStyle"); //polystyle

			//have a poly style defines the border colour and fill colour
			polyStyle.PolyStyle = new Google.KML.gePolyStyle();
			// The ARGB value 0x80008000 gives alpha 128, so the polygon fill is green at about
			// half opacity.
			polyStyle.PolyStyle.Color.SysColor = Color.FromArgb(Convert.ToInt32("80008000", 16)); //Full transparent Green
			polyStyle.PolyStyle.Fill = true;
			polyStyle.PolyStyle.Outline = true;

			//add a style for the line too
			polyStyle.LineStyle = new Google.KML.geLineStyle();
			// Color.FromArgb reads this as alpha FF, red 80, green 00, blue 00.
			polyStyle.LineStyle.Color.SysColor = Color.FromArgb(Convert.ToInt32("FF800000", 16)); //Opaque Blue
			polyStyle.LineStyle.Width = 1;

			//add a style for the line too
			lineStyle.LineStyle = new Google.KML.geLineStyle();
			lineStyle.LineStyle.Color.SysColor = Color.FromArgb(Convert.ToInt32("FF800000", 16)); //Opaque Blue
			lineStyle.LineStyle.Width = 1;


			//Template accepts LabelStyle, IconStyle
			labelStyle.LabelStyle = new Google.KML.geLabelStyle();
			labelStyle.LabelStyle.Color.SysColor = Color.White;
			labelStyle.IconStyle = new Google.KML.geIconStyle();
			labelStyle.IconStyle.Color.SysColor = Color.Transparent;

			//add thestyle to the document so that it can be referenced in the Placemarks
			doc.StyleSelectors.Add(polyStyle);
			doc.StyleSelectors.Add(lineStyle);
			doc.StyleSelectors.Add(labelStyle);
			//and instantiate a polyStyle as a placemark
			AppLog.WriteLine("Saving layer: " + layerName);
			lyr = SetActiveLayerByName(layerName);
			int objectIndex = 1; //Starting index, xml object starts at 1 index
			Google.KML.geFolder fol = new Google.KML.geFolder();
			fol.Name = layerName;
			try 
			{
				while ((dobj=CurrentMap.GetByIndex(objectIndex))!= null) 
				{
				  if (lyr.IsObjectOnLayer(dobj)) 
				  {
					//a place mark is required to reference the style-ponly style tho
					Google.KML.gePlacemark gpm = new Google.KML.gePlacemark();

					// The layer name is the default placemark name. Labels replace it with their
					// own text.
					gpm.Name = layerName; //"polyStyle";

					//create a list of coordinates
					List<Google.KML.geCoordinates> coordlist = new List<Google.KML.geCoordinates>();
					// Only the Point, PolyLine and Polygon types are exported. Z, M and MultiPoint
					// layers produce an empty folder.
					switch (mfi.MapFileType) 
					{
						case GpsShapeNET.ShapeFileType.Point:
                            if (mfi.IsLabelLayer)
                            {
                                if (dobj.ObjectType == GpsViewNET.ObjectType.Label)
                                {
                                    FillKMLgeCoordinates(dobj, coordlist);
                                    Google.KML.gePoint gepo = new Google.KML.gePoint(coordlist[0]);//Google.KML.gePolygon
                                    GpsViewNET.Label lbl = (GpsViewNET.Label)dobj;
                                    gpm.Name = lbl.Text;
                                    gpm.Geometry = gepo;
                                    gpm.StyleUrl = "#labelStyle";
                                    fol.Features.Add(gpm);
                                    AppLog.WriteLine("Write out: Label; Text: " + gpm.Name);
                                }
                            }
                            else
                            {
                                FillKMLgeCoordinates(dobj, coordlist);
                                // A point layer writes only objects with exactly one node. Shapes
                                // with no nodes or with several nodes are left out.
                                if (coordlist.Count == 1)
                                {
                                    AppLog.WriteLine("Write out: Point");
                                    Google.KML.gePoint gepo = new Google.KML.gePoint(coordlist[0]);
                                    gpm.Geometry = gepo;
                                    fol.Features.Add(gpm);
                                }
                            }
                            break;
                        case GpsShapeNET.ShapeFileType.PolyLine:
							FillKMLgeCoordinates(dobj, coordlist);
							// A line needs at least two nodes, and a polygon needs at least three
							// below. Shorter shapes are dropped from the KML without any log
							// entry.
							if (coordlist.Count >= 2) //generate a line string
							{
								AppLog.WriteLine("Write out: Line; Node count: " + coordlist.Count.ToString());
								Google.KML.geLineString geml = new Google.KML.geLineString(coordlist);
								// HACK: KML 6045 Error
								geml.AltitudeMode = Google.KML.geAltitudeModeEnum.clampToGround;
								gpm.Geometry = geml; //Google.KML.geSimplePolygon(
								gpm.StyleUrl = "#lineStyle";
								fol.Features.Add(gpm);
							}
							break;
						case GpsShapeNET.ShapeFileType.Polygon:
							FillKMLgeCoordinates(dobj, coordlist);
							if (coordlist.Count >= 3) //Generate a polygon
							{
								AppLog.WriteLine("Write out: Polygon; Node count: " + coordlist.Count.ToString());
								Google.KML.geOuterBoundaryIs bound=new Google.KML.geOuterBoundaryIs(new Google.KML.geLinearRing(coordlist));
								Google.KML.gePolygon gepo = new Google.KML.gePolygon(bound);
								//Added to resolve KML 6045 error
								gepo.AltitudeMode = Google.KML.geAltitudeModeEnum.clampToGround;
								gpm.Geometry = gepo;
								gpm.StyleUrl = "#polyStyle";
								fol.Features.Add(gpm);
							}
							break;
						default:
							break;
					}
				  }
				  objectIndex = objectIndex + 1;
				}
				doc.Features.Add(fol);//add the folder with everything

				string tpath;
				string fpath;
				tpath = Path.GetDirectoryName(mfi.MapFilePath) + "\\" + mfi.LayerName + ".kml";
				// The "~" goes before the extension, for example "Field.kml" becomes "Field~.kml".
				// The final file is replaced only after the temp file has been written.
				tpath = tpath.Insert(tpath.LastIndexOf('.'), "~");
				fpath = Path.GetDirectoryName(mfi.MapFilePath) + "\\" + mfi.LayerName + ".kml";
				Google.KML.geKML kml = new Google.KML.geKML(doc);
				kml.Comments.Add("ZenlaTo Export File");
                kml.Comments.Add("Build: v" + this.BuildVersion);
                kml.Comments.Add("Build Date: " + this.BuildDate);
                kml.Comments.Add(this.BuildURL);
				BinaryWriter bw = new BinaryWriter(File.Open(tpath, FileMode.Create));
				bw.Write(kml.ToKML());
				bw.Close();
				if (File.Exists(tpath))
                {
                    AppLog.WriteLine("Write Successful");
                    AppLog.WriteLine("Overwrite existing kml file: " + fpath);
                    // File.Move fails if the target exists, so the old file is deleted first.
                    File.Delete(fpath);//remove existing file if exists, otherwise save as will errr
                    File.Move(tpath, fpath);
                    AppLog.WriteLine("Layer: " + layerName + "... saved");
				}
			}
			catch (Exception ex)
			{
				AppLog.WriteLine("Error writing layer: " + layerName);
				AppLog.WriteLine("ERROR: " + ex.ToString());
				return false;
			}
			finally 
			{
				SetActiveLayerByName(activeLayerName);
				
			}
			return true;
		}

		private List<Google.KML.geCoordinates> FillKMLgeCoordinates(GpsViewNET.IDrawObject drawObject, List<Google.KML.geCoordinates> coordList)
		{
			try
			{
                if (drawObject.ObjectType == GpsViewNET.ObjectType.Label)
                {
                    GpsViewNET.Label labelObj = (GpsViewNET.Label)drawObject;
                    // The KML coordinate is made from latitude and longitude only. Altitude is not
                    // carried over.
                    coordList.Add(new Google.KML.geCoordinates(new Google.KML.geAngle90(labelObj.Position.Latitude), new Google.KML.geAngle180(labelObj.Position.Longitude)));
                }                    
                else
                {
                    GpsViewNET.MapShape mapShape = (GpsViewNET.MapShape)drawObject;
                    GpsShapeNET.Shape shape = mapShape.Shape;
                    for (int i = 0; i < shape.NodeCount; i++)
                    {
                        // Position reads the node at NodeIndex, so the index has to be set before
                        // each read.
                        shape.NodeIndex = i;//Set the selected node to the correct index
                        coordList.Add(new Google.KML.geCoordinates(new Google.KML.geAngle90(shape.Position.Latitude), new Google.KML.geAngle180(shape.Position.Longitude)));
                    }
                }
			}
			catch (Exception ex)
			{
				// Errors are logged and the list filled so far is returned. Callers then filter by
				// node count.
				AppLog.WriteLine("frmMain.FillKMLgeCoordinates; ERROR: " + ex.Message);
			}
			return coordList;
		}

		private GpsViewNET.Layer GetActiveLayer()
		{
			try 
			{
				return this.CurrentMap.Layers.GetByName(this.GetActiveLayerName());
			}
			catch (Exception ex)
			{
				AppLog.WriteLine("GetActiveLayer; ERROR: " + ex.ToString());
				return null;
			}
		}

		private GpsViewNET.Layer GetLayerByName(string layerName)
		{
			try 
			{
				return this.CurrentMap.Layers.GetByName(layerName);
			}
			catch (Exception ex)
			{
				AppLog.WriteLine("GetLayerByName; ERROR: " + ex.ToString());
				return null;
			}
		}

		private string GetActiveLayerName()
		{
			try 
			{
				return ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItemText(miLayerMain);
			}
			catch (Exception ex)
			{
				AppLog.WriteLine("GetActiveLayerName; ERROR: " + ex.ToString());
				return null;
			}
		}

		private void SetActiveLayer(MenuItem layer)
		{
			AppLog.WriteLine("-----------------------");
			AppLog.WriteLine("Set Active Layer");
			try
			{
				ZenlaTo.Lib.MenuItemUtils.CheckMenuItems(this.miLayerMain, false, false);
				AppLog.WriteLine("Check menu item: " + layer.Text);
				layer.Checked = true;
				this.SetActiveLayerByName(layer.Text);

				//Update the current drawing shape type, NOTE: shape type is determined by the selected active layer
				MapFileInfo mfi = _LoadedMapFileInfos.GetMapFileInfo(layer.Text);
				if (mfi != null) { AppLog.WriteLine("Update current draw shape type: " + mfi.MapFileType); }
				if (mfi != null)
				{
					lblDrawObject.Text = this.FriendlyShapeTypeName(mfi);
					lblLiveObject.Text = this.FriendlyShapeTypeName(mfi);
				}
				else
				{
					lblDrawObject.Text = _StringUnknown;
					lblLiveObject.Text = _StringUnknown;
				}
				this.CreateNewShape();
				if (this._CurrentMappingMode == MappingMode.GoTo)
				{
					this.FillPOICombo();
				}
			}
			catch (Exception ex)
			{
				AppLog.WriteLine("Set Active Layer; ERROR: " + ex.ToString());
			}
		}

		private void UnloadAllLayers()
		{
			try 
			{
				GpsViewNET.Layers lyrs = CurrentMap.Layers;
				AppLog.WriteLine("--------------------");
				AppLog.WriteLine("Unload All Layers");
				// The loop works from the bottom of the menu up and stops at the first separator.
				// Everything above the separator is never removed. Index 0 is never reached.
				for (int i = miLayerMain.MenuItems.Count - 1; i > 0; i--)
				{
					if (miLayerMain.MenuItems[i].Text != "-")
					{
						AppLog.WriteLine("Unload Layer: " + miLayerMain.MenuItems[i].Text);
						// The whole file info list is cleared on the first layer removed, not one
						// entry per layer.
						_LoadedMapFileInfos.Clear();
						lyrs.Delete(CurrentMap.ActiveLayer(miLayerMain.MenuItems[i].Text));
						miLayerMain.MenuItems.RemoveAt(i);
						ClearMapData();
					}
					else
					{
						//We have got the input and measure layer and can now stop.
						break;
					}
				}
			}
			catch (Exception ex)
			{
				AppLog.WriteLine("Unload All Layers; ERROR: " + ex.ToString());
			}
		}

		private void SetLiveMapStatus(bool liveMappingOn)
		{
			_LiveMapOn = liveMappingOn;
			btnLiveMapStop.Enabled = liveMappingOn;	
			btnLiveMapStart.Enabled = !liveMappingOn;
			if (!liveMappingOn) 
			{ 
				AppLog.WriteLine("-----------------------------");
				AppLog.WriteLine("Live Map Stop");
				lblGPSStatus.Text = _StringGpsIdle;
				tmrAutoSave.Enabled = false;
				// Clearing the last position and resetting the bounding box means the next live
				// session starts without old data.
				_LastUsedPosition = null;
				this._MapBoundingBox.Reset();
			}
			else
			{
				if (_Settings.LiveAutoSave) 
				{
					//Start Time
					_GPSAutoSaveStartTime = DateTime.Now;
					// In demo mode the auto-save timer never starts, although the start time is
					// still recorded.
					if (!_IsDemo)
					{
						tmrAutoSave.Enabled = true;
					}
				}
			}
		}

		private GpsShapeNET.Shape GetLastShapeOnLayer(GpsViewNET.Layer layer)
		{
			if (layer == null) { return null; }
			GpsViewNET.IDrawObject dobj;

			//Shjape to store the previous shape
			GpsShapeNET.Shape shape = null;

			//Shape to store the selected output shape
			GpsShapeNET.Shape shpSelected = null;

			//Start at index 1 because first index = null object
			//Go through the shapes and find the last native MapShape
			GpsViewNET.MapShape mapShape;
			int objectIndex = 1; //Starting index, xml object starts at 1 index
			while ((dobj=CurrentMap.GetByIndex(objectIndex))!= null) 
			{
				if (layer.IsObjectOnLayer(dobj)) 
				{
					// Every object on the layer is cast to MapShape, so a label on the layer
					// throws here to the caller.
					mapShape = (GpsViewNET.MapShape) dobj;
					shape = mapShape.Shape;
					// The last shape that has nodes wins. Empty shapes after it are ignored.
					if(shape.NodeCount > 0) { shpSelected = shape; }
				}
				objectIndex = objectIndex + 1;
			}
			return shpSelected;
		}

		private void ShowAttributes(string dbfFilePath)
		{
			if (_LoadedMapFileInfos.Count == 0) { return; }

			AppLog.WriteLine("----------------------------");
			AppLog.WriteLine("Show attributes edit form");
			using frmAttributes aForm = new frmAttributes();
			aForm.Title = this.GetActiveLayerName() + "; Attributes";
			//Send a copy only
			MapFileInfo mfi = this._LoadedMapFileInfos.GetMapFileInfo(this.GetActiveLayerName());
			mfi.CheckForSystemAttributes(); //Confirm that any system added attributes are still correct, 
			//ex. Left-Right-Estimate, Perimeter, Area
				
			aForm.AttributesTable = mfi.AttributeTable.Copy();
			if (aForm.ShowDialog() == DialogResult.Cancel) { return; }
			AppLog.WriteLine("Save attributes to memory");
			mfi.AttributeTable = aForm.AttributesTable; //Reset attributes with copy
			aForm.Dispose();
		}

		private void UnsetMeasureMode()
		{
			MeasureAreaReset();
			SetActiveLayerByName(this.GetActiveLayerName()); //remove % button color
			pnlMeasure.Visible = false;
		}

		/// <summary>
		/// Sets the layer to be edited.  All new points/polygons/lines will be allocated to this layer.  
		/// Applies to input layers only.  
		/// </summary>
		/// <param name="layerName"></param>
		private GpsViewNET.Layer SetActiveLayerByName(string layerName)
		{
			try 
			{
				GpsViewNET.Layer lyr;
				// An empty name activates _SysBlankLayer. A null name throws inside the try, which
				// is logged, and null is returned.
				if (layerName.Length == 0) { 
					lyr = CurrentMap.ActiveLayer(_SysBlankLayer); 
				}
				else
				{
					lyr = CurrentMap.ActiveLayer(layerName);
				}
				return lyr;
			}
			catch (Exception ex)
			{
				AppLog.WriteLine("SetActiveLayerByName; ERROR: " + ex.ToString());
				return null;
			}
		}

		private void CurrentMap_OnMouseDown(System.Windows.Forms.MouseButtons Button, short Shift, GpsToolsNET.Position objPosition, GpsViewNET.Point objPoint)
		{
			// Manual add-point applies only in Live mapping mode while live mapping is on.
			// The flag is set here and used elsewhere.
			if (_CurrentMappingMode == MappingMode.Live)
			{
				if (_Settings.LiveAddPointMode == "Manual" && _LiveMapOn)
				{
					_ManualAddPoint = true;
				}
			}
			if (_CurrentFunction == Function.Position)
			{
				DisplayPosition(objPosition);
			}
			CurrentMap_OnObjectDown(Button, Shift, objPosition, objPoint, null);
		}

		private void DisplayPosition(GpsToolsNET.Position objPosition )
		{
			if (this._Settings.PositionDisplay.Equals("Datum"))
			{
				this.lblLat.Text = "Lat: " + Math.Round(objPosition.Latitude, 6).ToString(); 
				this.lblLong.Text = "Lng: " + Math.Round(objPosition.Longitude, 6).ToString(); 
			}
			else
			{
				// This assigns the grid to the caller's position object itself before Northing and
				// Easting are read.
				objPosition.Grid = (GpsToolsNET.Grid)_Settings.DefaultGrid;
				this.lblLat.Text = "N: " + Math.Round(objPosition.Northing, 2).ToString(); 
				this.lblLong.Text = "E: " + Math.Round(objPosition.Easting, 2).ToString(); 
			}
		
		}
		#endregion
	}
}
