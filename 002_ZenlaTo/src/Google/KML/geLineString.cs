/*
 * Holds a path of coordinates as a KML LineString. ToKML writes the altitude mode and then the
 * coordinate tuples. FromKML reads back only the coordinates, so AltitudeMode stays at its
 * default, clampToGround.
 */
using System.Collections.Generic;
using System.Xml;

namespace Google.KML
{
    public class geLineString : geGeometry
    {
        public geAltitudeModeEnum AltitudeMode;
        public List<geCoordinates> Coordinates = new List<geCoordinates>();

        public geLineString(List<geCoordinates> coordinates)
        {
            // The caller's list is kept, not copied, so later changes to it show in the output.
            Coordinates = coordinates;
        }
        public geLineString() {}

        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("LineString");

            if (ID != null)
                kml.WriteAttributeString("id", ID);

            // The enum member's name is the element text, for example relativeToGround.
            kml.WriteElementString("altitudeMode", AltitudeMode.ToString());
            kml.WriteElementString("coordinates", geCoordinates.ToKML(Coordinates));

            kml.WriteEndElement();
        }

        /// <summary>
        /// Reads until the reader ends, so pass a subtree reader.
        /// </summary>
        public geLineString FromKML(XmlReader reader)
        {
            while (reader.Read())
            {
                if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "coordinates"))
                    this.Coordinates = geCoordinates.FromKML(reader.ReadString());
            }

            return this;
        }
    }
}
