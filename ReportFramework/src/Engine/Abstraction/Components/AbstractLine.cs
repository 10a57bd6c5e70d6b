/*
 * A line component drawn with a Border as its stroke and an orientation. For custom lines,
 * Location is the start and EndPoint is the end. Every constructor chains down to the
 * parameterless one, which creates the default border; the others then set a size, a color, a
 * direction or a different border. The height for any width is the thickness of the border.
 */
using System;
using System.Drawing;
using ReportFramework.Engine.Abstraction.Styles;

using PdfSharp.Drawing;

namespace ReportFramework.Engine.Abstraction.Components
{
    [Serializable]
    public class AbstractLine : AbstractComponent
    {
        #region Enumerazioni

        /// <summary>
        /// VERTICAL shares its value with Vertical, and DIAGONAL and RtoL both share theirs with
        /// Custom, so a comparison cannot tell these apart.
        /// </summary>
        public enum Orientation
        {
            Vertical,
            Horizontal,
            Slant,
            BackSlant,
            Custom,
            VERTICAL = Vertical,
            DIAGONAL = Custom,
            RtoL = Custom
        }

        #endregion

        #region Attributi

        private Border _border;
        private Orientation _direction = Orientation.Horizontal;
        private Color _backColor = Color.Transparent;
        private PointF _endPoint = PointF.Empty;

        #endregion

        #region Costruttori

        public AbstractLine()
        {
            _border = new Border(15, 0.1f);
        }

        public AbstractLine(float width)
            : this()
        {
            // The line is fixed to the given width and to the thickness of the border, which is
            // 0.1 with the default border.
            FixedSize = new SizeF(width, this._border.Size);
        }

        public AbstractLine(Color color)
            : this()
        {
            // A single color is used for both the back color and the stroke.
            this._backColor = color;
            this._border.Color = color;
        }

        public AbstractLine(Orientation direction)
            : this()
        {
            _direction = direction;
        }

        public AbstractLine(float width,
                            Orientation direction)
            : this()
        {
            // The length goes to Width only for Horizontal lines; every other orientation takes it
            // as Height.
            if (direction == Orientation.Horizontal)
            {
                Width = width;
            }
            else
            {
                Height = width;
            }
            _direction = direction;
        }

        public AbstractLine(SizeF size,
                          Orientation direction)
            : this(direction)
        {
            Size = size;
        }

        public AbstractLine(float width,
                          Border border,
                          Orientation direction)
            : this(width, direction)
        {
            // The border passed in replaces the default one after the length is set, and it is
            // kept as the same object.
            _border = border;
        }

        public AbstractLine(PointF p1,
                            PointF p2)
            : this()
        {
            // The two-point form is always Custom: p1 becomes Location and p2 becomes EndPoint.
            this.Direction = Orientation.Custom;
            this.Location = p1;
            this.EndPoint = p2;
        }

        ~AbstractLine()
        {
            _border = null;
        }

        #endregion

        #region Metodi di accesso

        public PointF EndPoint
        {
            get
            {
                return this._endPoint;
            }
            set
            {
                _endPoint = value;
            }
        }

        #endregion

        #region Metodi

        public override float CalculateHeightForWidth(float width)
        {
            return _border.Size;
        }

        public override object Clone()
        {
            // The base Clone fills a fresh line, and the line fields are then copied over. The
            // Border object stays shared with the original, so changing the clone's border also
            // changes the original's.
            AbstractLine line = this.Clone<AbstractLine>(new AbstractLine());

            line._backColor = this._backColor;
            line._border = this._border;
            line._direction = this._direction;
            line._endPoint = this._endPoint;

            return line;

        }

        public Orientation Direction
        {
            get
            {
                return _direction;
            }
            set
            {
                _direction = value;
            }
        }

        public Border Border
        {
            get
            {
                return _border;
            }
            set
            {
                _border = value;
            }
        }

        public Color BackColor
        {
            get
            {
                return _backColor;
            }
            set
            {
                _backColor = value;
            }
        }

        #endregion
    }
}
