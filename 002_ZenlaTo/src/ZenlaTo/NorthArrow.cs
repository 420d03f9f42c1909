/*
 * Draws a compass dial on a new white bitmap the caller owns: a rim ellipse and one line from the
 * centre.
 */
using System;
using System.Drawing;

namespace ZenlaTo
{
    class NorthArrow
    {
        public NorthArrow()
        {}

        public static Bitmap Draw(double direction, int width, int height)
        {
            Bitmap b = new Bitmap(width, height);
            using Graphics g = Graphics.FromImage(b);
            using Pen pen = new Pen(Color.Black);
            g.Clear(Color.White);

            g.DrawEllipse(pen, 0, 0, width - 1, height - 1);
            // Direction 90 on a 100x100 image gives d=270 and an end at (0, 50), the left rim.
            double d = 360 - direction;

            int x0 = width / 2 + (int) (width / 2 * Math.Sin(2 * Math.PI * d / 360));
            // Y is subtracted because image y grows downward, so an angle of zero points up.
            int y0 = height / 2 - (int) (height / 2 * Math.Cos(2 * Math.PI * d / 360));

            g.DrawLine(pen, width / 2, height / 2, x0, y0);

            return b;
        }
    }
}
