/*
 * Writes a label style as a LabelStyle element holding its colour.
 */
using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// Drawing style of a placemark's name.
    /// </summary>
    public class geLabelStyle : geColorStyle
    {
        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("LabelStyle");

            // The id attribute must be written before the color child element.
            if (ID != null)
                kml.WriteAttributeString("id", ID);

            base.ToKML(kml);

            kml.WriteEndElement();
        }
    }
}
