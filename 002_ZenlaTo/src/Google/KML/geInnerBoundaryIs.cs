/*
 * Writes and reads a polygon's innerBoundaryIs element, which wraps one LinearRing; gePolygon
 * calls both and gives FromKML a subtree reader.
 */
using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// A hole in a polygon.
    /// </summary>
    public class geInnerBoundaryIs : geBoundaryIs
    {
        public geInnerBoundaryIs(geLinearRing linearRing): base(linearRing) { }
        public geInnerBoundaryIs() {}

        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("innerBoundaryIs");
            // LinearRing must be set before writing, because the parameterless constructor leaves
            // it null.
            LinearRing.ToKML(kml);
            kml.WriteEndElement();
        }

        public geInnerBoundaryIs FromKML(XmlReader reader)
        {
            while (reader.Read())
            {
                // If several LinearRing elements appear, the last one read is kept.
                if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "LinearRing"))
                    this.LinearRing = new geLinearRing().FromKML(reader.ReadSubtree());
            }

            return this;
        }
    }
}
