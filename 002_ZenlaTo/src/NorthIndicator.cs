using System;

using System.Drawing;

class NorthIndicator
{
  public NorthIndicator(){}
  /// <summary>
  /// Draw the Bitmap iamge of the North symbol given the direction, width and height
  /// </summary>
  /// <param name="direction"></param>
  /// <param name="height"></param>
  /// <param name="width"></param>
  /// <returns></returns>
  public static Bitmap Draw(double direction, int width, int height)
  {
    Bitmap b = new Bitmap(width, height);
    using Graphics g = Graphics.FromImage(b);
    using Pen pen = new Pen(Color.Black);
    g.Clear(Color.White);
    g.DrawEllipse(pen, 0, 0, width - 1, height - 1);
    // The angle is mirrored, so a heading of 90 puts the line at 270 degrees, pointing left toward
    // north.
    double inverseDirection = (360.0 - direction);
    // For example, with width 100 and inverse direction 90, the end X is 50 + 50 = 100.
    int xEnd = (width / 2) + (int)((width / 2) * Math.Sin(2* Math.PI * inverseDirection / 360));
    // Y is subtracted because screen Y grows downward.
    int yEnd = (height / 2) - (int)((height / 2) * Math.Cos(2 * Math.PI * inverseDirection / 360));
    g.DrawLine(pen, width / 2, height / 2, xEnd, yEnd);
    
    return b;
  }
}
