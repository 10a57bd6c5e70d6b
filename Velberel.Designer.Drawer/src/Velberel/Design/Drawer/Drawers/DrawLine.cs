/*
 * A straight line between two points, each a handle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;

namespace Velberel.Design.Drawer.Drawers
{
    public class DrawLine : DrawObject
    {
        #region fields
        private PointF _startPoint;
        private PointF _endPoint;
        #endregion

        #region constructors
        public DrawLine(IDrawObjectContainer container) : base(container)
        {
        }

        public DrawLine(IDrawObjectContainer container, float x1, float y1, float x2, float y2) : base(container)
        {
            Initialize();
            InitializeName("Line");
            _startPoint = new PointF(x1, y1);
            _endPoint = new PointF(x2, y2);
        }
        #endregion

        /// <summary>
        /// X1, Y1, X2, Y2.
        /// </summary>
        public float[] GetLinePoints()
        {
            return new[] { _startPoint.X, _startPoint.Y, _endPoint.X, _endPoint.Y };
        }

        public override int HandleCount
        {
            get { return 2; }
        }

        public override PointF GetHandle(int handleNumber)
        {
            return handleNumber == 1 ? _startPoint : _endPoint;
        }

        public override void Move(float deltaX, float deltaY)
        {
            _startPoint = new PointF(_startPoint.X + deltaX, _startPoint.Y + deltaY);
            _endPoint = new PointF(_endPoint.X + deltaX, _endPoint.Y + deltaY);
            Invalidate();
        }

        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            if (handleNumber == 1)
            {
                _startPoint = point;
            }
            else
            {
                _endPoint = point;
            }
            Invalidate();
        }

        public override void Resize(SizeF newScale, SizeF oldScale)
        {
            _startPoint = RecalcPoint(_startPoint, newScale, oldScale);
            _endPoint = RecalcPoint(_endPoint, newScale, oldScale);
            Invalidate();
        }

        /// <summary>
        /// A band 7 pixels wide around the line, so that a click near it hits it (built by hand:
        /// libgdiplus, under Mono, does not widen paths).
        /// </summary>
        protected override void CreateObjects()
        {
            var dx = _endPoint.X - _startPoint.X;
            var dy = _endPoint.Y - _startPoint.Y;
            var length = (float)Math.Sqrt(dx * dx + dy * dy);
            var nx = length == 0 ? 3.5f : -dy / length * 3.5f;
            var ny = length == 0 ? 3.5f : dx / length * 3.5f;
            AreaPath = new GraphicsPath();
            AreaPath.AddPolygon(new[]
            {
                new PointF(_startPoint.X + nx, _startPoint.Y + ny), new PointF(_endPoint.X + nx, _endPoint.Y + ny),
                new PointF(_endPoint.X - nx, _endPoint.Y - ny), new PointF(_startPoint.X - nx, _startPoint.Y - ny)
            });
            AreaRegion = new Region(AreaPath);
        }

        public override void Draw(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var pen = new Pen(Stroke, StrokeWidth))
            {
                g.DrawLine(pen, _startPoint, _endPoint);
            }
        }

        public override AbstractGroup ToAbstractGroup(DrawObject obj)
        {
            var line = new AbstractLine(AbstractLine.Orientation.Custom);
            line.Location = new PointF(UnitConverter.PixelsToMillimeterF(_startPoint.X), UnitConverter.PixelsToMillimeterF(_startPoint.Y));
            line.EndPoint = new PointF(UnitConverter.PixelsToMillimeterF(_endPoint.X), UnitConverter.PixelsToMillimeterF(_endPoint.Y));
            line.Border = new Border(Border.All, UnitConverter.PixelsToMillimeter(Spessore), Stroke);
            var group = new AbstractGroup();
            group.Add(line);
            return group;
        }

        public override object Clone()
        {
            var clone = new DrawLine(ParentContainer, _startPoint.X, _startPoint.Y, _endPoint.X, _endPoint.Y);
            CopyTo(clone);
            return clone;
        }
    }
}
