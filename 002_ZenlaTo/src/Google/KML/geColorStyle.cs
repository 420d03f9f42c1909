using System.Xml;

namespace Google.KML
{
    /// <summary>
    /// Base for the styles that have a colour.
    /// </summary>
    public abstract class geColorStyle : geObject
    {
        /// <summary>
        /// A field, so callers can set Color.SysColor in place.
        /// </summary>
        public geColor Color;

        /// <summary>
        /// Writes the color element inside the element the subclass has opened. An unset
        /// (empty) colour is left out, so the KML default applies.
        /// </summary>
        public override void ToKML(XmlTextWriter kml)
        {
            if (!Color.SysColor.IsEmpty)
                kml.WriteElementString("color", Color.ToKML());
        }
    }
}
