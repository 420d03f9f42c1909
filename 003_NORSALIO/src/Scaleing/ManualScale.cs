/*
 * Scales pixel sizes from 96 DPI to the surface's DPI, truncating the result; at 144 DPI, 16
 * becomes 24.
 */
using System.Drawing;

namespace NORSALIO.Scaleing
{
	internal static class ManualScale
	{
		internal static int Height(Graphics g, int height)
		{
			return (int)(height * g.DpiY / 96);
		}
		internal static int Width(Graphics g, int width)
		{
			return (int)(width * g.DpiX / 96);
		}
		internal static Rectangle Rectangle(Graphics g, Rectangle r)
		{
			r.Height = Height(g, r.Height);
			r.Width = Width(g, r.Width);
			return r;
		}
	}
}
