// ZenlaTo's GPS jobs on frmMain and frmGPSSetup, fed by small NMEA files through the NmeaParser
// stand-in (ZENLATO_NMEA_SOURCE): Tools > GPS, live mapping, waypoints, compass, GoTo and the GPS
// log; then the rules they rest on: add-point by distance, direction and time, manual taps, the
// side offset, and the status when the data stops.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using GpsShapeNET;
using GpsToolsNET;
using GpsViewNET;
using Xunit;
using ZenlaTo;
using ZenlaTo.Lib;
using static Tests.WinForms;
using Label = System.Windows.Forms.Label;
using MapLabel = GpsViewNET.Label;
using Layer = GpsViewNET.Layer;

namespace Tests
{
    /// <summary>
    /// Runs the main window against scripted GPS tracks. Feed turns a list of fixes into NMEA
    /// sentences in a temp file and points the environment variables at it, so the next receiver
    /// start plays that file. Run opens frmMain and closes it afterwards; Answer replies to each
    /// modal by form type or message text, following per-test fields (continueLast, waypointPrefix,
    /// gpsSetup). Helpers subscribe to the parser's OnGpsFix to count fixes or react to them, and
    /// read the program's private fields to check the results. xUnit builds a new instance for each
    /// test, so the constructor's snapshot of settings, Settings.xml, the environment variables and
    /// the maps subfolders is restored by Dispose after every test.
    /// </summary>
    [Collection("WinForms")]
    public class GpsJobTests : IDisposable
    {
        const double Lat0 = -33.8, Lon0 = 151.2;   // every track starts here (UTM zone 56 south)
        /// <summary>
        /// Passed to the parser by every Feed as ZENLATO_NMEA_INTERVAL_MS.
        /// </summary>
        const int IntervalMs = 100;

        readonly XMLSettings S = XMLSettings.GetInstance();
        /// <summary>
        /// Every public field of the settings singleton with its value before the test, so a test
        /// can set S freely.
        /// </summary>
        readonly Dictionary<FieldInfo, object> savedSettings;
        readonly string settingsFile = Path.GetFullPath("/My Documents/ZenlaTo/Settings.xml");
        /// <summary>
        /// Null when Settings.xml did not exist; Dispose then deletes any file the test caused to
        /// be written.
        /// </summary>
        readonly byte[] savedSettingsFile;
        /// <summary>
        /// Null when unset; setting an environment variable back to null removes it again.
        /// </summary>
        readonly string savedSource = Environment.GetEnvironmentVariable("ZENLATO_NMEA_SOURCE");
        readonly string savedInterval = Environment.GetEnvironmentVariable("ZENLATO_NMEA_INTERVAL_MS");
        /// <summary>
        /// A unique folder per test instance that holds the NMEA files; Dispose deletes it whole.
        /// </summary>
        readonly string tmp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gpsjobs-" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// A null file list means the folder did not exist before, so Dispose deletes the whole
        /// folder.
        /// </summary>
        readonly Dictionary<string, string[]> mapsFolders = new Dictionary<string, string[]>();   // folder -> files before
        /// <summary>
        /// tracks numbers the NMEA files, layers numbers new layer names, and mappedFixes keeps the
        /// count from the last MapTrack.
        /// </summary>
        int tracks, layers, mappedFixes;

        // How the running test answers "Continue last map object?"; other windows: see Answer.
        DialogResult continueLast = DialogResult.No;
        string waypointPrefix = "Gate";
        Action<frmGPSSetup> gpsSetup = f => { };

        public GpsJobTests()
        {
            // The snapshot is taken before any change below, so Dispose restores the user's own
            // values, not these defaults.
            savedSettings = typeof(XMLSettings).GetFields().ToDictionary(f => f, f => f.GetValue(S));
            savedSettingsFile = File.Exists(settingsFile) ? File.ReadAllBytes(settingsFile) : null;
            Directory.CreateDirectory(ZenlaToApp.MapsDir);
            foreach (string name in new[] { "GPS Log", "Way Points" })
            {
                string folder = Path.Combine(ZenlaToApp.MapsDir, name);
                mapsFolders[folder] = Directory.Exists(folder) ? Directory.GetFiles(folder) : null;
            }
            // Expected texts such as "Lat:", "123.4 metres" and "17.96 km/h" depend on Datum
            // display and metric units.
            S.PositionDisplay = "Datum";
            S.MeasurementSystem = "Metric";
        }

        public void Dispose()
        {
            // Puts back each public settings field, undoing both the constructor's defaults and
            // the test's changes.
            foreach (var kv in savedSettings) kv.Key.SetValue(S, kv.Value);
            if (savedSettingsFile != null) File.WriteAllBytes(settingsFile, savedSettingsFile);
            else if (File.Exists(settingsFile)) File.Delete(settingsFile);
            Environment.SetEnvironmentVariable("ZENLATO_NMEA_SOURCE", savedSource);
            Environment.SetEnvironmentVariable("ZENLATO_NMEA_INTERVAL_MS", savedInterval);
            foreach (var kv in mapsFolders)
            {
                if (!Directory.Exists(kv.Key)) continue;
                if (kv.Value == null) Directory.Delete(kv.Key, true);
                else foreach (string file in Directory.GetFiles(kv.Key).Except(kv.Value)) File.Delete(file);
            }
            Directory.Delete(tmp, true);
        }

        // ---- NMEA tracks ----

        class Fix { public Position At; public double Heading; }

        // A fix north/east metres from the start, heading in degrees.
        static Fix F(double north, double east, double heading)
        {
            // Moves from the start by the straight-line distance along bearing atan2(east, north):
            // north 3 and east 3 gives 4.24 m at 45°. Adding 360 before the modulo maps a westward
            // bearing into range, e.g. north 0 and east −1 gives −90, then 270. A zero distance
            // skips Move and stays at the start.
            var p = new Position { Latitude = Lat0, Longitude = Lon0 };
            double d = Math.Sqrt(north * north + east * east);
            if (d > 0) p.Move(d, (Math.Atan2(east, north) * 180 / Math.PI + 360) % 360, DistanceMethod.Vincenty);
            return new Fix { At = p, Heading = heading };
        }

        // Per fix: RMC, GGA (123.4 m), GSA (PDOP 1.8) and GSV with 12 satellites, SNR 20 + 5 * PRN;
        // a null fix is a GGA without fix. 9.7 knots = 17.96 km/h.
        static string Nmea(params Fix[] fixes)
        {
            var sb = new StringBuilder();
            // Standard NMEA checksum: the XOR of every character between $ and *, written as two
            // hex digits.
            void Line(string body)
            {
                int sum = 0;
                foreach (char c in body) sum ^= c;
                sb.Append('$').Append(body).Append('*').Append(sum.ToString("X2")).Append("\r\n");
            }
            // Degrees and decimal minutes with no sign, since the hemisphere is written
            // separately; e.g. −33.8 gives "33" plus "48.000000", so "3348.000000".
            string Ddm(double v, string degrees)
            {
                double a = Math.Abs(v), d = Math.Floor(a);
                return d.ToString(degrees) + ((a - d) * 60).ToString("00.000000", CultureInfo.InvariantCulture);
            }
            for (int i = 0; i < fixes.Length; i++)
            {
                // The UTC time starts at 10:00:00 and advances one second per fix, e.g. fix 2
                // gives "100002.00".
                string t = TimeSpan.FromSeconds(36000 + i).ToString("hhmmss") + ".00";
                Fix f = fixes[i];
                // Fix quality 0 with empty position fields.
                if (f == null) { Line("GPGGA," + t + ",,,,,0,00,,,M,,M,,"); continue; }
                string pos = Ddm(f.At.Latitude, "00") + (f.At.Latitude < 0 ? ",S," : ",N,") + Ddm(f.At.Longitude, "000") + (f.At.Longitude < 0 ? ",W" : ",E");
                // Status A (valid), 9.7 knots, and the heading with one decimal as the course.
                Line("GPRMC," + t + ",A," + pos + ",9.7," + f.Heading.ToString("0.0", CultureInfo.InvariantCulture) + ",010124,,,");
                // Quality 1 with 12 satellites, HDOP 0.9 and an altitude of 123.4 m.
                Line("GPGGA," + t + "," + pos + ",1,12,0.9,123.4,M,20.0,M,,");
                // A 3-D fix over PRNs 1 to 12, with PDOP 1.8, HDOP 0.9 and VDOP 1.5.
                Line("GPGSA,A,3,01,02,03,04,05,06,07,08,09,10,11,12,1.8,0.9,1.5");
                for (int m = 0; m < 3; m++)
                    Line("GPGSV,3," + (m + 1) + ",12" + string.Concat(Enumerable.Range(4 * m + 1, 4).Select(prn => $",{prn:00},45,{prn * 30 % 360:000},{20 + 5 * prn}")));
            }
            return sb.ToString();
        }

        // The file the receiver port reads when it is next enabled.
        void Feed(params Fix[] fixes)
        {
            // The pre-increment gives each Feed a new file name: track1.nmea, track2.nmea and so
            // on.
            string path = Path.Combine(tmp, "track" + ++tracks + ".nmea");
            File.WriteAllText(path, Nmea(fixes));
            Environment.SetEnvironmentVariable("ZENLATO_NMEA_SOURCE", path);
            Environment.SetEnvironmentVariable("ZENLATO_NMEA_INTERVAL_MS", IntervalMs.ToString());
        }

        // ---- driving the program ----

        // Runs body on a new main window, closed afterwards (receiver off) whatever happens.
        List<Modal> Run(Action<frmMain> body) => WinForms.Run(() =>
        {
            frmMain main = ZenlaToApp.Start();
            // The splash's UI thread and this one can deadlock Mono's X11 driver: close it first.
            ZenlaToApp.DismissSplash(main);
            // Waits up to 3 s for the splash form to disappear before the body starts.
            PumpUntil(() => !OpenForms().Any(f => f.GetType().Name == "frmRegoSplash"), 3000);
            // The body's exceptions still reach the caller, but only after the finally has closed
            // the window.
            try { body(main); }
            finally { Close(main); }
        }, Answer, 60);

        DialogResult Answer(Modal m)
        {
            switch (m.Form?.GetType().Name)
            {
                case "frmNewLayer":
                    // Each new layer gets a fresh numbered name in the GpsJobs group, so a test
                    // can find its layer again as "GpsJobs " + layers.
                    Field<TextBox>(m.Form, "txtName").Text = "GpsJobs " + ++layers;
                    Field<ComboBox>(m.Form, "cboGroup").Text = "GpsJobs";
                    Field<ComboBox>(m.Form, "cboType").Text = "Line";
                    return DialogResult.OK;
                case "frmGPSSetup":
                    // Delegates to the current gpsSetup, which a test can replace between opens of
                    // Tools > GPS.
                    gpsSetup((frmGPSSetup)m.Form);
                    return DialogResult.OK;
                case "frmWaypointPrefixAndLayerSelector":
                    Field<ComboBox>(m.Form, "cboPrefix").Text = waypointPrefix;
                    // Runs the form's own OK handler so the prefix is stored before OK is
                    // returned.
                    Call(m.Form, "btnOK_Click", null, EventArgs.Empty);
                    return DialogResult.OK;
            }
            if (m.Text.StartsWith("Start GPS now?")) return DialogResult.Yes;
            if (m.Text == "Continue last map object?") return continueLast;
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Raises the control's Click by calling its OnClick method through the Call helper.
        /// </summary>
        static void Press(Control button) => Call(button, "OnClick", EventArgs.Empty);

        static T Get<T>(frmMain main, string name) => Field<T>(main, name);

        static Map MapOf(frmMain main) => Field<Map>(main, "CurrentMap");

        static NmeaParser Parser(object form) => Field<NmeaParser>(form, "_NMEAParser");

        /// <summary>
        /// Pumps the message loop in 10 ms steps until done holds or the time runs out; the final
        /// done() call lets a condition that became true during the last pump still pass.
        /// </summary>
        static bool PumpUntil(Func<bool> done, int ms = 8000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end) ZenlaToApp.Pump(10);
            return done();
        }

        // Counts the GGA fixes the program has handled (this handler runs after frmMain's); the
        // first RMC of a stream also comes as a 2-D fix, which is left out.
        static Func<int> CountFixes(NmeaParser parser)
        {
            int n = 0;
            // The closure reads n live, so PumpUntil can poll it while fixes arrive.
            parser.OnGpsFix += f => n += f.FixType == 3 ? 1 : 0;
            return () => n;
        }

        // Mode > Live Mapping on a new Line layer (Layers > Load > New Layer...), then Start: the GPS
        // is idle, so the first tap asks to start it; the second tap, once receiving, starts mapping.
        // The track begins with three fixes at its first point, so mapping starts there.
        // Returns the number of fixes handled while mapping.
        Func<int> StartLive(frmMain main, bool newLayer, params Fix[] track)
        {
            // Feed plays 3 + track.Length fixes in all.
            Feed(Enumerable.Repeat(track[0], 3).Concat(track).ToArray());
            if (newLayer) ZenlaToApp.Click(main, "miLayerNew");
            ZenlaToApp.Click(main, "miModeLive");
            int mapped = 0;
            // Subscribed before Start, so it counts every 3-D fix that arrives while _LiveMapOn is
            // set.
            Parser(main).OnGpsFix += f => mapped += f.FixType == 3 && Field<bool>(main, "_LiveMapOn") ? 1 : 0;
            Press(Get<Control>(main, "btnLiveMapStart"));
            // The first tap only starts the receiver; mapping can start once the status reads
            // Receiving, within the default 8 s.
            Assert.True(PumpUntil(() => Get<Label>(main, "lblGPSStatus").Text == "Receiving"));
            Press(Get<Control>(main, "btnLiveMapStart"));
            Assert.True(Field<bool>(main, "_LiveMapOn"));
            return () => mapped;
        }

        // Runs a track through live mapping to its end and stops, then switches the receiver off
        // (as Tools > GPS > Stop does); the positions of the nodes added.
        List<Position> MapTrack(frmMain main, bool newLayer, params Fix[] track) => MapTrack(main, newLayer, track, f => { });

        List<Position> MapTrack(frmMain main, bool newLayer, Fix[] track, OnGpsFix afterFix)
        {
            Func<int> fixes = CountFixes(Parser(main));
            Func<int> mapped = StartLive(main, newLayer, track);
            Parser(main).OnGpsFix += afterFix;
            // Waits until every fix of the file has been handled: the three leading copies plus
            // the track.
            Assert.True(PumpUntil(() => fixes() >= 3 + track.Length));
            // Unsubscribed so a later MapTrack on the same window does not call this afterFix
            // again.
            Parser(main).OnGpsFix -= afterFix;
            mappedFixes = mapped();
            // Every track fix must arrive while mapping is on; otherwise the node expectations
            // below would not hold.
            Assert.True(mappedFixes >= track.Length, "mapping started late");
            Press(Get<Control>(main, "btnLiveMapStop"));
            // Switches the receiver off so that the next Feed is read on the next start.
            Parser(main).PortEnabled = false;
            return Nodes(Get<Shape>(main, "_Shape"));
        }

        static List<Position> Nodes(Shape shape)
        {
            var nodes = new List<Position>();
            // A shape with no parts gives an empty list.
            if (shape.PartCount == 0) return nodes;
            // Reads only part 0, moving NodeIndex across it and taking each node's Position.
            shape.PartIndex = 0;
            for (int i = 0; i < shape.NodeCount; i++) { shape.NodeIndex = i; nodes.Add(shape.Position); }
            return nodes;
        }

        static List<IDrawObject> ObjectsOn(Map map, string layerName)
        {
            Layer layer = map.Layers.GetByName(layerName);
            var found = new List<IDrawObject>();
            IDrawObject o;
            // Walks the map's objects from index 1 until GetByIndex gives null; a layer that does
            // not exist yields an empty list.
            for (int i = 1; (o = map.GetByIndex(i)) != null; i++) if (layer != null && layer.IsObjectOnLayer(o)) found.Add(o);
            return found;
        }

        /// <summary>
        /// The default tolerance is 5 cm; the failure message shows both positions and the distance
        /// between them.
        /// </summary>
        static void Near(Position expected, Position actual, double metres = 0.05) =>
            Assert.True(expected.Distance(actual, DistanceMethod.Vincenty) < metres,
                $"{actual.Latitude},{actual.Longitude} is {expected.Distance(actual, DistanceMethod.Vincenty):0.000} m from {expected.Latitude},{expected.Longitude}");

        // A picture as ZenlaTo's own drawing code makes it (NorthIndicator, Compass, GoToArrow).
        static Image Drawn(string type, params object[] args) =>
            (Image)typeof(frmMain).Assembly.GetType(type).GetMethods().Single(m => m.Name.StartsWith("Draw")).Invoke(null, args);

        // Share of pixels that differ (1 when the sizes differ).
        static double Difference(Image a, Image b)
        {
            // Any null image or size mismatch counts as fully different.
            if (a == null || b == null || a.Size != b.Size) return 1;
            using (var x = new Bitmap(a)) using (var y = new Bitmap(b))
            {
                int differ = 0;
                for (int i = 0; i < x.Width; i++)
                    for (int j = 0; j < x.Height; j++)
                        if (x.GetPixel(i, j) != y.GetPixel(i, j)) differ++;
                // E.g. 50 differing pixels out of 100×100 gives 0.005, which is under the 0.01
                // limits used below.
                return differ / (double)(x.Width * x.Height);
            }
        }

        static void Close(frmMain main)
        {
            // The port is switched off before the window closes, so the parser stops feeding the
            // form.
            Parser(main).PortEnabled = false;
            main.Close();
            main.Dispose();
        }

        // ---- the jobs ----

        [Fact]
        public void GpsSetup_StartShowsTheFixesStopClosesThePortAndThePortIsSaved()
        {
            // The last fix is 20 m east with heading 90, and its values are the ones read back
            // below.
            Fix last = F(0, 20, 90);
            var shown = new Dictionary<string, string>();
            Image compass = null;
            ComStatus receiving = null;
            int[] bars = null;
            // Start on COM 3 at 4800, read until the last fix is shown, Stop.
            gpsSetup = f =>
            {
                Field<ComboBox>(f, "ddPort").SelectedItem = "COM 3";
                Field<ComboBox>(f, "ddBaudRate").SelectedItem = "4800";
                Field<Button>(f, "bStart").PerformClick();
                // The longitude label shows the value rounded to 6 places, so a match means the
                // last of the three fixes has been shown.
                Assert.True(PumpUntil(() => Field<Label>(f, "lblLongitude").Text == Math.Round(last.At.Longitude, 6).ToString()));
                foreach (string name in new[] { "lblLatLabel", "lblLatitude", "lblLongitude", "lblAltSea", "lblSpeed", "lblHeading", "lblPDOP", "lblSatellites", "lComStatus" })
                    shown[name] = Field<Label>(f, name).Text;
                // Progress values of satellite bars 1 to 12, expected to equal each PRN's SNR, 25
                // to 80.
                bars = Enumerable.Range(1, 12).Select(i => Field<ProgressBar>(f, "pbSat" + i).Value).ToArray();
                compass = Field<PictureBox>(f, "pbCompass").Image;
                // Captured while the port is open, so port and baud can be checked after Stop.
                receiving = Parser(f).GetComStatus();
                Assert.False(Field<Button>(f, "bStart").Enabled);
                Field<Button>(f, "bStop").PerformClick();
                Assert.Equal("Port not opened", Field<Label>(f, "lComStatus").Text);
            };
            Run(main =>
            {
                S.LiveShowPosition = true;
                Feed(F(0, 0, 90), F(0, 10, 90), last);
                // Opens Tools > GPS modally; gpsSetup runs inside it, so by the time this returns
                // the receiver has been started and stopped.
                ZenlaToApp.Click(main, "miSetupGPS");
                Assert.Equal("Idle", Get<Label>(main, "lblGPSStatus").Text);
                Assert.False(Parser(main).GetComStatus().ValidNmea);
                // Meanwhile the map (Draw mode, as started) marked the position of each fix.
                var marker = (MapShape)ObjectsOn(MapOf(main), "_CurrentPosition").Single();
                Assert.Equal(last.At, Nodes(marker.Shape).Single(), new Comparer());
                // Shown as northing/easting in the default grid (UTM zone 56 south) when set so.
                S.PositionDisplay = "Grid";
                Feed(last);
                gpsSetup = f =>
                {
                    Field<Button>(f, "bStart").PerformClick();
                    Assert.True(PumpUntil(() => Field<Label>(f, "lblLongitude").Text != ""));
                    // Label texts joined with spaces, compared whole against the grid northing and
                    // easting below.
                    shown["grid"] = Field<Label>(f, "lblLatLabel").Text + " " + Field<Label>(f, "lblLatitude").Text + " " + Field<Label>(f, "lblLongLabel").Text + " " + Field<Label>(f, "lblLongitude").Text;
                    Field<Button>(f, "bStop").PerformClick();
                };
                ZenlaToApp.Click(main, "miSetupGPS");
            });
            Assert.Equal("Lat:", shown["lblLatLabel"]);
            Assert.Equal(Math.Round(last.At.Latitude, 6).ToString(), shown["lblLatitude"]);
            // 9.7 knots × 1.852 = 17.9644 km/h, shown as 17.96.
            Assert.Equal("123.4 metres", shown["lblAltSea"]);
            Assert.Equal("17.96 km/h", shown["lblSpeed"]);
            Assert.Equal("90", shown["lblHeading"]);
            Assert.Equal("1.8", shown["lblPDOP"]);
            Assert.Equal("GPS Connected!", shown["lComStatus"]);
            Assert.Equal("Satellites (12):", shown["lblSatellites"]);
            Assert.Equal(Enumerable.Range(1, 12).Select(prn => 20 + 5 * prn), bars);
            // The compass card for heading 90, drawn by the program's own code with false as its
            // last argument, may differ in under 1% of pixels.
            Assert.True(Difference(compass, Drawn("ZenlaTo.Lib.Compass", 90.0, compass.Width, compass.Height, false)) < 0.01);
            Assert.Equal(3, receiving.ComPort);
            Assert.Equal(4800, receiving.BaudRate);
            // A copy converted to the UTM grid gives the northing and easting expected, rounded to
            // 2 places.
            Position grid = last.At.Copy();
            grid.Grid = Grid.UTM_AMG_84;
            Assert.Equal($"North: {Math.Round(grid.Northing, 2)} East: {Math.Round(grid.Easting, 2)}", shown["grid"]);
            // The choice is kept for Live Start and written to Settings.xml.
            Assert.Equal("COM 3", S.GPSPort);
            Assert.Equal("4800", S.GPSBaud);
            string xml = File.ReadAllText(settingsFile);
            Assert.Contains("<GPSPort>COM 3</GPSPort>", xml);
            Assert.Contains("<GPSBaud>4800</GPSBaud>", xml);
        }

        [Fact]
        public void LiveMapping_StartsTheGpsMapsByDistanceShowsTheSettingsAndContinuesTheLastObject()
        {
            // Port "COM 2" is expected to open as ComPort 2 when Live Start starts the receiver.
            S.GPSPort = "COM 2";       // as frmGPSSetup stores a port
            S.GPSBaud = "4800";
            S.LiveAddPointMode = "Auto";
            S.LiveAutoPointMode = "Distance";
            S.LiveAutoPointDistanceValue = 10;
            S.LiveAutoPointTime = false;
            S.LiveOffset = 0;
            S.LiveZoomToObject = false;
            S.LiveShowPosition = S.LiveCenterOnPosition = S.LiveRotateMapForDirection = true;
            S.LiveShowNorth = S.LiveShowSpeed = S.ShowScale = S.GPSShowActivityIndicator = true;
            S.LiveContinueObject = true;
            // North-east, 6 m a fix: a node on the first fix, then every 12 m.
            Fix[] track = Enumerable.Range(0, 7).Select(i => F(6 * i * Math.Sqrt(0.5), 6 * i * Math.Sqrt(0.5), 45)).ToArray();
            var modals = Run(main =>
            {
                Map map = MapOf(main);
                PictureBox activity = Get<PictureBox>(main, "pbGPSActivityIndicator");
                Image idle = activity.Image;
                List<Position> first = MapTrack(main, true, track);
                // With a 10 m distance, fix 1 at 6 m adds nothing, fix 2 at 12 m adds a node, and
                // so on, which gives nodes at fixes 0, 2, 4 and 6.
                Assert.Equal(new[] { 0, 2, 4, 6 }.Select(i => track[i].At), first, new Comparer());
                Assert.Equal(2, Parser(main).GetComStatus().ComPort);
                Assert.Equal("Idle", Get<Label>(main, "lblGPSStatus").Text);
                Assert.False(Field<bool>(main, "_LiveMapOn"));
                // What follows the settings, after the last fix:
                List<IDrawObject> marker = ObjectsOn(map, "_CurrentPosition");
                Assert.Single(marker);
                Assert.Equal(track.Last().At, Nodes(((MapShape)marker[0]).Shape).Single(), new Comparer());
                // Centring on the position puts the last fix within 100 m of the map's middle
                // pixel.
                Near(track.Last().At, map.Point2Position(new GpsViewNET.Point(map.Width / 2, map.Height / 2)), 100);
                // Rotating for direction turns the map by the last heading, 45.
                Assert.Equal(45, map.Rotation);
                PictureBox north = Get<PictureBox>(main, "pbNorthArrow");
                Assert.True(Get<Panel>(main, "pnlNorthIndicator").Visible);
                Assert.True(Difference(north.Image, Drawn("ZenlaTo.Lib.NorthIndicator", 45.0, north.Width, north.Height)) < 0.01);
                Assert.Equal("Speed: 17.96 km/h", Get<Label>(main, "lblSpeed").Text);
                // A scale text such as "20 m", "1.5 km" or "2 km".
                Assert.Matches(@"^\d+(\.\d)? k?m$", Get<Label>(main, "lblScale").Text);
                Assert.True(activity.Visible);
                Assert.True(PumpUntil(() => activity.Image != idle, 3000));   // the indicator timer's picture

                // Start again: the GPS is asked for again, and the shape goes on from its last node.
                continueLast = DialogResult.Yes;
                List<Position> continued = MapTrack(main, false, track);
                // The continued shape keeps its four nodes and gets the same four again from the
                // repeated track.
                Assert.Equal(first.Concat(first), continued, new Comparer());
            });
            // Each Start with the receiver idle asks once, so two runs give two questions.
            Assert.Equal(2, modals.Count(m => m.Text.StartsWith("Start GPS now?")));
            // Only the second run is asked whether to continue.
            Assert.Single(modals, m => m.Text == "Continue last map object?");
            Assert.DoesNotContain(modals, m => m.Text.Contains("No GPS") || m.Text.Contains("format"));
        }

        [Fact]
        public void Waypoint_DropsAPrefixedLabelThenAnIconOnTheNextFixIntoAWaypointLayer()
        {
            // Prompt for a label, create labels, pick the waypoint layer automatically, and add a
            // number to the prefix.
            S.WayPointLabelPrompt = S.WayPointCreateLabels = S.WaypointAutoSelectLayer = S.WaypointAutoAddIncrement = true;
            S.LiveZoomToObject = false;
            // Thirty fixes, 6 m apart heading north, so the receiver is still running while both
            // waypoints are taken.
            Fix[] track = Enumerable.Range(0, 30).Select(i => F(6 * i, 0, 0)).ToArray();
            var modals = Run(main =>
            {
                Map map = MapOf(main);
                ZenlaToApp.Click(main, "miLayerNew");
                ZenlaToApp.Click(main, "miModeLive");
                Feed(track);
                var handled = new List<Position>();
                Parser(main).OnGpsFix += f => handled.Add(f.Position);
                // Flagged before the GPS runs: it drops on the first fix.
                Press(Get<Control>(main, "btnWayPoint"));
                Press(Get<Control>(main, "btnLiveMapStart"));
                MenuItem layer = null;
                // Waits until a Layers menu item whose text starts with "Way Points " appears, the
                // layer the first waypoint created.
                Assert.True(PumpUntil(() => (layer = Get<MenuItem>(main, "miLayerMain").MenuItems.Cast<MenuItem>().FirstOrDefault(i => i.Text.StartsWith("Way Points "))) != null));
                var label = (MapLabel)ObjectsOn(map, layer.Text).Single();
                Assert.Equal("Gate 1", label.Text);   // counted with itself
                Near(track[0].At, label.Position);
                Assert.Equal("Gate", S.WaypointPrefix);
                // The layer that was current before the waypoint stays selected in the Layers
                // menu.
                Assert.Equal("GpsJobs " + layers, MenuItemUtils.GetSelectedMenuItemText(Get<MenuItem>(main, "miLayerMain")));
                // As an icon, without the prompt, into the same layer.
                S.WayPointCreateLabels = S.WayPointLabelPrompt = false;
                // The index that the next fix to be handled will take, the one the icon is
                // expected on.
                int pressedAt = handled.Count;
                Press(Get<Control>(main, "btnWayPoint"));
                Assert.True(PumpUntil(() => ObjectsOn(map, layer.Text).Count == 2));
                var icon = (MapShape)ObjectsOn(map, layer.Text)[1];
                // The icon is expected at the first fix handled after the press.
                Near(handled[pressedAt], Nodes(icon.Shape).Single());
                Assert.NotNull(icon.NodeTemplate);
            });
            // The second waypoint, with the prompt turned off, must not open the prefix dialog
            // again.
            Assert.Single(modals, m => m.Form?.GetType().Name == "frmWaypointPrefixAndLayerSelector");
        }

        [Fact]
        public void Compass_ShowsThePositionSpeedBearingAndAltitudeOfEachFix()
        {
            // Thirty fixes stepping 5 m north and 3 m east each, all with heading 30.
            Fix[] track = Enumerable.Range(0, 30).Select(i => F(5 * i, 3 * i, 30)).ToArray();
            // Starts the receiver and leaves it running after the setup dialog closes, so fixes
            // keep coming in Compass mode.
            gpsSetup = f => Field<Button>(f, "bStart").PerformClick();   // started, left running
            Run(main =>
            {
                Feed(track);
                Position last = null;
                int inCompass = 0;
                // Keeps the last position and counts the fixes handled while the compass panel is
                // visible.
                Parser(main).OnGpsFix += f => { last = f.Position; inCompass += Get<Panel>(main, "pnlCompass").Visible ? 1 : 0; };
                ZenlaToApp.Click(main, "miSetupGPS");
                PictureBox indicator = Get<PictureBox>(main, "pbCompassGPSActivityIndicator");
                Image idle = indicator.Image;
                ZenlaToApp.Click(main, "miModeCompass");
                Assert.True(Get<Panel>(main, "pnlCompass").Visible);
                // Two fixes in compass mode make sure the labels show a compass-mode fix; the
                // indicator must also have changed its picture.
                Assert.True(PumpUntil(() => inCompass >= 2 && indicator.Image != idle));
                Assert.Equal(Math.Round(last.Latitude, 6).ToString(), Get<Label>(main, "lblCompassLat").Text);
                Assert.Equal(Math.Round(last.Longitude, 6).ToString(), Get<Label>(main, "lblCompassLong").Text);
                Assert.Equal("123.4 metres", Get<Label>(main, "lblCompassAltitude").Text);
                Assert.Equal("Speed: 17.96 km/h", Get<Label>(main, "lblCompassSpeed").Text);
                Assert.Equal("30", Get<Label>(main, "lblCompassBearing").Text);
                PictureBox card = Get<PictureBox>(main, "pbCompass");
                // The card drawn for bearing 30, this time with true as its last argument.
                Assert.True(Difference(card.Image, Drawn("ZenlaTo.Lib.Compass", 30.0, card.Width, card.Height, true)) < 0.01);
            });
        }

        [Fact]
        public void GoTo_ShowsTheDistanceAndArrowToTheChosenLabelAndTheTickOnArrival()
        {
            S.WayPointLabelPrompt = false;
            S.WayPointCreateLabels = true;
            S.WaypointAutoAddIncrement = false;
            S.WaypointPrefix = "Gate";
            // Away north from the gate, back south, and on to 1.5 m and 0.6 m from it.
            Fix[] track = { F(20, 0, 0), F(40, 0, 0), F(40, 0, 180), F(20, 0, 180), F(1.5, 0, 180), F(0.6, 0, 180) };
            var seen = new List<(double metres, Image arrow)>();
            Run(main =>
            {
                // The point of interest: a waypoint dropped at the start (a label layer).
                ZenlaToApp.Click(main, "miModeLive");
                // A single fix at the start, where the waypoint "Gate" is dropped.
                Feed(F(0, 0, 0));
                Press(Get<Control>(main, "btnWayPoint"));
                Press(Get<Control>(main, "btnLiveMapStart"));
                MenuItem layer = null;
                Assert.True(PumpUntil(() => (layer = Get<MenuItem>(main, "miLayerMain").MenuItems.Cast<MenuItem>().FirstOrDefault(i => i.Text.StartsWith("Way Points "))) != null));
                // Selects the waypoint layer, whose labels the GoTo list is expected to offer.
                layer.PerformClick();
                ZenlaToApp.Click(main, "miModeGoTo");
                ComboBox poi = Get<ComboBox>(main, "cboPOI");
                // Without auto increment the label is just the prefix.
                Assert.Equal(new object[] { "Gate" }, poi.Items.Cast<object>());
                poi.SelectedIndex = 0;
                // The receiver started again through Tools > GPS for the walk.
                gpsSetup = f =>
                {
                    // Stops the running receiver so that the new track is read when it starts
                    // again.
                    Field<Button>(f, "bStop").PerformClick();
                    Feed(track);
                    Field<Button>(f, "bStart").PerformClick();
                };
                Func<int> fixes = CountFixes(Parser(main));
                Parser(main).OnGpsFix += f =>
                {
                    // Only 3-D fixes are recorded, one distance and arrow per GGA, which matches
                    // the six expected values.
                    if (f.FixType == 3)
                        seen.Add((double.Parse(Get<Label>(main, "lblPOIDistance").Text.Replace(" m", "")), Get<PictureBox>(main, "pbPOIArrow").Image));
                };
                ZenlaToApp.Click(main, "miSetupGPS");
                Assert.True(PumpUntil(() => fixes() >= track.Length));
                PictureBox box = Get<PictureBox>(main, "pbPOIArrow");
                Image Arrow(double bearing) => Drawn("ZenlaTo.GoToArrow", bearing, box.Width, box.Height);
                Image tick = Get<ImageList>(main, "imageListMain").Images[3];
                // Distances to the gate at each fix, rounded to 0.1 m.
                Assert.Equal(new[] { 20, 40, 40, 20, 1.5, 0.6 }, seen.Select(x => Math.Round(x.metres, 1)));
                // Relative to the heading: behind while walking away, ahead while coming back.
                foreach (var (metres, arrow) in seen.Take(2)) Assert.True(Difference(arrow, Arrow(180)) < 0.02);
                foreach (var (metres, arrow) in seen.Skip(2).Take(3)) Assert.True(Difference(arrow, Arrow(0)) < 0.02);
                // At 0.6 m the arrow box is expected to show image 3 of imageListMain, pixel for
                // pixel; at 1.5 m it still shows an arrow.
                Assert.Equal(0, Difference(seen.Last().arrow, tick));
            });
        }

        [Fact]
        public void GpsLog_WritesEachFixToACsvUnderTheMapsPathUntilStop()
        {
            // Logging is on before the receiver starts.
            S.LiveLogGPS = true;
            Fix[] track = { F(0, 0, 0), F(6, 0, 0), F(12, 0, 0) };
            string folder = Path.Combine(ZenlaToApp.MapsDir, "GPS Log");
            string[] before = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
            var handled = new List<Position>();
            Run(main =>
            {
                Feed(track);
                Parser(main).OnGpsFix += f => handled.Add(f.Position);
                gpsSetup = f =>
                {
                    Field<Button>(f, "bStart").PerformClick();
                    // GGA fixes carry altitude 123.4; waiting for three of them means the whole
                    // track was handled before Stop.
                    Assert.True(PumpUntil(() => handled.Count(p => p.Altitude(0) == 123.4) >= track.Length));
                    Field<Button>(f, "bStop").PerformClick();
                };
                ZenlaToApp.Click(main, "miSetupGPS");
            });
            // Exactly one new log file is expected from this run.
            string log = Directory.GetFiles(folder, "GPS Log *.csv").Except(before).Single();
            string[][] lines = File.ReadAllLines(log).Select(l => l.Split(',')).ToArray();
            // One CSV line per handled fix, in the same order.
            Assert.Equal(handled.Count, lines.Length);
            for (int i = 0; i < lines.Length; i++)
            {
                // Latitude and longitude must match to 9 decimal places.
                Assert.Equal(handled[i].Latitude, double.Parse(lines[i][0]), 9);
                Assert.Equal(handled[i].Longitude, double.Parse(lines[i][1]), 9);
                // The altitude is compared as text, as the program writes it.
                Assert.Equal(handled[i].Altitude(0).ToString(), lines[i][2]);
            }
            Near(track.Last().At, handled.Last());
        }

        // ---- the rules ----

        [Fact]
        public void LiveAutoAddPoint_ByDirectionAcrossNorthAndByTime()
        {
            S.LiveAddPointMode = "Auto";
            S.LiveOffset = 0;
            S.LiveContinueObject = false;
            S.LiveZoomToObject = false;
            Run(main =>
            {
                // A change of 10 degrees or more since the last node, measured the short way round.
                S.LiveAutoPointMode = "Direction";
                S.LiveAutoPointDirectionValue = 10;
                S.LiveAutoPointTime = false;
                // Changes measured from the last node: 350 to 355 is 5, no node; 350 to 2 is 12
                // across north, node; from 2, headings 358, 4 and 9 differ by 4, 2 and 7, no node;
                // 14 differs by 12, node, so nodes at turns 0, 2 and 6.
                double[] headings = { 350, 355, 2, 358, 4, 9, 14 };
                Fix[] turns = headings.Select((h, i) => F(6 * i, 0, h)).ToArray();
                Assert.Equal(new[] { turns[0], turns[2], turns[6] }.Select(f => f.At), MapTrack(main, true, turns), new Comparer());
                // With the time rule on every 1 s, every fix adds a node, even standing still.
                S.LiveAutoPointDirectionValue = 90;
                S.LiveAutoPointTime = true;
                S.LiveAutoPointTimeValue = 1;
                Fix[] still = Enumerable.Repeat(F(0, 0, 0), 5).ToArray();
                int nodes = MapTrack(main, true, still).Count;
                // Every fix handled while mapping is expected to add one node.
                Assert.Equal(mappedFixes, nodes);
            });
        }

        [Fact]
        public void LiveManualAddPoint_ATapAddsOneNodeAtTheNextFix()
        {
            S.LiveAddPointMode = "Manual";
            S.LiveOffset = 0;
            S.LiveContinueObject = false;
            Fix[] track = Enumerable.Range(0, 5).Select(i => F(6 * i, 0, 0)).ToArray();
            Run(main =>
            {
                Map map = MapOf(main);
                bool tapped = false;
                List<Position> nodes = MapTrack(main, true, track, f =>
                {
                    // Taps once, on the fix within 0.5 m of track[2].
                    if (tapped || f.Position.Distance(track[2].At, DistanceMethod.Vincenty) > 0.5) return;
                    tapped = true;
                    Call(map, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                });
                // The tap adds a single node, at the fix after the one it came on.
                Assert.Equal(new[] { track[3].At }, nodes, new Comparer());
            });
        }

        [Fact]
        public void LiveOffset_MovesNodesSquareToTheHeadingRightOrLeftInMetresOrFeet()
        {
            S.LiveAddPointMode = "Auto";
            S.LiveAutoPointMode = "Distance";
            S.LiveAutoPointDistanceValue = 5;
            S.LiveAutoPointTime = false;
            S.LiveContinueObject = false;
            S.LiveShowPosition = S.LiveShowOffsetPosition = true;
            S.LiveOffset = 3;
            // Two fixes heading east, 6 m apart; with a 5 m distance each adds a node.
            Fix[] east = { F(0, 0, 90), F(0, 6, 90) };
            Run(main =>
            {
                // Right of an eastward heading is due south (180) and left is due north (0); 3
                // feet is 0.9144 m in U.S. units.
                foreach (var (system, side, metres, bearing) in new[] { ("Metric", "Right", 3.0, 180.0), ("Metric", "Left", 3.0, 0.0), ("U.S.", "Right", 0.9144, 180.0) })
                {
                    S.MeasurementSystem = system;
                    S.LiveOffsetOrientation = side;
                    List<Position> nodes = MapTrack(main, true, east);
                    Assert.Equal(2, nodes.Count);
                    for (int i = 0; i < 2; i++)
                    {
                        Assert.Equal(metres, east[i].At.Distance(nodes[i], DistanceMethod.Vincenty), 2);
                        // Brings the bearing error into −180..180, e.g. 179.8 against 180 gives
                        // (−0.2 + 540) % 360 − 180 = −0.2.
                        Assert.InRange((east[i].At.Bearing(nodes[i], DistanceMethod.Vincenty) - bearing + 540) % 360 - 180, -0.5, 0.5);
                    }
                    // The receiver's place (blue) and the offset place (red) are both marked.
                    Assert.Equal(2, ObjectsOn(MapOf(main), "_CurrentPosition").Count);
                }
            });
        }

        [Fact]
        public void GpsStatus_ConnectedWithoutFixReceivingWithFixIdleWhenTheDataStops()
        {
            var statuses = new List<string>();
            var modals = Run(main =>
            {
                Label status = Get<Label>(main, "lblGPSStatus");
                // Records each status text only when it differs from the last one recorded.
                status.TextChanged += (s, e) => { if (statuses.LastOrDefault() != status.Text) statuses.Add(status.Text); };
                ZenlaToApp.Click(main, "miModeLive");
                // Two fixes without position first, then two real fixes.
                Feed(null, null, F(0, 0, 0), F(6, 0, 0));
                Press(Get<Control>(main, "btnLiveMapStart"));
                // 3 s without data: lost, and the receiver port is switched off.
                Assert.True(PumpUntil(() => statuses.LastOrDefault() == "Idle" && statuses.Count > 1, 8000));
                Assert.False(Parser(main).GetComStatus().ValidNmea);
                // A second Start asks again, because the receiver was switched off.
                Press(Get<Control>(main, "btnLiveMapStart"));
            });
            // Connected while fixes have no position, Receiving with a position, Idle once the
            // data stops.
            Assert.Equal(new[] { "Connected", "Receiving", "Idle" }, statuses);
            // One question for each of the two presses.
            Assert.Equal(2, modals.Count(m => m.Text.StartsWith("Start GPS now?")));
        }

        class Comparer : IEqualityComparer<Position>
        {
            /// <summary>
            /// Positions within 5 cm count as equal.
            /// </summary>
            public bool Equals(Position a, Position b) => a.Distance(b, DistanceMethod.Vincenty) < 0.05;
            /// <summary>
            /// The same hash for every position, so equality is always decided by Equals; positions
            /// this close could otherwise hash apart.
            /// </summary>
            public int GetHashCode(Position p) => 0;
        }
    }
}
