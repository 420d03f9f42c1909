/*
 * Loads shapefiles and KML documents into layers of the current map, sets up a blank world-wide
 * map, and handles zooming, centring and distance/area measuring. LoadSHPFile reads each record
 * into the layer named after the file, picks a datum or a grid depending on whether the file's
 * bounding box fits latitude/longitude ranges, and pairs each shape or label with its DBF row in a
 * MapFileInfo registered in _LoadedMapFileInfos. LoadKMLFile creates polygon, line, point and
 * label layers up front, fills them from placemark geometries as WGS 84 coordinates, then deletes
 * the empty ones and adds menu items for the rest. Both loaders use the form fields _Shape and
 * _MapShape as scratch for the object being built, and both widen _MapBoundingBox. For measuring,
 * MeasureDistance appends nodes to _Shape and the Get*String methods format the totals, while
 * MeasureAreaReset clears the measure layer and calls CreateNewShape, which builds a new _Shape
 * and a map shape styled by CreateNewMapShape.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Xml.XPath;

using GpsShapeNET;
using GpsToolsNET;
using Google.KML;
using System.Drawing;

namespace ZenlaTo
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Returns true after the file's MapFileInfo is added to _LoadedMapFileInfos. Returns false
        /// when the user cancels a coordinate-system prompt, or when any exception escapes the
        /// outer try; that exception is logged and shown in a message box, and the info is not
        /// registered.
        /// </summary>
        private bool LoadSHPFile(string fileName)
        {
            // The four edge values from the file header are used twice: for the latitude/longitude
            // test below and, after the read loop, for widening the map bounding box.
            double north, south, east, west, altitudemax, altitudemin, measureBound;
            bool HasLatLongBoundingBox;
            ShapeFile shapeFile = null;

            try
            {
                shapeFile = new ShapeFile();
                shapeFile.Open(fileName, GpsShapeNET.FileMode.Read);
                measureBound = 0.0;
                // Both trailing out parameters are written into measureBound, so only the value
                // from the last one remains; it is not read later in this method.
                shapeFile.GetBoundingBox(out west, out east, out south, out north,
                    out altitudemin, out altitudemax, out measureBound, out measureBound);

                HasLatLongBoundingBox = false;

                // The test checks only one side of each edge. For example, a file with north 45.2,
                // south 44.9, east -93.1 and west -93.4 passes and gets a datum. A projected file
                // with eastings near 480000 fails on east <= 180 and gets a grid and zone instead.
                if ((north <= 90.0) &&
                    (south >= -90.0) &&
                    (east <= 180.0) &&
                    (west >= -180.0))
                {
                    HasLatLongBoundingBox = true;
                }

                // Makes the layer named after the file active before any record is read; for
                // example, "roads.shp" selects the layer "roads".
                SetActiveLayerByName(Path.GetFileNameWithoutExtension(fileName));

                // One template holds the datum, or the grid and zone, that is given to every shape
                // read from this file. It starts from the settings and may be overridden by the
                // prompt below.
                Position DatumGridTemplate = new GpsToolsNET.Position();

                if (HasLatLongBoundingBox)
                {
                    DatumGridTemplate.Datum = (Datum)_Settings.DefaultDatum;
                }
                else
                {
                    DatumGridTemplate.Grid = (Grid)_Settings.DefaultGrid;
                    DatumGridTemplate.Zone = _Settings.DefaultZone.ToString();
                }

                // Cancelling either dialog closes the file and returns false before any map shape
                // is created or any info is registered.
                if (_Settings.PromptImportCoordSystem)
                {
                    if (HasLatLongBoundingBox)
                    {
                        frmSelectDatum frmSelectdatum = new frmSelectDatum();
                        if (frmSelectdatum.ShowDialog() == DialogResult.Cancel)
                        {
                            shapeFile.Close();
                            return false;
                        }
                        DatumGridTemplate.Datum = (Datum)frmSelectdatum.Datum;
                    }
                    else
                    {
                        frmSelectGrid frmSelectgrid = new frmSelectGrid();
                        if (frmSelectgrid.ShowDialog() == DialogResult.Cancel)
                        {
                            shapeFile.Close();
                            return false;
                        }
                        DatumGridTemplate.Grid = (Grid)frmSelectgrid.Grid;
                        DatumGridTemplate.Zone = (frmSelectgrid.Zone).ToString();
                    }
                }

                // Both shared scratch fields are cleared because the read loop below reassigns
                // them for every record.
                _MapShape = null;
                _Shape = null;

                ZenlaTo.Lib.MapFileInfo mapFileInfo;

                mapFileInfo = new ZenlaTo.Lib.MapFileInfo(fileName, shapeFile.ShapeFileType);
                mapFileInfo.LayerName = Path.GetFileNameWithoutExtension(fileName);

                // A failure while reading attributes is only logged. Loading of the shapes
                // continues, and the layer stays a plain layer unless IsLabelLayer was already
                // set.
                try
                {
                    AppLog.WriteLine("Shape file type: " + shapeFile.ShapeFileType);
                    if (File.Exists(mapFileInfo.ShapeFileDBFPath))
                    {
                        //read the dbf file
                        Geotools.IO.DbaseFileReader dbfreader = new Geotools.IO.DbaseFileReader(mapFileInfo.ShapeFileDBFPath);
                        // Rows are filled in DBF order. Row N is later paired with the Nth shape
                        // that has nodes, through shapeIndex.
                        dbfreader.ReadToDataTable(mapFileInfo.AttributeTable);
                        // Collects the character-type ('C') field headers. These are the only
                        // candidates for label text.
                        ArrayList arraycharheaders = dbfreader.GetHeadersOfType('C');
                        // Label handling is checked only for the plain Point type. PointM and
                        // PointZ files never become label layers and always get ellipse markers in
                        // the switch below.
                        if (shapeFile.ShapeFileType == ShapeFileType.Point)
                        {
                            AppLog.WriteLine("DBF file exists: " + mapFileInfo.ShapeFileDBFPath + ", check for text attribute");
                            // With prompting on, the dialog appears only when at least one
                            // character field exists, and a result other than OK leaves LabelField
                            // unchanged. With prompting off, the first character field is taken.
                            if (_Settings.PromptForLabelAttributeField)
                            {
                                if (arraycharheaders.Count > 0)
                                {
                                    var frmSelectText = new frmSelectAttributeField('C', mapFileInfo.ShapeFileDBFPath);
                                    frmSelectText.Title = "Select Label Attribute Field:";
                                    if (frmSelectText.ShowDialog() == DialogResult.OK)
                                    {
                                        mapFileInfo.LabelField = frmSelectText.AttributeName;
                                    }
                                }

                            }
                            else
                            {
                                if (arraycharheaders.Count > 0)
                                {
                                    mapFileInfo.LabelField = arraycharheaders[0].ToString();
                                }
                            }

                            // A non-empty LabelField is what turns the layer into a label layer.
                            // If no character field was chosen, the points are drawn as plain
                            // markers.
                            if (mapFileInfo.LabelField.Length > 0)
                            {
                                mapFileInfo.IsLabelLayer = true;
                            }

                        }
                    }


                    AppLog.WriteLine("Is label layer: " + mapFileInfo.IsLabelLayer);
                }
                catch (Exception ex)
                {
                    AppLog.WriteLine("Load Label text for: " + fileName + "\nError: " + ex.Message);
                }


                int shapeIndex;
                shapeIndex = 0;

                // Read returns null at the end of the file, which ends the loop. Each record is
                // kept in the shared _Shape field while it is processed.
                while ((_Shape = shapeFile.Read()) != null)
                {

                    // Records with no nodes are skipped entirely. No map shape is created for them
                    // and shapeIndex does not advance, so the DBF row index counts only loaded
                    // shapes.
                    if (_Shape.TotalNodeCount != 0)
                    {
                        // Every shape from this file gets the same template object.
                        _Shape.DatumGridTemplate = DatumGridTemplate;
                        _MapShape = CurrentMap.NewMapShape(_Shape);
                        // The attribute row normally points at the map shape's ID. On a label
                        // layer this is replaced by the label's ID when a label is created.
                        int rowObjectID = _MapShape.ID;
                        switch (shapeFile.ShapeFileType)
                        {
                            case ShapeFileType.Point:
                            case ShapeFileType.PointM:
                            case ShapeFileType.PointZ:
                                // On a label layer, non-blank trimmed text creates a label at the
                                // point's position, and the map shape gets no ellipse template.
                                // Blank text falls back to an ellipse marker. For example, the
                                // value "  Well 3 " becomes the label "Well 3", while "   " gives
                                // an ellipse.
                                if (mapFileInfo.IsLabelLayer)
                                {
                                    if (((mapFileInfo.AttributeTable.Rows[shapeIndex])[mapFileInfo.LabelField].ToString().Trim()).Length > 0)
                                    {
                                        var label = CurrentMap.NewLabel();
                                        rowObjectID = label.ID;
                                        label.Position = _Shape.Position;
                                        label.TextFont.Size = _Settings.TextFontSize;
                                        label.Text = (mapFileInfo.AttributeTable.Rows[shapeIndex])[mapFileInfo.LabelField].ToString().Trim(); 
                                    }
                                    else
                                    {
                                        _MapShape.NodeTemplate = MakePointEllipseTemplate();
                                    }

                                }
                                else
                                {
                                    _MapShape.NodeTemplate = MakePointEllipseTemplate();
                                }

                                break;
                            case ShapeFileType.MultiPoint:
                            case ShapeFileType.MultiPointM:
                            case ShapeFileType.MultiPointZ:
                                _MapShape.NodeTemplate = MakePointEllipseTemplate();
                                break;
                            case ShapeFileType.PolyLine:
                            case ShapeFileType.PolyLineM:
                            case ShapeFileType.PolyLineZ:
                                _MapShape.Border.Width = 1;
                                break;
                            case ShapeFileType.Polygon:
                            case ShapeFileType.PolygonM:
                            case ShapeFileType.PolygonZ:
                                _MapShape.Border.Width = 1;
                                // Only the exact setting string "Filled" turns on the fill. The
                                // fill sets green and blue to 255 and leaves red as it is; any
                                // other value keeps the background transparent.
                                if (_Settings.PolygonFillStyle == "Filled")
                                {
                                    _MapShape.Background.Transparent = false;
                                    _MapShape.Background.Green = 255;
                                    _MapShape.Background.Blue = 255;
                                }
                                else
                                {
                                    _MapShape.Background.Transparent = true;
                                }
                                break;
                            // Null-shape and multipatch records that still have nodes are drawn
                            // with point markers.
                            case ShapeFileType.NullShape:
                            case ShapeFileType.MultiPatch:
                                _MapShape.NodeTemplate= MakePointEllipseTemplate();
                                break;
                        }


                        // Records which map shape (or, on a label layer, which label) belongs to
                        // attribute row N, so a selection on the map can be traced back to its DBF
                        // row and Delete removes that row.
                        mapFileInfo.InsertMapeShapeIDToAttributeTable(rowObjectID, shapeIndex);

                        AppLog.WriteLine("Loaded Shape: " + shapeFile.ShapeFileType + "; ShapeID: " + _Shape.ShapeID + "; MapShapeID: " + _MapShape.ID + "; Item: " + shapeIndex);

                        shapeIndex++;

                    }


                }


                // The file's bounding box is merged only when a shape was loaded.
                if (shapeIndex > 0)
                {
                    // The header box is merged once, after the loop, so a file whose records all
                    // lack nodes leaves the map extent unchanged.
                    _MapBoundingBox.KeepExtremes(west, east, south, north);

                }

                // The info is registered only on this success path, after the file has been
                // closed.
                shapeFile.Close();
                _LoadedMapFileInfos.Add(mapFileInfo);
                return true;

            }
            catch (Exception ex)
            {
                AppLog.WriteLine("Unable to load shape file: " + fileName + "; " + ex.Message);
                MessageBox.Show("Unable to load shape file: " + fileName + "\n " + ex.Message);
                return false;
            }
            finally
            {
                shapeFile.Close();
            }
        }

        // --------------------------
        // Start KML
        // --------------------------

        private bool LoadKMLFile(string fileName)
        {
            geKML kml = new geKML();
            geDocument doc = kml.FromKML(fileName);
            AppLog.WriteLine("-----------------------------------------");
            if (doc.Name.Length > 0)
            {
                AppLog.WriteLine("KML Document Name: " + doc.Name);
            }
            else
            {
                AppLog.WriteLine("KML Document Name: No Name");
            }


            GetActiveLayerName();

            // All KML coordinates are interpreted as WGS 84 longitude/latitude, whatever the
            // default datum setting is.
            Position positionGridDatum = new Position();
            positionGridDatum.Datum = Datum.WGS_84;

            AppLog.WriteLine("Create memory layers");
            // Each layer name is the file's base name plus a type suffix, such as "fields -
            // Polygon", and GetUniqueLayerName adjusts it against the names already loaded.
            GpsViewNET.Layer polygonLayer = CurrentMap.Layers.NewLayer(_LoadedMapFileInfos.GetUniqueLayerName(Path.GetFileNameWithoutExtension(fileName) + " - Polygon"));
            ZenlaTo.Lib.MapFileInfo polygonFileInfo = new ZenlaTo.Lib.MapFileInfo(fileName, ShapeFileType.Polygon);
            polygonFileInfo.LayerName = polygonLayer.Name;
            // Each info is added now as well as later behind a UserLayerExists check, which skips
            // a second add when the layer is already registered. The info for an empty layer is
            // removed with its layer.
            _LoadedMapFileInfos.Add(polygonFileInfo);

            GpsViewNET.Layer lineLayer = CurrentMap.Layers.NewLayer(_LoadedMapFileInfos.GetUniqueLayerName(Path.GetFileNameWithoutExtension(fileName) + " - Line"));
            ZenlaTo.Lib.MapFileInfo lineFileInfo = new ZenlaTo.Lib.MapFileInfo(fileName, ShapeFileType.PolyLine);
            lineFileInfo.LayerName = lineLayer.Name;
            _LoadedMapFileInfos.Add(lineFileInfo);

            GpsViewNET.Layer pointLayer = CurrentMap.Layers.NewLayer(_LoadedMapFileInfos.GetUniqueLayerName(Path.GetFileNameWithoutExtension(fileName) + " - Point"));
            ZenlaTo.Lib.MapFileInfo pointFileInfo = new ZenlaTo.Lib.MapFileInfo(fileName, ShapeFileType.Point);
            pointFileInfo.LayerName = pointLayer.Name;
            _LoadedMapFileInfos.Add(pointFileInfo);

            GpsViewNET.Layer labelLayer = CurrentMap.Layers.NewLayer(_LoadedMapFileInfos.GetUniqueLayerName(Path.GetFileNameWithoutExtension(fileName) + " - Label"));
            ZenlaTo.Lib.MapFileInfo labelFileInfo = new ZenlaTo.Lib.MapFileInfo(fileName, ShapeFileType.Point);
            labelFileInfo.LayerName = labelLayer.Name;
            labelFileInfo.IsLabelLayer = true;
            _LoadedMapFileInfos.Add(labelFileInfo);

            // These flags record which of the four layers received content. After the loop they
            // decide whether each layer is kept with a menu item or deleted.
            bool polygonCreated = false, lineCreated = false, pointCreated = false, labelCreated = false;

            try
            {
                // The wait cursor is restored in the finally block even when loading fails.
                Cursor.Current = Cursors.WaitCursor;


                foreach (geFolder fdr in doc.Folders)
                {
                    AppLog.WriteLine("------------------------------");

                    AppLog.WriteLine("Load Folder: " + fdr.Name);
                    foreach (gePlacemark pm in fdr.Placemarks)
                    {
                        AppLog.WriteLine("Load Placemark: " + pm.Name);

                        // A placemark's single Geometry is appended to its own MultiGeometry list,
                        // so a single loop handles both forms. The placemark object itself is
                        // modified.
                        if (pm.Geometry != null)
                        {
                            pm.MultiGeometry.Geometries.Add(pm.Geometry);
                        }

                        AppLog.WriteLine("Geometries: " + pm.MultiGeometry.Geometries.Count);
                        foreach (geGeometry geometry in pm.MultiGeometry.Geometries)
                        {
                            //Is geometry a point
                            gePoint point;
                            geLineString line;
                            gePolygon polygon;
                            // Each as-cast yields null for a non-matching type, and the three
                            // checks below are independent. A geometry of any other type is passed
                            // over without error.
                            point = geometry as gePoint;
                            line = geometry as geLineString;
                            polygon = geometry as gePolygon;
                            if (point != null)
                            {
                                _Shape = null;
                                _Shape = new Shape();
                                _Shape.DatumGridTemplate = positionGridDatum;
                                // A named point becomes a label and an unnamed one becomes a point
                                // marker. For example, a placemark named "Gate" ends up as the
                                // label "Gate" on the label layer.
                                if (pm.Name.Length > 0)
                                {
                                    AppLog.WriteLine("Load Label: " + pm.Name);
                                    // The target layer is made active for each geometry, before
                                    // its map shape or label is created.
                                    SetActiveLayerByName(labelLayer.Name);
                                    _Shape.DatumGridTemplate = positionGridDatum;
                                    // The node has to be set before the label takes its position
                                    // from _Shape.Position. SetNode takes longitude first, then
                                    // latitude and altitude.
                                    _Shape.NewNode();
                                    _Shape.SetNode(point.Coordinates.Longitude.Value, point.Coordinates.Latitude.Value,
                                        point.Coordinates.Altitude, 0); // set the coordinates of the node
                                    // Only when IsCropScoutLayer is true for this layer's name
                                    // does a label also get a map shape with a 6x6 ellipse marker.
                                    // The marker has a red+green (yellow) pen and brush.
                                    if (_LoadedMapFileInfos.IsCropScoutLayer(labelLayer.Name))
                                    {
                                        _MapShape = CurrentMap.NewMapShape(_Shape);
                                        GpsViewNET.Ellipse ellipse;
                                        ellipse = CurrentMap.NewEllipse();
                                        ellipse.Width = 6;
                                        ellipse.Height = 6;
                                        ellipse.Pen.Width = 2;
                                        ellipse.Pen.Red = 255;
                                        ellipse.Pen.Blue = 0;
                                        ellipse.Pen.Green = 255;
                                        ellipse.Brush.Red = 255;
                                        ellipse.Brush.Blue = 0;
                                        ellipse.Brush.Green = 255;

                                        _MapShape.NodeTemplate = ellipse;
                                    }
                                    GpsViewNET.Label label = CurrentMap.NewLabel();
                                    label.Position = _Shape.Position;
                                    label.TextFont.Size = _Settings.TextFontSize;
                                    label.Text = pm.Name;
                                    // The label's ID becomes a new attribute row, and the
                                    // placemark name is mapped to that ID as well.
                                    labelFileInfo.AddMapShapeIDToAttributeTable(label.ID);
                                    labelFileInfo.InsertLabelToMapShapeID(pm.Name, label.ID);
                                    // For a single point, this KeepExtremes overload takes
                                    // latitude first and then longitude. Line and polygon shapes
                                    // use the overload that takes the whole shape.
                                    _MapBoundingBox.KeepExtremes(point.Coordinates.Latitude.Value, point.Coordinates.Longitude.Value);
                                    labelCreated = true;
                                }
                                else
                                {
                                    AppLog.WriteLine("Load Point");
                                    SetActiveLayerByName(pointLayer.Name);
                                    // Here the map shape is created from _Shape first, and the
                                    // node is added to _Shape afterwards.
                                    _MapShape = CurrentMap.NewMapShape(_Shape);
                                    _Shape.NewNode();
                                    _Shape.SetNode(point.Coordinates.Longitude.Value, point.Coordinates.Latitude.Value,
                                        point.Coordinates.Altitude, 0); // set the coordinates of the node
                                    _MapShape.NodeTemplate = MakePointEllipseTemplate();
                                    pointFileInfo.AddMapShapeIDToAttributeTable(_MapShape.ID);
                                    _MapBoundingBox.KeepExtremes(point.Coordinates.Latitude.Value, point.Coordinates.Longitude.Value);
                                    pointCreated = true;
                                }

                            }

                            if (line != null)
                            {
                                AppLog.WriteLine("Load Line; nodes: " + line.Coordinates.Count);
                                SetActiveLayerByName(lineLayer.Name);
                                _Shape = null;
                                _Shape = new Shape();
                                _Shape.DatumGridTemplate = positionGridDatum;
                                _MapShape = CurrentMap.NewMapShape(_Shape);

                                // Every coordinate becomes a node in file order. The bounding box
                                // is widened with the whole shape only after all nodes are in.
                                foreach (geCoordinates coordinates in line.Coordinates)
                                {
                                    _Shape.NewNode();
                                    _Shape.SetNode(coordinates.Longitude.Value, coordinates.Latitude.Value,
                                        coordinates.Altitude, 0); // set the coordinates of the node
                                }

                                _MapBoundingBox.KeepExtremes(_Shape);
                                lineCreated = true;
                                _MapShape.Border.Width = 1;
                                lineFileInfo.AddMapShapeIDToAttributeTable(_MapShape.ID);
                            }

                            // The outer ring becomes one map shape, and each inner boundary
                            // becomes a separate map shape with the same border and fill. Each of
                            // them gets its own attribute row, so a polygon with two holes adds
                            // three rows to polygonFileInfo.
                            if (polygon != null)
                            {

                                SetActiveLayerByName(polygonLayer.Name);
                                _Shape = null;
                                _Shape = new Shape();
                                _Shape.DatumGridTemplate = positionGridDatum;
                                _MapShape = CurrentMap.NewMapShape(_Shape);

                                AppLog.WriteLine("Load Polygon Outer Boundary; nodes: " + polygon.OuterBoundaryIs.LinearRing.Coordinates.Count);
                                foreach (geCoordinates coordinates in polygon.OuterBoundaryIs.LinearRing.Coordinates)
                                {
                                    _Shape.NewNode();
                                    _Shape.SetNode(coordinates.Longitude.Value, coordinates.Latitude.Value,
                                        coordinates.Altitude, 0); // set the coordinates of the node
                                }
                                polygonCreated = true;

                                _MapBoundingBox.KeepExtremes(_Shape);
                                _MapShape.Border.Width = 1;
                                if (_Settings.PolygonFillStyle == "Filled")
                                {
                                    _MapShape.Background.Transparent = false;
                                    _MapShape.Background.Green = 255;
                                    _MapShape.Background.Blue = 255;
                                }
                                else
                                {
                                    _MapShape.Background.Transparent = true;
                                }
                                polygonFileInfo.AddMapShapeIDToAttributeTable(_MapShape.ID);

                                foreach (geInnerBoundaryIs innerBoundary in polygon.InnerBoundaries)
                                {
                                    _Shape = null;
                                    _Shape = new Shape();
                                    _Shape.DatumGridTemplate = positionGridDatum;
                                    _MapShape = CurrentMap.NewMapShape(_Shape);

                                    AppLog.WriteLine("Load Polygon Inner Boundary; nodes: " + innerBoundary.LinearRing.Coordinates.Count);
                                    foreach (geCoordinates coordinates in innerBoundary.LinearRing.Coordinates)
                                    {
                                        _Shape.NewNode();
                                        _Shape.SetNode(coordinates.Longitude.Value, coordinates.Latitude.Value,
                                            coordinates.Altitude, 0); // set the coordinates of the node
                                    }

                                    _MapBoundingBox.KeepExtremes(_Shape);
                                    _MapShape.Border.Width = 1;
                                    if (_Settings.PolygonFillStyle == "Filled")
                                    {
                                        _MapShape.Background.Transparent = false;
                                        _MapShape.Background.Green = 255;
                                        _MapShape.Background.Blue = 255;
                                    }
                                    else
                                    {
                                        _MapShape.Background.Transparent = true;
                                    }
                                    polygonFileInfo.AddMapShapeIDToAttributeTable(_MapShape.ID);
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.WriteLine("Error loading KML file: " + fileName + "\n");
                AppLog.WriteLine("Error: " + ex.Message);
                MessageBox.Show("Unable to load kml file: " + fileName + ".\n " + ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // The four layers are handled in the order label, point, polygon, line. A layer with
            // content is registered if needed, gets a menu item below the spacer, and is made
            // active. Because of this order, the line layer ends up active whenever it has
            // content.
            if (labelCreated)
            {
                if (!_LoadedMapFileInfos.UserLayerExists(labelFileInfo.LayerName))
                {
                    _LoadedMapFileInfos.Add(labelFileInfo);
                    AppLog.WriteLine("Added layer: " + labelFileInfo.LayerName);
                }

                var labelMenuItem = new MenuItem();
                labelMenuItem.Click += miLayers_Click;
                labelMenuItem.Text = labelFileInfo.LayerName;
                ZenlaTo.Lib.MenuItemUtils.InsertMenuItemBelowSpacer(this.miLayerMain, labelMenuItem);
                SetActiveLayer(labelMenuItem);

            }
            else
            {
                // An empty layer is removed from the map, and its info is removed from the loaded
                // list.
                CurrentMap.Layers.Delete(labelLayer);
                _LoadedMapFileInfos.RemoveMapFileInfo(labelFileInfo.LayerName);
            }

            if (pointCreated)
            {
                if (!_LoadedMapFileInfos.UserLayerExists(pointFileInfo.LayerName))
                {
                    _LoadedMapFileInfos.Add(pointFileInfo);
                    AppLog.WriteLine("Added layer: " + pointFileInfo.LayerName);
                }

                var pointMenuItem = new MenuItem();
                pointMenuItem.Click += miLayers_Click;
                pointMenuItem.Text = pointFileInfo.LayerName;
                ZenlaTo.Lib.MenuItemUtils.InsertMenuItemBelowSpacer(this.miLayerMain, pointMenuItem);
                SetActiveLayer(pointMenuItem);

            }
            else
            {
                CurrentMap.Layers.Delete(pointLayer);
                _LoadedMapFileInfos.RemoveMapFileInfo(pointFileInfo.LayerName);
            }

            if (polygonCreated)
            {
                if (!_LoadedMapFileInfos.UserLayerExists(polygonFileInfo.LayerName))
                {
                    _LoadedMapFileInfos.Add(polygonFileInfo);
                    AppLog.WriteLine("Added layer: " + polygonFileInfo.LayerName);
                }

                var polygonMenuItem = new MenuItem();
                polygonMenuItem.Click += miLayers_Click;
                polygonMenuItem.Text = polygonFileInfo.LayerName;
                ZenlaTo.Lib.MenuItemUtils.InsertMenuItemBelowSpacer(this.miLayerMain, polygonMenuItem);
                SetActiveLayer(polygonMenuItem);

            }
            else
            {
                CurrentMap.Layers.Delete(polygonLayer);
                _LoadedMapFileInfos.RemoveMapFileInfo(polygonFileInfo.LayerName);
            }

            if (lineCreated)
            {
                if (!_LoadedMapFileInfos.UserLayerExists(lineFileInfo.LayerName))
                {
                    _LoadedMapFileInfos.Add(lineFileInfo);
                    AppLog.WriteLine("Added layer: " + lineFileInfo.LayerName);
                }

                var lineMenuItem = new MenuItem();
                lineMenuItem.Click += miLayers_Click;
                lineMenuItem.Text = lineFileInfo.LayerName;
                ZenlaTo.Lib.MenuItemUtils.InsertMenuItemBelowSpacer(this.miLayerMain, lineMenuItem);
                SetActiveLayer(lineMenuItem);
            }
            else
            {
                CurrentMap.Layers.Delete(lineLayer);
                _LoadedMapFileInfos.RemoveMapFileInfo(lineFileInfo.LayerName);
            }

            return true;
        }

        // --------------------------
        // End KML
        // --------------------------

        private void CreateBlankMap()
        {
            AppLog.WriteLine("------------------");
            AppLog.WriteLine("Create void map");
            _LoadedMapFileInfos.Clear();
            _MapBoundingBox.Reset();
            lblDrawObject.Text = _StringUnknown;
            lblLiveObject.Text = _StringUnknown;

            Position topLeftCorner = new GpsToolsNET.Position();
            Position bottomRightCorner = new GpsToolsNET.Position();
            GpsViewNET.Point topLeftCornerPixel = new GpsViewNET.Point();
            GpsViewNET.Point bottomRightCornerPixel = new GpsViewNET.Point();

            // Longitude runs from 180 at X 1000 to -180 at X -1000, which is 360° over 2000 px or
            // 0.18° per pixel, increasing with X. Latitude runs from -90 at Y 500 to 90 at Y -500,
            // which is also 0.18° per pixel, increasing upward.
            topLeftCorner.Longitude = 180.0;
            topLeftCorner.Latitude = -90.0;
            topLeftCornerPixel.X = 1000;
            topLeftCornerPixel.Y = 500;

            bottomRightCorner.Longitude = -180.0;
            bottomRightCorner.Latitude = 90.0;
            bottomRightCornerPixel.X = -1000;
            bottomRightCornerPixel.Y = -500;

            GpsViewNET.MapData data = CurrentMap.ActiveMapData(_SysBlankLayer);

            // Only the blank layer's map data is scaled. The two remaining arguments are passed as
            // null.
            data.SetScale(topLeftCorner, topLeftCornerPixel, bottomRightCorner, bottomRightCornerPixel, null, null);
            CreateNewShape();
            CurrentMap.Update();
        }

        /// <summary>
        /// Each step adds ZoomSteps × 0.2 to the zoom. For example, ZoomSteps 5 adds 1.0. Errors
        /// are only logged, and the scale bar is refreshed after the map update.
        /// </summary>
        private void ZoomIn()
        {
            double zoomStep = _Settings.ZoomSteps * 0.2;
            try
            {
                CurrentMap.Zoom += zoomStep;
                AppLog.WriteLine("Zoom In to level: " + CurrentMap.Zoom);
                CurrentMap.Update();
                SetScaleBar();
            }
            catch (Exception ex)
            {
                AppLog.WriteLine("Error; ZoomIn: " + ex.Message);
            }

        }
        private void ZoomOut()
        {
            double zoomStep = _Settings.ZoomSteps * 0.2;
            try
            {
                // The zoom is clamped at 0.1. For example, at zoom 0.5 with a step of 1.0 the
                // result would be -0.5, so it is set to 0.1 instead.
                if (CurrentMap.Zoom - zoomStep >= 0.1)
                {
                    CurrentMap.Zoom -= zoomStep;
                }
                else
                {
                    CurrentMap.Zoom = 0.1;
                }

                AppLog.WriteLine("Zoom Out to level: " + CurrentMap.Zoom);

                CurrentMap.Update();
                SetScaleBar();
            }
            catch (Exception ex)
            {
                AppLog.WriteLine("Error; ZoomOut: " + ex.Message);
            }

        }
        /// <summary>
        /// Only objPosition is used; the button, shift and pixel arguments are ignored. A failure
        /// is logged and reported to the user.
        /// </summary>
        private void CenterMap(MouseButtons Button, short Shift, Position objPosition, GpsViewNET.Point objPoint)
        {
            try
            {
                AppLog.WriteLine("Center Map");


                CurrentMap.Position = objPosition;

                CurrentMap.Update();
            }
            catch (Exception ex)
            {
                AppLog.WriteLine("Error; ZoomOut: " + ex.Message);
                MessageBox.Show("Unable to centre map to that position", this.Text);
            }

        }
        /// <summary>
        /// Ignores a null position. Otherwise it appends a node at the clicked position to the
        /// current _Shape, which must already exist (CreateNewShape builds it), and refreshes both
        /// measurement labels from the growing shape.
        /// </summary>
        private void MeasureDistance(MouseButtons Button, short Shift, Position objPosition, GpsViewNET.Point objPoint)
        {
            if (objPosition == null) { return; }

            AppLog.WriteLine("Add New Node");
            _Shape.NewNode();
            _Shape.Position = objPosition;


            lblDistance.Text = (GetDistanceString(_Shape));
            lblArea.Text = (GetAreaString(_Shape));

            CurrentMap.Update();

        }


        /// <summary>
        /// Returns the area of the closed ring through the shape's nodes in square metres, using
        /// spherical Mercator metres scaled back to the ground (Mercator stretches areas by 1/cos²
        /// of the latitude). It returns 0 if the area calculation throws.
        /// </summary>
        public double GetArea(Shape shape)
        {
            AppLog.WriteLine("Get Area");
            GpsShapeNET.Shape polygon;

            // The nodes are copied into a new shape whose template uses the spherical Mercator
            // metre grid, so that PartArea works in planar metres.
            Position mercatorTemplate = new Position();
            mercatorTemplate.Grid = Grid.Mercator_Spherical_Meters;
            polygon = new Shape();
            polygon.DatumGridTemplate = mercatorTemplate;
            polygon.NewPart();

            for (int i = 0; i < shape.NodeCount; i++)
            {
                shape.NodeIndex = i;
                polygon.NewNode();
                polygon.Position = shape.Position.Copy(); // in grid mercator
            }

            // Repeating the first node closes the ring. It also leaves the caller's shape at
            // NodeIndex 0, so the latitude used for scaling is that of the first node.
            shape.NodeIndex = 0; // return the first node, close shape
            polygon.NewNode();
            polygon.Position = shape.Position.Copy(); // in grid mercator
            polygon.PartIndex = 0;
            // At 60° latitude, cos² is 0.25, so a Mercator area of 40,000 m² becomes 10,000 m² on
            // the ground.
            double mercatorToGround = Math.Pow(Math.Cos(shape.Position.Latitude * Math.PI / 180), 2);

            try
            {
                AppLog.WriteLine("Number of shape parts: " + polygon.PartCount);
                // A ring that is not a clean polygon is inverted before measuring. Math.Abs makes
                // the sign of PartArea irrelevant in both branches.
                if (polygon.IsCleanPolygon)
                {
                    return (Math.Abs(polygon.PartArea()) * mercatorToGround);
                }
                else
                {
                    AppLog.WriteLine("Invert Shape for area");
                    polygon.InvertPart();
                    return (Math.Abs(polygon.PartArea()) * mercatorToGround);
                }
            }
            catch (Exception ex)
            {
                AppLog.WriteLine("Get Area Error: " + ex.Message);
                AppLog.WriteLine("IsCleanPolygon: " + polygon.IsCleanPolygon);
                return 0;
            }

        }


        /// <summary>
        /// Treats Distance(0, -1) as metres. Any measurement setting other than "U.S." gives metric
        /// units. For example, 2500 gives 1.553 mi under U.S. settings and 2.5 km otherwise, while
        /// 800 gives 874.891 yd or 800 m. A shape with no nodes gives "0 yd" or "0 m".
        /// </summary>
        public string GetDistanceString(Shape shape)
        {
            if (shape.NodeCount > 0)
            {
                if (_Settings.MeasurementSystem == "U.S.")
                {
                    if (shape.Distance(0, -1) > 1609.344)
                    {
                        return Math.Round(shape.Distance(0, -1) / 1609.344, 3) + " mi";
                    }
                    else
                    {
                        return Math.Round(shape.Distance(0, -1) / 0.9144, 3) + " yd";
                    }

                }
                else
                {
                    if (shape.Distance(0, -1) > 1000)
                    {
                        return Math.Round(shape.Distance(0, -1) / 1000, 3) + " km";
                    }
                    else
                    {
                        return Math.Round(shape.Distance(0, -1), 3) + " m";
                    }

                }
            }
            else
            {
                if (_Settings.MeasurementSystem == "U.S.")
                {
                    return "0 yd";
                }
                else
                {
                    return "0 m";
                }

            }
        }

        /// <summary>
        /// Shapes with fewer than three nodes report zero without calling GetArea. The acre/hectare
        /// switch happens at 10,000 m² in both systems. For example, 25,000 m² gives 2.5 ha or
        /// 6.178 ac, and 5,000 m² gives 5000 m2 or 5980.146 yd2.
        /// </summary>
        public string GetAreaString(Shape shape)
        {
            if (shape.NodeCount > 2)
            {
                double area = GetArea(shape);
                if (_Settings.MeasurementSystem == "U.S.")
                {
                    if (area > 10000)
                    {
                        return Convert.ToString(Math.Round((area / 10000) / 0.404686, 3)) + " ac";
                    }
                    else
                    {
                        return Convert.ToString(Math.Round(area / 0.8361, 3)) + " yd2";
                    }

                }
                else if (area > 10000)
                {
                    return Convert.ToString(Math.Round((area / 10000), 3)) + " ha";
                }
                else
                {
                    return Convert.ToString(Math.Round(area, 3)) + " m2";
                }
            }
            else
            {
                if (_Settings.MeasurementSystem == "U.S.")
                {
                    return "0 yd2";
                }
                else
                {
                    return "0 m2";
                }

            }

        }


        /// <summary>
        /// Formats an area that was already computed, using the same thresholds and factors as the
        /// overload above. Zero or negative input gives the zero string.
        /// </summary>
        public string GetAreaString(double area)
        {
            if (area > 0)
            {
                if (_Settings.MeasurementSystem == "U.S.")
                {
                    if (area > 10000)
                    {
                        return Convert.ToString(Math.Round((area / 10000) / 0.404686, 3)) + " ac";
                    }
                    else
                    {
                        return Convert.ToString(Math.Round(area / 0.8361, 3)) + " yd2";
                    }

                }
                else if (area > 10000)
                {
                    return Convert.ToString(Math.Round((area / 10000), 3)) + " ha";
                }
                else
                {
                    return Convert.ToString(Math.Round(area, 3)) + " m2";
                }
            }
            else
            {
                if (_Settings.MeasurementSystem == "U.S.")
                {
                    return "0 yd2";
                }
                else
                {
                    return "0 m2";
                }
            }
        }



        /// <summary>
        /// An area of exactly 0, which includes a GetArea call that caught an exception, shows only
        /// the length. Any other area shows the area together with the distance along the shape's
        /// nodes.
        /// </summary>
        private void ShowPropertiesDialog(Shape shape)
        {
            AppLog.WriteLine("Show Area Properties Dialog");
            AppLog.WriteLine("Shape ID: " + shape.ShapeID);
            AppLog.WriteLine("Node Count: " + shape.NodeCount);
            AppLog.WriteLine("Part Count: " + shape.PartCount);

            double area = GetArea(shape);

            if (area == 0)
            {
                MessageBox.Show("Length: " + GetDistanceString(shape),
                    this.Text, MessageBoxButtons.OK,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
            else
            {
                MessageBox.Show("Area: " + GetAreaString(area) + "\nPerimeter: " + GetDistanceString(shape),
                    this.Text, MessageBoxButtons.OK,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
        }



        /// <summary>
        /// Builds a new _Shape whose template takes the default datum, grid and zone from the
        /// settings, then creates and styles its map shape. Errors are only logged, which can leave
        /// the new _Shape paired with the previous _MapShape.
        /// </summary>
        private void CreateNewShape()
        {
            try
            {
                AppLog.WriteLine("Creating New Shape");
                _Shape = null;
                _Shape = new Shape();
                Position position = new Position();
                position.Datum = (Datum)_Settings.DefaultDatum;
                position.Grid = (Grid)_Settings.DefaultGrid;
                position.Zone = _Settings.DefaultZone.ToString();

                _Shape.DatumGridTemplate = position;

                CreateNewMapShape();
                CurrentMap.Update();
            }
            catch (Exception ex)
            {
                AppLog.WriteLine("Create new shape error: " + ex.Message);
            }
        }

        /// <summary>
        /// Styles the new map shape by mode. In Live and Draw modes, the Measure function gives a
        /// red 1 px outline with no fill; otherwise the text of lblDrawObject picks point, line or
        /// polygon styling. Edit mode and any other mode leave the map shape unstyled.
        /// </summary>
        private void CreateNewMapShape()
        {
            AppLog.WriteLine("Creating New Map Shape");
            _MapShape = CurrentMap.NewMapShape(_Shape);


            switch (_CurrentMappingMode)
            {
                case MappingMode.Live:
                case MappingMode.Draw:
                    // The Measure check comes first, so a measurement shape gets the red outline
                    // whatever draw object the label shows.
                    if (_CurrentFunction == Function.Measure)
                    {
                        _MapShape.Border.Width = 1;
                        _MapShape.Border.Red = 255;
                        _MapShape.Border.Blue = 0;
                        _MapShape.Border.Green = 0;
                        _MapShape.Background.Transparent = true;
                    }
                    else if (lblDrawObject.Text.Equals(_StringPoint))
                    {
                        _MapShape.Background.Transparent = true;
                        _MapShape.Border.Width = 0;
                        _MapShape.NodeTemplate = MakePointEllipseTemplate();
                    }
                    else if (lblDrawObject.Text.Equals(_StringLine))
                    {
                        _MapShape.Border.Width = 1;
                    }
                    else if (lblDrawObject.Text.Equals(_StringPolygon))
                    {
                        _MapShape.Border.Width = 1;
                        if (_Settings.PolygonFillStyle == "Filled")
                        {
                            _MapShape.Background.Transparent = false;
                            _MapShape.Background.Green = 255;
                            _MapShape.Background.Blue = 255;
                         }
                        else
                        {
                            _MapShape.Background.Transparent = true;
                        }
                    }

                    break;
                case MappingMode.Edit:
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the exact setting "Metric" shows metric zeros; any other value shows acres and
        /// yards. _MapShape must be non-null here because its ID is logged before the try.
        /// </summary>
        private void MeasureAreaReset()
        {
            if (_Settings.MeasurementSystem == "Metric")
            {
                lblArea.Text = "0 ha";
                lblDistance.Text = "0 m";
            }
            else
            {
                lblArea.Text = "0 ac";
                lblDistance.Text = "0 yd";
            }

            AppLog.WriteLine("-----------------------------");
            AppLog.WriteLine("Measure Area Reset");

            AppLog.WriteLine("Deleting Temp Map Shape Object ID:" + _MapShape.ID + "; Type: " + _MapShape.ObjectType);
            try
            {
                // Empties the measure layer if it exists, makes it active, and moves it to index
                // Layers.Count. Errors from these steps are logged and the reset continues.
                var measureLayer = CurrentMap.Layers.GetByName(_SysMeasureLayer);
                if (measureLayer != null)
                {
                    measureLayer.Clear();
                }

                SetActiveLayerByName(_SysMeasureLayer);

                CurrentMap.Layers.SetIndex(measureLayer, CurrentMap.Layers.Count);
            }
            catch (Exception ex)
            {
                AppLog.WriteLine("Measure area reset error: " + ex.Message);
            }

            CurrentMap.Update();

            // Starts a fresh _Shape after the map update, so the next MeasureDistance call begins
            // a new measurement instead of extending the old one.
            CreateNewShape();
        }
    }
}
