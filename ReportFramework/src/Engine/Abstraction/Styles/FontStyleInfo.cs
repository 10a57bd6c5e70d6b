/*
 * Holds a font with a foreground and background colour for styled text, and measures strings in
 * that font through TextUtils; the colours start as black text on a transparent background.
 */
using System;

using System.Drawing;

using PdfSharp.Drawing;

using Velberel.Utils.Fonts;

using ReportFramework.Engine.Abstraction.Utils;

namespace ReportFramework.Engine.Abstraction.Styles
{
    [Serializable]
    public class FontStyleInfo
    {
        #region Variables

        private Font _font;
        private Color _backColor = Color.Transparent;
        private Color _foreColor = Color.Black;

        #endregion

        #region Constraction & Dispose

        /// <summary>
        /// Takes a 10-point generic serif font from the shared FontManager.
        /// </summary>
        public FontStyleInfo()
        {
            _font = FontManager.Instance.GetFont( FontFamily.GenericSerif, 10 );
        }

        public FontStyleInfo(Font font)
        {
            _font = font;
        }

        ~FontStyleInfo()
        {
            _font = null;
        }

        #endregion

        #region Methods

        public SizeF MeasureString(string text)
        {
            return TextUtils.MeasureString( _font, text );
        }

        public SizeF MeasureString(string text, float width)
        {
            return TextUtils.MeasureString( _font, text, width );
        }

        /// <summary>
        /// Shallow copy: the colours are value types and are copied, but the clone and the original
        /// share the same Font instance.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns a new instance on each access, so changing it never alters another caller's
        /// default.
        /// </summary>
        public static FontStyleInfo Default
        {
            get {
                return new FontStyleInfo();
            }
        }        

        public Color ForegroundColor
        {
            get {
                return _foreColor;
            }
            set {
                _foreColor = value;
            }
        }

        public Color BackgroundColor
        {
            get {
                return _backColor;
            }
            set {
                _backColor = value;
            }
        }

        public Font Font
        {
            get { return _font; }
            set { _font = value; }
        }

        #endregion
    }
}
