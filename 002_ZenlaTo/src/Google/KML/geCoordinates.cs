using System;
using System.Collections.Generic;
using System.Globalization;

namespace Google.KML
{
    /// <summary>
    /// One position. KML writes it as a "lon,lat,alt" tuple in the invariant culture.
    /// </summary>
    public class geCoordinates
    {
        public geAngle90 Latitude;
        public geAngle180 Longitude;
        /// <summary>
        /// 0 when the tuple has no altitude.
        /// </summary>
        public double Altitude;

        public geCoordinates(geAngle90 latitude, geAngle180 longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public override string ToString()
        {
            return Longitude.ToString() + "," + Latitude.ToString() + "," + Altitude.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The text of a coordinates element: the tuples separated by spaces.
        /// </summary>
        internal static string ToKML(List<geCoordinates> coordinates)
        {
            List<string> tuples = new List<string>();
            foreach (geCoordinates c in coordinates)
                tuples.Add(c.ToString());

            return string.Join(" ", tuples.ToArray());
        }

        /// <summary>
        /// Parses the text of a coordinates element: "lon,lat[,alt]" tuples separated by white
        /// space. Values out of range or not numbers throw.
        /// </summary>
        internal static List<geCoordinates> FromKML(string text)
        {
            List<geCoordinates> coordinates = new List<geCoordinates>();

            foreach (string tuple in text.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] values = tuple.Split(',');
                geCoordinates c = new geCoordinates(
                    new geAngle90(double.Parse(values[1], CultureInfo.InvariantCulture)),
                    new geAngle180(double.Parse(values[0], CultureInfo.InvariantCulture)));

                if (values.Length > 2)
                    c.Altitude = double.Parse(values[2], CultureInfo.InvariantCulture);

                coordinates.Add(c);
            }

            return coordinates;
        }
    }
}
