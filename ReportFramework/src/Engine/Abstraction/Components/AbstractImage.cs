/*
 * Wraps a System.Drawing image as a report component with a border and an optional NewSize. The
 * Image, byte-array and base64 constructors all end in the Image setter, so the component's
 * FixedSize always starts as the bitmap's pixel size. ResizeImage shrinks the stored bitmap to fit
 * a box while keeping its aspect ratio, then updates Size to match. Clone gives each copy its own
 * bitmap, because resizing disposes the bitmap it replaces.
 */
using System.IO;
using ReportFramework.Engine.Abstraction.Styles;
using System.Drawing;
using Image = System.Drawing.Image;

namespace ReportFramework.Engine.Abstraction.Components
{
    [System.Serializable]
    public class AbstractImage : AbstractComponent
    {

        #region Attributes

        private Border _border;
        private Image _image;

        #endregion

        /// <summary>
        /// Nullable target size; null means none was set. Clone copies it, but nothing in this
        /// class reads it.
        /// </summary>
        private System.Nullable<SizeF> _newSize = null; public System.Nullable<SizeF> NewSize { get { return _newSize; } set { _newSize = value; } }

        #region Constructor

        public AbstractImage()
        {
            _border = new Border();
        }

        public AbstractImage(Image image)
            : this()
        {
            Image = image;
        }
        public AbstractImage(byte[] data)
            : this()
        {
            // The stream stays open, because Image.FromStream needs its source stream for as long
            // as the image is used.
            var ms = new MemoryStream(data);
            Image = Image.FromStream(ms);
        }

        /// <summary>
        /// The base64 text is decoded to bytes and passed to the byte-array constructor. Text that
        /// is not valid base64 makes Convert throw a FormatException.
        /// </summary>
        public AbstractImage(string data)
            : this(System.Convert.FromBase64String(data))
        {

        }
        #endregion


        #region Destructor
        ~AbstractImage()
        {
            _border = null;
            _image = null;
        }
        #endregion

        #region ICloneable

        public override object Clone()
        {
            var clone = Clone<AbstractImage>(new AbstractImage());
            clone._border = _border;
            // A separate bitmap for the clone, so that resizing one copy, which disposes its
            // bitmap, leaves the other copy usable.
            clone._image = _image == null ? null : (Image)_image.Clone();
            clone._newSize = _newSize;

            return clone;
        }

        #endregion

        #region Public methods

        /**
         * Calculate height for given width
         */
        public override float CalculateHeightForWidth(float width)
        {
            return Height;
        }

        public void ResizeImage(System.Drawing.Size newSize)
        {
            // Precondition: Image must be set. A matching size returns early, so the current
            // bitmap is neither rebuilt nor disposed.
            if (_image.Size == newSize)
            {
                return;
            }
            _image = ResizeImage(_image, newSize);
            Size = _image.Size;
        }

        public static Image ResizeImage(Image fullsizeImage, System.Drawing.Size newSize)
        {
            // The width is never enlarged. For example, a 300-pixel-wide image in a 400-pixel box
            // keeps width 300.
            if (fullsizeImage.Width <= newSize.Width)
            {
                newSize.Width = fullsizeImage.Width;
            }
            // Integer math truncates. For example, 800x600 into 400x400 gives width 400 and height
            // 600*400/800 = 300, which fits. For 600x800 into 400x400, the height 533 is too tall,
            // so the width becomes 600*400/800 = 300 and the result is 300x400.
            var newHeight = fullsizeImage.Height * newSize.Width / fullsizeImage.Width; 
            if (newHeight > newSize.Height)
            {
                // Resize with height instead 
                newSize.Width = fullsizeImage.Width * newSize.Height / fullsizeImage.Height;
                newHeight = newSize.Height;
            }            
            newSize.Height = newHeight;
            Image newImg = new Bitmap(fullsizeImage, newSize);
            // The source bitmap is disposed, so callers must not use it after this call.
            fullsizeImage.Dispose();
            return newImg;
        }
        #endregion

        #region Getters & Setters

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                // A null value throws here, because its Size is read.
                FixedSize = (SizeF)_image.Size;
            }
        }


        public override SizeF Size
        {
            set
            {
                base.Size = value;
            }
        }

        public override SizeF FixedSize
        {
            set
            {
                base.FixedSize = value;
            }
        }

        public Border Border
        {
            get { return _border; }
            set { _border = value; }
        }

        #endregion
    }
}
