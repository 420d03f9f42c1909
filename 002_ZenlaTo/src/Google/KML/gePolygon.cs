/*
 * Models a KML Polygon as one outer boundary plus any number of holes. ToKML writes altitudeMode,
 * then the outer boundary, then each inner boundary in list order. FromKML fills the same fields
 * from a subtree reader and gives each boundary its own subtree. It does not read altitudeMode.
 */
using System.Collections.Generic;
using System.Xml;

namespace Google.KML
{
    public class gePolygon : geGeometry
    {
        public geAltitudeModeEnum AltitudeMode;
        public geOuterBoundaryIs OuterBoundaryIs;
        public List<geInnerBoundaryIs> InnerBoundaries = new List<geInnerBoundaryIs>();

        public gePolygon(geOuterBoundaryIs outerBoundaryIs)
        {
            OuterBoundaryIs = outerBoundaryIs;
        }
        public gePolygon() {}

        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("Polygon");

            if (ID != null)
                kml.WriteAttributeString("id", ID);

            kml.WriteElementString("altitudeMode", AltitudeMode.ToString());
            // OuterBoundaryIs must be set before writing, because the parameterless constructor
            // leaves it null.
            OuterBoundaryIs.ToKML(kml);
            foreach (geInnerBoundaryIs innerBoundaryIs in InnerBoundaries)
                innerBoundaryIs.ToKML(kml);

            kml.WriteEndElement();
        }

        /// <summary>
        /// Reads until the reader ends, so pass a subtree reader. Each boundary gets its own
        /// subtree.
        /// </summary>
        public gePolygon FromKML(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "outerBoundaryIs")
                        this.OuterBoundaryIs = new geOuterBoundaryIs().FromKML(reader.ReadSubtree());

                    if (reader.Name == "innerBoundaryIs")
                        this.InnerBoundaries.Add(new geInnerBoundaryIs().FromKML(reader.ReadSubtree()));
                }
            }

            return this;
        }
    }
}
