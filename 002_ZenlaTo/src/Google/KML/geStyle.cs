using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// A shared style, referenced from a feature's StyleUrl as "#" + id. Sub-styles left null
    /// are not written.
    /// </summary>
    public class geStyle : geStyleSelector
    {
        public geIconStyle IconStyle;
        public geLabelStyle LabelStyle;
        public geLineStyle LineStyle;
        public gePolyStyle PolyStyle;

        public geStyle(string id)
        {
            ID = id;
        }

        /// <summary>
        /// Sub-styles are written in the order the KML schema gives: Icon, Label, Line, Poly.
        /// </summary>
        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("Style");

            if (ID != null)
                kml.WriteAttributeString("id", ID);

            if (IconStyle != null)
                IconStyle.ToKML(kml);
            if (LabelStyle != null)
                LabelStyle.ToKML(kml);
            if (LineStyle != null)
                LineStyle.ToKML(kml);
            if (PolyStyle != null)
                PolyStyle.ToKML(kml);

            kml.WriteEndElement();
        }
    }
}
