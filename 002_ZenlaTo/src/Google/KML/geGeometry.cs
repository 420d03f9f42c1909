namespace Google.KML
{
    /// <summary>
    /// Base for the geometries a placemark can hold.
    /// </summary>
    public abstract class geGeometry : geObject
    {
    }
}
