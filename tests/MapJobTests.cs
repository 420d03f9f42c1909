// ZenlaTo's map jobs run from their menu items and Draw buttons on frmMain: loading shapefiles and a
// TorvoMex image, zooming to layers, unloading, choosing a layer, and the draw tools driven by taps
// on the map control. Shapefiles, DBFs and .MapLib files are made by the tests under the maps folder.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Geotools.IO;
using GpsShapeNET;
using GpsToolsNET;
using GpsViewNET;
using Xunit;
using ZenlaTo;
using ZenlaTo.Lib;
using static Tests.WinForms;
using Label = System.Windows.Forms.Label;
using Point = System.Drawing.Point;

namespace Tests
{
    /// <summary>
    /// Drives the main form through its menu items, Draw buttons, key presses and map taps. Every
    /// modal window is answered by the answer delegate, which each test replaces before the step
    /// that opens one. Input shapefiles, optional NAME DBFs and a georeferenced bitmap are written
    /// into a fresh folder under the maps folder. Assertions read layer menu items, form labels,
    /// attribute tables from the LoadedMapFileInfos registry, and rendered pixels; PixelOf turns
    /// coordinates into control pixels at the current view. Other tests check the bounding box,
    /// unit strings and attribute-table helpers directly, and tests that change shared settings or
    /// files restore them in finally blocks.
    /// </summary>
    [Collection("WinForms")]
    public class MapJobTests : IDisposable
    {
        // A unique folder under the maps folder, so Layers > Load can reach the files.
        readonly string dir;
        // How the running test answers each modal window (file pickers, confirmations, prompts).
        Func<Modal, DialogResult> answer = m => DialogResult.OK;

        public MapJobTests()
        {
            // The folder is created in the constructor, which xUnit runs once per test, so each
            // test starts with an empty folder.
            dir = Directory.CreateDirectory(Path.Combine(ZenlaToApp.MapsDir, "mapjobs-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>
        /// Failures from locked or read-only files are swallowed, so a cleanup problem never masks
        /// the test's own outcome.
        /// </summary>
        public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { } }

        // ---- files the jobs read ----

        // A shapefile of the given type (x/y: longitude/latitude or easting/northing), with a DBF
        // holding a NAME per shape when names are given.
        string Shp(string name, ShapeFileType type, string[] names, params double[][] shapes)
        {
            string path = Path.Combine(dir, name + ".shp");
            // The type is set before Open in Create mode, because a shapefile header records a
            // single shape type for all its records.
            var file = new ShapeFile { ShapeFileType = type };
            file.Open(path, GpsShapeNET.FileMode.Create);
            // With no shapes, the file is created and closed empty, as the "none" layer in the
            // zoom test needs.
            foreach (double[] xy in shapes)
            {
                var shape = new Shape();
                // Values are taken in (x, y) pairs, and each pair becomes one node of a
                // single-part shape. An odd-length array would index past its end and throw.
                for (int i = 0; i < xy.Length; i += 2) { shape.NewNode(); shape.SetNode(xy[i], xy[i + 1], 0, 0); }
                file.Write(shape);
            }
            file.Close();
            // DBF rows are written in the order of names, and their count is not compared with the
            // number of shapes.
            if (names != null)
            {
                var table = new DataTable();
                table.Columns.Add("NAME", typeof(string));
                foreach (string n in names) table.Rows.Add(n);
                // ChangeExtension gives the sibling DBF path, e.g. paddocks.shp becomes
                // paddocks.dbf.
                new DbaseFileWriter(Path.ChangeExtension(path, ".dbf")).WriteDBFFileFromDataTable(table);
            }
            return path;
        }

        // A square, clockwise from its north-west corner.
        static double[] Square(double west, double north, double size) =>
            new[] { west, north, west + size, north, west + size, north - size, west, north - size };

        // ---- driving frmMain ----

        List<Modal> Run(Action body) => WinForms.Run(body, m => answer(m));

        // Answers the layer/image picker with these files, anything else (confirmations) with OK.
        static Func<Modal, DialogResult> Pick(params string[] files) => m => ZenlaToApp.PickFiles(m, files) ?? DialogResult.OK;

        // Works a dialog after its answer returns, so the dialog's own message boxes get answered
        // too, then closes it with result.
        static DialogResult Later(Modal m, DialogResult result, Action script)
        {
            // BeginInvoke queues the script, so it runs after this answer has returned and while
            // the dialog's own message loop is running. Message boxes the script raises are then
            // answered by answer as well. Setting DialogResult on a modal form closes it.
            m.Form.BeginInvoke((Action)(() => { script(); m.Form.DialogResult = result; }));
            // None is returned so that the answer itself leaves the dialog open; the queued script
            // closes it with result.
            return DialogResult.None;
        }

        static frmMain Start()
        {
            frmMain main = ZenlaToApp.Start();
            ZenlaToApp.DismissSplash(main);
            return main;
        }

        static Map MapOf(frmMain main) => Field<Map>(main, "CurrentMap");

        /// <summary>
        /// Calling the protected OnClick raises Click for any Control, including control types that
        /// have no PerformClick.
        /// </summary>
        static void Press(frmMain main, string button) => Call(Field<Control>(main, button), "OnClick", EventArgs.Empty);

        /// <summary>
        /// Returns null when no layer item has this text. The unload tests use that to show a layer
        /// is gone from the menu.
        /// </summary>
        static MenuItem LayerItem(frmMain main, string text) =>
            Field<MenuItem>(main, "miLayerMain").MenuItems.Cast<MenuItem>().FirstOrDefault(i => i.Text == text);

        static string ActiveLayer(frmMain main) => (string)Call(main, "GetActiveLayerName");

        /// <summary>
        /// Across these tests, lblDrawObject reads Polygon, Line, Point or Label for the active
        /// layer, and *Unknown* once no layer is left.
        /// </summary>
        static string DrawObject(frmMain main) => Field<Label>(main, "lblDrawObject").Text;

        /// <summary>
        /// The table comes from the LoadedMapFileInfos singleton, keyed by layer name, so it shows
        /// the form's edits as they happen.
        /// </summary>
        static DataTable Table(string layer) => LoadedMapFileInfos.GetInstance().GetMapFileInfo(layer).AttributeTable;

        // Labels and shapes with nodes on a layer, in creation order.
        static List<IDrawObject> Objects(Map map, string layer)
        {
            var list = new List<IDrawObject>();
            GpsViewNET.Layer l = map.Layers.GetByName(layer);
            IDrawObject o;
            for (int i = 1; (o = map.GetByIndex(i)) != null; i++)
                if (l != null && l.IsObjectOnLayer(o) && (o is GpsViewNET.Label || ((MapShape)o).Shape.TotalNodeCount > 0)) list.Add(o);
            return list;
        }

        // The control pixel of a latitude/longitude, fitted from the map's own pixel -> position.
        static Point PixelOf(Map map, double lat, double lon)
        {
            // Three samples give an origin plus the change per 100 pixels along x and along y.
            // Longitude is taken from x alone and latitude from y alone. Example: if pixel 0 is
            // 151.19° and pixel 100 is 151.21°, longitude 151.20 maps to x = 0.01 / 0.02 × 100 =
            // 50.
            Position o = map.Point2Position(new GpsViewNET.Point(0, 0));
            Position x = map.Point2Position(new GpsViewNET.Point(100, 0));
            Position y = map.Point2Position(new GpsViewNET.Point(0, 100));
            // When latitude falls going down the screen, the y denominator is negative, and the
            // same formula still gives a positive y.
            return new Point((int)Math.Round((lon - o.Longitude) / (x.Longitude - o.Longitude) * 100),
                             (int)Math.Round((lat - o.Latitude) / (y.Latitude - o.Latitude) * 100));
        }

        // A press on the map control, as the stylus gives it.
        static void Tap(Map map, Point p) => Call(map, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));

        static void Tap(Map map, double lat, double lon) => Tap(map, PixelOf(map, lat, lon));

        static Color PixelAt(Map map, Point p)
        {
            // DrawToBitmap renders the control off-screen at full size, so the colour read is what
            // the map paints, whatever windows overlap it. p must lie inside the control, or
            // GetPixel throws.
            using (var b = new Bitmap(map.Width, map.Height))
            {
                map.DrawToBitmap(b, new Rectangle(0, 0, map.Width, map.Height));
                return b.GetPixel(p.X, p.Y);
            }
        }

        /// <summary>
        /// Builds a UTM_AMG_84 zone 56 position from easting and northing. The tests read Latitude
        /// and Longitude back from it to find where grid data should be drawn.
        /// </summary>
        static Position Utm(double easting, double northing) =>
            new Position { Grid = GpsToolsNET.Grid.UTM_AMG_84, Zone = "56", Easting = easting, Northing = northing };

        // ---- Layers menu ----

        [Fact]
        public void LayersLoad_ShowsLatLongAndUtmShapefilesAsActiveLayersWithTheirAttributes()
        {
            // Two 0.02° squares with NAME rows North and South. The second starts 0.03° east and
            // 0.01° south of the first, so they do not overlap.
            string paddocks = Shp("paddocks", ShapeFileType.Polygon, new[] { "North", "South" }, Square(151.20, -33.85, 0.02), Square(151.23, -33.86, 0.02));
            // A two-node line given in easting and northing metres, so this load tests a
            // grid-coordinate shapefile alongside the lat/long one.
            string fences = Shp("fences", ShapeFileType.PolyLine, new[] { "Boundary" }, new[] { 334000.0, 6252000, 336000, 6251000 });
            Run(() =>
            {
                using (frmMain main = Start())
                {
                    Map map = MapOf(main);
                    answer = Pick(paddocks);
                    ZenlaToApp.Click(main, "miLayerLoad");
                    Assert.True(LayerItem(main, "paddocks").Checked);
                    Assert.Equal("Polygon", DrawObject(main));
                    Assert.Equal(new[] { "North", "South" }, Table("paddocks").Rows.Cast<DataRow>().Select(r => r["NAME"]));
                    // (151.21, -33.86) is the centre of the North square, where the polygon fill
                    // is expected to render as pure cyan.
                    Assert.Equal(Color.FromArgb(0, 255, 255), PixelAt(map, PixelOf(map, -33.86, 151.21)));   // filled polygon

                    answer = Pick(fences);
                    ZenlaToApp.Click(main, "miLayerLoad");
                    Assert.True(LayerItem(main, "fences").Checked);
                    // The second load moves the check from paddocks to fences, and the draw tool
                    // follows the new layer's type.
                    Assert.False(LayerItem(main, "paddocks").Checked);
                    Assert.Equal("Line", DrawObject(main));
                    Assert.Equal("Boundary", Table("fences").Rows[0]["NAME"]);
                    // The line's midpoint is converted to lat/long. The 3×3 block of pixels around
                    // it is then scanned for any pixel with red below 128, which allows a pixel of
                    // rounding in PixelOf.
                    Position mid = Utm(335000, 6251500);
                    Point p = PixelOf(map, mid.Latitude, mid.Longitude);
                    Assert.Contains(new[] { -1, 0, 1 }.SelectMany(dx => new[] { -1, 0, 1 }.Select(dy => PixelAt(map, new Point(p.X + dx, p.Y + dy)))),
                                    c => c.R < 128);                                                    // the line is drawn there
                }
            });
        }

        [Fact]
        public void LoadImage_ShowsTheTorvoMexMapUnderTheLayersInPlace_AndUnloadCurrentRemovesIt()
        {
            string paddocks = Shp("paddocks", ShapeFileType.Polygon, null, Square(151.20, -33.85, 0.02));
            // A yellow 300 x 200 map whose corners are tied as TorvoMex's "Create ZenlaTo Map" does.
            string bmp = Path.Combine(dir, "aerial.bmp");
            // The bitmap is filled with yellow so its pixels stand out against the white
            // background the map shows elsewhere.
            using (var b = new Bitmap(300, 200))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Yellow);
                b.Save(bmp, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            var lib = new MapLibNET.zMapLib();
            // Pixel (0, 0) is tied to -33.85, 151.20 and pixel (300, 200) to -33.88, 151.25. The
            // image therefore spans 0.05° of longitude and 0.03° of latitude. The last two
            // arguments are null.
            lib.NewMapData(bmp, "aerial").SetScale(new MapLibNET.zPosition { Datum = 1, Latitude = -33.85, Longitude = 151.20 }, new MapLibNET.zPoint(0, 0),
                                                    new MapLibNET.zPosition { Datum = 1, Latitude = -33.88, Longitude = 151.25 }, new MapLibNET.zPoint(300, 200), null, null);
            // The .MapLib file is saved beside the bitmap, and it is this file that the image
            // picker is given.
            lib.Save(Path.ChangeExtension(bmp, ".MapLib"));
            Run(() =>
            {
                using (frmMain main = Start())
                {
                    Map map = MapOf(main);
                    answer = Pick(paddocks);
                    ZenlaToApp.Click(main, "miLayerLoad");
                    answer = Pick(Path.ChangeExtension(bmp, ".MapLib"));
                    ZenlaToApp.Click(main, "miLayerLoadImage");
                    Assert.True(LayerItem(main, "aerial").Checked);
                    int yellow = Color.Yellow.ToArgb(), white = Color.White.ToArgb();
                    // -33.876, 151.246 lies 0.004° inside both the south and east edges, and
                    // -33.884, 151.254 lies the same distance outside them. Together the two
                    // checks pin the image's south-east corner to within a few pixels.
                    Assert.Equal(yellow, PixelAt(map, PixelOf(map, -33.876, 151.246)).ToArgb());   // inside its south-east corner
                    Assert.Equal(white, PixelAt(map, PixelOf(map, -33.884, 151.254)).ToArgb());    // outside it
                    // The polygon's cyan still shows at the square's centre, so shapefile layers
                    // are drawn over the image.
                    Assert.Equal(Color.FromArgb(0, 255, 255), PixelAt(map, PixelOf(map, -33.86, 151.21)));   // the layer over it

                    // With the image active, Unload Current removes only the image. paddocks
                    // becomes active again, and the corner pixel turns white.
                    ZenlaToApp.Click(main, "miLayerClearCurrent");
                    Assert.Null(LayerItem(main, "aerial"));
                    Assert.True(LayerItem(main, "paddocks").Checked);
                    Assert.Equal(white, PixelAt(map, PixelOf(map, -33.876, 151.246)).ToArgb());
                }
            });
        }

        // Extents touching the equator or the prime meridian are merged, not taken for an empty box.
        [Fact]
        public void MapBoundingBox_MergesExtentsThatTouchZero()
        {
            // The four-number form takes xmin, xmax, ymin, ymax. After both calls: Xmin = min(0,
            // -20) = -20, Xmax = max(10, 5) = 10, Ymin = -8, Ymax = max(0, -1) = 0. A zero bound
            // is kept like any other value.
            var box = new ZenlaTo.Lib.MapBoundingBox();
            box.KeepExtremes(0, 10, -5, 0);
            box.KeepExtremes(-20, 5, -8, -1);
            Assert.Equal(new[] { -20.0, 10, -8, 0 }, new[] { box.Xmin, box.Xmax, box.Ymin, box.Ymax });
        }

        // A label goes to its shape's row past padding rows with no ID; removing a shape takes
        // each of its rows, adjacent ones too.
        [Fact]
        public void LayerTable_LabelSkipsPaddingRows_RemoveTakesEveryRowOfTheShape()
        {
            var info = new MapFileInfo();
            // Inserting ID 5 into an empty table with 1 as the second argument is expected to
            // leave a padding row with no ID ahead of ID 5's row. InsertLabelToMapShapeID has to
            // skip that padding row.
            info.InsertMapeShapeIDToAttributeTable(5, 1);
            info.InsertLabelToMapShapeID("Gate", 5);
            Assert.Equal("Gate", info.GetLabelFromMapShapeID(5));
            // Adding ID 5 again gives the shape a second row. A single Remove call must delete
            // both rows, leaving only the padding row, whose ID field is DBNull.
            info.AddMapShapeIDToAttributeTable(5);
            info.RemoveMapShapeIDRowFromAttributeTable(5);
            Assert.Equal(DBNull.Value, info.AttributeTable.Rows.Cast<DataRow>().Single()[MapFileInfo.MapShapeIDField]);
        }

        [Fact]
        public void ZoomTo_CurrentFitsTheActiveLayer_AllFitsEveryLayer()
        {
            string west = Shp("west", ShapeFileType.Polygon, null, Square(151.00, -33.80, 0.01));
            string east = Shp("east", ShapeFileType.Polygon, null, Square(151.30, -33.90, 0.01));
            string none = Shp("none", ShapeFileType.Polygon, null);
            // A single point gives a bounding box of zero width and height.
            string well = Shp("well", ShapeFileType.Point, null, new[] { 151.15, -33.85 });
            Run(() =>
            {
                using (frmMain main = Start())
                {
                    Map map = MapOf(main);
                    bool Shown(double lat, double lon) => map.ClientRectangle.Contains(PixelOf(map, lat, lon));
                    answer = Pick(west, east, none);
                    ZenlaToApp.Click(main, "miLayerLoad");
                    Assert.Equal("east", ActiveLayer(main));   // the files load in reverse: the first listed ends active
                    // The load fits the two squares; the file with no shapes adds nothing.
                    Assert.True(Shown(-33.80, 151.00) && Shown(-33.91, 151.31));
                    // -33.60 is 0.2° north of the squares' top edge, so the fitted view stays
                    // close to the two squares.
                    Assert.False(Shown(-33.60, 151.00));
                    // Zoom Current fits only east, the active layer. Its corners stay visible,
                    // while a point 0.005° inside west's square leaves the view.
                    ZenlaToApp.Click(main, "miLayerZoomCurrent");
                    Assert.True(Shown(-33.90, 151.30) && Shown(-33.91, 151.31));
                    Assert.False(Shown(-33.805, 151.005));
                    // Zoom All fits every layer again and leaves the active layer unchanged.
                    ZenlaToApp.Click(main, "miLayerZoomAll");
                    Assert.True(Shown(-33.80, 151.00) && Shown(-33.91, 151.31));
                    Assert.Equal("east", ActiveLayer(main));
                    // A single point has no extent to fit: the map keeps its view.
                    answer = Pick(well);
                    ZenlaToApp.Click(main, "miLayerLoad");
                    // Both squares are still in view, so loading the point layer did not rescale
                    // the map.
                    Assert.True(Shown(-33.80, 151.00) && Shown(-33.91, 151.31));
                }
            });
        }

        [Fact]
        public void Unload_CurrentDropsTheActiveLayer_AllLeavesTheBlankMap()
        {
            string a = Shp("alpha", ShapeFileType.Polygon, null, Square(151.20, -33.85, 0.02));
            string b = Shp("beta", ShapeFileType.PolyLine, null, new[] { 151.20, -33.85, 151.22, -33.87 });
            Run(() =>
            {
                using (frmMain main = Start())
                {
                    Map map = MapOf(main);
                    answer = Pick(a, b);
                    ZenlaToApp.Click(main, "miLayerLoad");
                    // alpha was picked first and ends active, in line with the files loading in
                    // reverse order.
                    Assert.Equal("alpha", ActiveLayer(main));
                    answer = m => DialogResult.OK;
                    // Any confirmation is answered OK. alpha leaves both the menu and the map's
                    // layer list, and beta becomes active with the Line draw tool.
                    ZenlaToApp.Click(main, "miLayerClearCurrent");
                    Assert.Null(LayerItem(main, "alpha"));
                    Assert.Null(map.Layers.GetByName("alpha"));
                    Assert.Equal("beta", ActiveLayer(main));
                    Assert.Equal("Line", DrawObject(main));
                    Assert.Single(Objects(map, "beta"));

                    // Unload All empties the LoadedMapFileInfos registry and leaves no active
                    // layer, which the draw label shows as *Unknown*.
                    ZenlaToApp.Click(main, "miLayerClearAll");
                    Assert.Null(LayerItem(main, "beta"));
                    Assert.Empty(Objects(map, "beta"));
                    Assert.Empty(LoadedMapFileInfos.GetInstance());
                    Assert.Equal("*Unknown*", DrawObject(main));
                }
            });
        }

        // ---- Draw tools, by taps on the map control ----

        [Fact]
        public void Create_DrawsOnTheLayerChosenFromTheMenu_PolygonLinePointAndTypedLabel()
        {
            string fields = Shp("fields", ShapeFileType.Polygon, null, Square(151.20, -33.85, 0.02));
            string tracks = Shp("tracks", ShapeFileType.PolyLine, null, new[] { 151.20, -33.85, 151.22, -33.87 });
            string posts = Shp("posts", ShapeFileType.Point, null, new[] { 151.21, -33.86 });
            string names = Shp("names", ShapeFileType.Point, new[] { "Shed" }, new[] { 151.215, -33.855 });
            Run(() =>
            {
                using (frmMain main = Start())
                {
                    Map map = MapOf(main);
                    answer = Pick(fields, tracks, posts, names);
                    ZenlaToApp.Click(main, "miLayerLoad");
                    // Create mode is pressed before a layer is chosen. From then on, the draw tool
                    // follows whichever layer item is clicked.
                    Press(main, "btnDrawCreate");

                    LayerItem(main, "fields").PerformClick();
                    Assert.Equal("Polygon", DrawObject(main));
                    // Three taps make one polygon with nodes in tap order, so node index 2 is the
                    // third tap. Positions are compared to 3 places because each tap is rounded to
                    // a whole pixel.
                    Tap(map, -33.851, 151.201); Tap(map, -33.851, 151.219); Tap(map, -33.869, 151.21);
                    // Last() is the drawn shape, because Objects returns objects in index order
                    // and the new shape comes after the loaded square.
                    Shape drawn = ((MapShape)Objects(map, "fields").Last()).Shape;
                    Assert.Equal(3, drawn.TotalNodeCount);
                    drawn.NodeIndex = 2;
                    Assert.Equal(-33.869, drawn.Position.Latitude, 3);
                    Assert.Equal(151.21, drawn.Position.Longitude, 3);
                    // The file has no DBF, yet the table holds two rows: one for the loaded square
                    // and one added for the drawn shape.
                    Assert.Equal(2, Table("fields").Rows.Count);   // a row for the new shape

                    LayerItem(main, "tracks").PerformClick();
                    Assert.True(LayerItem(main, "tracks").Checked);
                    Assert.Equal("Line", DrawObject(main));
                    // The line tool adds both taps as nodes of a single shape, rather than making
                    // one object per tap.
                    Tap(map, -33.86, 151.20); Tap(map, -33.86, 151.22);
                    Assert.Equal(2, ((MapShape)Objects(map, "tracks").Last()).Shape.TotalNodeCount);

                    LayerItem(main, "posts").PerformClick();
                    Assert.Equal("Point", DrawObject(main));
                    Tap(map, -33.865, 151.205); Tap(map, -33.866, 151.206);
                    // On a point layer each tap is a separate object, so the loaded post plus two
                    // taps makes 3.
                    Assert.Equal(3, Objects(map, "posts").Count);   // one point per tap

                    LayerItem(main, "names").PerformClick();
                    Assert.Equal("Label", DrawObject(main));
                    // The label tool opens a text dialog. This answer fills its txtName with Gate
                    // while the dialog is up, then returns OK.
                    answer = m => { Field<TextBox>(m.Form, "txtName").Text = "Gate"; return DialogResult.OK; };
                    Tap(map, -33.868, 151.212);
                    var gate = Objects(map, "names").OfType<GpsViewNET.Label>().Single(l => l.Text == "Gate");
                    Assert.Equal(-33.868, gate.Position.Latitude, 3);
                    // The typed name is appended as a new NAME row, after the DBF's Shed.
                    Assert.Equal(new[] { "Shed", "Gate" }, Table("names").Rows.Cast<DataRow>().Select(r => r["NAME"]));
                }
            });
        }

        [Fact]
        public void Delete_AsksFirst_ThenRemovesTheTappedShapeOrLabelAndItsAttributeRow()
        {
            string paddocks = Shp("paddocks", ShapeFileType.Polygon, new[] { "North", "South" }, Square(151.20, -33.85, 0.02), Square(151.23, -33.86, 0.02));
            string sites = Shp("sites", ShapeFileType.Point, new[] { "Shed", "Dam" }, new[] { 151.21, -33.86 }, new[] { 151.24, -33.87 });
            Run(() =>
            {
                using (frmMain main = Start())
                {
                    Map map = MapOf(main);
                    answer = Pick(paddocks, sites);
                    ZenlaToApp.Click(main, "miLayerLoad");
                    Press(main, "btnDrawDelete");
                    LayerItem(main, "paddocks").PerformClick();
                    var asked = new List<Modal>();
                    // Cancelling the confirmation keeps both squares. Single() shows that exactly
                    // one modal appeared, with the text Confirm Delete?.
                    answer = m => { asked.Add(m); return DialogResult.Cancel; };
                    Tap(map, -33.855, 151.205);
                    Assert.Equal("Confirm Delete?", asked.Single().Text);
                    Assert.Equal(2, Objects(map, "paddocks").Count);

                    answer = m => DialogResult.OK;
                    // With OK, the tap inside North deletes that square together with its DBF row,
                    // leaving South.
                    Tap(map, -33.855, 151.205);
                    Assert.Single(Objects(map, "paddocks"));
                    Assert.Equal(new[] { "South" }, Table("paddocks").Rows.Cast<DataRow>().Select(r => r["NAME"]));

                    LayerItem(main, "sites").PerformClick();
                    // Loaded NAME values appear as labels on a point layer. Tapping Shed's
                    // position removes its label and its row, and Dam's label and row remain.
                    Tap(map, -33.86, 151.21);
                    Assert.Equal(new[] { "Dam" }, Objects(map, "sites").OfType<GpsViewNET.Label>().Select(l => l.Text));
                    Assert.Equal(new[] { "Dam" }, Table("sites").Rows.Cast<DataRow>().Select(r => r["NAME"]));
                }
            });
        }

        [Fact]
        public void Properties_GivesAreaAndPerimeterOfAPolygon_LengthOfALine_NoDetailsForALabel()
        {
            string paddocks = Shp("paddocks", ShapeFileType.Polygon, null, Square(151.20, -33.85, 0.02));
            string fences = Shp("fences", ShapeFileType.PolyLine, null, new[] { 151.20, -33.88, 151.22, -33.88 });
            string sites = Shp("sites", ShapeFileType.Point, new[] { "Shed" }, new[] { 151.24, -33.86 });
            var shown = Run(() =>
            {
                using (frmMain main = Start())
                {
                    Map map = MapOf(main);
                    answer = Pick(paddocks, fences, sites);
                    ZenlaToApp.Click(main, "miLayerLoad");
                    answer = m => DialogResult.OK;
                    Press(main, "btnDrawProperties");
                    // The three taps land in the square's middle, at the line's midpoint, and on
                    // the label.
                    Tap(map, -33.86, 151.21);
                    Tap(map, -33.88, 151.21);
                    Tap(map, -33.86, 151.24);
                }
            });
            // The first recorded modal is the layer picker from Load, whose text ends with Layer
            // Manager. Each tap then shows one message whose last line carries the result. The
            // perimeter is about 2 × (1.852 + 2.218) km.
            Assert.Equal(new[] { "Layer Manager", "Perimeter: 8.138 km", "Length: 1.85 km", "No details for selected object" },
                         shown.Select(m => m.Text.Split('\n').Last()));
            // A 0.02° square at 33.86° S covers 1.852 km x 2.218 km = 410.8 ha on the ground.
            Assert.InRange(double.Parse(shown[1].Text.Split('\n')[0].Replace("Area: ", "").Replace(" ha", "")), 407, 415);
        }

        [Fact]
        public void Position_ShowsTheTappedAndPointedPosition_AsLatLongOrAsGridNorthingEasting()
        {
            string paddocks = Shp("paddocks", ShapeFileType.Polygon, null, Square(151.20, -33.85, 0.02));
            XMLSettings settings = XMLSettings.GetInstance();
            // XMLSettings is a shared instance that later tests also read, so the original
            // PositionDisplay is restored in finally.
            string display = settings.PositionDisplay;
            try
            {
                Run(() =>
                {
                    using (frmMain main = Start())
                    {
                        Map map = MapOf(main);
                        // Shown parses the text after the last space of a label, which is where
                        // the coordinate value is.
                        double Shown(string label) => double.Parse(Field<Label>(main, label).Text.Split(' ').Last());
                        answer = Pick(paddocks);
                        ZenlaToApp.Click(main, "miLayerLoad");
                        Press(main, "btnDrawPosition");
                        Assert.True(Field<Panel>(main, "pnlPosition").Visible);
                        Tap(map, -33.86, 151.21);                                  // on the polygon
                        Assert.Equal(-33.86, Shown("lblLat"), 3);
                        Assert.Equal(151.21, Shown("lblLong"), 3);
                        // The bottom-left pixel's position is read before the tap, so a tap on
                        // empty map must report the same longitude to 5 places.
                        Position corner = map.Point2Position(new GpsViewNET.Point(2, map.Height - 2));
                        Tap(map, new Point(2, map.Height - 2));                    // on empty map
                        Assert.Equal(corner.Longitude, Shown("lblLong"), 5);
                        Point p = PixelOf(map, -33.865, 151.215);
                        // Moving the pointer without a press also updates the position labels.
                        Call(map, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
                        Assert.Equal(-33.865, Shown("lblLat"), 3);

                        // In Grid mode, lblLat shows the northing after "N: " and lblLong shows
                        // the easting. The expected values come from a WGS 84 position in UTM zone
                        // 56, and must match within 15 m.
                        settings.PositionDisplay = "Grid";
                        Tap(map, -33.86, 151.21);
                        Position utm = new Position { Datum = Datum.WGS_84, Latitude = -33.86, Longitude = 151.21, Grid = GpsToolsNET.Grid.UTM_AMG_84, Zone = "56" };
                        Assert.StartsWith("N: ", Field<Label>(main, "lblLat").Text);
                        Assert.InRange(Shown("lblLat") - utm.Northing, -15, 15);
                        Assert.InRange(Shown("lblLong") - utm.Easting, -15, 15);
                    }
                });
            }
            finally { settings.PositionDisplay = display; }
        }

        [Fact]
        public void Center_MovesTheTappedPointToTheMiddle_UpDownKeysZoomInAndOut()
        {
            string paddocks = Shp("paddocks", ShapeFileType.Polygon, null, Square(151.20, -33.85, 0.02));
            Run(() =>
            {
                using (frmMain main = Start())
                {
                    Map map = MapOf(main);
                    answer = Pick(paddocks);
                    ZenlaToApp.Click(main, "miLayerLoad");
                    Press(main, "btnDrawCenter");
                    // The position of pixel (30, 40) is read before the tap. Afterwards the centre
                    // pixel must show that same position to 4 places.
                    Position target = map.Point2Position(new GpsViewNET.Point(30, 40));
                    Tap(map, new Point(30, 40));
                    Position middle = map.Point2Position(new GpsViewNET.Point(map.Width / 2, map.Height / 2));
                    Assert.Equal(target.Latitude, middle.Latitude, 4);
                    Assert.Equal(target.Longitude, middle.Longitude, 4);

                    // Up adds ZoomSteps × 0.2 to Zoom and Down subtracts it. For example,
                    // ZoomSteps 5 gives a step of 1.
                    double step = XMLSettings.GetInstance().ZoomSteps * 0.2, zoom = map.Zoom;
                    Call(main, "OnKeyDown", new KeyEventArgs(Keys.Up));
                    Assert.Equal(zoom + step, map.Zoom, 6);
                    Call(main, "OnKeyDown", new KeyEventArgs(Keys.Down));
                    Assert.Equal(zoom, map.Zoom, 6);
                    // Ten more Down presses drive Zoom to its lower limit of 0.1.
                    for (int i = 0; i < 10; i++) Call(main, "OnKeyDown", new KeyEventArgs(Keys.Down));
                    Assert.Equal(0.1, map.Zoom, 6);   // never below 0.1
                }
            });
        }

        [Fact]
        public void Measure_GivesDistanceAndArea_ResetStartsOver_InMetricAndUSUnits()
        {
            string paddocks = Shp("paddocks", ShapeFileType.Polygon, null, Square(151.20, -33.85, 0.02));
            XMLSettings settings = XMLSettings.GetInstance();
            // The original units are restored in finally, because the settings instance is shared
            // across tests.
            string units = settings.MeasurementSystem;
            try
            {
                Run(() =>
                {
                    using (frmMain main = Start())
                    {
                        Map map = MapOf(main);
                        string Distance() => Field<Label>(main, "lblDistance").Text;
                        string Area() => Field<Label>(main, "lblArea").Text;
                        double Number(string text) => double.Parse(text.Split(' ')[0]);
                        answer = Pick(paddocks);
                        ZenlaToApp.Click(main, "miLayerLoad");
                        Press(main, "btnDrawMeasure");
                        Assert.True(Field<Panel>(main, "pnlMeasure").Visible);
                        // Before any tap, both readings are zero in metres and hectares.
                        Assert.Equal(new[] { "0 m", "0 ha" }, new[] { Distance(), Area() });
                        // Three corners of the square: 1.852 km east, 2.218 km south, half its 410.8 ha.
                        Tap(map, -33.85, 151.20); Tap(map, -33.85, 151.22);
                        Assert.EndsWith(" km", Distance());
                        // With two points the area is 0, now shown in m2 rather than the initial
                        // ha.
                        Assert.Equal("0 m2", Area());
                        Tap(map, -33.87, 151.22);
                        // 4.03 to 4.11 km brackets 1.852 + 2.218 = 4.07 km, and 203 to 208 ha
                        // brackets half of 410.8 ha, which is 205.4 ha.
                        Assert.InRange(Number(Distance()), 4.03, 4.11);
                        Assert.EndsWith(" ha", Area());
                        Assert.InRange(Number(Area()), 203, 208);

                        // Reset sets both readings back to 0 m and 0 ha.
                        Press(main, "btnAreaReset");
                        Assert.Equal(new[] { "0 m", "0 ha" }, new[] { Distance(), Area() });

                        // Reset is pressed after the switch, and both labels then read in U.S.
                        // units.
                        settings.MeasurementSystem = "U.S.";
                        Press(main, "btnAreaReset");
                        Assert.Equal(new[] { "0 yd", "0 ac" }, new[] { Distance(), Area() });
                        Tap(map, -33.85, 151.20);
                        Assert.Equal(new[] { "0 yd", "0 yd2" }, new[] { Distance(), Area() });
                        Tap(map, -33.85, 151.22); Tap(map, -33.87, 151.22);
                        Assert.EndsWith(" mi", Distance());
                        // 4.07 km / 1.609 is about 2.53 mi, and 205.4 ha × 2.471 is about 507.6
                        // ac, both inside the ranges.
                        Assert.InRange(Number(Distance()), 2.50, 2.56);        // 4.07 km
                        Assert.EndsWith(" ac", Area());
                        Assert.InRange(Number(Area()), 502, 514);              // 205.4 ha
                    }
                });
            }
            finally { settings.MeasurementSystem = units; }
        }

        [Fact]
        public void Attributes_RemovingAColumnInTheDialogChangesTheLayerTableOnOK()
        {
            string paddocks = Shp("paddocks", ShapeFileType.Polygon, new[] { "North", "South" }, Square(151.20, -33.85, 0.02), Square(151.23, -33.86, 0.02));
            var shown = Run(() =>
            {
                using (frmMain main = Start())
                {
                    answer = Pick(paddocks);
                    ZenlaToApp.Click(main, "miLayerLoad");
                    // Only frmAttributes is scripted, through Later. The remove confirmation it
                    // raises is not frmAttributes, so this same delegate answers it OK.
                    answer = m => m.Form?.GetType().Name != "frmAttributes" ? DialogResult.OK : Later(m, DialogResult.OK, () =>
                    {
                        Field<ComboBox>(m.Form, "cboAttributes").SelectedItem = "NAME";
                        // The handler is called by name, with a null sender.
                        Call(m.Form, "btnRemoveAttribute_Click", null, EventArgs.Empty);   // asks first
                    });
                    Press(main, "btnDrawAttributes");
                    // After OK, the NAME column is gone from the layer table, and the rows remain
                    // one per shape.
                    Assert.False(Table("paddocks").Columns.Contains("NAME"));
                    Assert.Equal(2, Table("paddocks").Rows.Count);   // still one row per shape
                }
            });
            // The confirmation text was recorded among the modals that Run collected.
            Assert.Contains(shown, m => m.Text == "Remove attribute: \nNAME?");
        }

        // ---- Views, Help, start-up files ----

        static string ZenlaToFile(string name) => Path.GetFullPath(Path.Combine(ZenlaToApp.MapsDir, "..", name));

        [Fact]
        public void Views_ManagerAddsOrdersAndRemoves_SavesViewsXml_AndTheViewsMenuLoadsTheView()
        {
            string a = Shp("alpha", ShapeFileType.Polygon, null, Square(151.20, -33.85, 0.02));
            string b = Shp("beta", ShapeFileType.PolyLine, null, new[] { 151.20, -33.85, 151.22, -33.87 });
            string c = Shp("gamma", ShapeFileType.Point, null, new[] { 151.21, -33.86 });
            // The view name includes this test's folder name, so the StartsWith filters cannot
            // match views left by other runs.
            string name = "View " + Path.GetFileName(dir), file = ZenlaToFile("Views.xml");
            // Views.xml is backed up as bytes. In finally it is restored, or deleted if it did not
            // exist before.
            byte[] saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                Run(() =>
                {
                    using (frmMain main = Start())
                    {
                        // The text-input case reads typed every time it runs, so changing typed
                        // inside the script gives the second Add View the spare name.
                        string typed = name;
                        answer = m =>
                        {
                            switch (m.Form?.GetType().Name)
                            {
                                case "frmViewManager":
                                    // The view manager is scripted through Later, so the name
                                    // prompts and the remove confirmation it raises are answered
                                    // by this same delegate.
                                    return Later(m, DialogResult.OK, () =>
                                    {
                                        ListBox layers = Field<ListBox>(m.Form, "lbLayers");
                                        Call(m.Form, "btnViewAdd_Click", null, EventArgs.Empty);
                                        Call(m.Form, "btnLayerAdd_Click", null, EventArgs.Empty);      // alpha, beta, gamma
                                        layers.SelectedIndex = 2;
                                        Call(m.Form, "btnLayerUp_Click", null, EventArgs.Empty);       // gamma above beta
                                        layers.SelectedIndex = 0;
                                        Call(m.Form, "btnLayerRemove_Click", null, EventArgs.Empty);   // alpha out
                                        typed = name + " spare";
                                        Call(m.Form, "btnViewAdd_Click", null, EventArgs.Empty);
                                        Call(m.Form, "btnViewRemove_Click", null, EventArgs.Empty);    // the spare, confirmed
                                    });
                                case "frmTextInputDialog":
                                    Field<TextBox>(m.Form, "txtName").Text = typed;
                                    return DialogResult.OK;
                                default:
                                    return ZenlaToApp.PickFiles(m, a, b, c) ?? DialogResult.OK;
                            }
                        };
                        ZenlaToApp.Click(main, "miViewManage");
                        // Views.xml is read right after the manager closes. Only one view starting
                        // with name may remain, which shows the spare was removed.
                        var stored = System.Xml.Linq.XDocument.Load(file).Root.Elements("View").Where(v => ((string)v.Element("Name")).StartsWith(name)).ToList();
                        // Stored paths are converted to forward slashes before GetFileName, so
                        // backslash-separated paths give the bare file name. The order gamma, beta
                        // is the order set in the dialog.
                        Assert.Equal(new[] { "gamma.shp", "beta.shp" }, stored.Single().Elements("Layer").Select(l => Path.GetFileName(((string)l).Replace('\\', '/'))));

                        MenuItem viewItem = Field<MenuItem>(main, "miViews").MenuItems.Cast<MenuItem>().Single(i => i.Text.StartsWith(name));
                        // Loading the view makes its first layer active, loads beta as well, and
                        // leaves alpha unloaded.
                        viewItem.PerformClick();
                        Assert.Equal("gamma", ActiveLayer(main));   // first in the view
                        Assert.NotNull(LayerItem(main, "beta"));
                        Assert.Null(LayerItem(main, "alpha"));
                        Assert.Single(Objects(MapOf(main), "gamma"));
                    }
                });
            }
            finally
            {
                // The views are also removed from the Views singleton, so its in-memory list keeps
                // none of this test's views once the file is restored.
                Views views = Views.GetInstance();
                foreach (var v in views.Cast<ZenlaTo.Lib.View>().Where(v => v.Name.StartsWith(name)).ToList()) views.Remove(v);
                if (saved != null) File.WriteAllBytes(file, saved); else File.Delete(file);
            }
        }

        [Fact]
        public void HelpAbout_ShowsVersionAndDemoState_Exit_ClosesTheProgram()
        {
            // main is declared outside Run, so the assertion after Run can check that Exit closed
            // or disposed it.
            frmMain main = null;
            var shown = Run(() =>
            {
                main = Start();
                ZenlaToApp.Click(main, "miHelpAbout");
                ZenlaToApp.Click(main, "miExit");
                // Pump(300) lets queued messages run, so Exit can finish closing the form before
                // Run returns.
                ZenlaToApp.Pump(300);
            });
            // Single() shows the About box was the only modal, and that Exit raised none.
            Assert.Contains("Version: v1.5.8", shown.Single().Text);
            Assert.Contains("Demo version (unregistered)", shown.Single().Text);
            Assert.True(main.IsDisposed || !main.Visible);
        }

        [Fact]
        public void Start_ReadsSettingsXml_AndStartsAFreshAppLog()
        {
            string settingsFile = ZenlaToFile("Settings.xml"), logFile = ZenlaToFile("Log.txt");
            byte[] savedSettings = File.Exists(settingsFile) ? File.ReadAllBytes(settingsFile) : null;
            // _Settings holds the XMLSettings instance. It is saved here, cleared below so the
            // next GetInstance reads Settings.xml again, and restored in finally.
            var instance = typeof(XMLSettings).GetField("_Settings", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            object savedInstance = instance.GetValue(null);
            try
            {
                // A minimal Settings.xml with only two values; ShowScale True is checked through
                // pnlScale being visible.
                File.WriteAllText(settingsFile, "<?xml version=\"1.0\"?>\n<Settings>\n  <ShowScale>True</ShowScale>\n  <MeasurementSystem>U.S.</MeasurementSystem>\n</Settings>\n");
                // A stale line is written first, so its absence afterwards shows that Start begins
                // a new log rather than appending.
                File.WriteAllText(logFile, "a line from the last run\n");
                instance.SetValue(null, null);   // as in a new process: read on first use
                Run(() =>
                {
                    using (frmMain main = Start())
                    {
                        Assert.True(Field<Panel>(main, "pnlScale").Visible);
                        Assert.Equal("U.S.", XMLSettings.GetInstance().MeasurementSystem);
                    }
                });
                string log = File.ReadAllText(logFile);
                Assert.DoesNotContain("a line from the last run", log);
                Assert.Contains("Version: 1.5.8", log);
                Assert.Contains("Is Demo: True", log);
            }
            finally
            {
                instance.SetValue(null, savedInstance);
                if (savedSettings != null) File.WriteAllBytes(settingsFile, savedSettings); else File.Delete(settingsFile);
            }
        }

        // ---- the rules the jobs rest on ----

        [Fact]
        public void BoundingBox_KeepsTheExtremes_AndScaleMapFitsThemInLatLongOrGrid()
        {
            // A 240 × 200 map, so pixel (120, 100) is its centre.
            using (var map = new Map { Width = 240, Height = 200 })
            {
                var box = new ZenlaTo.Lib.MapBoundingBox();
                var shape = new Shape();
                shape.DatumGridTemplate = new Position { Datum = Datum.WGS_84 };
                foreach (double[] xy in new[] { new[] { 151.20, -33.85 }, new[] { 151.22, -33.88 } }) { shape.NewNode(); shape.SetNode(xy[0], xy[1], 0, 0); }
                // The shape contributes its node extremes. The two-number form takes latitude then
                // longitude, so -33.80, 151.30 raises Ymax and Xmax.
                box.KeepExtremes(shape);
                box.KeepExtremes(-33.80, 151.30);   // a label
                Assert.Equal(new[] { 151.20, 151.30, -33.88, -33.80 }, new[] { box.Xmin, box.Xmax, box.Ymin, box.Ymax });
                // ScaleMap centres the view on the box: (151.20 + 151.30) / 2 = 151.25 and (-33.88
                // + -33.80) / 2 = -33.84 at the centre pixel, with both corners on screen.
                box.ScaleMap(map);
                Position middle = map.Point2Position(new GpsViewNET.Point(120, 100));
                Assert.Equal(-33.84, middle.Latitude, 4);
                Assert.Equal(151.25, middle.Longitude, 4);
                Assert.True(map.ClientRectangle.Contains(PixelOf(map, -33.88, 151.20)) && map.ClientRectangle.Contains(PixelOf(map, -33.80, 151.30)));

                box.Reset();
                // After Reset, the four numbers are eastings and northings, scaled with the
                // default grid and zone. The corners are converted with Utm in zone 56 to check
                // they are on screen.
                box.KeepExtremes(334000, 336000, 6251000, 6252000);   // UTM (default grid and zone)
                box.ScaleMap(map);
                Position sw = Utm(334000, 6251000), ne = Utm(336000, 6252000);
                Assert.True(map.ClientRectangle.Contains(PixelOf(map, sw.Latitude, sw.Longitude)) && map.ClientRectangle.Contains(PixelOf(map, ne.Latitude, ne.Longitude)));
            }
        }

        [Fact]
        public void Units_DistanceAndAreaStrings_MetricAndUS()
        {
            // 999.4 m at 0 decimals shows as 999 m, and 1500 m as 1.5 km. 1000 m is 3280.8 ft, and
            // 3218.6 m becomes 2 mi.
            Assert.Equal("999 m", NumericConverter.MetresToMetricDistanceString(999.4, 0));
            Assert.Equal("1.5 km", NumericConverter.MetresToMetricDistanceString(1500, 1));
            Assert.Equal("3280.8 ft", NumericConverter.MetresToImperialDistanceString(1000, 1));
            Assert.Equal("2 mi", NumericConverter.MetresToImperialDistanceString(3218.6, 0));
            // 100 m is 109.36 yd to 2 places.
            Assert.Equal(109.36, NumericConverter.MetresToYards(100, 2));
            XMLSettings settings = XMLSettings.GetInstance();
            string units = settings.MeasurementSystem;
            try
            {
                Run(() =>
                {
                    using (frmMain main = Start())
                    {
                        settings.MeasurementSystem = "Metric";
                        // In metric, 0 and 100 give square metres, and 20000 m2 gives 2 ha. In
                        // U.S. units, 100 m2 is 119.603 yd2 and 20000 m2 is 4.942 ac.
                        Assert.Equal(new[] { "0 m2", "100 m2", "2 ha" }, new[] { 0, 100, 20000.0 }.Select(main.GetAreaString));
                        settings.MeasurementSystem = "U.S.";
                        Assert.Equal(new[] { "0 yd2", "119.603 yd2", "4.942 ac" }, new[] { 0, 100, 20000.0 }.Select(main.GetAreaString));
                    }
                });
            }
            finally { settings.MeasurementSystem = units; }
        }

        [Fact]
        public void AttributeTable_RemovingAShapesRowLeavesTheOthers_EvenPastARowWithNoShape()
        {
            // As LoadSHPFile leaves it for a DBF of A, B, C whose third record has no nodes, plus a
            // drawn shape.
            var info = new MapFileInfo("fields.shp", ShapeFileType.Polygon);
            info.AttributeTable.Columns.Add("NAME", typeof(string));
            foreach (string n in new[] { "A", "B", "C" }) info.AttributeTable.Rows.Add(n);
            // The expected result shows that ID 11 goes on A's row and ID 12 on B's, while C keeps
            // no ID. AddMapShapeIDToAttributeTable(20) appends a row for the drawn shape.
            info.InsertMapeShapeIDToAttributeTable(11, 0);
            info.InsertMapeShapeIDToAttributeTable(12, 1);
            info.AddMapShapeIDToAttributeTable(20);
            info.RemoveMapShapeIDRowFromAttributeTable(20);
            // Removing 20 takes only the appended row. Removing 11 then takes A's row without
            // touching C, the row that has no ID.
            info.RemoveMapShapeIDRowFromAttributeTable(11);
            Assert.Equal(new object[] { "B", "C" }, info.AttributeTable.Rows.Cast<DataRow>().Select(r => r["NAME"]));
        }
    }
}
