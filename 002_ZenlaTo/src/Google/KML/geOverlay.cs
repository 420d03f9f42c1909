 /*
  * Writes the child elements shared by all overlays after the base feature's output: color always,
  * drawOrder only when nonzero, and the icon only when set.
  */
 using System.Xml;

namespace Google.KML
{
	/// Common elements that pertain to all ground overlays 
	public abstract class geOverlay : geFeature
	{
		public geColor SysColor;
		public int DrawOrder;
		public geIcon Icon;

		public override void ToKML(XmlTextWriter kml)
		{
			base.ToKML(kml) ;

			kml.WriteElementString("color", SysColor.ToKML());

			if(DrawOrder!=0)
			{
				kml.WriteElementString("drawOrder",DrawOrder.ToString());
			}

			if(Icon!=null)
			{
				Icon.ToKML(kml);
			}
		}

		protected geOverlay() {}
	}
}
