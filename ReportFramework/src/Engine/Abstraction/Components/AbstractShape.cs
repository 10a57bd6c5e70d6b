/*
 * Describes a shape component: its kind, its colours, its padding, an optional custom path and its
 * border. It always reports a height equal to the width it is given. Clone copies every field onto
 * a new instance after the base clone has filled it, and it duplicates the path.
 */
namespace ReportFramework.Engine.Abstraction.Components {
	using System;
	using System.Drawing;
	using SysDraw = System.Drawing;
	using ReportFramework.Engine.Abstraction.Styles;

	public class AbstractShape : AbstractComponent {
		private AbstractShape.ShapeType _type;
		/// <summary>
		/// All colours start transparent except the foreground, which starts black.
		/// </summary>
		private System.Drawing.Color _bgColor = System.Drawing.Color.Transparent;
		private System.Drawing.Color _fillColor1 = System.Drawing.Color.Transparent;
		private System.Drawing.Color _fillColor2 = System.Drawing.Color.Transparent;
		private System.Drawing.Color _fgColor = System.Drawing.Color.Black;	
		private float _padding;
		private SysDraw.Drawing2D.GraphicsPath _path;
		/// <summary>
		/// Only the constructor that takes a ShapeType sets this to Border.No; the parameterless
		/// constructor leaves the default value.
		/// </summary>
		private Border _border;
		
		public AbstractShape() : base() {
		}
		
		public AbstractShape(AbstractShape.ShapeType type) : 
				this() {
			_type = type;
			_border = Border.No;
		}
		
		~AbstractShape() {
		}
		
		/// <summary>
		/// The shape is laid out in a square box, so a width of 40 yields a height of 40.
		/// </summary>
		public override float CalculateHeightForWidth(float width) {
			return width;
		}
		
		public override object Clone() {
			AbstractShape shape = base.Clone<AbstractShape>(new AbstractShape());
			shape._type = _type;
			shape._bgColor = _bgColor;
			shape._fillColor1 = _fillColor1;
			shape._fillColor2 = _fillColor2;
			shape._fgColor = _fgColor;
			shape._padding = _padding;
			// GraphicsPath is a reference type, so the clone gets its own copy. Changing the
			// copy's path therefore leaves the original unchanged, and a null path stays null.
			shape._path = _path == null ? null : (SysDraw.Drawing2D.GraphicsPath)_path.Clone();
			shape._border = _border;
			return shape;
		}
		
		public System.Drawing.Color ForegroundColor {
			get {
				return _fgColor;
			}
			set {
				_fgColor = value;
			}
		}
		
		public System.Drawing.Color BackgroundColor {
			get {
				return _bgColor;
			}
			set {
				_bgColor = value;
			}
		}
		
		public System.Drawing.Color FillColor1 {
			get {
				return _fillColor1;
			}
			set {
				_fillColor1 = value;
			}
		}
		
		public System.Drawing.Color FillColor2 {
			get {
				return _fillColor2;
			}
			set {
				_fillColor2 = value;
			}
		}
		
		public float Padding {
			get {
				return _padding;
			}
			set {
				_padding = value;
			}
		}
		
		public AbstractShape.ShapeType Type {
			get {
				return _type;
			}
			set {
				_type = value;
			}
		}
		
		/// <summary>
		/// The getter returns the stored path object itself, so changes made through it affect this
		/// shape.
		/// </summary>
		public SysDraw.Drawing2D.GraphicsPath ShapePath {
			get {
				return _path;
			}
			set {
				_path = value;
			}
		}
		
		public Border Border {
			get {
				return _border;
			}
			set {
				_border = value;
			}
		}
		
		/// <summary>
		/// The upper-case names and the moon names are aliases with the values of earlier members,
		/// so LeftQuarterMoon and CurveBandLeft are both 9.
		/// </summary>
		public enum ShapeType {
			None = 0,
			Star = 1,
			ArrowUp = 2,
			ArrowDown = 3,
			LeftFillArrow = 4,
			RightFillArrow = 5,
			LeftBrokenRect = 6,
			RightBrokenRect = 7,
			LeftTopTriangle = 8,
			CurveBandLeft = 9,
			CurveBandRight = 10,
			Path = 11,
			Circle = 12,
			PaddedLeft = 13,
			PaddedRight = 14,
			ArrowEndLeft = 15,
			ArrowEndRight = 16,
			ArrowLeft = 17,
			STAR = Star,
			ARROW_UP = ArrowUp,
			ARROW_LEFT = ArrowLeft,
			CIRCLE = Circle,
			LeftQuarterMoon = CurveBandLeft,
			RightQuarterMoon = CurveBandRight
		}
	}
}
