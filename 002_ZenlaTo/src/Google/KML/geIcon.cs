/*
 * Writes an overlay image as an empty Icon element, carrying an id attribute only when ID is set.
 */
using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// The image of an overlay.
    /// </summary>
    public class geIcon : geObject
    {
        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("Icon");

            if (ID != null)
                kml.WriteAttributeString("id", ID);

            kml.WriteEndElement();
        }
    }
}
