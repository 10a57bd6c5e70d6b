/*
 * Describes a rectangle component filled with a two-colour linear gradient and outlined by a
 * Border. Every constructor chains to the parameterless one, which creates a default Border that
 * the sized and border overloads then adjust or replace. Clone gives the copy its own Border
 * rather than sharing this one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ReportFramework.Utils;
using ReportFramework.Engine.Abstraction.Styles;

namespace ReportFramework.Engine.Abstraction.Components
{
	[Serializable]
	public class AbstractGradientRectangle : AbstractComponent
	{
		#region Private Fields

		private Color _backColor1 = Color.Transparent;
		private Color _backColor2 = Color.Transparent;
		private Border _border;
		/// <summary>
		/// Unset, this holds LinearGradientMode.Horizontal, the enum's zero value.
		/// </summary>
		private LinearGradientMode _gradientMode;

		#endregion Private Fields

		#region Constructors

		public AbstractGradientRectangle()
		{
			_border = new Border();
		}

		public AbstractGradientRectangle(float width, float height)
			: this()
		{
			this.Width = width;
			this.Height = height;
		}

		public AbstractGradientRectangle(float width, float height, float borderSize)
			: this(width, height)
		{
			_border.Size = borderSize;
		}

		/// <summary>
		/// Keeps the caller's Border object itself, so later edits to it show here, and a null
		/// passed in stays null.
		/// </summary>
		public AbstractGradientRectangle(float width, float height, Border borderStyle)
			: this(width, height)
		{
			_border = borderStyle;
		}

		public AbstractGradientRectangle(float width, float height, float borderSize, Color borderColor, DashStyle dashStyle)
			: this(width, height, borderSize)
		{
			_border.Color = borderColor;
			_border.DashStyle = dashStyle;
		}

		/// <summary>
		/// An int borderSize picks this overload and widens to float through the chained call.
		/// </summary>
		public AbstractGradientRectangle(float width, float height, int borderSize, Color borderColor, DashStyle dashStyle)
			: this(width, height, borderSize)
		{
			_border.Color = borderColor;
			_border.DashStyle = dashStyle;
		}

		~AbstractGradientRectangle()
		{
			_border = null;
			_gradientMode = LinearGradientMode.Horizontal;
		}

		#endregion Constructors

		#region Public Properties

		public Color BackColor1
		{
			get { return _backColor1; }
			set { _backColor1 = value; }
		}

		public Color BackColor2
		{
			get { return _backColor2; }
			set { _backColor2 = value; }
		}

		public Border Border
		{
			get { return _border; }
			set { _border = value; }
		}

		public LinearGradientMode GradientMode
		{
			get { return _gradientMode; }
			set { _gradientMode = value; }
		}

		#endregion Public Properties

		#region Explicit Interface Methods

		/// <summary>
		/// Returns the stored Height whatever width is offered, e.g. width 50 or 500 both give the
		/// same value.
		/// </summary>
		public override float CalculateHeightForWidth(float width)
		{
			return this.Height;
		}

		public override object Clone()
		{
			AbstractGradientRectangle rect = base.Clone<AbstractGradientRectangle>(new AbstractGradientRectangle());
			rect._backColor1 = _backColor1;
			rect._backColor2 = _backColor2;
			// Building a new Border copies only Position, Size, Color and DashStyle, so edits to
			// one rectangle's border leave the other's alone.
			if (this._border != null)
			{
				rect._border = new Border(this._border.Position, this._border.Size, this._border.Color);
				rect._border.DashStyle = this._border.DashStyle;
			}
			else
			{
				rect._border = null;
			}
			rect._gradientMode = this._gradientMode;
			return rect;
		}

		#endregion Explicit Interface Methods
	}
}
