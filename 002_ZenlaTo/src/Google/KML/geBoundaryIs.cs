namespace Google.KML
{
    /// <summary>
    /// Base for the outer and inner boundaries of a polygon.
    /// </summary>
    public abstract class geBoundaryIs : geObject
    {
        public geLinearRing LinearRing;

        protected geBoundaryIs(geLinearRing linearRing)
        {
            LinearRing = linearRing;
        }
        protected geBoundaryIs() {}
    }
}
