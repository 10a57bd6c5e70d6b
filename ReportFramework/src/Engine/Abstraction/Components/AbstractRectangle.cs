/*
 * A rectangle component with a border and a fill color, which defaults to Transparent. The
 * constructors chain through width and height down to the parameterless one, which creates a
 * default Border; the overloads then set its size, color and dash style, or replace it. Its height
 * does not depend on width. Clone gives the copy its own Border.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ReportFramework.Engine.Abstraction.Styles;

namespace ReportFramework.Engine.Abstraction.Components
{
    [Serializable]
    public class AbstractRectangle : AbstractComponent
    {
        #region Attributi

        private Border _border;
        /// <summary>
        /// Because the field is NonSerialized, the background flag is not written when the object
        /// is serialized and comes back false after deserialization.
        /// </summary>
        [NonSerialized]
        private bool _isBackGround;
        private Color _backColor = Color.Transparent;

        #endregion

        #region Costruttori

        public AbstractRectangle()
        {
            _border = new Border();
        }

        public AbstractRectangle(float width,
                                 float height)
            : this()
        {
            Width = width;
            Height = height;
        }

        public AbstractRectangle(float width,
                                 float height,
                                 float borderSize)
            : this(width, height)
        {
            // The size is set on the default border created by the parameterless constructor.
            _border.Size = borderSize;
        }

        public AbstractRectangle(float width,
                                 float height,
                                 Border borderStyle)
            : this(width, height)
        {
            // The border object passed in is kept as is, so it may be shared with the caller or be
            // null.
            _border = borderStyle;
        }

        public AbstractRectangle(float width,
                                 float height,
                                 float borderSize,
                                 Color borderColor,
                                 DashStyle dashStyle)
            : this(width, height, borderSize)
        {
            _border.Color = borderColor;
            _border.DashStyle = dashStyle;
        }

        /// <summary>
        /// The int overload passes its size on as a float, so it behaves the same as the float
        /// overload.
        /// </summary>
        public AbstractRectangle(float width,
                                 float height,
                                 int borderSize,
                                 Color borderColor,
                                 DashStyle dashStyle)
            : this(width, height, borderSize)
        {
            _border.Color = borderColor;
            _border.DashStyle = dashStyle;
        }

        ~AbstractRectangle()
        {
            _border = null;
        }

        #endregion

        #region Metodi

        public override float CalculateHeightForWidth(float width)
        {
            // The height stays the same whatever width is given.
            return Height;
        }

        public override object Clone()
        {
            AbstractRectangle rectangle = base.Clone<AbstractRectangle>(new AbstractRectangle());

            rectangle._backColor = this._backColor;
            // A non-null border is copied into a new Border that keeps its dash style; a null
            // border stays null on the clone.
            if (this._border != null)
            {
                rectangle._border = new Border(this._border.Position, this._border.Size, this._border.Color);
                rectangle._border.DashStyle = this._border.DashStyle;
            }
            else
            {
                rectangle._border = null;
            }

            return rectangle;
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

        public bool IsBackgroundRectangle
        {
            get
            {
                return _isBackGround;
            }
            set
            {
                _isBackGround = value;
            }
        }

        #endregion
    }
}
