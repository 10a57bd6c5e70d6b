/*
 * A text component that sizes itself on its measured text plus padding, unless it has a fixed
 * size, a percent size or a size given from outside. The setters for Text, FontStyle, Font and
 * PaddingF all call MeasureText. _measuredSize keeps the last size MeasureText set, so a later
 * measure replaces only that size and never one assigned elsewhere. The constructors and the Text
 * setter turn each literal backslash-n pair into Environment.NewLine. When WordWrap is on,
 * GetWrapText and CalculateHeightForWidth wrap the text on a width through TextUtils.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;

using PdfSharp.Drawing;

namespace ReportFramework.Engine.Abstraction.Components
{
    [Serializable]
    public class AbstractLabel : AbstractComponent
    {
        #region Attributi

        private String _text;
        private Boolean _multiLine;
        private FontStyleInfo _fontStyleInfo;
        private Border _border;
        /// <summary>
        /// Alignment and padding start as new instances, so they are never null until a caller sets
        /// them so.
        /// </summary>
        private Alignment _textAlignment = new Alignment();
        private LineDecorations _lineDecorations = LineDecorations.None;
        private double[] _lineDecorationsPattern;
        private bool _useExactWidth;
        private bool _useGradient;
        private bool _wordWrap;
        private bool _isNewLine;
        private float _rotationAngle;
        private PaddingF _paddingF = new PaddingF();
        /// <summary>
        /// Size last measured for the text, kept while no other size is given
        /// </summary>
        private SizeF _measuredSize = SizeF.Empty;
        #endregion

        #region Costruttori

        public AbstractLabel()
        {
            // The font style is created before any measuring, because MeasureText returns early
            // while _fontStyleInfo is null.
            this._fontStyleInfo = new FontStyleInfo();
            this._border = new Border();
        }

        #endregion

        #region Metodi di accesso

        public String Text
        {
            get
            {
                return this._text;
            }

            set
            {
                this._text = value;
                // The two-character sequence backslash-n becomes a real line break, and a null
                // text stays null through the ?. operator.
                this._text = this._text?.Replace("\\n", Environment.NewLine);
                MeasureText();
            }
        }

        public Boolean IsMultiLineText
        {
            get
            {
                return this._multiLine;
            }
            set
            {
                this._multiLine = value;
            }
        }

        public AbstractLabel(String text)
            : this()
        {
            // The text is assigned to the field directly, not through the Text setter, so it is
            // measured only once, at the end.
            this._text = text;
            if (_text != "\r\n" || _text != "\n")
            {
                this._text = this._text?.Replace("\\n", Environment.NewLine);
            }
            MeasureText();
        }

        /// <summary>
        /// The character is passed on as a one-character string, so it goes through the same
        /// replacement and measuring.
        /// </summary>
        public AbstractLabel(char text)
            : this(text.ToString())
        {
        }

        public AbstractLabel(String text,
                             FontStyleInfo fontStyle)
            : this()
        {
            this._text = text;
            // The style is stored as given: if it is null, MeasureText leaves the label unmeasured
            // and the Font property fails when read.
            this._fontStyleInfo = fontStyle;
            this._text = this._text?.Replace("\\n", Environment.NewLine);
            MeasureText();
        }

        public FontStyleInfo FontStyle
        {
            get
            {
                return this._fontStyleInfo;
            }
            set
            {
                this._fontStyleInfo = value;
                MeasureText();
            }
        }

        public Font Font
        {
            get
            {
                // Font reads and writes the Font of the FontStyleInfo object, so every label
                // sharing that object sees the change.
                return this._fontStyleInfo.Font;
            }
            set
            {
                this._fontStyleInfo.Font = value;
                MeasureText();
            }
        }

        public Border Border
        {
            get
            {
                return this._border;
            }
            set
            {
                this._border = value;
            }
        }

        public Alignment TextAlignment
        {
            get { return _textAlignment; }
            set { _textAlignment = value; }
        }

        public LineDecorations LineDecorations
        {
            get { return _lineDecorations; }
            set { _lineDecorations = value; }
        }

        /// <summary>
        /// Dash pattern of the decoration lines, null for the pattern of their style
        /// </summary>
        public double[] LineDecorationsPattern
        {
            get { return _lineDecorationsPattern; }
            set { _lineDecorationsPattern = value; }
        }

        /// <summary>
        /// When false the drawers widen the text box a little, as RTF words need
        /// </summary>
        public bool UseExactWidth
        {
            get { return _useExactWidth; }
            set { _useExactWidth = value; }
        }

        public bool UseGradient
        {
            get { return _useGradient; }
            set { _useGradient = value; }
        }

        /// <summary>
        /// Wrap the text on the width of the label
        /// </summary>
        public bool WordWrap
        {
            get { return _wordWrap; }
            set { _wordWrap = value; }
        }

        /// <summary>
        /// A label standing for a line break, which the drawers do not draw
        /// </summary>
        public bool IsNewLine
        {
            get { return _isNewLine; }
            set { _isNewLine = value; }
        }

        public float RotationAngle
        {
            get { return _rotationAngle; }
            set { _rotationAngle = value; }
        }

        /// <summary>
        /// Space between the label's bounds and its text: a label sized on its text takes it in its size
        /// </summary>
        public PaddingF PaddingF
        {
            get { return _paddingF; }
            set
            {
                _paddingF = value;
                MeasureText();
            }
        }

        #endregion

        #region Implementazioni

        /// <summary>
        /// The text to draw in the given width: wrapped in lines when WordWrap is set
        /// </summary>
        public string GetWrapText(float width)
        {
            // With no wrapping, or with a null or empty text, the text comes back unchanged.
            // Otherwise the lines from TextUtils are joined with "\n", not Environment.NewLine.
            if (!_wordWrap || string.IsNullOrEmpty(_text))
            {
                return _text;
            }
            return string.Join("\n", TextUtils.CalculateTextLines(_text, Font, width));
        }

        /// <summary>
        /// Without wrapping the current height is returned. With wrapping, the text is wrapped on
        /// the width minus the left and right padding, and the top and bottom padding are added to
        /// the result. For example, width 100 with padding 5 on each side wraps on 90 and adds 10
        /// to the measured height.
        /// </summary>
        public override float CalculateHeightForWidth(float width)
        {
            if (!_wordWrap || string.IsNullOrEmpty(_text))
            {
                return this.Size.Height;
            }
            float padding = _paddingF.Top + _paddingF.Bottom;
            return TextUtils.MeasureString(Font, GetWrapText(width - _paddingF.Left - _paddingF.Right)).Height + padding;
        }

        public override object Clone()
        {
            // MemberwiseClone copies every field, references included. Assigning Text through its
            // setter may re-measure the clone, and the decoration pattern array stays shared with
            // the original.
            AbstractLabel clone = (AbstractLabel)base.MemberwiseClone();

            clone.Size = this.Size;
            clone.Width = this.Width;
            clone.Height = this.Height;
            clone.Text = this.Text;
            clone.Location = this.Location;
            clone.FixedSize = this.FixedSize;

            // The font style is cloned and the border is rebuilt with its dash style, so changing
            // either on the clone leaves the original alone.
            clone.FontStyle = (FontStyleInfo)this.FontStyle.Clone();
            clone.Border = new Border(this.Border.Position, this.Border.Size, this.Border.Color) { DashStyle = this.Border.DashStyle };

            return clone;
        }

        /// <summary>
        /// Size the label on its text and padding, unless a size was given to it
        /// </summary>
        private void MeasureText()
        {
            // Measuring is skipped when the current size differs from the last measured one (a
            // size was assigned elsewhere), when a fixed size or a percent size is set, or when
            // there is no font style.
            if (base.Size != _measuredSize || IsFixedSize || !PercentSize.IsEmpty || _fontStyleInfo == null)
            {
                return;
            }
            // A null or empty text measures as zero, so the size is just the padding. For example,
            // text measured at 40x12 with padding 2 on every side gives a size of 44x16.
            SizeF text = string.IsNullOrEmpty(_text) ? SizeF.Empty : TextUtils.MeasureString(Font, _text);
            _measuredSize = new SizeF(text.Width + _paddingF.Left + _paddingF.Right, text.Height + _paddingF.Top + _paddingF.Bottom);
            base.Size = _measuredSize;
        }

        #endregion
    }
}
