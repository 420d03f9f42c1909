/*
 * Holds one latitude and longitude pair as doubles.
 */
namespace ZenlaTo.CropScout
{
    public class Coord
    {
        public double Lat;
        public double Long;

        public Coord()
        {
        }
    }
}
