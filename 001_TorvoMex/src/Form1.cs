/*
 * Lets the user pick a map image, optionally prefill its corner coordinates from a sidecar file,
 * and write a MapLib calibration file beside the image. Selecting an image shows a preview if
 * asked to. It then offers to read a .gpm file, which fills the decimal-degree boxes, or a world
 * file, which fills the easting/northing boxes. Creating the map first makes a .bmp copy of any
 * non-.bmp image, then checks that the fields on the active tab are filled. One of two writers
 * then pairs pixel (0,0) with the north-west corner and pixel (width,height) with the south-east
 * corner, and saves the result. The handlers share state through the text boxes, the dialog's
 * FileName, txtImagePath.Text and pbImage.Image, whose presence decides where the image size is
 * read from. KeyPress handlers limit what can be typed into the coordinate boxes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace TorvoMex
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            // Builds the controls only. Both combo lists stay empty until Form1_Load fills them,
            // so SelectComboItem finds no match before the form has loaded.
            InitializeComponent();
        }

        private MapLibNET.zMapLib _MapLib = new MapLibNET.zMapLib();

        /// <summary>
        /// Picks the source image, shows it if asked to, and offers to prefill coordinates from a
        /// .gpm file and then from a world file. If both files exist and both are accepted, each
        /// fills its own tab and the easting/northing tab ends up selected.
        /// </summary>
        private void btnSelectImage_Click(object sender, EventArgs e)
        {
            // Get source image
            ofd.Filter = "All Supported Files (*.bmp; *.gif; *.jpg; *.tif)|*.bmp;*.jpg;*.jpeg;*.tiff;*.tif;*.gif|Bitmap Images (*.bmp)|*.bmp|Jpeg Images (*.jpg)|*.jpg;*.jpeg|Tiff Images (*.tiff)|*.tiff;*.tif|Gif Images (*.gif)|*.gif";

            // Only Cancel stops here; any other dialog result carries on with the chosen file.
            if (ofd.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            // Populate textbox with path
            txtImagePath.Text = ofd.FileName;

            // Get image size
            ImageHeader.GetSize(txtImagePath.Text);

            // Clear image and release the previous one incase there are file locks
            using (pbImage.Image) pbImage.Image = null;

            // Any exception from loading the preview or reading a sidecar file is reported here.
            // The path has already been written to txtImagePath, so it stays filled in even when
            // loading fails.
            try
            {
                // When unchecked, pbImage.Image stays null, and the map-creation step reads the
                // image size from the converted .bmp's header instead.
                if (cbShowImage.Checked)
                {
                    // Load the image
                    pbImage.Image = Image.FromFile(txtImagePath.Text);
                }

                // Fairport agMaps
                if (File.Exists(Path.ChangeExtension(txtImagePath.Text, ".gpm")))
                {
                    // The .gpm file must share the image's folder and base name, e.g.
                    // C:\maps\area.jpg pairs with C:\maps\area.gpm.
                    DialogResult dr = MessageBox.Show("Fairport co-ordinate file (.gpm) found.\nExtract co-ordinates from this file?", this.Text,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        ReadCoordsFromGPM(Path.ChangeExtension(txtImagePath.Text, ".gpm"));
                        // The .gpm values go into the decimal-degree boxes, so the
                        // latitude/longitude tab and its decimal page are brought forward. The
                        // datum is reset to index 0, which Form1_Load fills with "WGS 84".
                        tcDatumGrid.SelectedIndex = 0;
                        tcDegrees.SelectedIndex = 0;
                        cboDatum.SelectedIndex = 0;
                    }
                }

                // World file
                if (File.Exists(Path.ChangeExtension(txtImagePath.Text, ".jgw")) ||
                    File.Exists(Path.ChangeExtension(txtImagePath.Text, ".bpw")) ||
                    File.Exists(Path.ChangeExtension(txtImagePath.Text, ".tfw")))
                {
                    // Any one of the three world-file extensions triggers the prompt.
                    DialogResult dr = MessageBox.Show("World file found.\nExtract co-ordinates from this file?", this.Text,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        // Order of preference when several exist is .jgw, then .bpw, then .tfw.
                        string worldFile = Path.ChangeExtension(txtImagePath.Text, ".jgw");
                        if (!File.Exists(worldFile))
                        {
                            worldFile = Path.ChangeExtension(txtImagePath.Text, ".bpw");
                        }
                        if (!File.Exists(worldFile))
                        {
                            worldFile = Path.ChangeExtension(txtImagePath.Text, ".tfw");
                        }
                        ReadCoordsFromJGW(worldFile);
                        // The world file fills the easting/northing boxes, so that tab is shown.
                        tcDatumGrid.SelectedIndex = 1;
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Open image");
            }
        }

        /// <summary>
        /// Grabs the Easting and Northings from the JGW file
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        bool ReadCoordsFromJGW(string file)
        {
            // These stay at zero for any line the file lacks. A missing file therefore fills all
            // four boxes with 0, because the scales are zero too.
            double scaleX = 0;
            double scaleY = 0;
            double yOffSet = 0;
            double xOffSet = 0;

            // Line number
            int ln = 0;
            try
            {
                if (File.Exists(file))
                {
                    using StreamReader sr = new StreamReader(file);
                    string line = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (ln == 0)
                        {
                            scaleX = Double.Parse(line);
                        }
                        else if (ln == 1)
                        {
                            Double.Parse(line);
                        }
                        else if (ln == 2)
                        {
                            Double.Parse(line);
                        }
                        else if (ln == 3)
                        {
                            scaleY = Double.Parse(line);
                        }
                        else if (ln == 4)
                        {
                            // The top-left x becomes the West box and the top-left y the North
                            // box.
                            xOffSet = Double.Parse(line);
                        }
                        else if (ln == 5)
                        {
                            yOffSet = Double.Parse(line);
                        }

                        ln++;
                    }
                }

                tbENNorth.Text = yOffSet.ToString();
                tbENWest.Text = xOffSet.ToString();

                using Image image = Image.FromFile(txtImagePath.Text);
                // The far corners add scale times pixel count to the offsets. Example: scaleX 2,
                // scaleY -2, offsets 500000 and 6000000, image 1000x800 gives South 6000000 + (-2
                // x 800) = 5998400 and East 500000 + 2 x 1000 = 502000. The image is reopened from
                // disk and disposed straight away to get its size.
                tbENSouth.Text = Convert.ToString(yOffSet + (scaleY * image.Height));
                tbENEast.Text = Convert.ToString(xOffSet + (scaleX * image.Width));

                // The grid is set to "UTM AMG 84" by text. The zone is not read from the world
                // file, so txtZone must still be filled in by hand.
                SelectComboItem(cboGrid, "UTM AMG 84");
                return true;
            }
            catch (Exception exp)
            {
                // A parse failure partway leaves whatever boxes were already filled and returns
                // false. The caller still switches to the easting/northing tab.
                MessageBox.Show(this, "Get co-ords from file.\nErr: " + exp.Message, this.Text);
                return false;
            }
        }

        /// <summary>
        /// Selects a item by its string value if it matches in the combo box
        /// </summary>
        /// <param name="cbo"></param>
        /// <param name="item"></param>
        private void SelectComboItem(ComboBox cbo, string item)
        {
            // Finds the first item whose text matches exactly (case-sensitive) and selects it by
            // index. If nothing matches, the current selection is left unchanged.
            int cnt = 0;
            foreach (string sItem in cbo.Items)
            {
                if (sItem.Equals(item))
                {
                    cbo.SelectedIndex = cnt;
                    return;
                }
                cnt++;
            }
        }

        /// <summary>
        /// Do the MapLib dump for Long Lat
        /// </summary>
        /// <returns></returns>
        bool CreateMapLibLongLat()
        {
            // Builds three positions in the chosen datum from the active degree format, then
            // calibrates a new map entry with two of them. Each call creates its own zMapLib.
            MapLibNET.zMapLib MapLibFuncs = new MapLibNET.zMapLib();
            MapLibNET.zMapData md = null; // Our map data

            try
            {
                // Create two points and scale
                MapLibNET.zPoint pt1 = new MapLibNET.zPoint(0, 0);
                // pbImage.Image is only set when Show Image was checked at selection; otherwise
                // the size comes from the header of the .bmp that ConvertImageToBitmap wrote.
                Size size = pbImage.Image != null ? pbImage.Image.Size : ImageHeader.GetSize(Path.ChangeExtension(txtImagePath.Text, ".bmp"));
                // Pixel (0,0) is the top-left corner and (Width,Height) the bottom-right corner.
                // These are paired with the north-west and south-east coordinates respectively.
                MapLibNET.zPoint pt2 = new MapLibNET.zPoint(size.Width, size.Height);
                MapLibNET.zPoint pt3 = new MapLibNET.zPoint(0, size.Height);

                MapLibNET.zPosition latLonPoint1;
                MapLibNET.zPosition latLonPoint2;
                MapLibNET.zPosition latLonPoint3;

                latLonPoint1 = new MapLibNET.zPosition();
                // Datum numbers are the combo index plus one, e.g. "GDA 94" at index 10 is sent as
                // 11. Reordering or inserting items in Form1_Load shifts every number that
                // follows.
                latLonPoint1.Datum = (short)(cboDatum.SelectedIndex + 1);
                latLonPoint2 = new MapLibNET.zPosition();
                latLonPoint2.Datum = (short)(cboDatum.SelectedIndex + 1);
                latLonPoint3 = new MapLibNET.zPosition();
                latLonPoint3.Datum = (short)(cboDatum.SelectedIndex + 1);

                // The visible degree tab decides which set of boxes is read, even though the other
                // page may also hold values.
                if (tcDegrees.SelectedIndex == 0)
                {
                    /* Decimal Degrees */

                    latLonPoint1.Longitude = Double.Parse(tbDecDegNWLong.Text);
                    latLonPoint1.Latitude = Double.Parse(tbDecDegNWLat.Text);

                    latLonPoint2.Longitude = Double.Parse(tbDecDegSELong.Text);
                    latLonPoint2.Latitude = Double.Parse(tbDecDegSELat.Text);

                    latLonPoint3.Longitude = Double.Parse(tbDecDegNWLong.Text);
                    latLonPoint3.Latitude = Double.Parse(tbDecDegSELat.Text);
                }
                else
                {
                    /* DMS */
                    // North/South is the latitudes' hemisphere. Longitudes are east, as their boxes
                    // take no minus.
                    string hemisphere = rbNorth.Checked ? "North" : "South";

                    // Each Double.Parse reads one box, so an empty or malformed box throws and
                    // lands in the catch below. The one hemisphere choice is applied to both
                    // latitudes.
                    latLonPoint1.SetLongitudeDMS(Double.Parse(tbDegMinSecNWDegLong.Text), Double.Parse(tbDegMinSecNWMinLong.Text), Double.Parse(tbDegMinSecNWSecLong.Text), "East");
                    latLonPoint1.SetLatitudeDMS(Double.Parse(tbDegMinSecNWDegLat.Text), Double.Parse(tbDegMinSecNWMinLat.Text), Double.Parse(tbDegMinSecNWSecLat.Text), hemisphere);

                    latLonPoint2.SetLongitudeDMS(Double.Parse(tbDegMinSecSEDegLong.Text), Double.Parse(tbDegMinSecSEMinLong.Text), Double.Parse(tbDegMinSecSESecLong.Text), "East");
                    latLonPoint2.SetLatitudeDMS(Double.Parse(tbDegMinSecSEDegLat.Text), Double.Parse(tbDegMinSecSEMinLat.Text), Double.Parse(tbDegMinSecSESecLat.Text), hemisphere);

                    latLonPoint3.SetLongitudeDMS(Double.Parse(tbDegMinSecNWDegLong.Text), Double.Parse(tbDegMinSecNWMinLong.Text), Double.Parse(tbDegMinSecNWSecLong.Text), "East");
                    latLonPoint3.SetLatitudeDMS(Double.Parse(tbDegMinSecSEDegLat.Text), Double.Parse(tbDegMinSecSEMinLat.Text), Double.Parse(tbDegMinSecSESecLat.Text), hemisphere);
                }

                // Create map data then set its scale
                md = MapLibFuncs.NewMapData(Path.ChangeExtension(txtImagePath.Text, ".bmp"), Path.GetFileNameWithoutExtension(txtImagePath.Text));
                // Calibrates with the NW and SE pairs only; the two optional arguments are passed
                // as null.
                md.SetScale(latLonPoint1, pt1, latLonPoint2, pt2, null, null);

                // Writes e.g. C:\maps\area.MapLib next to the image, then closes the library.
                MapLibFuncs.Save(Path.ChangeExtension(txtImagePath.Text, ".MapLib"));
                MapLibFuncs.Close();

                return true;
            }
            catch (Exception exp)
            {
                // A failure anywhere, including a bad number, shows this message and returns
                // false. No .MapLib file is reported as created.
                MessageBox.Show("Unable to create Maplib file" + "\nError: " + exp.Message, this.Text);
            }

            return false;
        }

        /// <summary>
        /// Do the MapLib dump for Easting, Northing
        /// </summary>
        /// <returns></returns>
        bool CreateMapLibEastNorth()
        {
            // Same flow as CreateMapLibLongLat, but uses grid coordinates in the chosen grid and
            // zone instead of latitude and longitude.
            MapLibNET.zMapLib MapLibFuncs = new MapLibNET.zMapLib();
            MapLibNET.zMapData md = null; // Our map data

            try
            {
                // Create two points and scale
                MapLibNET.zPoint pt1 = new MapLibNET.zPoint(0, 0);
                Size size = pbImage.Image != null ? pbImage.Image.Size : ImageHeader.GetSize(Path.ChangeExtension(txtImagePath.Text, ".bmp"));
                MapLibNET.zPoint pt2 = new MapLibNET.zPoint(size.Width, size.Height);
                MapLibNET.zPoint pt3 = new MapLibNET.zPoint(0, size.Height);

                MapLibNET.zPosition gridPoint1;
                MapLibNET.zPosition gridPoint2;
                MapLibNET.zPosition gridPoint3;

                gridPoint1 = new MapLibNET.zPosition();
                // Grid numbers are the combo index plus one, e.g. "UTM AMG 84" at index 14 is sent
                // as 15, so the list order in Form1_Load must stay aligned with these numbers.
                gridPoint1.Grid = (short)(cboGrid.SelectedIndex + 1);
                gridPoint2 = new MapLibNET.zPosition();
                gridPoint2.Grid = (short)(cboGrid.SelectedIndex + 1);
                gridPoint3 = new MapLibNET.zPosition();
                gridPoint3.Grid = (short)(cboGrid.SelectedIndex + 1);

                // The top-left pixel takes North and West, and the bottom-right pixel takes South
                // and East. The zone text is passed through as typed.
                gridPoint1.Northing = Double.Parse(tbENNorth.Text);
                gridPoint1.Easting = Double.Parse(tbENWest.Text);
                gridPoint1.Zone = txtZone.Text;

                gridPoint2.Northing = Double.Parse(tbENSouth.Text);
                gridPoint2.Easting = Double.Parse(tbENEast.Text);
                gridPoint2.Zone = txtZone.Text;

                gridPoint3.Northing = Double.Parse(tbENSouth.Text);
                gridPoint3.Easting = Double.Parse(tbENWest.Text);
                gridPoint3.Zone = txtZone.Text;

                // Create map data then set its scale
                md = MapLibFuncs.NewMapData(Path.ChangeExtension(txtImagePath.Text, ".bmp"), Path.GetFileNameWithoutExtension(txtImagePath.Text));
                // Only the first two point pairs are used for calibration.
                md.SetScale(gridPoint1, pt1, gridPoint2, pt2, null, null);

                MapLibFuncs.Save(Path.ChangeExtension(txtImagePath.Text, ".MapLib"));
                MapLibFuncs.Close();

                return true;
            }
            catch (Exception exp)
            {
                MessageBox.Show("Unable to create Maplib file" + "\nError: " + exp.Message, this.Text);
            }

            return false;
        }

        /// <summary>
        /// Grabs coordinates from a Fairport GPM ASCII file
        /// </summary>
        /// <returns>True if successful</returns>
        bool ReadCoordsFromGPM(string file)
        {
            try
            {
                // A missing file returns false without a message.
                if (File.Exists(file))
                {
                    using StreamReader sr = new StreamReader(file);
                    string line = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        try
                        {
                            // A keyword counts anywhere in the line, at its start too. Checks run
                            // east, west, north, south, and the first match wins.
                            if (line.ToLower().IndexOf("east") >= 0)
                            {
                                // Takes the text after the first '=' and trims it, e.g. "East =
                                // 151.25" gives "151.25". With no '=' in the line, IndexOf gives
                                // -1, so the whole line is copied.
                                tbDecDegSELong.Text = line.Substring(line.IndexOf("=") + 1).Trim();
                            }
                            else if (line.ToLower().IndexOf("west") >= 0)
                            {
                                tbDecDegNWLong.Text = line.Substring(line.IndexOf("=") + 1).Trim();
                            }
                            else if (line.ToLower().IndexOf("north") >= 0)
                            {
                                tbDecDegNWLat.Text = line.Substring(line.IndexOf("=") + 1).Trim();
                            }
                            else if (line.ToLower().IndexOf("south") >= 0)
                            {
                                tbDecDegSELat.Text = line.Substring(line.IndexOf("=") + 1).Trim();
                            }
                        }
                        catch (Exception) { return false; }
                    }
                    // True once every line has been scanned, even if no keyword was found. Boxes
                    // without a matching line keep their old text.
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                MessageBox.Show(this, "Get co-ords from file.\nErr: " + exp.Message, this.Text);
                return false;
            }
        }

        private void llHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Starts an external process and passes it the link label's text as its argument.
            System.Diagnostics.Process.Start("IExplore", llHelp.Text);
        }

        /// <summary>
        /// Sets up the components lists
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Item order is significant: CreateMapLibLongLat sends the selected index plus one as
            // the datum number.
            cboDatum.Items.Add("WGS 84");
            cboDatum.Items.Add("ETRS 89");
            cboDatum.Items.Add("OSGB 36");
            cboDatum.Items.Add("CH 1903 PLUS");
            cboDatum.Items.Add("RT 90");
            cboDatum.Items.Add("IRELAND 65");
            cboDatum.Items.Add("FINLAND HAYFORD");
            cboDatum.Items.Add("LUREF");
            cboDatum.Items.Add("WGS 72");
            cboDatum.Items.Add("AGD 84");
            cboDatum.Items.Add("GDA 94");
            cboDatum.Items.Add("MGI");
            cboDatum.Items.Add("NZGD 49");
            cboDatum.Items.Add("NZGD 2000");
            cboDatum.Items.Add("NTF");
            cboDatum.Items.Add("BD 72");
            cboDatum.Items.Add("ED 50");
            cboDatum.Items.Add("DHDN RAUENBERG");
            cboDatum.Items.Add("NAD 83");
            cboDatum.Items.Add("NAD 27 US ALASKA");
            cboDatum.Items.Add("NAD 27 US EAST");
            cboDatum.Items.Add("NAD 27 US CONUS");
            cboDatum.Items.Add("NAD 27 US WEST");
            cboDatum.Items.Add("AMERSFOORT");
            cboDatum.Items.Add("ROME 40");
            cboDatum.Items.Add("NGO 48");
            cboDatum.Items.Add("ED 50 DENMARK");
            // Defaults to the first datum, so a selection always exists after loading.
            cboDatum.SelectedIndex = 0;

            // As with datums, the position in this list (plus one) is the grid number sent by
            // CreateMapLibEastNorth.
            cboGrid.Items.Add("UTM NORTH");
            cboGrid.Items.Add("UTM SOUTH");
            cboGrid.Items.Add("BRITISH GRID");
            cboGrid.Items.Add("IRISH GRID");
            cboGrid.Items.Add("IRISH GRID ITM");
            cboGrid.Items.Add("SWEDISH GRID");
            cboGrid.Items.Add("SWISS GRID");
            cboGrid.Items.Add("SWISS GRID LV95");
            cboGrid.Items.Add("FINNISH GRID ZONE 1");
            cboGrid.Items.Add("FINNISH GRID ZONE 2");
            cboGrid.Items.Add("FINNISH GRID ZONE 3");
            cboGrid.Items.Add("FINNISH GRID ZONE 4");
            cboGrid.Items.Add("UTM ETRS 89");
            cboGrid.Items.Add("LUXEMBOURG GRID");
            cboGrid.Items.Add("UTM AMG 84");
            cboGrid.Items.Add("UTM MGA 94");
            cboGrid.Items.Add("AUSTRIAN GRID M28");
            cboGrid.Items.Add("AUSTRIAN GRID M31");
            cboGrid.Items.Add("AUSTRIAN GRID M34");
            cboGrid.Items.Add("NZTM");
            cboGrid.Items.Add("NZMG");
            cboGrid.Items.Add("BELGIUM GRID");
            cboGrid.Items.Add("FRENCH GRID ZONE 1");
            cboGrid.Items.Add("FRENCH GRID ZONE 2");
            cboGrid.Items.Add("FRENCH GRID ZONE 3");
            cboGrid.Items.Add("FRENCH GRID ZONE 4");
            cboGrid.Items.Add("FRENCH GRID RGF 93");
            cboGrid.Items.Add("UTM ED 50");
            cboGrid.Items.Add("DHDN");
            cboGrid.Items.Add("SPCS 27");
            cboGrid.Items.Add("SPCS 83");
            cboGrid.Items.Add("UTM NAD 27");
            cboGrid.Items.Add("UTM NAD 83");
            cboGrid.Items.Add("DUTCH GRID");
            cboGrid.Items.Add("ITALIAN GRID ZONE 1");
            cboGrid.Items.Add("ITALIAN GRID ZONE 2");
            cboGrid.Items.Add("NORWEGIAN GRID ZONE 1");
            cboGrid.Items.Add("NORWEGIAN GRID ZONE 2");
            cboGrid.Items.Add("NORWEGIAN GRID ZONE 3");
            cboGrid.Items.Add("NORWEGIAN GRID ZONE 4");
            cboGrid.Items.Add("NORWEGIAN GRID ZONE 5");
            cboGrid.Items.Add("NORWEGIAN GRID ZONE 6");
            cboGrid.Items.Add("NORWEGIAN GRID ZONE 7");
            cboGrid.Items.Add("NORWEGIAN GRID ZONE 8");
            cboGrid.Items.Add("FRENCH GRID ZONE 2 ETENDU");
            cboGrid.Items.Add("FRENCH GRID GRAND CHAMP");
            cboGrid.Items.Add("UTM ED 50 DENMARK");
            cboGrid.Items.Add("SYSTEM 34");
            cboGrid.Items.Add("SYSTEM 45");
            cboGrid.Items.Add("SWEDEN LINKOPING");
            cboGrid.SelectedIndex = 0;
        }

        /// <summary>
        /// Create map - validates the fields and writes the MapLib file
        /// for the selected co-ordinate type.
        /// </summary>
        private void btnCreateMap_Click(object sender, EventArgs e)
        {
            // The check and the conversion use the dialog's FileName, while both MapLib writers
            // build their paths from txtImagePath.Text. These are the same unless the path box is
            // edited after selection.
            if (!File.Exists(ofd.FileName))
            {
                MessageBox.Show("Please select a valid image", this.Text);
                return;
            }

            // Before anything, create a new bitmap if not currently a bitmap
            if (!ConvertImageToBitmap(ofd.FileName))
            {
                // ConvertImageToBitmap has already shown its own message, so this returns
                // silently. The conversion runs before field validation, so a .bmp copy is written
                // even if the fields turn out to be incomplete.
                return;
            }

            bool hasErr = false;

            // Validation only checks that the boxes on the visible tab are non-empty. Whether the
            // numbers parse is found out later, inside the writers.
            int tabPage = tcDatumGrid.SelectedIndex;

            if (tabPage.Equals(0))
            {
                if (cboDatum.SelectedIndex == -1)
                {
                    hasErr = true;
                }

                int degPage = tcDegrees.SelectedIndex;

                if (degPage.Equals(0))
                {
                    // All four decimal-degree boxes are required.
                    if (tbDecDegNWLat.Text.Equals("") || tbDecDegNWLong.Text.Equals("") ||
                        tbDecDegSELat.Text.Equals("") || tbDecDegSELong.Text.Equals(""))
                    {
                        hasErr = true;
                    }
                }
                else
                {
                    if ((tbDegMinSecNWDegLat.Text.Equals("")) || (tbDegMinSecNWDegLong.Text.Equals("")) ||
                        (tbDegMinSecNWMinLat.Text.Equals("")) || (tbDegMinSecNWMinLong.Text.Equals("")) ||
                        (tbDegMinSecNWSecLat.Text.Equals("")) || (tbDegMinSecNWSecLong.Text.Equals("")) ||
                        (tbDegMinSecSEDegLat.Text.Equals("")) || (tbDegMinSecSEDegLong.Text.Equals("")) ||
                        (tbDegMinSecSEMinLat.Text.Equals("")) || (tbDegMinSecSEMinLong.Text.Equals("")) ||
                        (tbDegMinSecSESecLat.Text.Equals("")) || (tbDegMinSecSESecLong.Text.Equals("")))
                    {
                        hasErr = true;
                    }
                }
            }
            else if (tcDatumGrid.SelectedIndex.Equals(1))
            {
                // All four grid boxes and the zone are required. The grid combo is not checked
                // here.
                if (tbENEast.Text.Equals("") || (tbENNorth.Text.Equals("")) || (tbENSouth.Text.Equals("")) || (tbENWest.Text.Equals("")) || txtZone.Text.Equals(""))
                {
                    hasErr = true;
                }
            }


            if (hasErr)
            {
                MessageBox.Show("Please complete all fields.", this.Text);
                return;
            }



            // The writer chosen matches the tab just validated.
            if (tcDatumGrid.SelectedIndex == 0)
            {
                if (CreateMapLibLongLat())
                {
                    // The displayed path is built from the dialog's file, with "\" and ".MapLib"
                    // appended.
                    MessageBox.Show("Succesfully created: " + Path.GetDirectoryName(ofd.FileName) + "\\" + Path.GetFileNameWithoutExtension(ofd.FileName) + ".MapLib", this.Text);
                }
            }
            else
            {
                if (CreateMapLibEastNorth())
                {
                    MessageBox.Show("Succesfully created: " + Path.GetDirectoryName(ofd.FileName) + "\\" + Path.GetFileNameWithoutExtension(ofd.FileName) + ".MapLib", this.Text);
                }
            }
        }

        /// <summary>
        /// Makes sure a .bmp with the image's base name exists, because both writers register that
        /// file and may read its header for the size. Returns false after showing a message on
        /// failure.
        /// </summary>
        bool ConvertImageToBitmap(string filename)
        {
            try
            {
                // Most are already bmps. If the image is not actually a bitmap need to convert it
                if (!Path.GetExtension(filename).ToLower().Equals(".bmp"))
                {
                    using Bitmap source = new Bitmap(filename); // Create the image
                    // The extension test ignores case. For example photo.jpg is decoded and saved
                    // as photo.bmp in the same folder, while MAP.BMP is used as is.
                    source.Save(Path.ChangeExtension(filename, ".bmp"), System.Drawing.Imaging.ImageFormat.Bmp); // convert to a bitmap
                }
            }
            catch
            {
                // Any failure, such as an unreadable or undecodable file, ends up here.
                MessageBox.Show("Unable to convert image to Bitmap format", this.Text);
                return false;
            }

            return true;
        }

        // Check the character is a digit
        private bool NumericOnlyHandled(char c)
        {
            // Handled true swallows the key, so every non-digit but a control key (Backspace, Ctrl+C,
            // Ctrl+V...) is rejected.
            if (!Char.IsDigit(c) && !Char.IsControl(c))
            {
                return true;
            }
            return false;
        }

        // Check for numbers - preceding decimal place
        private bool NumericAndDecimalOnlyHandled(TextBox textBox, char c)
        {
            // Digits and control keys pass. A '.' passes only while the box has none, so typing '.'
            // into "12.5" is swallowed. Anything else is swallowed.
            if (!Char.IsDigit(c) && !Char.IsControl(c))
            {
                // A '.' is swallowed only when the box already contains one, so "12.5" cannot gain
                // a second point. Any other non-digit falls through to the else branch and is
                // swallowed.
                if (c.Equals('.'))
                {
                    if (textBox.Text.IndexOf('.') >= 0)
                    {
                        return true;
                    }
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
            return false;
        }

        // Check for numbers - preceding decimal and negative sign
        private bool NumericAndDecimalAndMinusOnlyHandled(TextBox textBox, char c)
        {
            // Digits and control keys pass. '.' and '-' each pass only while the box has none of
            // that character. Everything else is swallowed.
            if (!Char.IsDigit(c) && !Char.IsControl(c))
            {
                // This check looks only for an existing '.' anywhere in the text, not at the caret
                // position.
                if (c.Equals('.'))
                {
                    if (textBox.Text.IndexOf('.') >= 0)
                    {
                        return true;
                    }

                    return false;
                }
                else if (c.Equals('-'))
                {
                    // A '-' is accepted once and at any position, e.g. "12-" can be typed.
                    // Double.Parse then rejects it when the map is created.
                    if (textBox.Text.IndexOf('-') >= 0)
                    {
                        return true;
                    }

                    return false;
                }
            }
            else
            {
                return false;
            }
            // Reached only for a character that is neither a digit, a control key, '.' nor '-',
            // which is swallowed.
            return true;
        }

        // Decimal degrees
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Wired to the two decimal-degree longitude boxes, which therefore accept digits and
            // one '.', but no minus.
            e.Handled = NumericAndDecimalOnlyHandled(sender as TextBox, e.KeyChar);
        }

        // DMS Mins and Long Deg
        private void tbDegMinSecNWDegLat_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Wired to all four DMS minutes boxes and both DMS longitude-degree boxes, so only
            // whole numbers can be typed there.
            e.Handled = NumericOnlyHandled(e.KeyChar);
        }

        // DMS Secs
        private void tbDegMinSecNWSecLat_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Wired to all four DMS seconds boxes, which allow fractional seconds such as 12.5.
            e.Handled = NumericAndDecimalOnlyHandled(sender as TextBox, e.KeyChar);
        }

        private void tbDecDegNWLat_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Wired to the two decimal-degree latitude boxes, the only decimal-degree boxes that
            // accept '-'.
            e.Handled = NumericAndDecimalAndMinusOnlyHandled(sender as TextBox, e.KeyChar);
        }

        // DMS Lat Deg
        private void tbDegMinSecNWDegLat_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            // Wired to the two DMS latitude-degree boxes, which accept '.' and '-' as well as
            // digits.
            e.Handled = NumericAndDecimalAndMinusOnlyHandled(sender as TextBox, e.KeyChar);
        }

        // EastNorth
        private void tbENNorth_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Wired to all four easting/northing boxes. txtZone has no KeyPress handler, so any
            // character can be typed into it.
            e.Handled = NumericAndDecimalOnlyHandled(sender as TextBox, e.KeyChar);
        }
        private int _ImageWidth = 0;
        private int _ImageHeight = 0;
    }
}
