/*
 * Draws a progress bar that fills from the left, building each frame in an off-screen bitmap and
 * copying it to the control in one step. Each property setter returns early on an unchanged value;
 * otherwise it stores the new value and calls Invalidate, so OnPaint redraws with the new state.
 * OnPaint calls CreateOffScreenBitmap to get a bitmap and Graphics of the control's current size.
 * It then draws a gradient bar, a solid bar or, when ImageExists finds a usable ImageList entry,
 * part of that image, and finally an optional border. The bitmap and its Graphics are kept between
 * paints and released in Dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NORSALIO.ProgressBar
{
    public enum EdgeStyle { Square, Round };

    public class ProgressBar : Control
    {
        /// <summary>
        /// Passed to Draw.Gradient as an int in OnPaint.
        /// </summary>
        private Direction _GradientDirection = Direction.Horizontal;
        private Color _GradientStartColor = Color.WhiteSmoke;
        private Color _GradientEndColor = Color.SteelBlue;
        private bool _ShowGradient = true;
        private EdgeStyle _EdgeStyle = EdgeStyle.Round;
        private int _Maximum = 100;
        private Color _BarColor = Color.SteelBlue;
        private bool _ShowBorder = true;
        /// <summary>
        /// Shared by OnPaint, CreateOffScreenBitmap and Dispose. Both stay null until the first
        /// paint.
        /// </summary>
        private Bitmap _OffScreenBitmap;
        private Graphics _Graphics;
        private int _Value;
        private int _Minimum;
        /// <summary>
        /// -1 means no image is chosen. ImageExists then returns false, and the bar is drawn with
        /// colors.
        /// </summary>
        private int _ImageIndex = -1;
        private ImageList _ImageList;
        public int ImageIndex
        {
            get
            {
                return _ImageIndex;
            }
            set
            {
                if (_ImageIndex == value)
                {
                    return;
                }
                else
                {
                    _ImageIndex = value;
                    Invalidate();
                }
            }
        }
        public ImageList ImageList
        {
            get
            {
                return _ImageList;
            }
            set
            {
                if (_ImageList == value)
                {
                    return;
                }
                else
                {
                    // Clearing the list also resets the index to -1, so no index is left pointing
                    // into a list that is gone.
                    if (value == null)
                    {
                        _ImageIndex = -1;
                    }
                    _ImageList = value;
                    Invalidate();
                }
            }
        }
        public Color BarColor
        {
            get
            {
                return _BarColor;
            }
            set 
            {
                if (_BarColor == value)
                {
                    return;
                }
                else
                {
                    _BarColor = value;
                    Invalidate();
                }
                
            }
        }

        /// <summary>
        /// A value not above Minimum is ignored without error. With Minimum's matching check,
        /// Maximum - Minimum stays at least 1, so the division in OnPaint always has a positive
        /// divisor.
        /// </summary>
        public int Maximum
        {
            get
            {
                return _Maximum;
            }
            set
            {
                if (_Maximum == value || value <= _Minimum)
                {
                    return;
                }
                else
                {
                    _Maximum = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// A value not below Maximum is ignored without error. This keeps Minimum strictly under
        /// Maximum.
        /// </summary>
        public int Minimum
        {
            get
            {
                return _Minimum;
            }
            set
            {
                if (_Minimum == value || value >= _Maximum)
                {
                    return;
                }
                else
                {
                    _Minimum = value;
                    Invalidate();

                }
            }
        }

        /// <summary>
        /// Unlike Minimum and Maximum, an out-of-range value throws instead of being ignored. The
        /// range is inclusive: with 0..100, both 0 and 100 are accepted. An unchanged value returns
        /// before the range check.
        /// </summary>
        public int Value
        {
            get
            {
                return _Value;
            }
            set
            {
                if (_Value == value)
                {
                    return;
                }
                else
                {
                    if (value < _Minimum || value > _Maximum)
                    {
                        throw new Exception("Value is out of range");
                    }
                    else
                    {
                        _Value = value;
                        Invalidate();
                    }
                }
            }
        }

        public bool ShowGradient
        {
            get
            {
                return _ShowGradient;
            }
            set
            {
                if (_ShowGradient == value)
                {
                    return;
                }
                else
                {
                    _ShowGradient = value;
                    Invalidate();
                }
            }
        }

        public bool ShowBorder
        {
            get
            {
                return _ShowBorder;
            }
            set
            {
                if (_ShowBorder == value)
                {
                    return;
                }
                else
                {
                    _ShowBorder = value;
                    Invalidate();
                }
            }
        }

        public Color GradientEndColor
        {
            get
            {
                return _GradientEndColor;
            }
            set
            {
                if (_GradientEndColor == value)
                {
                    return;
                }
                else
                {
                    _GradientEndColor = value;
                    Invalidate();
                }
            }
        }

        public Color GradientStartColor
        {
            get
            {
                return _GradientStartColor;
            }
            set 
            {
                if (_GradientStartColor == value)
                {
                    return;
                }
                else
                {
                    _GradientStartColor = value;
                    Invalidate();
                }
            }
        }

        public Direction GradientDirection
        {
            get
            {
                return _GradientDirection;
            }
            set
            {
                if (_GradientDirection == value)
                {
                    return;
                }
                else
                {
                    _GradientDirection = value;
                    Invalidate();
                }
            }
        }


        /// <summary>
        /// Gives a new bar a default size of 160 by 16 pixels.
        /// </summary>
        public ProgressBar()
        {
            Size = new Size(160, 16);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Must run before _Graphics is used, because _Graphics is null until the first call
            // and is replaced after a resize.
            CreateOffScreenBitmap();

            _Graphics.Clear(BackColor);

            // Width in pixels of one unit of Value. For example, a 160-pixel width over 0..100
            // gives 1.6, so Value 50 fills (int)(1.6 * 50) = 80 pixels.
            double pixelsPerUnit = (_OffScreenBitmap.Width / ((double)_Maximum - (double)_Minimum));

            try
            {
                if (!ImageExists())
                {
                    using (SolidBrush brush = new SolidBrush(BackColor)) _Graphics.FillRectangle(brush, new Rectangle(1, 1, Width - 2, Height - 2));
                    if (_ShowGradient)
                    {
                        // The bar's width is truncated to whole pixels. GradientDirection goes in
                        // as its int value: 0 for Vertical, 1 for Horizontal.
                        Draw.Gradient(_Graphics, new Rectangle(1, 1, (int)(pixelsPerUnit * (_Value - _Minimum)), _OffScreenBitmap.Height), _GradientStartColor, _GradientEndColor, (int)GradientDirection, 0);
                    }
                    else
                    {
                        using (SolidBrush brush = new SolidBrush(_BarColor)) _Graphics.FillRectangle(brush, new Rectangle(1, 1, (int)(pixelsPerUnit * (_Value - _Minimum)), _OffScreenBitmap.Height));
                    }
                }
                else
                {
                    // Stretches the whole image across the bitmap; the part past the bar is
                    // covered next.
                    Rectangle r = new Rectangle(1, 1, _OffScreenBitmap.Width, _OffScreenBitmap.Height);
                    // Each read of Images[i] gives a new copy, so the one copy is disposed.
                    using Image image = _ImageList.Images[_ImageIndex];
                    _Graphics.DrawImage(image, r, 0, 0, image.Width, image.Height, System.Drawing.GraphicsUnit.Pixel);
                    int width = (int)(pixelsPerUnit * (_Value - _Minimum));
                    // Paints BackColor over everything right of the bar, so only a share of the
                    // image proportional to Value stays visible. For example, with width 160 and
                    // Value 25 of 0..100, the bar is 40 pixels and columns 40 to 159 are covered.
                    using (SolidBrush brush = new SolidBrush(BackColor)) _Graphics.FillRectangle(brush, width, 1, _OffScreenBitmap.Width - width, _OffScreenBitmap.Height);
                }
            }
            catch (Exception)
            { 

            }
            // Each line stops one pixel short of both ends. The four corner pixels keep BackColor,
            // so the frame has cut corners.
            if (_ShowBorder)
            {
                using Pen p = new Pen(ForeColor);
                _Graphics.DrawLine(p, 1, 0, Width - 2, 0);
                _Graphics.DrawLine(p, 0, 1, 0, Height - 2);
                _Graphics.DrawLine(p, 1, Height - 1, Width - 2, Height - 1);
                _Graphics.DrawLine(p, Width - 1, 1, Width - 1, Height - 2);
            }
            // Copies the finished frame to the screen in one call.
            e.Graphics.DrawImage(_OffScreenBitmap, 0, 0);
        }

        /// <summary>
        /// Left empty because OnPaint clears the whole off-screen bitmap and copies all of it over
        /// the control. Erasing the background first would only paint the area twice.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the bitmap only when there is none yet or the control's size has changed.
        /// Otherwise the same bitmap and Graphics are reused across paints.
        /// </summary>
        private void CreateOffScreenBitmap()
        {
            if (_OffScreenBitmap == null || _OffScreenBitmap.Width != this.Width 
                || _OffScreenBitmap.Height != this.Height)
            {
                // The Graphics is disposed before the bitmap it draws on, then both are recreated
                // at the new size.
                _Graphics?.Dispose();
                _OffScreenBitmap?.Dispose();
                _OffScreenBitmap = new Bitmap(Width, Height);
                _Graphics = Graphics.FromImage(_OffScreenBitmap);
            }
        }

        /// <summary>
        /// When disposing, frees the off-screen bitmap and its Graphics, which are held across
        /// paints.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Graphics?.Dispose();
                _OffScreenBitmap?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns true only when fetching _ImageList.Images[_ImageIndex] succeeds. A null list,
        /// index -1 or any other failure raises an exception that is caught, and the method returns
        /// false, so OnPaint falls back to the color bar.
        /// </summary>
        private bool ImageExists()
        {
            try
            {
                using Image image = _ImageList.Images[_ImageIndex];
                int w = image.Height;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

    }

    /// <summary>
    /// Vertical is 0 and Horizontal is 1, the ints OnPaint passes to Draw.Gradient. This is a
    /// separate type from the Direction enum in NORSALIO.ColorButton.
    /// </summary>
    public enum Direction { Vertical, Horizontal }

}
