using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaTo
{
    /// <summary>
    /// Draws the GoTo arrow: a circle with an arrow pointing at a bearing relative to the heading.
    /// </summary>
    static class GoToArrow
    {
        /// <summary>
        /// 0 points up and the angle increases clockwise. Any value is accepted: Sin and Cos give
        /// the same arrow for -90, 270 and 630.
        /// </summary>
        public static Image DrawArrow(double bearing, int width, int height)
        {
            width = Math.Max(1, width);
            height = Math.Max(1, height);
            Bitmap b = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.White);
                g.DrawEllipse(Pens.Black, 0, 0, width - 1, height - 1);

                float cx = width / 2f;
                float cy = height / 2f;
                float r = Math.Min(width, height) / 2f;
                // Unit vector of the bearing on screen (y grows downwards) and its right-hand
                // normal: bearing 90 gives (1, 0), pointing right.
                double rad = 2 * Math.PI * bearing / 360;
                float ux = (float) Math.Sin(rad);
                float uy = (float) -Math.Cos(rad);
                float nx = -uy;
                float ny = ux;

                float tip = r * 0.8f;
                float head = r * 0.5f;
                float half = r * 0.35f;
                PointF tipPoint = new PointF(cx + ux * tip, cy + uy * tip);
                PointF tailPoint = new PointF(cx - ux * tip, cy - uy * tip);
                PointF headBase = new PointF(tipPoint.X - ux * head, tipPoint.Y - uy * head);

                using (Pen shaft = new Pen(Color.DarkBlue, Math.Max(1f, r / 6f)))
                {
                    g.DrawLine(shaft, tailPoint, headBase);
                }
                PointF[] arrowHead =
                {
                    tipPoint,
                    new PointF(headBase.X + nx * half, headBase.Y + ny * half),
                    new PointF(headBase.X - nx * half, headBase.Y - ny * half)
                };
                using (Brush fill = new SolidBrush(Color.DarkBlue))
                {
                    g.FillPolygon(fill, arrowHead);
                }
            }
            return b;
        }
    }
}
