/*
 * Tests two custom controls and a drawing helper from the NORSALIO assembly: the colour button's
 * key-to-click behaviour and gradient painting, where the shape routines draw, and the progress
 * bar's repainting and value range. Every body goes through Run, so it executes on the shared STA
 * UI thread and any exception it throws fails the test. Call and reflection reach the protected
 * key handlers and the non-public Draw type directly, so no real keyboard input or focus is
 * needed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static Tests.WinForms;

namespace Tests
{
    /// <summary>
    /// Joining the "WinForms" collection keeps these tests from running in parallel with other
    /// tests that drive windows.
    /// </summary>
    [Collection("WinForms")]
    public class NorsalioTests
    {
        // Click comes on the release of Return, not on its press, and not on other keys.
        [Fact]
        public void ColorButton_ClicksWhenReturnIsReleased()
        {
            Run(() =>
            {
                using (var button = new NORSALIO.ColorButton.ColorButton())
                {
                    int clicks = 0;
                    button.Click += (s, e) => clicks++;
                    // OnKeyDown is invoked directly, so no window handle or focus is needed; a
                    // press alone must leave the counter at 0.
                    Call(button, "OnKeyDown", new KeyEventArgs(Keys.Return));
                    Assert.Equal(0, clicks);
                    Call(button, "OnKeyUp", new KeyEventArgs(Keys.Return));
                    Assert.Equal(1, clicks);
                    // A release of A after the Return release keeps the count at 1, so only
                    // Return's release raises Click.
                    Call(button, "OnKeyUp", new KeyEventArgs(Keys.A));
                    Assert.Equal(1, clicks);
                }
            });
        }

        // A vertical gradient's bands reach the left edge: no column shows the parent's colour.
        [Fact]
        public void ColorButton_VerticalGradientFillsToLeftEdge()
        {
            Run(() =>
            {
                using (var form = new Form { BackColor = Color.Red })
                using (var bmp = new Bitmap(80, 20))
                {
                    // The parent is red and the bands run from blue to white with no border, so
                    // any pixel still red in column 0 is form background showing through.
                    var button = new NORSALIO.ColorButton.ColorButton { DrawGradient = true, GradientDirection = NORSALIO.ColorButton.Direction.Vertical, ShowBorder = false, BackColor = Color.Blue, BackDownColor = Color.White };
                    form.Controls.Add(button);
                    // The button is rendered into the 80 x 20 bitmap; row 10 is mid-height and
                    // column 0 is the leftmost column.
                    button.DrawToBitmap(bmp, new Rectangle(0, 0, 80, 20));
                    Assert.NotEqual(Color.Red.ToArgb(), bmp.GetPixel(0, 10).ToArgb());
                }
            });
        }

        // Square, Circle and Diamond are centred on the rectangle they are given, wherever it is.
        [Fact]
        public void Draw_ShapesCentredOnTheirRectangle()
        {
            Run(() =>
            {
                // Draw is not public, so it is fetched by name from the button's assembly and its
                // methods need NonPublic | Static.
                var draw = typeof(NORSALIO.ColorButton.ColorButton).Assembly.GetType("NORSALIO.Draw");
                foreach (var shape in new[] { "Square", "Circle", "Diamond" })
                    using (var bmp = new Bitmap(40, 10))
                    using (var g = Graphics.FromImage(bmp))
                    {
                        // Each shape gets a 10 x 10 rectangle whose left edge is x 20, so its
                        // centre is (25, 5), with a blue fill and the remaining arguments as
                        // given.
                        draw.GetMethod(shape, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                            .Invoke(null, new object[] { g, new Rectangle(20, 0, 10, 10), Color.Blue, false, Color.Black });
                        // The centre pixel must be blue, while (5, 5), far left of the rectangle,
                        // must keep 0, the ARGB of a new bitmap's untouched pixel.
                        Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(25, 5).ToArgb());
                        Assert.Equal(0, bmp.GetPixel(5, 5).ToArgb());
                    }
            });
        }

        // Setting or clearing the image list repaints the bar.
        [Fact]
        public void ProgressBar_ImageListRepaints()
        {
            Run(() =>
            {
                using (var form = new Form())
                using (var list = new ImageList())
                {
                    var bar = new NORSALIO.ProgressBar.ProgressBar();
                    form.Controls.Add(bar);
                    // The form is shown so the bar has a real window before ImageList changes.
                    form.Show();
                    int invalidated = 0;
                    // The handler is attached after Show, so paints caused by showing are not
                    // counted; each assignment below must add exactly one.
                    bar.Invalidated += (s, e) => invalidated++;
                    bar.ImageList = list;
                    Assert.Equal(1, invalidated);
                    bar.ImageList = null;
                    Assert.Equal(2, invalidated);
                }
            });
        }

        // Minimum and Maximum themselves are in range; one past either end throws and keeps Value.
        [Fact]
        public void ProgressBar_RejectsValueOutOfRange()
        {
            Run(() =>
            {
                // Minimum is set before Maximum in the initializer, and both ends, 10 and 20, must
                // be accepted.
                using (var bar = new NORSALIO.ProgressBar.ProgressBar { Minimum = 10, Maximum = 20 })
                {
                    bar.Value = 10;
                    bar.Value = 20;
                    // 21 and 9 are one past each end; the final assert shows the failed sets left
                    // Value at 20.
                    Assert.ThrowsAny<Exception>(() => bar.Value = 21);
                    Assert.ThrowsAny<Exception>(() => bar.Value = 9);
                    Assert.Equal(20, bar.Value);
                }
            });
        }
    }
}
