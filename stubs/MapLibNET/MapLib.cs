// Stand-in for the MapLibNET library (not available): builds georeferenced map data for a bitmap
// and writes it as a .MapLib file. The file format is this stand-in's own plain XML; Load reads it
// back for the GpsViewNET stand-in's Map.Merge, so the format is kept in this one file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace MapLibNET
{
    /// <summary>
    /// Collects calibration points for bitmaps in memory and round-trips them through XML.
    /// NewMapData adds a zMapData to the library's list. SetScale keeps up to three position/pixel
    /// pairs whose halves are both non-null. Save writes one MapData element per entry and one
    /// Scale element per pair: grid fields when Grid is above zero, datum latitude/longitude
    /// otherwise. Load rebuilds the list and chooses between the two by whether a Grid attribute is
    /// present.
    /// </summary>
    public class zPoint
    {
        public int X, Y;
        public zPoint(int x, int y) { X = x; Y = y; }
    }

    /// <summary>A calibration coordinate: Datum + latitude/longitude, or Grid + Zone + easting/northing.</summary>
    public class zPosition
    {
        public short Datum, Grid;
        public string Zone = "";
        public double Latitude, Longitude, Northing, Easting;

        public void SetLatitudeDMS(double deg, double min, double sec, string hemisphere)
        {
            Latitude = (deg + min / 60 + sec / 3600) * (hemisphere == "South" ? -1 : 1);
        }

        public void SetLongitudeDMS(double deg, double min, double sec, string hemisphere)
        {
            Longitude = (deg + min / 60 + sec / 3600) * (hemisphere == "West" ? -1 : 1);
        }
    }

    public class zMapData
    {
        public string Name, BitmapPath;
        public readonly List<KeyValuePair<zPosition, zPoint>> Scale = new List<KeyValuePair<zPosition, zPoint>>();

        public void SetScale(zPosition p1, zPoint px1, zPosition p2, zPoint px2, zPosition p3, zPoint px3)
        {
            Scale.Clear();
            foreach (var pair in new[] { new KeyValuePair<zPosition, zPoint>(p1, px1), new KeyValuePair<zPosition, zPoint>(p2, px2), new KeyValuePair<zPosition, zPoint>(p3, px3) })
                if (pair.Key != null && pair.Value != null) Scale.Add(pair);
        }
    }

    public class zMapLib
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        readonly List<zMapData> _MapData = new List<zMapData>();

        public zMapData NewMapData(string bitmapPath, string name)
        {
            var md = new zMapData { BitmapPath = bitmapPath, Name = name };
            _MapData.Add(md);
            return md;
        }

        /// <summary>Writes the map data as XML; bitmap paths are stored relative to the .MapLib.</summary>
        public void Save(string mapLibPath)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(mapLibPath));
            using (var w = new XmlTextWriter(mapLibPath, System.Text.Encoding.UTF8) { Formatting = Formatting.Indented })
            {
                w.WriteStartElement("MapLib");
                foreach (zMapData md in _MapData)
                {
                    string bmp = Path.GetFullPath(md.BitmapPath);
                    w.WriteStartElement("MapData");
                    w.WriteAttributeString("Name", md.Name);
                    w.WriteAttributeString("Bitmap", bmp.StartsWith(dir + Path.DirectorySeparatorChar) ? bmp.Substring(dir.Length + 1) : bmp);
                    foreach (var pair in md.Scale)
                    {
                        zPosition p = pair.Key;
                        w.WriteStartElement("Scale");
                        w.WriteAttributeString("X", pair.Value.X.ToString(Inv));
                        w.WriteAttributeString("Y", pair.Value.Y.ToString(Inv));
                        if (p.Grid > 0)
                        {
                            w.WriteAttributeString("Grid", p.Grid.ToString(Inv));
                            w.WriteAttributeString("Zone", p.Zone);
                            w.WriteAttributeString("Easting", p.Easting.ToString("R", Inv));
                            w.WriteAttributeString("Northing", p.Northing.ToString("R", Inv));
                        }
                        else
                        {
                            w.WriteAttributeString("Datum", p.Datum.ToString(Inv));
                            w.WriteAttributeString("Latitude", p.Latitude.ToString("R", Inv));
                            w.WriteAttributeString("Longitude", p.Longitude.ToString("R", Inv));
                        }
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
        }

        /// <summary>Reads a .MapLib written by Save; bitmap paths come back absolute.</summary>
        public static List<zMapData> Load(string mapLibPath)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(mapLibPath));
            var list = new List<zMapData>();
            var doc = new XmlDocument();
            doc.Load(mapLibPath);
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("MapData"))
            {
                var md = new zMapData { Name = e.GetAttribute("Name"), BitmapPath = Path.Combine(dir, e.GetAttribute("Bitmap")) };
                foreach (XmlElement s in e.SelectNodes("Scale"))
                {
                    var p = new zPosition();
                    if (s.HasAttribute("Grid"))
                    {
                        p.Grid = short.Parse(s.GetAttribute("Grid"), Inv);
                        p.Zone = s.GetAttribute("Zone");
                        p.Easting = double.Parse(s.GetAttribute("Easting"), Inv);
                        p.Northing = double.Parse(s.GetAttribute("Northing"), Inv);
                    }
                    else
                    {
                        p.Datum = short.Parse(s.GetAttribute("Datum"), Inv);
                        p.Latitude = double.Parse(s.GetAttribute("Latitude"), Inv);
                        p.Longitude = double.Parse(s.GetAttribute("Longitude"), Inv);
                    }
                    md.Scale.Add(new KeyValuePair<zPosition, zPoint>(p, new zPoint(int.Parse(s.GetAttribute("X"), Inv), int.Parse(s.GetAttribute("Y"), Inv))));
                }
                list.Add(md);
            }
            return list;
        }

        public void Close() { _MapData.Clear(); }
    }
}
