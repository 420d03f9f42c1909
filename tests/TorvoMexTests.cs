/*
 * Tests Form1 from TorvoMex end to end: importing .gpm and world-file (.jgw) coordinates into its
 * boxes, creating a map that writes a .bmp and a .MapLib read back with zMapLib.Load, the
 * completeness and image checks, the coordinate boxes' key filters, and that files read are
 * closed. Each test gets its own temporary directory holding a 40 x 30 JPEG and opens the form
 * through Open. Private fields and methods are driven by reflection, and the message boxes Run
 * closed are checked in the order they appeared.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MapLibNET;
using TorvoMex;
using Xunit;
using static Tests.WinForms;

namespace Tests
{
    [Collection("WinForms")]
    public class TorvoMexTests : IDisposable
    {
        /// <summary>
        /// Each test gets a fresh instance and so a fresh directory; the other files a test makes
        /// are derived from Jpg by changing its extension, so they land here too and are removed
        /// with it.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "torvomex-" + Guid.NewGuid().ToString("N"))).FullName;
        string Jpg => Path.Combine(dir, "map.jpg");

        /// <summary>
        /// Deleting can fail while a file is still held; only those two exceptions are swallowed,
        /// so cleanup does not fail a test.
        /// </summary>
        public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { } }

        // Form1 as Program makes it, shown (so Form1_Load fills the combos), with a 40 x 30 image
        // chosen the way btnSelectImage_Click leaves it: path in ofd and txtImagePath, image shown.
        Form1 Open()
        {
            // The bitmap is disposed right after saving, so it holds nothing open on the JPEG.
            using (var bmp = new Bitmap(40, 30)) bmp.Save(Jpg, ImageFormat.Jpeg);
            var f = new Form1();
            f.Show();
            Field<OpenFileDialog>(f, "ofd").FileName = Jpg;
            Field<TextBox>(f, "txtImagePath").Text = Jpg;
            Field<PictureBox>(f, "pbImage").Image = Image.FromFile(Jpg);
            return f;
        }

        /// <summary>
        /// Arguments alternate box name and text, so ("tbA", "1", "tbB", "2") sets two boxes; an
        /// odd count would index past the end.
        /// </summary>
        static void Enter(Form1 f, params string[] boxesAndValues)
        {
            for (int i = 0; i < boxesAndValues.Length; i += 2) Field<TextBox>(f, boxesAndValues[i]).Text = boxesAndValues[i + 1];
        }

        static string Box(Form1 f, string box) => Field<TextBox>(f, box).Text;

        [Fact]
        public void GpmImport_FillsDecimalDegreeBoxes()
        {
            Run(() =>
            {
                using (var f = Open())
                {
                    // The last line has padding around a two-word key, and the assertion below
                    // expects it still to land in the south-east longitude box.
                    File.WriteAllLines(Path.ChangeExtension(Jpg, ".gpm"), new[] { "[Map]", "North=-33.85", "South=-33.9", "West=151.2", " Long East = 151.25" });
                    Assert.True((bool)Call(f, "ReadCoordsFromGPM", Path.ChangeExtension(Jpg, ".gpm")));
                    // Expected order follows the box list: North and West fill the north-west
                    // pair, South and East the south-east pair.
                    Assert.Equal(new[] { "-33.85", "151.2", "-33.9", "151.25" },
                        new[] { "tbDecDegNWLat", "tbDecDegNWLong", "tbDecDegSELat", "tbDecDegSELong" }.Select(b => Box(f, b)));
                }
            });
        }

        [Fact]
        public void WorldFileImport_FillsUpperLeftAndLowerRightEastingNorthing()
        {
            Run(() =>
            {
                using (var f = Open())
                {
                    // x pixel size, rotations, y pixel size, upper-left easting, upper-left northing
                    File.WriteAllLines(Path.ChangeExtension(Jpg, ".jgw"), new[] { "2.5", "0", "0", "-2", "500000", "6250000" });
                    Assert.True((bool)Call(f, "ReadCoordsFromJGW", Path.ChangeExtension(Jpg, ".jgw")));
                    // The upper-left easting and northing go straight into West and North.
                    Assert.Equal(6250000, double.Parse(Box(f, "tbENNorth")));
                    Assert.Equal(500000, double.Parse(Box(f, "tbENWest")));
                    // The opposite corner is pixel size times image size: 6250000 + (-2 × 30) =
                    // 6249940.
                    Assert.Equal(6250000 - 2 * 30, double.Parse(Box(f, "tbENSouth")));   // height 30
                    // And 500000 + 2.5 × 40 = 500100.
                    Assert.Equal(500000 + 2.5 * 40, double.Parse(Box(f, "tbENEast")));   // width 40
                    Assert.Equal("UTM AMG 84", Field<ComboBox>(f, "cboGrid").SelectedItem);
                }
            });
        }

        [Fact]
        public void WorldFileImport_BadLineReportsErrorAndLeavesBoxes()
        {
            // Run returns the closed modals, so the error box's text is checked after the body
            // ends.
            var shown = Run(() =>
            {
                using (var f = Open())
                {
                    // The fifth line, the upper-left easting, is "east", which is not a number.
                    File.WriteAllLines(Path.ChangeExtension(Jpg, ".jgw"), new[] { "2.5", "0", "0", "-2", "east", "6250000" });
                    // The import returns false and the northing box is still empty.
                    Assert.False((bool)Call(f, "ReadCoordsFromJGW", Path.ChangeExtension(Jpg, ".jgw")));
                    Assert.Equal("", Box(f, "tbENNorth"));
                }
            });
            // Single requires exactly one message box during the whole body.
            Assert.StartsWith("Get co-ords from file.", shown.Single().Text);
        }

        // The imports and the size probe close the files they read, so they can be saved over.
        [Fact]
        public void ImportsAndImageSize_CloseTheirFiles()
        {
            Run(() =>
            {
                using (var f = Open())
                {
                    string gpm = Path.ChangeExtension(Jpg, ".gpm"), jgw = Path.ChangeExtension(Jpg, ".jgw"), bmp = Path.ChangeExtension(Jpg, ".bmp");
                    File.WriteAllLines(gpm, new[] { "North=-33.85" });
                    File.WriteAllLines(jgw, new[] { "2.5", "0", "0", "-2", "500000", "6250000" });
                    using (var b = new Bitmap(40, 30)) b.Save(bmp, ImageFormat.Bmp);
                    Call(f, "ReadCoordsFromGPM", gpm);
                    Call(f, "ReadCoordsFromJGW", jgw);
                    // ImageHeader.GetSize is found by name in the form's assembly and invoked
                    // statically on both the JPEG and the BMP.
                    foreach (var image in new[] { Jpg, bmp }) typeof(Form1).Assembly.GetType("TorvoMex.ImageHeader").GetMethod("GetSize").Invoke(null, new object[] { image });
                    // File.Open with no share argument asks for exclusive access, so a handle left
                    // open by any call above makes it throw and fails the test.
                    foreach (var file in new[] { gpm, jgw, Jpg, bmp }) File.Open(file, FileMode.Open, FileAccess.ReadWrite).Dispose();   // sharing violation while still open
                }
            });
        }

        [Fact]
        public void CreateMap_FromLatLong_WritesBmpAndMapLib()
        {
            var shown = Run(() =>
            {
                using (var f = Open())
                {
                    Enter(f, "tbDecDegNWLat", "-33.85", "tbDecDegNWLong", "151.2", "tbDecDegSELat", "-33.9", "tbDecDegSELong", "151.25");
                    // PerformClick runs the whole create path synchronously; the success box it
                    // shows is closed by Run and returned in shown.
                    Field<Button>(f, "btnCreateMap").PerformClick();
                }
            });
            Assert.StartsWith("Succesfully created", shown.Single().Text);
            Assert.True(File.Exists(Path.ChangeExtension(Jpg, ".bmp")));
            // Single requires the file to hold exactly one map entry.
            var md = zMapLib.Load(Path.ChangeExtension(Jpg, ".MapLib")).Single();
            Assert.Equal(Path.ChangeExtension(Jpg, ".bmp"), md.BitmapPath);
            // Each scale entry pairs a coordinate key with a pixel: the north-west corner at (0,0)
            // and the south-east at (40,30), the image's size. The text is built on the test
            // thread, so Invariant keeps "-33.85" independent of that thread's culture.
            Assert.Equal(new[] { "1 -33.85 151.2 0,0", "1 -33.9 151.25 40,30" },
                md.Scale.Select(s => FormattableString.Invariant($"{s.Key.Datum} {s.Key.Latitude} {s.Key.Longitude} {s.Value.X},{s.Value.Y}")));
        }

        [Fact]
        public void CreateMap_FromEastingNorthing_WritesBmpAndMapLib()
        {
            var shown = Run(() =>
            {
                using (var f = Open())
                {
                    // Index 1 selects the easting/northing input in place of the degree tabs.
                    Field<TabControl>(f, "tcDatumGrid").SelectedIndex = 1;
                    Field<ComboBox>(f, "cboGrid").SelectedItem = "UTM AMG 84";   // 15th grid
                    Enter(f, "tbENNorth", "6250000", "tbENWest", "500000", "tbENSouth", "6249940", "tbENEast", "500100.5", "txtZone", "56H");
                    Field<Button>(f, "btnCreateMap").PerformClick();
                }
            });
            Assert.StartsWith("Succesfully created", shown.Single().Text);
            Assert.True(File.Exists(Path.ChangeExtension(Jpg, ".bmp")));
            var md = zMapLib.Load(Path.ChangeExtension(Jpg, ".MapLib")).Single();
            // The keys carry grid 15, the zone text as entered and the easting 500100.5 with its
            // fraction kept.
            Assert.Equal(new[] { "15 56H 6250000 500000 0,0", "15 56H 6249940 500100.5 40,30" },
                md.Scale.Select(s => FormattableString.Invariant($"{s.Key.Grid} {s.Key.Zone} {s.Key.Northing} {s.Key.Easting} {s.Value.X},{s.Value.Y}")));
        }

        // With "Show Image" unchecked there is no preview, so the size comes from the .bmp's header.
        [Fact]
        public void CreateMap_WithoutPreview_TakesImageSizeFromBitmap()
        {
            var shown = Run(() =>
            {
                using (var f = Open())
                {
                    // Unchecking, disposing and clearing the preview leaves the form no image
                    // object to measure.
                    Field<CheckBox>(f, "cbShowImage").Checked = false;
                    Field<PictureBox>(f, "pbImage").Image.Dispose();
                    Field<PictureBox>(f, "pbImage").Image = null;
                    Enter(f, "tbDecDegNWLat", "-33.85", "tbDecDegNWLong", "151.2", "tbDecDegSELat", "-33.9", "tbDecDegSELong", "151.25");
                    Field<Button>(f, "btnCreateMap").PerformClick();
                }
            });
            Assert.StartsWith("Succesfully created", shown.Single().Text);
            var md = zMapLib.Load(Path.ChangeExtension(Jpg, ".MapLib")).Single();
            // The last entry's pixel is the south-east corner, so (40, 30) must come from the .bmp
            // file.
            Assert.Equal(new Point(40, 30), md.Scale.Select(s => new Point(s.Value.X, s.Value.Y)).Last());
        }

        // Each tab has its own check: every box filled but one, on decimal degrees, DMS and
        // easting/northing (where the zone is required).
        [Fact]
        public void CreateMap_EmptyFieldOnAnyTab_AsksToCompleteAndWritesNoMapLib()
        {
            // Each case gives the outer tab index, the inner degrees tab index and the box left
            // empty: (0,0) decimal degrees, (0,1) DMS, (1,0) easting/northing.
            foreach (var c in new[] { (0, 0, "tbDecDegSELong"), (0, 1, "tbDegMinSecNWMinLong"), (1, 0, "txtZone") })
            {
                // A separate Run per case gives a fresh form and a separate list of modals.
                var shown = Run(() =>
                {
                    using (var f = Open())
                    {
                        Field<TabControl>(f, "tcDatumGrid").SelectedIndex = c.Item1;
                        Field<TabControl>(f, "tcDegrees").SelectedIndex = c.Item2;
                        // Every text box but the image path gets "1", so only the box cleared next
                        // is empty.
                        foreach (var box in AllControls(f).OfType<TextBox>().Where(b => b.Name != "txtImagePath")) box.Text = "1";
                        Field<TextBox>(f, c.Item3).Text = "";
                        Field<Button>(f, "btnCreateMap").PerformClick();
                    }
                });
                // Single means the prompt is the only box shown, with no success or error after
                // it.
                Assert.Equal("Please complete all fields.", shown.Single().Text);
                // The box name is the assert's message, naming the case that failed.
                Assert.False(File.Exists(Path.ChangeExtension(Jpg, ".MapLib")), c.Item3);
            }
        }

        // No image chosen stops first; a value the key filters would not let through (e.g. from a
        // .gpm) is reported by the MapLib step.
        [Fact]
        public void CreateMap_NoImageOrUnparsableValue_ReportsAndWritesNoMapLib()
        {
            var shown = Run(() =>
            {
                using (var f = Open())
                {
                    // "151.25 E" has text after the number; assigning Text bypasses the key filter
                    // that typing would go through.
                    Enter(f, "tbDecDegNWLat", "-33.85", "tbDecDegNWLong", "151.2", "tbDecDegSELat", "-33.9", "tbDecDegSELong", "151.25 E");
                    Field<Button>(f, "btnCreateMap").PerformClick();
                    // For the second click the dialog points at a file that does not exist, while
                    // the boxes stay filled.
                    Field<OpenFileDialog>(f, "ofd").FileName = Path.Combine(dir, "missing.jpg");
                    Field<Button>(f, "btnCreateMap").PerformClick();
                }
            });
            // shown[0] comes from the first click and shown[1] from the second, which stops at the
            // image check.
            Assert.StartsWith("Unable to create Maplib file", shown[0].Text);
            Assert.Equal("Please select a valid image", shown[1].Text);
            Assert.False(File.Exists(Path.ChangeExtension(Jpg, ".MapLib")));
        }

        // Through the boxes' wired KeyPress handlers: true = the key is let through.
        [Fact]
        public void KeyFilters_AllowDigitsAndOnlyOneDotOrMinusWhereTheFieldTakesThem()
        {
            // Each case: box name, its text before the key, the key, and whether the key should be
            // let through.
            var cases = new (string box, string text, char key, bool allowed)[]
            {
                ("tbDegMinSecNWMinLat", "1", '5', true), ("tbDegMinSecNWMinLat", "1", '.', false),  // digits only
                ("tbENNorth", "12", '.', true), ("tbENNorth", "12.5", '.', false), ("tbENNorth", "12", '-', false),
                ("tbDegMinSecNWSecLat", "12.5", '.', false), ("tbDecDegNWLong", "151.2", '.', false),
                ("tbDecDegNWLat", "", '-', true), ("tbDecDegNWLat", "-3", '-', false),
                ("tbDecDegNWLat", "-3.5", '.', false), ("tbDecDegNWLat", "-3", 'x', false),
                ("tbDegMinSecNWDegLat", "-3", '.', true), ("tbDegMinSecNWDegLat", "-3", '-', false),
                ("tbDegMinSecNWMinLat", "1", '\b', true), ("tbENNorth", "12.5", '\b', true), ("tbDecDegNWLat", "-3.5", '\b', true),  // Backspace
                ("tbDegMinSecNWMinLat", "1", '\x16', true), ("tbENNorth", "12.5", '\x03', true), ("tbDecDegNWLat", "-3.5", '\x1a', true),  // Ctrl+V, C, Z
            };
            Run(() =>
            {
                using (var f = Open())
                    foreach (var c in cases)
                    {
                        var box = Field<TextBox>(f, c.box);
                        // Text is assigned, not typed, so the filter judges the key against
                        // exactly this text.
                        box.Text = c.text;
                        var e = new KeyPressEventArgs(c.key);
                        // OnKeyPress raises KeyPress, so the handler the form wired runs; setting
                        // e.Handled means it refused the key.
                        Call(box, "OnKeyPress", e);
                        Assert.True(c.allowed == !e.Handled, $"{c.box} \"{c.text}\" + '{c.key}' should be {(c.allowed ? "allowed" : "refused")}");
                    }
            });
        }
    }
}
