using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// Drawing style of a point placemark's icon.
    /// </summary>
    public class geIconStyle : geColorStyle
    {
        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("IconStyle");

            if (ID != null)
                kml.WriteAttributeString("id", ID);

            base.ToKML(kml);

            kml.WriteEndElement();
        }
    }
}
