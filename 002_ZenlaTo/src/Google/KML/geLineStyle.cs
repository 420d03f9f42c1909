 using System.Xml;

namespace Google.KML
{
	/// Specifies the drawing style (color, color mode, and line width) 
	/// for all line geometry. Line geometry includes the outlines of 
	/// outlined polygons and the extruded "tether" of Placemark icons 
	/// (if extrusion is enabled).
	/// http://earth.google.com/kml/kml_tags_21.html#linestyle
	public class geLineStyle : geColorStyle
	{
		public float Width = 1.0f;

		public override void ToKML(XmlTextWriter kml)
		{
			kml.WriteStartElement("LineStyle");
			kml.WriteAttributeString("id", this.ID) ;

			// Colour elements go inside LineStyle, so this must come between the start and end
			// tags.
			base.ToKML(kml);

			// The default width of 1 is left out.
			if(this.Width!=1.0f)
			{
				kml.WriteElementString("width", this.Width.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			
			kml.WriteEndElement() ;
		}
	}
}
