// Stand-in for the GpsToolsNET library (not available): the licence holder. The key is accepted
// and ignored.
namespace GpsToolsNET
{
    public class License
    {
        public string LicenseKey
        {
            set { }
        }
    }
}
