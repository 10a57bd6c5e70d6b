using System;
using System.Drawing;
using System.Xml.Serialization;
using ReportFramework.Engine.Abstraction.PDF36.Components;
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
        private AbstractTextBorder _border;
        #endregion

        #region Costruttori

        public AbstractLabel()
        {
            this._fontStyleInfo = new FontStyleInfo();
            this._border = new AbstractTextBorder();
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
                this._text = this._text?.Replace("\\n", Environment.NewLine);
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
            this._text = text;
            if (_text != "\r\n" || _text != "\n")
            {
                this._text = this._text?.Replace("\\n", Environment.NewLine);
            }
        }

        public AbstractLabel(String text,
                             AbstractTextBorder border)
            : this()
        {
            this._text = text;
            this._border = border;
            this._text = this._text?.Replace("\\n", Environment.NewLine);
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
            }
        }

        public AbstractTextBorder Border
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

        #endregion

        #region Implementazioni

        public override float CalculateHeightForWidth(float width)
        {
            return this.Size.Height;
        }

        public AbstractLabel Clone()
        {
            AbstractLabel clone = (AbstractLabel)base.MemberwiseClone();

            clone.Size = this.Size;
            clone.Width = this.Width;
            clone.Height = this.Height;
            clone.ID = this.ID;
            clone.Text = this.Text;
            clone.Location = this.Location;
            clone.IsVisibile = this.IsVisibile;
            clone.FixedSize = this.FixedSize;

            clone.FontStyle = (FontStyleInfo)this.FontStyle.Clone();
            clone.Border = (AbstractTextBorder)this.Border.Clone();

            return clone;
        }

        #endregion
    }
}
