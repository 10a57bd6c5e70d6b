/*
 * Base of every shape of a drawing: identity, selection, lock, colours and thickness, the handles
 * and their tracker, hit testing through the shape's area, move, resize and zoom, the export to a
 * ReportFramework group, cloning, and the position "X ; Y" that may be relative to another shape
 * of the same container.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ReportFramework.Engine.Abstraction.Layouts;
using Velberel.Design.Drawer.UIEditor;

namespace Velberel.Design.Drawer.Drawers
{
    public abstract class DrawObject
    {
        #region fields
        private const int HandleSize = 7;
        private static int _lastId;
        private static float _zoom = 1f;
        private readonly int _id;
        private string _name;
        private IDrawObjectContainer _container;
        private bool _hitOnCircumferance;
        private int _spessore = 1;
        private RelativePosition _relativePosition = new RelativePosition();
        #endregion

        #region constructors
        protected DrawObject(IDrawObjectContainer container)
        {
            _container = container;
            _id = ++_lastId;
            _name = GetType().Name + _id;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Zoom of the drawing area, shared by every shape (1 = 100%).
        /// </summary>
        public static float Zoom
        {
            get { return _zoom; }
            set { _zoom = value; }
        }

        [Browsable(false)]
        public int Id
        {
            get { return _id; }
        }

        [Category("Generale"), Description("Nome dell'oggetto")]
        public string Name
        {
            get { return _name; }
        }

        [Browsable(false)]
        public IDrawObjectContainer ParentContainer
        {
            get { return _container; }
        }

        [Browsable(false)]
        public bool Selected { get; set; }

        [Description("Blocca l'oggetto")]
        public Lock Bloccato { get; set; }

        [Description("Lo spessore del tratto")]
        public virtual int Spessore
        {
            get { return _spessore; }
            set { _spessore = value; }
        }

        [Browsable(false)]
        public Color Fill { get; set; }

        [Browsable(false)]
        public Color Stroke { get; set; }

        [Browsable(false)]
        public float StrokeWidth
        {
            get { return Spessore; }
        }

        public virtual int HandleCount
        {
            get { return 0; }
        }

        /// <summary>
        /// Set by a shape that tests its outline itself before asking the base hit test.
        /// </summary>
        protected bool HitOnCircumferance
        {
            set { _hitOnCircumferance = value; }
        }

        protected GraphicsPath AreaPath { get; set; }

        protected Region AreaRegion { get; set; }

        /// <summary>
        /// Shape whose bounds the relative position of this one refers to.
        /// </summary>
        [Browsable(false)]
        public DrawObject RelativePositionParent { get; set; }

        [Browsable(false)]
        public RelativePosition CurrentRelativePosition
        {
            get { return _relativePosition; }
            internal set { _relativePosition = value; }
        }

        [Browsable(false)]
        public bool HasRelativePosition
        {
            get { return RelativePositionParent != null; }
        }

        /// <summary>
        /// Position of the first handle as "X ; Y" in the current unit: numbers, or formulas on the
        /// bounds of RelativePositionParent such as "Box1.X + 10 ; Box1.Y".
        /// </summary>
        [Category("Posizione"), Description("Posizione assoluta o relativa ad un altro oggetto")]
        [Editor(typeof(RelativePositionEditor), typeof(UITypeEditor))]
        public string Posizione
        {
            get
            {
                if (!HasRelativePosition)
                {
                    _relativePosition.SetLocation(GetHandle(1));
                }
                return string.Format(RelativePositionHelper.GetFormatExpression(), _relativePosition.GetX(), _relativePosition.GetY());
            }
            set
            {
                _relativePosition.SetXY(value, _relativePosition.CurrentPositionUnit.ToString());
                var parentBounds = RelativePositionParent == null ? RectangleF.Empty : RelativePositionParent.GetBounds();
                var location = _relativePosition.Evaluate(parentBounds);
                var current = GetHandle(1);
                Move(location.X - current.X, location.Y - current.Y);
            }
        }

        #endregion

        #region Methods

        public static float RecalcFloat(float value, float newScale, float oldScale)
        {
            return value * newScale / oldScale;
        }

        public static PointF RecalcPoint(PointF point, SizeF newScale, SizeF oldScale)
        {
            return new PointF(point.X * newScale.Width / oldScale.Width, point.Y * newScale.Height / oldScale.Height);
        }

        protected void Initialize()
        {
            Stroke = Color.Black;
            Fill = Color.Empty;
            Bloccato = Lock.No;
        }

        protected void InitializeName(string name)
        {
            _name = name + _id;
        }

        /// <summary>
        /// False when candidate is this shape or is placed, directly or not, relative to it.
        /// </summary>
        public bool CanLinkTo(DrawObject candidate)
        {
            return candidate != this && ParentContainer.GraphicsList.CanLink(candidate, this);
        }

        public virtual PointF GetHandle(int handleNumber)
        {
            return PointF.Empty;
        }

        public virtual Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.Default;
        }

        public RectangleF GetHandleRectangle(int handleNumber)
        {
            var point = GetHandle(handleNumber);
            return new RectangleF(point.X - HandleSize / 2f, point.Y - HandleSize / 2f, HandleSize, HandleSize);
        }

        /// <summary>
        /// -1 outside the shape, 0 on the shape, n on handle n of a selected shape.
        /// </summary>
        public virtual int HitTest(PointF point)
        {
            if (Selected)
            {
                for (var i = 1; i <= HandleCount; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                    {
                        return i;
                    }
                }
            }
            if (_hitOnCircumferance)
            {
                return 0;
            }
            CreateObjects();
            return AreaRegion != null && AreaRegion.IsVisible(point) ? 0 : -1;
        }

        public virtual bool IntersectsWith(RectangleF rectangle)
        {
            CreateObjects();
            return AreaRegion != null && AreaRegion.IsVisible(rectangle);
        }

        /// <summary>
        /// Bounds of the handles, the values X, Y, Width and Height of a relative position.
        /// </summary>
        public RectangleF GetBounds()
        {
            if (HandleCount == 0)
            {
                return RectangleF.Empty;
            }
            float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
            for (var i = 1; i <= HandleCount; i++)
            {
                var point = GetHandle(i);
                left = Math.Min(left, point.X);
                top = Math.Min(top, point.Y);
                right = Math.Max(right, point.X);
                bottom = Math.Max(bottom, point.Y);
            }
            return RectangleF.FromLTRB(left, top, right, bottom);
        }

        public virtual void Move(float deltaX, float deltaY)
        {
        }

        public virtual void MoveHandleTo(PointF point, int handleNumber)
        {
        }

        /// <summary>
        /// Recalculates the shape for a zoom passing from oldScale to newScale.
        /// </summary>
        public virtual void Resize(SizeF newScale, SizeF oldScale)
        {
        }

        /// <summary>
        /// Builds AreaPath and AreaRegion, the area that hit tests and selections use.
        /// </summary>
        protected virtual void CreateObjects()
        {
        }

        /// <summary>
        /// Rebuilds the area after the shape has changed.
        /// </summary>
        public void Invalidate()
        {
            CreateObjects();
        }

        public abstract void Draw(Graphics g);

        public virtual void DrawTracker(Graphics g)
        {
            for (var i = 1; i <= HandleCount; i++)
            {
                g.FillRectangle(Brushes.Black, GetHandleRectangle(i));
            }
        }

        /// <summary>
        /// The shape as ReportFramework components, in millimetres.
        /// </summary>
        public virtual AbstractGroup ToAbstractGroup(DrawObject obj)
        {
            return new AbstractGroup();
        }

        public abstract object Clone();

        /// <summary>
        /// Copies what every shape has onto a clone.
        /// </summary>
        protected void CopyTo(DrawObject clone)
        {
            clone.Spessore = Spessore;
            clone.Fill = Fill;
            clone.Stroke = Stroke;
            clone.Bloccato = Bloccato;
        }

        #endregion
    }
}
