using System.Collections.Generic;
using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// Base for the KML features (containers, placemarks and overlays).
    /// </summary>
    public abstract class geFeature : geObject
    {
        /// <summary>
        /// Never null; an empty name is not written.
        /// </summary>
        public string Name = "";
        public string StyleUrl;
        public List<geStyleSelector> StyleSelectors = new List<geStyleSelector>();

        /// <summary>
        /// Writes the feature content (name, styleUrl, then the style selectors) inside the
        /// element that the subclass has already opened.
        /// </summary>
        public override void ToKML(XmlTextWriter kml)
        {
            if (!string.IsNullOrEmpty(Name))
                kml.WriteElementString("name", Name);

            if (StyleUrl != null)
                kml.WriteElementString("styleUrl", StyleUrl);

            foreach (geStyleSelector styleSelector in StyleSelectors)
                styleSelector.ToKML(kml);
        }
    }
}
