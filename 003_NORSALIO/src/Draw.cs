/*
 * Static GDI+ helpers that fill or outline simple figures on a given Graphics: gradients made of
 * one-pixel strips, corner touch-ups, clipped frames, diamonds, triangles, squares, circles and
 * arrows. Each figure takes either a bounding rectangle or a centre point and size; the rectangle
 * forms compute the centre and hand it to the point forms. Every brush and pen is created and
 * disposed inside the call, so no state is kept between calls. ColorButton uses Gradient for its
 * gradient fill.
 */
using System.Drawing;
using NORSALIO.Scaleing;

namespace NORSALIO
{
	internal class Draw
	{
		/// <summary>
		/// Direction 0 changes colour from top to bottom, and any other value from left to right.
		/// Shape 0 draws rectangular strips, and any other value elliptical ones.
		/// </summary>
		internal static void Gradient(Graphics g, Rectangle r, Color start, Color end, int direction, int shape)
		{
			if (direction == 0) VerticalGradient(g, r, start, end, shape);
			else HorizontalGradient(g, r, start, end, shape);
		}
		private static void VerticalGradient(Graphics g, Rectangle r, Color start, Color end, int shape)
		{
			//качество градиента будет точно таким же, как и высота кнопки
			//шаг очень маленький, это вызывает увеличение количества вызовов на отрисовку, что сильно тормозит рисование
			float height = r.Height;

			// r.Height divided by its own float value is 1 for any positive height, so one strip
			// is drawn per row. A zero height draws nothing because the loop never runs.
			float stepY = r.Height / height;
			float red = start.R;
			// The per-row change of each channel. From red 255 to 0 over 51 rows, stepR is -255 /
			// 51 = -5, so red reaches 0 on the last row.
			float stepR = (end.R - start.R) / height;
			float green = start.G;
			float stepG = (end.G - start.G) / height;
			float blue = start.B;
			float stepB = (end.B - start.B) / height;

			// Strips start at x 0 and y 0 of the Graphics, so only the rectangle's width and
			// height are used, not its location.
			for (int y = 0; y < r.Height; y += (int)stepY)
			{
				if (shape == 0)
				{
					using SolidBrush brush = new SolidBrush(Color.FromArgb((int)red, (int)green, (int)blue));
					g.FillRectangle(brush,
						0,
						y,
						r.Width,
						(int)stepY);
				}
				else
				{
					using SolidBrush brush = new SolidBrush(Color.FromArgb((int)red, (int)green, (int)blue));
					// The elliptical form fills a one-pixel-high ellipse across the full width on
					// each row.
					g.FillEllipse(brush,
						0,
						y,
						r.Width,
						(int)stepY);
				}
				// A channel stops changing once it reaches or passes its end value, and a zero
				// step never moves it. Each channel is truncated to int when the brush is built.
				if (stepR > 0 && red < end.R || stepR < 0 && red > end.R)
				{
					red += stepR;
				}
				if (stepG > 0 && green < end.G || stepG < 0 && green > end.G)
				{
					green += stepG;
				}
				if (stepB > 0 && blue < end.B || stepB < 0 && blue > end.B)
				{
					blue += stepB;
				}
			}
		}
		private static void HorizontalGradient(Graphics g, Rectangle r, Color start, Color end, int shape)
		{

			//качество градиента будет точно таким же, как и ширина кнопки
			//шаг очень маленький, это вызывает увеличение количества вызовов на отрисовку, что сильно тормозит рисование
			float width = r.Width;

			// Mirrors the vertical form: one strip per column, with each channel moving by its
			// difference divided by the width.
			float stepX = r.Width / width;
			float red = start.R;
			float stepR = (end.R - start.R) / width;
			float green = start.G;
			float stepG = (end.G - start.G) / width;
			float blue = start.B;
			float stepB = (end.B - start.B) / width;

			for (int x = 0; x < r.Width; x += (int)stepX)
			{
				if (shape == 0)
				{
					using SolidBrush brush = new SolidBrush(Color.FromArgb((int)red, (int)green, (int)blue));
					g.FillRectangle(brush,
						x,
						0,
						(int)stepX,
						r.Height);
				}
				else
				{
					using SolidBrush brush = new SolidBrush(Color.FromArgb((int)red, (int)green, (int)blue));
					g.FillEllipse(brush,
						x,
						0,
						(int)stepX,
						r.Height);
				}
				if (stepR > 0 && red < end.R || stepR < 0 && red > end.R)
				{
					red += stepR;
				}
				if (stepG > 0 && green < end.G || stepG < 0 && green > end.G)
				{
					green += stepG;
				}
				if (stepB > 0 && blue < end.B || stepB < 0 && blue > end.B)
				{
					blue += stepB;
				}
			}
		}
		/// <summary>
		/// Softens the chosen corners. The corner pixel and its two edge neighbours are drawn with
		/// the pen in backColor, and the pixel diagonally inside is filled with borderColor. Right
		/// and Bottom are exclusive, so Right - 1 and Bottom - 1 are the last column and row.
		/// </summary>
		internal static void RoundEdge(Graphics g, Rectangle rct, Color backColor, Color borderColor, bool leftTop, bool rightTop, bool leftBottom, bool rightBottom)
		{
			using Pen pen = new Pen(backColor);
			using SolidBrush brush = new SolidBrush(borderColor);

			if (leftTop)
			{
				g.DrawLine(pen, rct.Left, rct.Top, rct.Left + 1, rct.Top);
				g.DrawLine(pen, rct.Left, rct.Top, rct.Left, rct.Top + 1);
				g.FillRectangle(brush, rct.Left + 1, rct.Top + 1, 1, 1);
			}
			if (rightTop)
			{
				g.DrawLine(pen, rct.Right - 2, rct.Top, rct.Right - 1, rct.Top);
				g.DrawLine(pen, rct.Right - 1, rct.Top, rct.Right - 1, rct.Top + 1);
				g.FillRectangle(brush, rct.Right - 2, rct.Top + 1, 1, 1);
			}
			if (leftBottom)
			{
				g.DrawLine(pen, rct.Left, rct.Bottom - 1, rct.Left + 1, rct.Bottom - 1);
				g.DrawLine(pen, rct.Left, rct.Bottom - 2, rct.Left, rct.Bottom - 1);
				g.FillRectangle(brush, rct.Left + 1, rct.Bottom - 2, 1, 1);
			}
			if (rightBottom)
			{
				g.DrawLine(pen, rct.Right - 2, rct.Bottom - 1, rct.Right - 1, rct.Bottom - 1);
				g.DrawLine(pen, rct.Right - 1, rct.Bottom - 2, rct.Right - 1, rct.Bottom - 1);
				g.FillRectangle(brush, rct.Right - 2, rct.Bottom - 2, 1, 1);
			}
		}
		/// <summary>
		/// Draws the four edges of a one-pixel frame, each stopping one pixel short of the corners,
		/// so the corner pixels stay unpainted.
		/// </summary>
		internal static void ClippedEdge(Graphics g, Rectangle rct, Color color)
		{
			using Pen pen = new Pen(color);
			g.DrawLine(pen, rct.Left + 1, rct.Top, rct.Right - 2, rct.Top);
			g.DrawLine(pen, rct.Left, rct.Top + 1, rct.Left, rct.Bottom - 2);
			g.DrawLine(pen, rct.Left + 1, rct.Bottom - 1, rct.Right - 2, rct.Bottom - 1);
			g.DrawLine(pen, rct.Right - 1, rct.Top + 1, rct.Right - 1, rct.Bottom - 2);
		}
		internal static void Diamond(Graphics g, Rectangle rct, Color color, bool showBorder, Color borderColor)
		{
			int xCenter = (rct.Right + rct.Left) / 2;
			int yCenter = (rct.Bottom + rct.Top) / 2;
			DiamondAtPoint(g, new Point(xCenter, yCenter), new Size(rct.Width, rct.Height), color, showBorder, borderColor);
		}
		/// <summary>
		/// The vertices sit at the midpoints of the four sides of a box centred on point. Point
		/// (10, 10) with size 7 by 7 gives top 7, left 7, right 14 and bottom 14, since 7 / 2
		/// truncates to 3.
		/// </summary>
		internal static void DiamondAtPoint(Graphics g, Point point, Size size, Color color, bool showBorder, Color borderColor)
		{
			int top = point.Y - size.Height / 2;
			int left = point.X - size.Width / 2;
			int right = left + size.Width;
			int bottom = top + size.Height;

			Point[] dmd = new Point[4];
			dmd[0] = new Point(point.X, top);
			dmd[1] = new Point(right, point.Y);
			dmd[2] = new Point(point.X, bottom);
			dmd[3] = new Point(left, point.Y);

			using (SolidBrush brush = new SolidBrush(color)) g.FillPolygon(brush, dmd);

			if (showBorder) using (Pen pen = new Pen(borderColor)) g.DrawPolygon(pen, dmd);
		}
		/// <summary>
		/// drawDirection 1 points right, 2 left, 3 up and 4 down; any other value leaves all three
		/// points at (0, 0).
		/// </summary>
		internal static void Triangle(Graphics g, Rectangle rct, Color color, int drawDirection)
		{
			Point[] tri = new Point[3];
			switch (drawDirection)
			{
				case 1:
					tri[0] = new Point(rct.X, rct.Y);
					tri[1] = new Point(rct.X + rct.Width, rct.Y + rct.Height / 2);
					tri[2] = new Point(rct.X, rct.Y + rct.Height);
					break;
				case 2:
					tri[0] = new Point(rct.X + rct.Width, rct.Y);
					tri[1] = new Point(rct.X, rct.Y + rct.Height / 2);
					tri[2] = new Point(rct.X + rct.Width, rct.Y + rct.Height);
					break;
				case 3:
					tri[0] = new Point(rct.X + rct.Width / 2, rct.Y);
					tri[1] = new Point(rct.X, rct.Y + rct.Height);
					tri[2] = new Point(rct.X + rct.Width, rct.Y + rct.Height);
					break;
				case 4:
					tri[0] = new Point(rct.X + rct.Width, rct.Y);
					tri[1] = new Point(rct.X, rct.Y);
					tri[2] = new Point(rct.X + rct.Width / 2, rct.Y + rct.Height);
					break;
			}
			using (SolidBrush brush = new SolidBrush(color)) g.FillPolygon(brush, tri);
		}
		/// <summary>
		/// Apex at the top centre, with the base along the bottom edge of the box centred on point.
		/// </summary>
		internal static void TriangleAtPoint(Graphics g, Point point, Size size, Color color, bool showBorder, Color borderColor)
		{
			int top = point.Y - size.Height / 2;
			int left = point.X - size.Width / 2;
			int right = left + size.Width;
			int bottom = top + size.Height;

			Point[] tri = new Point[3];
			tri[0] = new Point(point.X, top);
			tri[1] = new Point(left, bottom);
			tri[2] = new Point(right, bottom);

			using (SolidBrush brush = new SolidBrush(color)) g.FillPolygon(brush, tri);

			if (showBorder) using (Pen pen = new Pen(borderColor)) g.DrawPolygon(pen, tri);
		}
		internal static void Square(Graphics g, Rectangle rct, Color color, bool showBorder, Color borderColor)
		{
			// The centre uses integer halves and the point form rebuilds the box from it. A
			// rectangle at X 0 with width 5 keeps X 0: the centre is 2, and the left edge is 2 - 2
			// = 0.
			int xCenter = (rct.Right + rct.Left) / 2;
			int yCenter = (rct.Bottom + rct.Top) / 2;
			SquareAtPoint(g, new Point(xCenter, yCenter), new Size(rct.Width, rct.Height), color, showBorder, borderColor);
		}
		internal static void SquareAtPoint(Graphics g, Point point, Size size, Color color, bool showBorder, Color borderColor)
		{
			Rectangle square = new Rectangle(point.X - size.Width / 2, point.Y - size.Height / 2, size.Width, size.Height);
			using (SolidBrush brush = new SolidBrush(color)) g.FillRectangle(brush, square);
			if (showBorder)
			{
				// A GDI+ outline covers one pixel more than the fill, so the border reaches one
				// pixel past the filled area on the right and bottom.
				using (Pen pen = new Pen(borderColor)) g.DrawRectangle(pen, square);
			}
		}
		internal static void Circle(Graphics g, Rectangle rct, Color color, bool showBorder, Color borderColor)
		{
			int xCenter = (rct.Right + rct.Left) / 2;
			int yCenter = (rct.Bottom + rct.Top) / 2;
			CircleAtPoint(g, new Point(xCenter, yCenter), new Size(rct.Width, rct.Height), color, showBorder, borderColor);
		}
		internal static void CircleAtPoint(Graphics g, Point point, Size size, Color color, bool showBorder, Color borderColor)
		{
			Rectangle circle = new Rectangle(point.X - size.Width / 2, point.Y - size.Height / 2, size.Width, size.Height);
			using (SolidBrush brush = new SolidBrush(color)) g.FillEllipse(brush, circle);
			if (showBorder)
			{
				using (Pen pen = new Pen(borderColor)) g.DrawEllipse(pen, circle);
			}
		}
		/// <summary>
		/// drawDirection 2 points left and 4 points down, each as an eight-point polygon whose last
		/// point repeats the first. Any other value leaves every point at (0, 0).
		/// </summary>
		internal static void Arrow(Graphics g, Rectangle rct, Color color, int drawDirection)
		{
			Point[] polypoint = new Point[8];
			switch (drawDirection)
			{
				case 2:
					polypoint[0] = new Point(rct.X, rct.Y + rct.Height / 2);
					polypoint[1] = new Point(rct.X + rct.Width / 3, rct.Y);
					polypoint[2] = new Point(rct.X + rct.Width / 3, rct.Y + rct.Height / 3);
					polypoint[3] = new Point(rct.X + rct.Width, rct.Y + rct.Height / 3);
					// rct.Height / 3 * 2 divides first, so a height of 10 gives 3 * 2 = 6.
					polypoint[4] = new Point(rct.X + rct.Width, rct.Y + rct.Height / 3 * 2);
					polypoint[5] = new Point(rct.X + rct.Width / 3, rct.Y + rct.Height / 3 * 2);
					polypoint[6] = new Point(rct.X + rct.Width / 3, rct.Y + rct.Height);
					polypoint[7] = new Point(rct.X, rct.Y + rct.Height / 2);
					break;
				case 4:
					polypoint[0] = new Point(rct.X + rct.Width / 3, rct.Y);
					polypoint[1] = new Point(rct.X + rct.Width / 3 * 2, rct.Y);
					polypoint[2] = new Point(rct.X + rct.Width / 3 * 2, rct.Y + rct.Height / 3 * 2);
					polypoint[3] = new Point(rct.X + rct.Width, rct.Y + rct.Height / 3 * 2);
					polypoint[4] = new Point(rct.X + rct.Width / 2, rct.Y + rct.Height);
					polypoint[5] = new Point(rct.X, rct.Y + rct.Height / 3 * 2);
					polypoint[6] = new Point(rct.X + rct.Width / 3, rct.Y + rct.Height / 3 * 2);
					polypoint[7] = new Point(rct.X + rct.Width / 3, rct.Y);
					break;
			}
			using (SolidBrush brush = new SolidBrush(color)) g.FillPolygon(brush, polypoint);
		}
	}
}
