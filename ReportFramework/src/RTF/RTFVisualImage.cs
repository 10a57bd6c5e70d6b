/*
 * Holds an image taken from RTF. Only the binary data and the format have accessors, and the
 * format is Jpg by default.
 */
using System.Drawing;

namespace ReportFramework.RTF
{
    public class RTFVisualImage
    {
        private RtfTextAlign _textAligment;
        private Itenso.Rtf.RtfVisualImageFormat _format;
        private int _Height;
        private byte[] _ImageDataBinary;
        private string _ImageDataHex;
        private Image _image;
        private int _ScaleHeightPercent;
        private int _ScaleWidthPercent;
        private int _Width;

        /// <summary>
        /// The finalizer clears the image and puts the format back to Jpg.
        /// </summary>
        ~RTFVisualImage()
        {
            _image = null;
            _format = Itenso.Rtf.RtfVisualImageFormat.Jpg;
        }

        public byte[] ImageDataBinary
        {
            get
            {
                return _ImageDataBinary;
            }
            set
            {
                _ImageDataBinary = value;
            }
        }

        public RTFVisualImage()
        {
            // A new instance starts with no image and the Jpg format.
            _image = null;
            _format = Itenso.Rtf.RtfVisualImageFormat.Jpg;
        }

        public Itenso.Rtf.RtfVisualImageFormat Format
        {
            get
            {
                return _format;
            }
            set
            {
                _format = value;
            }
        }
    }
}
