using System.Collections.Generic;
using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// Several geometries of one placemark.
    /// </summary>
    public class geMultiGeometry : geGeometry
    {
        public List<geGeometry> Geometries = new List<geGeometry>();

        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("MultiGeometry");

            if (ID != null)
                kml.WriteAttributeString("id", ID);

            foreach (geGeometry geometry in Geometries)
                geometry.ToKML(kml);

            kml.WriteEndElement();
        }

        /// <summary>
        /// Reads until the reader ends, so pass a subtree reader. Each Point, LineString and
        /// Polygon gets its own subtree. The geometries of a nested MultiGeometry are added to
        /// this list.
        /// </summary>
        public geMultiGeometry FromKML(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "Point")
                        this.Geometries.Add(new gePoint().FromKML(reader.ReadSubtree()));

                    if (reader.Name == "LineString")
                        this.Geometries.Add(new geLineString().FromKML(reader.ReadSubtree()));

                    if (reader.Name == "Polygon")
                        this.Geometries.Add(new gePolygon().FromKML(reader.ReadSubtree()));
                }
            }

            return this;
        }
    }
}
