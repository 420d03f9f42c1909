using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// A user-defined schema of a document.
    /// </summary>
    public class geSchema : geObject
    {
        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("Schema");

            if (ID != null)
                kml.WriteAttributeString("id", ID);

            kml.WriteEndElement();
        }
    }
}
