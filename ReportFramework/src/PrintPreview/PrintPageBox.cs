/*
 * PictureBox for a print-preview page that keeps the unscaled page image and displays a derived
 * copy framed with an outline and a shadow. SetImage replaces the source and shows it at full
 * size, while SetZoomFactor rebuilds the displayed copy from that source at a scale. The control
 * disposes replaced images, so callers hand ownership of the images they pass in. SetImage must
 * run before SetZoomFactor, because resizing reads the source's dimensions.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ReportFramework.PrintPreview
{
    public class PrintPageBox : PictureBox
    {
        /// <summary>
        /// Unscaled source. Each zoom starts from this image, so repeated zooms never compound
        /// earlier scaling.
        /// </summary>
        private Image _realImage;
        // -------------------------------------------------------------------
        public PrintPageBox ()
		{
		}

        // -------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // The source image belongs to the control and is freed here, before the base class
            // cleans up.
            if (_realImage != null)
            {
                _realImage.Dispose();
                _realImage = null;
            }

            base.Dispose(disposing);
        }
        // -------------------------------------------------------------------
        public void SetImage(Image image)
        { 
            // Passing the image already held keeps it alive. Any other previous source is
            // disposed.
            if (_realImage != null && _realImage != image)
                _realImage.Dispose();
            _realImage = image;
            // The old displayed bitmap stays until the new one is assigned, and only then is it
            // disposed.
            Image oldImage = Image;
            Image = DrawImageShadow(_realImage);
            if (oldImage != null)
                oldImage.Dispose();
            // The control grows to fit the framed copy: for example, an 800x600 page gives an
            // 804x604 control.
            Size = Image.Size;
        }
        // -------------------------------------------------------------------
        public void SetZoomFactor (float zoomFactor)
        {
            // A null result means the zoom would give a width or height under one pixel. The
            // current display is then left unchanged.
            Image tmp = ResizeImage(_realImage, zoomFactor);
            if (tmp != null)
            {
                if (Image != null)
                    Image.Dispose();

                Image = DrawImageShadow(tmp);
                // tmp is only an intermediate, because DrawImageShadow copies it into a new
                // bitmap.
                tmp.Dispose();
                Size = Image.Size;
            }
        }
        // -------------------------------------------------------------------
        public Image RealImage
        {
            get
            {
                return _realImage;
            }
        }
        // -------------------------------------------------------------------
        public Image ResizeImage (Image fullsizeImage, float zoomFactor)
        {
            // Example: an 850x1100 image at 0.5 gives 425x550. At 0.0005 both sides round to 0, so
            // the method returns null.
            int newHeight = (int) Math.Round(fullsizeImage.Height * zoomFactor);
            int newWidth = (int) Math.Round(fullsizeImage.Width * zoomFactor);

            if (newHeight < 1 || newWidth < 1)
                return null;


            Bitmap result = new Bitmap (newWidth, newHeight);
            using (Graphics graf = Graphics.FromImage (result))
            {
                graf.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                // Scaling the graphics lets the full image be drawn at (0,0) and shrink or grow
                // into the new bitmap.
                graf.ScaleTransform (zoomFactor, zoomFactor);
                graf.DrawImage (fullsizeImage, 0, 0);
            }
            return result;
        }

        // -------------------------------------------------------------------
        private Image DrawImageShadow (Image image)
        {
            // The bitmap is 4 pixels larger each way. The image goes at (1,1), leaving a 1-pixel
            // margin top and left and 3 pixels right and bottom. The black outline and then the
            // translucent gray fill show through these margins as a frame and shadow.
            Bitmap tmp = new Bitmap (image.Width + 4, image.Height + 4);
            using (Graphics tmpImg = Graphics.FromImage (tmp))
            {
                using (Pen pen = new Pen (Color.Black))
                    tmpImg.DrawRectangle (pen, 0, 0, image.Width + 2, image.Height + 2);
                using (SolidBrush brush = new SolidBrush(Color.FromArgb (128, 85, 85, 85)))
                    tmpImg.FillRectangle (brush, 0, 0, tmp.Width, tmp.Height);
                tmpImg.DrawImage (image, 1, 1);
            }
            return tmp;
        }
    }
}
