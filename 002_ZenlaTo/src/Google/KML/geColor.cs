using System.Drawing;

namespace Google.KML
{
    /// <summary>
    /// A colour. KML writes it as aabbggrr hex: alpha, blue, green, red.
    /// </summary>
    public struct geColor
    {
        public Color SysColor;

        public string ToKML()
        {
            return SysColor.A.ToString("x2") + SysColor.B.ToString("x2") + SysColor.G.ToString("x2") + SysColor.R.ToString("x2");
        }
    }
}
