using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// Drawing style of polygons: colour, and whether to fill and outline them.
    /// </summary>
    public class gePolyStyle : geColorStyle
    {
        public bool Fill = true;
        public bool Outline = true;

        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("PolyStyle");

            if (ID != null)
                kml.WriteAttributeString("id", ID);

            base.ToKML(kml);
            kml.WriteElementString("fill", Fill ? "1" : "0");
            kml.WriteElementString("outline", Outline ? "1" : "0");

            kml.WriteEndElement();
        }
    }
}
