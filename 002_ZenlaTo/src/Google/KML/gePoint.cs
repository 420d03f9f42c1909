using System.Xml;

namespace Google.KML
{
    public class gePoint : geGeometry
    {
        public geCoordinates Coordinates;

        public gePoint(geCoordinates coordinates)
        {
            Coordinates = coordinates;
        }
        public gePoint() {}

        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("Point");

            if (ID != null)
                kml.WriteAttributeString("id", ID);

            kml.WriteElementString("coordinates", Coordinates.ToString());

            kml.WriteEndElement();
        }

        /// <summary>
        /// Reads until the reader ends, so pass a subtree reader. Only the first tuple of the
        /// coordinates is kept.
        /// </summary>
        public gePoint FromKML(XmlReader reader)
        {
            while (reader.Read())
            {
                if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "coordinates"))
                    this.Coordinates = geCoordinates.FromKML(reader.ReadString())[0];
            }

            return this;
        }
    }
}
