/*
 * Holds the drawing surface for one report page rendered with System.Drawing. Each page allocates
 * its own 32-bit bitmap and a high-quality Graphics over it. Overloads can paint a background
 * colour or replace that Graphics with one supplied by the caller. Drawers then paint through the
 * Graphics property, and the finished image is read from Bitmap.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Text;

namespace ReportFramework.Engine.SysDrawing.Templates
{
    public class SDReportPage
    {
        private Graphics _graphics = null;
        private Margins _margins;
        private Bitmap _bitmap = null;

        #region Constructor

        public SDReportPage(SizeF pageSize,
                            Margins pageMargins)
        {
            this._margins = pageMargins;
            // Fractional sizes are rounded up, e.g. 595.3 x 841.9 becomes a 596 x 842 pixel
            // bitmap, so no partial pixel is cut off.
            Size size = Size.Ceiling(pageSize);
            this._bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppPArgb);
            this._graphics = Graphics.FromImage(this._bitmap);
            this._graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            this._graphics.CompositingQuality = CompositingQuality.HighQuality;
            this._graphics.SmoothingMode = SmoothingMode.AntiAlias;
            this._graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            // With TextContrast 0 and ClearType grid fitting, anti-aliased text keeps the lowest
            // gamma correction.
            this._graphics.TextContrast = 0;
            
        }

        public SDReportPage(SizeF pageSize,
                            Margins pageMargins,
                            Color backColor) :
            this(pageSize, pageMargins)
        {
            Size size = System.Drawing.Size.Ceiling(pageSize);
            // The fill covers the whole bitmap from the origin using the same rounded-up size.
            this._graphics.FillRectangle(new SolidBrush(backColor), new Rectangle(new Point(0, 0), size));            
        }

        public SDReportPage(SizeF pageSize,
                                 Margins pageMargins,
                                 System.Drawing.Graphics graphics)
            : this(pageSize, pageMargins)
        {
            // The Graphics created over the bitmap is released before the caller's one takes its
            // place. The bitmap is still allocated, but later drawing no longer reaches it.
            this._graphics.Dispose();
            this._graphics = graphics;
        }

        public SDReportPage(SizeF pageSize,
                                 Margins pageMargins,
                                 Color backColor,
                                 System.Drawing.Graphics graphics)
            : this(pageSize, pageMargins, backColor)
        {
            this._graphics.Dispose();
            this._graphics = graphics;
            // The chained constructor already filled the bitmap. This second fill paints the
            // background onto the caller's Graphics, which is now the one drawers will use.
            this._graphics.FillRectangle(new SolidBrush(backColor), new Rectangle(new Point(0, 0), System.Drawing.Size.Ceiling(pageSize)));
        }

        ~SDReportPage()
        {
            this._graphics = null;
            this._margins = null;
            this._bitmap = null;
        }

        #endregion

        #region Metodi di accesso

        public Bitmap Bitmap
        {
            get
            {
                return this._bitmap;
            }
        }

        public System.Drawing.Printing.Margins Margins
        {
            get
            {
                return this._margins;
            }
        }

        public System.Drawing.Graphics Graphics
        {
            get
            {
                return this._graphics;
            }
        }

        #endregion

    }

}
