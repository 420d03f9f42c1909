using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaTo.Lib
{
    /// <summary>
    /// Draws a compass card turned to the heading, with a fixed mark at the top for the direction
    /// of travel.
    /// </summary>
    static class Compass
    {
        /// <summary>
        /// The card is turned by -heading, so north points up at heading 0 and to the left at
        /// heading 90. Any heading is accepted. With detail true (the large compass panel) the
        /// card has 10-degree ticks and the N/E/S/W letters; without, only the four cardinal
        /// ticks and the needle.
        /// </summary>
        public static Image Draw(double heading, int width, int height, bool detail)
        {
            width = Math.Max(1, width);
            height = Math.Max(1, height);
            Bitmap b = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.White);

                float cx = width / 2f;
                float cy = height / 2f;
                // The card is a circle even when the picture box is not square.
                float r = Math.Min(width, height) / 2f - 1;
                if (r < 1) return b;
                g.DrawEllipse(Pens.Black, cx - r, cy - r, 2 * r, 2 * r);

                // Ticks: every 10 degrees with detail (longer every 30), otherwise only every 90.
                int step = detail ? 10 : 90;
                for (int a = 0; a < 360; a += step)
                {
                    float len = (a % 90 == 0) ? r * 0.15f : (a % 30 == 0) ? r * 0.1f : r * 0.05f;
                    g.DrawLine(Pens.Black, OnCard(cx, cy, r, a - heading), OnCard(cx, cy, r - len, a - heading));
                }

                // Needle: red half to north, grey half to south.
                float half = r * 0.12f;
                PointF centreLeft = OnCard(cx, cy, half, 270 - heading);
                PointF centreRight = OnCard(cx, cy, half, 90 - heading);
                using (Brush red = new SolidBrush(Color.Red))
                {
                    g.FillPolygon(red, new PointF[] { OnCard(cx, cy, r * 0.7f, -heading), centreLeft, centreRight });
                }
                g.FillPolygon(Brushes.Gray, new PointF[] { OnCard(cx, cy, r * 0.7f, 180 - heading), centreLeft, centreRight });

                if (detail)
                {
                    string[] letters = { "N", "E", "S", "W" };
                    using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, r / 6f), FontStyle.Bold, GraphicsUnit.Pixel))
                    using (Brush red = new SolidBrush(Color.Red))
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            // Letters stay upright; only their place turns with the card.
                            PointF p = OnCard(cx, cy, r * 0.75f, i * 90 - heading);
                            SizeF s = g.MeasureString(letters[i], font);
                            g.DrawString(letters[i], font, i == 0 ? red : Brushes.Black, p.X - s.Width / 2, p.Y - s.Height / 2);
                        }
                    }
                }

                // Fixed heading mark: a small triangle at the top, pointing down into the card.
                float m = Math.Max(2f, r * 0.08f);
                g.FillPolygon(Brushes.Black, new PointF[] { new PointF(cx, cy - r + 2 * m), new PointF(cx - m, cy - r), new PointF(cx + m, cy - r) });
            }
            return b;
        }

        /// <summary>
        /// Point at distance radius from the centre at a screen angle (0 up, clockwise).
        /// </summary>
        private static PointF OnCard(float cx, float cy, float radius, double angle)
        {
            double rad = 2 * Math.PI * angle / 360;
            return new PointF(cx + radius * (float) Math.Sin(rad), cy - radius * (float) Math.Cos(rad));
        }
    }
}
