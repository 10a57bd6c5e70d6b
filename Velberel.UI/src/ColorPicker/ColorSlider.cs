/*
 * Draws a vertical hue strip framed by a sunken border, with arrow markers in both side margins,
 * and keeps one color in three synchronized models: HSL, RGB and CMYK. Setting any of the three
 * public color properties derives the other two through ColorModelConverter, moves the marker to
 * that color's hue and redraws. Dragging with the left mouse button moves the marker, rewrites
 * only the hue from the marker's position and raises ColorSliderScrolled. All drawing goes through
 * CreateGraphics using the _width and _height that RedrawControl caches, so that caching must
 * happen before the drawing helpers run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velberel.UI.ColorPicker
{
    public class ColorSlider : UserControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Top of the marker in pixels, kept within 0..InnerHeight by DrawSlider; the hue is read
        /// back from it as 1 - _markerY / InnerHeight.
        /// </summary>
        private float _markerY;
        /// <summary>
        /// True from a left-button press until the next mouse-up, so mouse moves scroll only while
        /// the button is held.
        /// </summary>
        private bool _isDragging = false;
        private HSL _hsl;
        private Color _rgb;
        private CMYK _cmyk;

        /// <summary>
        /// Copies of Height and Width refreshed by RedrawControl; the drawing helpers position
        /// everything from these rather than from the live size.
        /// </summary>
        private float _height;
        private float _width;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ColorSlider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ColorSlider";
            this.Size = new System.Drawing.Size(40, 264);
            this.ResumeLayout(false);
        }

        public event EventHandler<EventArgs> ColorSliderScrolled;
        
        #region public properties

        /// <summary>
        /// Pixel range of the strip and the marker, 9 less than the height; for example, the
        /// default height of 264 gives 255.
        /// </summary>
        private float InnerHeight
        {
            get
            {
                return _height - 9f;
            }
        }

        /// <summary>
        /// The actual HSL value.
        /// </summary>
        public HSL HSL
        {
            get 
            {
                return _hsl;
            }
            // Setting a color property never raises ColorSliderScrolled; only mouse scrolling
            // does.
            set
            {
                _hsl = value;
                _rgb = ColorModelConverter.HSLToRGB(value);
                _cmyk = ColorModelConverter.RGBToCMYK(_rgb);
                ResetSlider(true);

                RedrawControl();
            }
        }

        public Color RGB
        {
            get
            {
                return _rgb;
            }
            set
            {
                _rgb = value;
                _hsl = ColorModelConverter.RGBToHSL(value);
                _cmyk = ColorModelConverter.RGBToCMYK(value);
                ResetSlider(true);

                RedrawControl();
            }
        }

        public CMYK CMYK
        {
            get
            {
                return _cmyk;
            }
            set
            {
                _cmyk = value;
                _rgb = ColorModelConverter.CMYKToRGB(value);
                _hsl = ColorModelConverter.RGBToHSL(_rgb);
                ResetSlider(true);

                RedrawControl();
            }
        }
        #endregion

        #region Methods
        public ColorSlider()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The starting color is HSL's Empty value, converted to the other two models before
            // the first draw.
            _hsl = new HSL().Empty;
            _rgb = ColorModelConverter.HSLToRGB(_hsl);
            _cmyk = ColorModelConverter.RGBToCMYK(_rgb);

            RedrawControl();

            base.OnLoad(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Anything drawn with CreateGraphics is lost when the control repaints, so every paint
            // redraws the marker, the border and the strip.
            RedrawControl();

            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            RedrawControl();
            base.OnResize(e);
        }

        /// <summary>
        /// Clamps only y, to 0..InnerHeight, and passes x through unchanged; with InnerHeight 255,
        /// y = -20 becomes 0 and y = 300 becomes 255.
        /// </summary>
        protected PointF NormalizeLocation(float x, float y)
        {
            if (y < 0f)
                y = 0f;

            if (y > InnerHeight)
                y = InnerHeight;

            return new PointF(x, y);
        }

        protected void ScrollColorSlider(float x, float y)
        {
            PointF p = NormalizeLocation(x, y - 4);
            
            // The offset and clamped y is compared with the stored marker, so ResetColorModel
            // always reads a marker inside the strip.
            if (p.Y != _markerY)
            {
                DrawSlider(p.Y, true);
                // Only the hue changes; the current saturation and lightness are kept.
                ResetColorModel();

                if (ColorSliderScrolled != null)
                {
                    ColorSliderScrolled(this, new EventArgs());
                }
            }
        }

        #region mouse
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _isDragging = true;
                ScrollColorSlider(e.X, e.Y);
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_isDragging)
            {
                ScrollColorSlider(e.X, e.Y);
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_isDragging)
            {
                _isDragging = false;
                // The release point is applied too, so the final marker sits where the button was
                // let go.
                ScrollColorSlider(e.X, e.Y);
            }

            base.OnMouseUp(e);
        }
        #endregion

        #region drawing
        private void DrawSlider(float y, bool unconditional)
        {
            PointF p = NormalizeLocation(0f, y);

            // With unconditional false, an unchanged position would skip drawing; every shown
            // caller passes true.
            if (_markerY == p.Y && !unconditional)
            {
                return;
            }

            _markerY = p.Y;
            // The old arrows are erased by filling both 8-pixel side margins with BackColor before
            // the new ones are drawn.
            ClearSlider();

            Graphics g = CreateGraphics();
            Pen pen = new Pen(Color.FromArgb(116, 114, 106));
            Brush brush = Brushes.White;

            DrawLeftArrow(p.Y, pen, brush);
            DrawRightArrow(p.Y, pen, brush);
            pen.Dispose();
            g.Dispose();
        }

        private void ClearSlider()
        {
            Graphics g = CreateGraphics();
            Brush brush = new SolidBrush(BackColor);

            g.FillRectangle(brush, new RectangleF(0, 0, 8, _height));
            g.FillRectangle(brush, new RectangleF(_width - 8, 0, 8, _height));
            brush.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Grey top and left lines with white right and bottom lines give a sunken frame, and the
        /// black rectangle starting at (10, 3) encloses the strip.
        /// </summary>
        private void DrawBorder()
        {
            Graphics g = this.CreateGraphics();
            Pen pen = new Pen(Color.FromArgb(172, 168, 153));

            g.DrawLine(pen, _width - 10f, 2, 9, 2);
            g.DrawLine(pen, 9f, 2, 9, _height - 4);
            
            pen.Dispose();
            pen = new Pen(Color.White);
            g.DrawLine(pen, _width - 9F, 2, _width - 9f, _height - 3f);
            g.DrawLine(pen, _width - 9f, _height - 3f, 9, _height - 3F);
            
            pen.Dispose();
            pen = new Pen(Color.Black);
            g.DrawRectangle(pen, 10f, 3, _width - 20, _height - 7);
            pen.Dispose();
            g.Dispose();
        }

        private void RedrawControl()
        {
            // The size is cached first because every drawing helper positions itself from _width
            // and _height.
            _width = Width;
            _height = Height;

            DrawSlider(_markerY, true);
            DrawBorder();
            DrawContent();
        }

        private void DrawContent()
        {
            Graphics g = CreateGraphics();

            HSL baseHSL = new HSL();
            baseHSL.S = 1f;
            baseHSL.L = 1f;

            // One line per pixel row, with saturation and lightness fixed at 1 and hue falling
            // from 1 at the top toward 0 at the bottom; row i is drawn at y = i + 4 between x 11
            // and width - 11.
            for (float i = 0; i < InnerHeight; i++)
            {
                baseHSL.H = 1 - (i / InnerHeight);
                Pen p = new Pen(ColorModelConverter.HSLToRGB(baseHSL));
                g.DrawLine(p, 11, i + 4, _width - 11, i + 4);
                p.Dispose();
            }
            g.Dispose();
        }
        #endregion

        #region color modification
        private void ResetSlider(bool redraw)
        {
            // Inverse of ResetColorModel: with InnerHeight 255 and H 0.8 the marker goes to 255 -
            // round(204) = 51, and 1 - 51/255 gives back 0.8.
            _markerY = InnerHeight - (Single)Math.Round(InnerHeight * _hsl.H);

            if (redraw)
                DrawSlider(_markerY, true);
        }

        private void ResetColorModel()
        {
            _hsl.H = 1f - (_markerY / InnerHeight);
            _rgb = ColorModelConverter.HSLToRGB(_hsl);
            _cmyk = ColorModelConverter.RGBToCMYK(_rgb);
        }
        #endregion

        #region slider arrows
        private void DrawLeftArrow(float y, Pen pen, Brush brush)
        {
            Graphics g = CreateGraphics();
            // An 8-pixel-tall arrow in the left margin whose tip at (7, y + 4) points at strip row
            // y + 4, which is the row drawn with the hue that _markerY stands for.
            PointF[] points = new PointF[] {
                new PointF(1f, y),
                new PointF(3f, y),
                new PointF(7f, y + 4f),
                new PointF(3f, y + 8f),
                new PointF(1f, y + 8f),
                new PointF(0f, y + 7f),
                new PointF(0f, y + 1f)
            };

            g.FillPolygon(brush, points);
            g.DrawPolygon(pen, points);
            g.Dispose();
        }

        private void DrawRightArrow(float y, Pen pen, Brush brush)
        {
            Graphics g = CreateGraphics();
            // Mirror of the left arrow in the right margin, with its tip at width - 8.
            PointF[] points = new PointF[] {
                new PointF(_width - 2f, y),
                new PointF(_width - 4f, y),
                new PointF(_width - 8f, y + 4f),
                new PointF(_width - 4f, y + 8f),
                new PointF(_width - 2f, y + 8f),
                new PointF(_width - 1f, y + 7f),
                new PointF(_width - 1f, y + 1f)
            };

            g.FillPolygon(brush, points);
            g.DrawPolygon(pen, points);
            g.Dispose();
        }
        #endregion

        #endregion
    }
}
