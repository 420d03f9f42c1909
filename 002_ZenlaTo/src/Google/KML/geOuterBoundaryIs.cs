/*
 * Wraps a linear ring as a KML outerBoundaryIs element, writing the ring inside that tag and
 * reading the id attribute and ring back from a reader.
 */
using System;
using System.Xml;
using Google.KML;

namespace Google.KML
{
    public class geOuterBoundaryIs : geBoundaryIs
    {
        public geOuterBoundaryIs(geLinearRing linearRing): base(linearRing) { }
        public geOuterBoundaryIs() {}

        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("outerBoundaryIs");
            LinearRing.ToKML(kml);
            kml.WriteEndElement();
        }

        public geOuterBoundaryIs FromKML(XmlReader reader)
        {
            // Scans the whole reader, so each later LinearRing element replaces the one parsed
            // before it.
            while (reader.Read())
            {
                if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "outerBoundaryIs"))
                    this.ID = reader.GetAttribute("id");

                if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "LinearRing"))
                    this.LinearRing = new geLinearRing().FromKML(reader.ReadSubtree());
            }

            return this;
        }
    }
}
