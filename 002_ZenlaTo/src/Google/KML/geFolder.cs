/*
 * Writes a folder as a KML Folder element holding its id, its inherited container content and its
 * placemarks, and fills a folder from a reader by taking the name and parsing each Placemark
 * subtree.
 */
using System.Collections.Generic;
using System.Xml;
using Google.KML;

namespace Google.KML
{
    public class geFolder : geContainer
    {
        public List<gePlacemark> Placemarks = new List<gePlacemark>();

        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("Folder");

            if (this.ID != null)
                kml.WriteAttributeString("id", this.ID);

            // Container content is written before the placemarks, so it comes first inside Folder.
            base.ToKML(kml);
            foreach (gePlacemark placemark in Placemarks)
                placemark.ToKML(kml);

            kml.WriteEndElement();
        }

        public geFolder FromKML(geDocument document, XmlReader reader)
        {
            // Loops until the reader is exhausted, with no stop at the Folder end tag.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "name")
                        this.Name = reader.ReadInnerXml();

                    if (reader.Name == "Placemark")
                        this.Placemarks.Add(new gePlacemark().FromKML(this, reader.ReadSubtree()));
                }
            }

            return this;
        }
    }
}
