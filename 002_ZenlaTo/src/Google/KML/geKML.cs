using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// A KML file: a document and the comments written before it.
    /// </summary>
    public class geKML
    {
        public List<string> Comments = new List<string>();

        private geDocument _document;

        public geKML() {}
        public geKML(geDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// Returns the file as UTF-8 bytes: the XML declaration, each comment as an XML comment,
        /// then the kml element holding the document. A comment must not contain "--" or end
        /// with "-".
        /// </summary>
        public byte[] ToKML()
        {
            MemoryStream stream = new MemoryStream();
            XmlTextWriter kml = new XmlTextWriter(stream, new UTF8Encoding(false));
            kml.Formatting = Formatting.Indented;

            kml.WriteStartDocument();
            foreach (string comment in Comments)
                kml.WriteComment(comment);

            kml.WriteStartElement("kml", "http://earth.google.com/kml/2.1");
            _document.ToKML(kml);
            kml.WriteEndElement();

            kml.WriteEndDocument();
            kml.Flush();

            return stream.ToArray();
        }

        /// <summary>
        /// Reads the file at path into a new geDocument. External entities and DTDs are not
        /// resolved.
        /// </summary>
        public geDocument FromKML(string path)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.XmlResolver = null;

            using (XmlReader reader = XmlReader.Create(path, settings))
            {
                return new geDocument().FromKML(reader);
            }
        }
    }
}
