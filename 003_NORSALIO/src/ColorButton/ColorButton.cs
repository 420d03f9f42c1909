/*
 * Draws an owner-painted button into an off-screen bitmap on each paint, then copies it to the
 * screen in one step. OnPaint clears the bitmap to the parent's colour. DrawButton then draws
 * either a plain ellipse or rectangle (with optional fill, gradient and border) or, once ImageUp
 * is set, stretched state images. Both paths draw the text and then the icon, in that order,
 * because the icon's position reads the text size that DrawStringToButton stores. Mouse and key
 * handlers switch one pressed flag between up and down and request a repaint, and every property
 * setter also requests a repaint so each change shows at once.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using NORSALIO.Scaleing;

namespace NORSALIO.ColorButton
{
    /// <summary>
    /// Компонент на C#, который позволяет полностью настраивать внешний вид кнопки:
    /// - форма кнопки
    /// - цвет рамки
    /// - цвет фона
    /// - цвет текста
    /// - цвета для нажатого (down) состояния
    /// - градиент фона
    /// - накладывание рисунка на кнопку
    /// - кнопки изображения с разными видами (up, down, disabled)
    /// </summary>
    public class ColorButton : Control
    {
        /// <summary>
        /// Controls the pressed look only. Down selects the down colours, the down image and the
        /// one-pixel text and icon shift, and a mouse or key release restores Up.
        /// </summary>
        private enum State
        {
            Up,
            Down
        }

        private State _State = State.Up;
        private ButtonShape _ButtonShape;
        private bool _ShowGradient;
        private Direction _GradientDirection;
        private ButtonAlign _ButtonAlign;
        private ButtonOrientation _ButtonOrientation;

        private Pen _Pen;
        private SolidBrush _Brush;
        private SolidBrush _TextBrush;
        /// <summary>
        /// Drawing surface of _OffScreenBitmap. It is rebuilt together with the bitmap whenever the
        /// control size changes, and every drawing method draws through it.
        /// </summary>
        private Graphics _Graphics;
        private Bitmap _OffScreenBitmap;
        private Bitmap _Icon;

        private Bitmap _ImageUp;
        private Bitmap _ImageDown;
        private Bitmap _ImageDisabled;
        private Bitmap _IconDisabled;
        private Color _BackDownColor = Color.White;
        private Color _ForeDownColor = Color.Black;

        /// <summary>
        /// Text size measured by DrawStringToButton on each paint. DrawIconToButton reads it
        /// afterwards to place the icon beside or above the text.
        /// </summary>
        private SizeF _TextSize;

        private Color _BackColor = Color.White;
        private Color _ForeColor = Color.Black;
        private Color _ForeColorDisabled = Color.Gray;

        private int _IconMargin = 3;
        private int _IconTextMargin = 3;

        private bool _ImageShift = true;
        private bool _TextShift = true;
        private bool _TransparentIcon = true;
        private bool _TransparentImage = true;
        private bool _ShowBorder = true;
        /// <summary>
        /// When true and no gradient is shown, the shape path draws no fill, so the parent's colour
        /// cleared into the bitmap shows through.
        /// </summary>
        private bool _Transparent = true;

        public ColorButton()
        {
            // Default size of 80 by 20 pixels.
            this.Size = new Size(80, 20);
        }

        /// <summary>
        /// A set ImageUp selects the image path for every state; otherwise the coloured shape path
        /// is used.
        /// </summary>
        private void DrawButton()
        {
            //if background image is null draw colored button
            if (_ImageUp == null)
            {
                DrawColorButton();
            }
            //else draw image button;
            else
            {
                DrawImageButton();
            }
        }

        //использование: основа для полной прорисовки кнопки
        private void CollectColors()
        {
            // Picks the fill, text and border colours for the current state. Disabled only
            // replaces the text colour; the fill and border keep their up or down colours. The
            // previous paint's pen and brushes are released first.
            _Pen?.Dispose();
            _Brush?.Dispose();
            _TextBrush?.Dispose();
            if (_State == State.Up)
            {
                _Brush = new SolidBrush(_BackColor);
                _TextBrush = new SolidBrush(_ForeColor);
                _Pen = new Pen(_ForeColor);
            }
            else
            {
                _Brush = new SolidBrush(_BackDownColor);
                _TextBrush = new SolidBrush(_ForeDownColor);
                _Pen = new Pen(_ForeDownColor);
            }

            if (!this.Enabled)
            {
                _TextBrush.Dispose();
                _TextBrush = new SolidBrush(_ForeColorDisabled);
            }
        }

        //функция: отвечает за прорисовку кнопки без картинки
        private void DrawColorButton()
        {
            // The pen and brushes must be ready before any drawing. The border uses the state's
            // text colour, so the outline and the text share one colour.
            CollectColors();

            //draw button
            switch (_ButtonShape)
            {
                case ButtonShape.Ellipse:
                    if (_ShowGradient)
                    {
                        // The gradient runs from the down colour to BackColor and is drawn
                        // whatever Transparent is set to. Direction and shape are passed to
                        // Draw.Gradient as integers.
                        NORSALIO.Draw.Gradient(_Graphics, this.Bounds, _BackDownColor, this.BackColor, (int)_GradientDirection, (int)_ButtonShape);
                    }
                    else
                    {
                        if (!_Transparent)
                        {
                            _Graphics.FillEllipse(_Brush, 0, 0, Width - 1, Height - 1);
                        }
                    }

                    if (_ShowBorder)
                    {
                        // The outline is one pixel smaller than the control because a GDI+ outline
                        // of width w covers w + 1 pixels; at full size the right and bottom edges
                        // would fall outside the bitmap.
                        _Graphics.DrawEllipse(_Pen, 0, 0, Width - 1, Height - 1);
                    }

                    // A second outline, inset by one pixel, marks keyboard focus. It appears only
                    // while the border is shown.
                    if (this.Focused && _ShowBorder)
                    {
                        _Graphics.DrawEllipse(_Pen, 1, 1, Width - 3, Height - 3);
                    }
                    break;
                case ButtonShape.Rectangle:
                    if (_ShowGradient)
                    {
                        NORSALIO.Draw.Gradient(_Graphics, this.Bounds, _BackDownColor, this.BackColor, (int)_GradientDirection, (int)_ButtonShape);
                    }
                    else
                    {
                        if (!_Transparent)
                        {
                            // Unlike the outline, the fill uses the full size, since a fill of
                            // width w covers exactly w pixels.
                            _Graphics.FillRectangle(_Brush, 0, 0, Width, Height);
                        }
                    }

                    if (_ShowBorder)
                    {
                        _Graphics.DrawRectangle(_Pen, 0, 0, Width - 1, Height - 1);
                    }

                    if (this.Focused && _ShowBorder)
                    {
                        _Graphics.DrawRectangle(_Pen, 1, 1, Width - 3, Height - 3);
                    }
                    break;
            }

            //draw text
            DrawStringToButton();

            //draw icon
            DrawIconToButton();
        }

        //функция: отвечает за отрисовку кнопки с использованием картинки
        private void DrawImageButton()
        {

            // Colours are still collected on this path because the text and icon steps after the
            // image use the text brush.
            CollectColors();

            using ImageAttributes imAtt = new ImageAttributes();

            //background
            if (this._State == State.Up)
            {
                // The up image is also used while the control is disabled if no disabled image is
                // given.
                if (this.Enabled || (!this.Enabled && _ImageDisabled == null))
                {
                    if (_TransparentImage)
                    {
                        // The colour of the top-left pixel becomes the transparency key. Every
                        // pixel of exactly that colour is left undrawn, so the parent colour shows
                        // through.
                        imAtt.SetColorKey(_ImageUp.GetPixel(0, 0), _ImageUp.GetPixel(0, 0));
                    }
                    // The whole source image is stretched to the control size, so the drawn
                    // proportions follow the control rather than the bitmap.
                    _Graphics.DrawImage(_ImageUp, new Rectangle(0, 0, Width, Height), 0, 0, _ImageUp.Width, _ImageUp.Height, GraphicsUnit.Pixel, imAtt);
                }
                else
                {
                    if (_TransparentImage)
                    {
                        imAtt.SetColorKey(_ImageDisabled.GetPixel(0, 0), _ImageDisabled.GetPixel(0, 0));
                    }
                    _Graphics.DrawImage(_ImageDisabled, new Rectangle(0, 0, Width, Height), 0, 0, _ImageDisabled.Width, _ImageDisabled.Height, GraphicsUnit.Pixel, imAtt);
                }
            }
            else
            {
                if (_ImageDown != null)
                {
                    if (_TransparentImage)
                    {
                        imAtt.SetColorKey(_ImageDown.GetPixel(0, 0), _ImageDown.GetPixel(0, 0));
                    }
                    _Graphics.DrawImage(_ImageDown, new Rectangle(0, 0, Width, Height), 0, 0, _ImageDown.Width, _ImageDown.Height, GraphicsUnit.Pixel, imAtt);
                }
                else
                {
                    // Without a down image, the pressed state is a flat fill of the down colour
                    // over the whole button, replacing the parent colour cleared in OnPaint.
                    _Graphics.Clear(_BackDownColor);
                }
            }

            //text
            DrawStringToButton();

            //icon
            DrawIconToButton();
        }

        private void DrawStringToButton()
        {
            // Measured on every paint so that changes to Text or Font take effect. The result is
            // kept in _TextSize for the icon step that follows.
            _TextSize = _Graphics.MeasureString(Text, Font);
            float xpos = 0;
            float ypos = 0;

            switch (_ButtonAlign)
            {
                // User alignment places the text after the icon and both margins, scaled to the
                // screen DPI. With no icon the text is centred, and vertical orientation overrides
                // both with the icon margin.
                case ButtonAlign.User:
                    if (_Icon == null)
                    {
                        xpos = (Width - _TextSize.Width) / 2;
                    }
                    else
                    {
                        xpos = ManualScale.Width(_Graphics, _Icon.Width + _IconMargin + _IconTextMargin);
                    }
                    if (_ButtonOrientation == ButtonOrientation.Vertical)
                    {
                        xpos = _IconMargin;
                    }
                    break;
                // Left alignment starts 5 pixels in, or after the icon plus a 3-pixel gap when the
                // icon sits beside the text.
                case ButtonAlign.Left:
                    if (_Icon == null || _ButtonOrientation == ButtonOrientation.Vertical)
                    {
                        xpos = 5;
                    }
                    else
                    {
                        xpos = 5 + _Icon.Width + 3;
                    }
                    break;
                // Centres icon, gap and text as one block. At 96 DPI with Width 80, icon 16 and
                // text 30, xpos = (80 + 16 + 3 - 30) / 2 = 34.5, just after the icon that
                // DrawIconToButton places at X 15.
                case ButtonAlign.Center:
                    if (_Icon == null || _ButtonOrientation == ButtonOrientation.Vertical)
                    {
                        xpos = (Width - _TextSize.Width) / 2;
                    }
                    else
                    {
                        xpos = (Width + _Icon.Width + 3 - _TextSize.Width) / 2;
                    }
                    break;
                // Right alignment leaves 5 pixels after the text in both branches. An icon beside
                // the text is placed to its left by DrawIconToButton.
                case ButtonAlign.Right:
                    if (_Icon == null || _ButtonOrientation == ButtonOrientation.Vertical)
                    {
                        xpos = (Width - (_TextSize.Width + 5));
                    }
                    else
                    {
                        xpos = (Width - (_TextSize.Width + 5));
                    }
                    break;
            }


            // Text taller than the control keeps ypos at 0, so it is drawn from the top edge.
            if (_TextSize.Height < this.Height)
            {
                if (_ButtonOrientation == ButtonOrientation.Vertical && _Icon != null)
                {
                    Bitmap toUse = null;
                    // Makes the same icon choice as DrawIconToButton, so the text is placed
                    // against the icon that is actually drawn.
                    if (!this.Enabled && _IconDisabled != null)
                    {
                        toUse = _IconDisabled;
                    }
                    else
                    {
                        toUse = _Icon;
                    }

                    // Centres icon, margin and text as a stack, with the text below the icon. With
                    // Height 60, text 14, margin 3 and icon 16, (60 - 33) / 2 truncates to 13, and
                    // 13 + 16 + 3 gives ypos 32.
                    ypos = ((int)(Height - (_TextSize.Height + _IconTextMargin + toUse.Height)) / 2) + toUse.Height + _IconTextMargin;
                }
                else
                {
                    // Height / 2 is integer division: Height 21 with text height 14 gives 10 - 7 =
                    // 3.
                    ypos = (Height / 2) - (_TextSize.Height / 2);
                }
            }

            // Pressed text moves one pixel right and down to look pushed in.
            if (_TextShift && _State == State.Down)
            {
                xpos++;
                ypos++;
            }

            _Graphics.DrawString(Text, Font, _TextBrush, xpos, ypos);
        }

        /// <summary>
        /// Draws the disabled icon when the control is disabled and one is set, otherwise the icon;
        /// with neither set, nothing is drawn. It must run after DrawStringToButton, whose measured
        /// text size fixes the icon position.
        /// </summary>
        private void DrawIconToButton()
        {
            Bitmap toUse = null;

            if (!this.Enabled && _IconDisabled != null)
            {
                toUse = _IconDisabled;
            }
            else
            {
                toUse = _Icon;
            }

            //draw icon
            if (toUse != null)
            {
                using ImageAttributes imAtt = new ImageAttributes();
                if (_TransparentIcon)
                {
                    imAtt.SetColorKey(toUse.GetPixel(0, 0), toUse.GetPixel(0, 0));
                }
                Rectangle imrect;

                Rectangle sourceRect;
                imrect = new Rectangle();

                sourceRect = new Rectangle(0, 0, toUse.Width, toUse.Height);

                imrect = new Rectangle();
                // The drawn size is the bitmap size scaled from 96 DPI to the surface DPI by
                // ManualScale.
                imrect.Width = ManualScale.Width(_Graphics, toUse.Width);
                imrect.Height = ManualScale.Height(_Graphics, toUse.Height);

                if (_ButtonOrientation == ButtonOrientation.Vertical)
                {
                    // Vertical orientation puts the icon at the top of the centred icon-and-text
                    // stack. With the numbers traced in DrawStringToButton, (60 - 33) / 2 gives Y
                    // 13, and the 16-pixel icon ends three pixels above the text at 32.
                    imrect.Y = (int)((Height - (_IconTextMargin + _TextSize.Height + toUse.Height)) / 2);
                }
                else
                {
                    imrect.Y = (Height - imrect.Height) / 2;
                }
                switch (_ButtonAlign)
                {
                    case ButtonAlign.User:
                        imrect.X = _IconMargin;
                        break;
                    case ButtonAlign.Left:
                        imrect.X = 5;
                        break;
                    case ButtonAlign.Center:
                        // Horizontal centring mirrors the text formula: the block of icon, 3-pixel
                        // gap and text is centred, and the icon takes its left end.
                        if (_ButtonOrientation == ButtonOrientation.Horizontal)
                            imrect.X = (int)((Width - toUse.Width - 3 - _TextSize.Width) / 2);
                        else imrect.X = (Width - toUse.Width) / 2;
                        break;
                    case ButtonAlign.Right:
                        // The icon sits to the left of right-aligned text, keeping the same
                        // 3-pixel gap and 5-pixel right margin.
                        if (_ButtonOrientation == ButtonOrientation.Horizontal)
                            imrect.X = (int)(Width - (toUse.Width + 3 + _TextSize.Width + 5));
                        else imrect.X = (Width - (toUse.Width + 5));
                        break;
                }
                //move icon
                if (_State == State.Down && _ImageShift)
                {
                    imrect.Offset(1, 1);
                }
                // If drawing with the colour-key attributes throws, the icon is drawn again
                // without them and so appears without transparency.
                try
                {

                    _Graphics.DrawImage(toUse, imrect, 0, 0, toUse.Width, toUse.Height, GraphicsUnit.Pixel, imAtt);
                }
                catch (Exception)
                {
                    _Graphics.DrawImage(toUse, imrect, sourceRect, GraphicsUnit.Pixel);
                }
            }
        }

        /// <summary>
        /// Keeps one bitmap matched to the control size. It is rebuilt only when missing or when
        /// Width or Height differ, and the old Graphics is released before its bitmap.
        /// </summary>
        private void CreateOffScreenBitmap()
        {
            if (_OffScreenBitmap == null || _OffScreenBitmap.Width != Width || _OffScreenBitmap.Height != Height)
            {
                _Graphics?.Dispose();
                _OffScreenBitmap?.Dispose();
                _OffScreenBitmap = new Bitmap(Width, Height);
                _Graphics = Graphics.FromImage(_OffScreenBitmap);
            }
        }

        /// <summary>
        /// Releases the GDI+ objects the control created itself. Bitmaps assigned through the image
        /// and icon properties are not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Pen?.Dispose();
                _Brush?.Dispose();
                _TextBrush?.Dispose();
                _Graphics?.Dispose();
                _OffScreenBitmap?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Double-buffers the whole button: everything is drawn into the off-screen bitmap and then
        /// copied with one DrawImage call. Clearing with the parent's colour makes undrawn areas,
        /// such as the corners outside an ellipse, match the container.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            //create offscreen bitmap
            CreateOffScreenBitmap();
            //fill bitmap with color of parent
            _Graphics.Clear(Parent.BackColor);
            //draw button
            DrawButton();
            //copy content of offscreenbitmap to screen
            e.Graphics.DrawImage(_OffScreenBitmap, 0, 0);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Repaints so that the next OnPaint rebuilds the bitmap at the new size.
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _State = State.Down;
            // Taking focus on press shows the focus outline and routes Return and Space to the key
            // handlers.
            this.Focus();
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            try
            {
                _State = State.Up;
                Invalidate();
            }
            catch (Exception){}
        }

        /// <summary>
        /// Every press and release is a Click, as a tap was on the device: the desktop turns a
        /// quick second click into a DoubleClick instead, so that raises Click too.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            OnClick(e);
        }

        /// <summary>
        /// Left empty so the base class does not erase the background. The off-screen bitmap covers
        /// the whole area anyway, and skipping the erase avoids flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        #region Properties

        #region Colors

        /// <summary>
        /// Получает или задает цвет нажатой клавиши
        /// </summary>
        public Color BackDownColor
        {
            get
            {
                return _BackDownColor;
            }
            set
            {
                // Also the start colour of the gradient, so changing it alters gradients in every
                // state.
                _BackDownColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Получает или задает цвет текста неактивной клавиши
        /// </summary>
        public Color ForeColorDisabled
        {
            get
            {
                return _ForeColorDisabled;
            }
            set
            {
                // Applied only to the text; the fill and border keep their state colours while
                // disabled.
                _ForeColorDisabled = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Получает или задает цвет текста нажатой клавиши
        /// </summary>
        public Color ForeDownColor
        {
            get
            {
                return _ForeDownColor;
            }
            set
            {
                // Used for both the pressed text and the pressed border.
                _ForeDownColor = value;
                Invalidate();
            }
        }

        
        #endregion
        #region Icons/Images
        /// <summary>
        /// Drawn beside or above the text at DPI-scaled size. When TransparentIcon is on, its
        /// top-left pixel sets the transparent colour.
        /// </summary>
        public Bitmap Icon
        {
            get
            {
                return _Icon;
            }
            set
            {
                _Icon = value;
                Invalidate();
            }
        }

        public Bitmap IconDisabled
        {
            get
            {
                return _IconDisabled;
            }
            set
            {
                _IconDisabled = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Setting this switches the button to the image path; setting it back to null returns to
        /// the coloured shape.
        /// </summary>
        public Bitmap ImageUp
        {
            get
            {
                return _ImageUp;
            }
            set
            {
                _ImageUp = value;
                Invalidate();
            }
        }

        /// <summary>
        /// When this is null, the pressed state is drawn as a flat BackDownColor fill.
        /// </summary>
        public Bitmap ImageDown
        {
            get
            {
                return _ImageDown;
            }
            set
            {
                _ImageDown = value;
                Invalidate();
            }
        }

        public Bitmap ImageDisabled
        {
            get
            {
                return _ImageDisabled;
            }
            set
            {
                _ImageDisabled = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Read under User alignment, where it sets the icon's left offset and forms part of the
        /// text's offset.
        /// </summary>
        public int IconMargin
        {
            get
            {
                return _IconMargin;
            }
            set
            {
                _IconMargin = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The gap between icon and text under User alignment and in vertical orientation. Left,
        /// Center and Right use a fixed 3 pixels beside the icon instead.
        /// </summary>
        public int IconTextMargin
        {
            get
            {
                return _IconTextMargin;
            }
            set
            {
                _IconTextMargin = value;
                Invalidate();
            }
        }

        public bool TransparentImage
        {
            get
            {
                return _TransparentImage;
            }
            set
            {
                _TransparentImage = value;
                Invalidate();
            }
        }

        public bool TransparentIcon
        {
            get
            {
                return _TransparentIcon;
            }
            set
            {
                _TransparentIcon = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Turns the one-pixel pressed shift of the icon on or off; the value is stored in
        /// _ImageShift.
        /// </summary>
        public bool IconShift
        {
            get
            {
                return _ImageShift;
            }
            set
            {
                _ImageShift = value;
                Invalidate();
            }
        }
        #endregion
        #region Gradients
        /// <summary>
        /// Replaces the solid fill on the shape path; the image path ignores it.
        /// </summary>
        public bool DrawGradient
        {
            get
            {
                return _ShowGradient;
            }
            set
            {
                _ShowGradient = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Passed to Draw.Gradient as an integer: 0 gives a vertical run and any other value a
        /// horizontal one.
        /// </summary>
        public Direction GradientDirection
        {
            get
            {
                return _GradientDirection;
            }
            set
            {
                _GradientDirection = value;
                Invalidate();
            }
        }
        #endregion
        #region Text

        public bool TextShift
        {
            get
            {
                return _TextShift;
            }
            set
            {
                _TextShift = value;
                Invalidate();
            }
        }
        public ButtonOrientation Orientation
        {
            get
            {
                return _ButtonOrientation;
            }
            set
            {
                _ButtonOrientation = value;
                Invalidate();
            }
        }

        public ButtonAlign Align
        {
            get
            {
                return _ButtonAlign;
            }
            set
            {
                _ButtonAlign = value;
                Invalidate();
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
                _ShowBorder = value;
                Invalidate();
            }
        }

        public bool Transparent
        {
            get
            {
                return _Transparent;
            }
            set
            {
                _Transparent = value;
                Invalidate();
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Overridden only to trigger a repaint, since the text is drawn into the bitmap.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Declared with new, so this setter runs only when called through a ColorButton reference.
        /// Drawing reads the base Enabled either way.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                Invalidate();
            }
        }
        #endregion
        #endregion
        #region Properties

        #region Colors
        /// <summary>
        /// Keeps its own copy and the base value in step. The getter returns the copy, which is the
        /// up fill colour and the gradient's end colour.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return _BackColor;
            }
            set
            {
                _BackColor = value;
                base.BackColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The up text colour and up border colour.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return _ForeColor;
            }
            set
            {
                _ForeColor = value;
                base.ForeColor = value;
                Invalidate();
            }
        }

        #endregion
        #region shape
        public ButtonShape Shape
        {
            get
            {
                return _ButtonShape;
            }
            set
            {
                _ButtonShape = value;
                Invalidate();
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Any key release clears the pressed look. Only Return and Space then raise Click, through
        /// base.OnClick.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (_State == State.Down)
            {
                _State = State.Up;
                Invalidate();
            }

            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
            {
                base.OnClick(EventArgs.Empty);
            }
            base.OnKeyUp(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only Return and Space press the button, matching the keys that click it on release.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
            {
                _State = State.Down;
                Invalidate();
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Repaints because the focus outline depends on Focused.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }
}
