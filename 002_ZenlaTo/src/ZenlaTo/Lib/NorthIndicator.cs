using System;
using System.Drawing;

namespace ZenlaTo.Lib
{
    class NorthIndicator
    {
        public NorthIndicator()
        {
        }

        public static Bitmap Draw(double direction, int width, int height)
        {
            //set up the bitmap
            Bitmap indicator = new Bitmap(width, height);

            //set up the graphics object
            using Graphics g = Graphics.FromImage(indicator);
            using Pen pen = new Pen(Color.Black);

            //clear
            g.Clear(Color.White);
            // The size minus one keeps the outline inside the last pixel row and column.
            g.DrawEllipse(pen, 0, 0, width - 1, height - 1);

            //find the point on the edge on a projection of the direction wanted
            //360 - direction to get the rotation correct (GPS so 0 is north up and increase clocwise)
            double ArcAngle = 360 - direction;
            // Example: width 40 and direction 90 give ArcAngle 270 and sin -1, so endX is 0 and
            // endY is 20. The line points left, where north lies when heading east.
            int endX = width / 2 + (int)((width / 2) * (Math.Sin(2 * Math.PI * ArcAngle / 360)));
            int endY = height / 2 - (int)((height / 2) * (Math.Cos(2 * Math.PI * ArcAngle / 360)));

            //draw the line
            g.DrawLine(pen, width / 2, height / 2, endX, endY);

            return indicator;
        }
    }
}
