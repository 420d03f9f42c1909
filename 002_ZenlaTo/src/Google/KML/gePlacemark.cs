using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// A feature with a geometry. A single geometry is kept in Geometry and a MultiGeometry in
    /// MultiGeometry; the reader never fills both.
    /// </summary>
    public class gePlacemark : geFeature
    {
        public geGeometry Geometry;
        /// <summary>
        /// Never null; empty unless the placemark has a MultiGeometry.
        /// </summary>
        public geMultiGeometry MultiGeometry = new geMultiGeometry();

        /// <summary>
        /// A placemark holds one geometry: Geometry when it is set, otherwise the MultiGeometry
        /// if it has any geometries.
        /// </summary>
        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("Placemark");

            if (ID != null)
                kml.WriteAttributeString("id", ID);

            base.ToKML(kml);

            if (Geometry != null)
                Geometry.ToKML(kml);
            else if (MultiGeometry.Geometries.Count > 0)
                MultiGeometry.ToKML(kml);

            kml.WriteEndElement();
        }

        /// <summary>
        /// Reads until the reader ends, so pass a subtree reader. Each geometry gets its own
        /// subtree.
        /// </summary>
        public gePlacemark FromKML(geFolder folder, XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "name")
                        this.Name = reader.ReadString();

                    if (reader.Name == "Point")
                        this.Geometry = new gePoint().FromKML(reader.ReadSubtree());

                    if (reader.Name == "LineString")
                        this.Geometry = new geLineString().FromKML(reader.ReadSubtree());

                    if (reader.Name == "Polygon")
                        this.Geometry = new gePolygon().FromKML(reader.ReadSubtree());

                    if (reader.Name == "MultiGeometry")
                        this.MultiGeometry.FromKML(reader.ReadSubtree());
                }
            }

            return this;
        }
    }
}
