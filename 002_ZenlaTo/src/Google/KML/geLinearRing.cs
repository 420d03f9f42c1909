using System.Collections.Generic;
using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// A ring of a polygon. The coordinates are written as given; nothing closes the ring.
    /// </summary>
    public class geLinearRing : geGeometry
    {
        public List<geCoordinates> Coordinates = new List<geCoordinates>();

        public geLinearRing(List<geCoordinates> coordinates)
        {
            Coordinates = coordinates;
        }
        public geLinearRing() {}

        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("LinearRing");

            if (ID != null)
                kml.WriteAttributeString("id", ID);

            kml.WriteElementString("coordinates", geCoordinates.ToKML(Coordinates));

            kml.WriteEndElement();
        }

        /// <summary>
        /// Reads until the reader ends, so pass a subtree reader.
        /// </summary>
        public geLinearRing FromKML(XmlReader reader)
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
