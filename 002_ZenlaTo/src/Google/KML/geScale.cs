 using System.Xml;

namespace Google.KML
{
	/// Specifies the scale to be applied when drawing the model along the x, y, and z axes.
	public class geScale : geObject
	{
		public double x = 0 ;
		public double y = 0 ;
		public double z = 0 ;

		public override void ToKML(XmlTextWriter kml)
		{
			kml.WriteStartElement("Scale");
				// All three axes are always written, zero included.
				kml.WriteElementString("x", x.ToString(System.Globalization.CultureInfo.InvariantCulture));
				kml.WriteElementString("y", y.ToString(System.Globalization.CultureInfo.InvariantCulture));
				kml.WriteElementString("z", z.ToString(System.Globalization.CultureInfo.InvariantCulture));
			kml.WriteEndElement();
		}
	}
}
