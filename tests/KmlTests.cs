// Google.KML through ZenlaTo: a KML file loaded with Layers > Load splits into the file's
// Polygon, Line, Point and Label layers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Google.KML;
using GpsViewNET;
using Xunit;
using ZenlaTo;
using static Tests.WinForms;

namespace Tests
{
    /// <summary>
    /// Checks KML reading and writing end to end. One test starts the main form, answers its file
    /// picker with generated KML files, and inspects the resulting map layers, the layer menu and
    /// the go-to list. The other parses a KML file with the geKML classes, writes it back under a
    /// German culture and parses the output again. Both tests write their inputs into a fresh
    /// folder under the maps folder, which Dispose deletes. Objects turns each layer's objects into
    /// strings, so the assertions compare plain string lists.
    /// </summary>
    [Collection("WinForms")]
    public class KmlTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder under the maps folder, so every test gets its own files. xUnit
        /// creates a new class instance per test, so this initializer runs once per test.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(ZenlaToApp.MapsDir, "kml-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Failures from locked or read-only files are swallowed, so a cleanup problem never
        /// replaces the test's own result. Other exception types still propagate.
        /// </summary>
        public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { } }

        // What each object on a layer shows: a label's text and place, a shape's nodes (lon lat).
        static List<string> Objects(Map map, string layerName)
        {
            // Asserting non-null here makes an absent layer fail at this point, rather than as a
            // NullReferenceException inside IsObjectOnLayer.
            GpsViewNET.Layer layer = map.Layers.GetByName(layerName);
            Assert.NotNull(layer);
            var seen = new List<string>();
            IDrawObject o;
            // The walk starts at index 1 and stops at the first null from GetByIndex. It visits
            // map objects in index order and keeps only those on the requested layer.
            for (int i = 1; (o = map.GetByIndex(i)) != null; i++)
            {
                if (!layer.IsObjectOnLayer(o)) continue;
                // A label is reported as its text, then longitude, then latitude, unrounded, e.g.
                // "Well 151.1 -33.1". The continue keeps labels away from the MapShape cast below.
                if (o is GpsViewNET.Label label) { seen.Add(label.Text + " " + label.Position.Longitude + " " + label.Position.Latitude); continue; }
                // Every non-label object is cast to MapShape. An object of any other type would
                // throw InvalidCastException and fail the test.
                var shape = ((MapShape)o).Shape;
                if (shape.TotalNodeCount == 0) continue;   // the empty drawing shape SetActiveLayer starts
                var nodes = new List<string>();
                for (int p = 0; p < shape.PartCount; p++)
                {
                    // PartIndex and NodeIndex act as cursors that select what NodeCount and
                    // Position report. That is why NodeCount is read again after each PartIndex
                    // change.
                    shape.PartIndex = p;
                    // Rounding to 6 places keeps floating-point noise out of the string
                    // comparison, so a stored 151.35000000001 still prints as 151.35.
                    for (int n = 0; n < shape.NodeCount; n++) { shape.NodeIndex = n; nodes.Add(Math.Round(shape.Position.Longitude, 6) + " " + Math.Round(shape.Position.Latitude, 6)); }
                }
                // The nodes of all parts of one shape become a single entry joined with "; ", so
                // each entry stands for one map object.
                seen.Add(string.Join("; ", nodes));
            }
            return seen;
        }

        [Fact]
        public void LayersLoad_KmlFile_PutsPlacemarksOnPolygonLinePointAndLabelLayers()
        {
            // A named and an unnamed point, a line, a polygon with a hole and a MultiGeometry; one
            // placemark outside any folder, written compactly (no white space between elements).
            string kml = Path.Combine(dir, "farm.kml");
            // Beyond the cases named above, the file has two-value tuples with no altitude, and a
            // LineString whose third tuple follows a newline instead of a space.
            File.WriteAllText(kml,
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document><name>Farm</name>" +
                "<Placemark><name>Well</name><Point><coordinates>151.1,-33.1,0</coordinates></Point></Placemark>" +
                "<Folder><name>Things</name>" +
                "<Placemark><Point><coordinates>151.2,-33.2</coordinates></Point></Placemark>" +
                "<Placemark><name>Fence</name><LineString><coordinates>151,-33 151.5,-33.5\n151.6,-33.4</coordinates></LineString></Placemark>" +
                "<Placemark><name>Paddock</name><Polygon>" +
                "<outerBoundaryIs><LinearRing><coordinates>151,-33 151.4,-33 151.4,-33.4 151,-33</coordinates></LinearRing></outerBoundaryIs>" +
                "<innerBoundaryIs><LinearRing><coordinates>151.1,-33.1 151.2,-33.1 151.2,-33.2 151.1,-33.1</coordinates></LinearRing></innerBoundaryIs>" +
                "</Polygon></Placemark>" +
                "<Placemark><name>Gate</name><MultiGeometry><Point><coordinates>151.3,-33.3</coordinates></Point>" +
                "<LineString><coordinates>151.3,-33.3 151.35,-33.35</coordinates></LineString></MultiGeometry></Placemark>" +
                "</Folder></Document></kml>");
            // Only labels, the last one already a point of interest: its Polygon, Point and Line
            // layers stay empty and go.
            string dam = Path.Combine(dir, "dam.kml");
            // Unlike farm.kml, this root element has no xmlns, and both placemarks are named
            // points. Loading it is therefore expected to create only a Label layer.
            File.WriteAllText(dam, "<kml><Document><Placemark><name>Dam</name><Point><coordinates>151.3,-33.2</coordinates></Point></Placemark>" +
                "<Placemark><name>Gate</name><Point><coordinates>151.3,-33.3</coordinates></Point></Placemark></Document></kml>");
            // The picker callback captures pick and reads it each time a file dialog opens.
            // Reassigning it to dam before the second Load makes that dialog return dam.kml.
            string pick = kml;

            // Run executes the body with each modal window answered by the second delegate, and
            // returns a record of the modals shown. When PickFiles gives null for a window, that
            // window is cancelled.
            var modals = Run(() =>
            {
                using (frmMain main = ZenlaToApp.Start())
                {
                    ZenlaToApp.DismissSplash(main);
                    // One Load creates four layers named after the file without its extension,
                    // with " - Label", " - Point", " - Line" and " - Polygon" suffixes, as the
                    // assertions below expect.
                    ZenlaToApp.Click(main, "miLayerLoad");
                    Map map = Field<Map>(main, "CurrentMap");
                    // Only named points become labels: Well from the top level, and Gate from
                    // inside the MultiGeometry. The unnamed point goes to the Point layer.
                    Assert.Equal(new[] { "Well 151.1 -33.1", "Gate 151.3 -33.3" }, Objects(map, "farm - Label"));
                    Assert.Equal(new[] { "151.2 -33.2" }, Objects(map, "farm - Point"));
                    // The newline-separated tuple still becomes the third node. The
                    // MultiGeometry's line is a separate object, so the Gate placemark feeds both
                    // the Label and Line layers.
                    Assert.Equal(new[] { "151 -33; 151.5 -33.5; 151.6 -33.4", "151.3 -33.3; 151.35 -33.35" }, Objects(map, "farm - Line"));
                    // The outer ring and the inner ring come out as two separate objects. Each
                    // keeps its closing node, so a ring written with 4 tuples yields 4 nodes.
                    Assert.Equal(new[] { "151 -33; 151.4 -33; 151.4 -33.4; 151 -33", "151.1 -33.1; 151.2 -33.1; 151.2 -33.2; 151.1 -33.1" }, Objects(map, "farm - Polygon"));
                    var layerMenu = Field<MenuItem>(main, "miLayerMain").MenuItems.Cast<MenuItem>().Select(mi => mi.Text).ToList();
                    // Subset allows the layer menu to hold items besides these four layers.
                    Assert.Subset(new HashSet<string>(layerMenu), new HashSet<string> { "farm - Label", "farm - Point", "farm - Line", "farm - Polygon" });
                    // Clicking the Label layer's menu item makes it active. GoTo mode then lists
                    // that layer's label texts in cboPOI, in load order.
                    Field<MenuItem>(main, "miLayerMain").MenuItems.Cast<MenuItem>().First(i => i.Text == "farm - Label").PerformClick();
                    ZenlaToApp.Click(main, "miModeGoTo");
                    ComboBox poi = Field<ComboBox>(main, "cboPOI");
                    Assert.Equal(new object[] { "Well", "Gate" }, poi.Items.Cast<object>());
                    // The second Load happens while GoTo mode is still on. The combo then holds
                    // only dam's labels, Dam then Gate, and none of farm's.
                    pick = dam;
                    ZenlaToApp.Click(main, "miLayerLoad");
                    Assert.Equal(new object[] { "Dam", "Gate" }, poi.Items.Cast<object>());
                    var infos = ZenlaTo.Lib.LoadedMapFileInfos.GetInstance();
                    Assert.True(infos.UserLayerExists("dam - Label"));
                    // Point, Line and Polygon layers that would hold nothing from dam.kml are not
                    // registered as user layers.
                    Assert.False(infos.UserLayerExists("dam - Polygon") || infos.UserLayerExists("dam - Point") || infos.UserLayerExists("dam - Line"));
                    main.Close();
                }
            }, m => ZenlaToApp.PickFiles(m, pick) ?? DialogResult.Cancel);
            // Each Load opened exactly one frmSelectLayers, and no other modal appeared. For a
            // modal with no form, its ToString is compared instead.
            Assert.Equal(new[] { "frmSelectLayers", "frmSelectLayers" }, modals.Select(m => m.Form?.GetType().Name ?? m.ToString()));
        }

        // A parsed document written out again keeps its folders and placemarks; numbers are
        // written with a point whatever the culture, and schema field types by their KML names.
        [Fact]
        public void WritingKml_KeepsParsedPlacemarksAndWritesKmlNumbersAndTypes()
        {
            string kml = Path.Combine(dir, "paddocks.kml");
            File.WriteAllText(kml, "<kml><Document><Folder><name>Paddocks</name><Placemark><name>North</name><Point><coordinates>151.2,-33.2</coordinates></Point></Placemark></Folder></Document></kml>");
            // FromKML parses the file into a geDocument. The folder and placemark are checked only
            // after the document has been written and read back.
            geDocument doc = new geKML().FromKML(kml);
            // A fractional line width gives a number whose decimal separator could follow the
            // culture: 1.5 in invariant form, 1,5 under de-DE.
            var style = new geStyle("lineStyle") { LineStyle = new geLineStyle { Width = 1.5f } };
            doc.StyleSelectors.Add(style);
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE is set only around ToKML. The finally block restores the previous culture, so
            // later code on this thread is unaffected.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            string written;
            try
            {
                // ToKML returns bytes, which are decoded as UTF-8 for the text checks below.
                written = System.Text.Encoding.UTF8.GetString(new geKML(doc).ToKML());
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
            // The output replaces the source file and is parsed again, which shows the parser can
            // read what the writer produced.
            File.WriteAllText(kml, written);
            geDocument again = new geKML().FromKML(kml);
            Assert.Equal("North", again.Folders.Single().Placemarks.Single().Name);
            Assert.Contains("<width>1.5</width>", written);
            // A lone SimpleField is written to its own XmlTextWriter. geDouble must appear as the
            // KML type name double, on a self-closing element.
            var text = new StringWriter();
            using (var writer = new System.Xml.XmlTextWriter(text))
                new geSimpleField { Name = "Yield", FieldType = geSchemaField.FieldTypes.geDouble }.ToKML(writer);
            Assert.Equal("<SimpleField name=\"Yield\" type=\"double\" />", text.ToString());
        }
    }
}
