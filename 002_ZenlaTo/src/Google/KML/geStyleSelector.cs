namespace Google.KML
{
	/// Container for all Style specification i.e. Style and StyleMap
	public abstract class geStyleSelector : geObject
	{
		/// <summary>
		/// Only subclasses can create one.
		/// </summary>
		protected geStyleSelector(){}		
	}
}
