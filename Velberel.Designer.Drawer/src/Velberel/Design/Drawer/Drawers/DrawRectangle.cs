/*
 * A rectangle with eight handles: the corners and the middles of the sides, clockwise from the
 * top left one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Utils;

namespace Velberel.Design.Drawer.Drawers
{
    public class DrawRectangle : DrawObject
    {
        #region fields
        private RectangleF _rect;
        #endregion

        #region constructors
        public DrawRectangle(IDrawObjectContainer container, float x, float y, float width, float height) : base(container)
        {
            Initialize();
            InitializeName("Rectangle");
            _rect = new RectangleF(x, y, width, height);
        }
        #endregion

        [Browsable(false)]
        public RectangleF Rect
        {
            get { return _rect; }
        }

        public override int HandleCount
        {
            get { return 8; }
        }

        public override PointF GetHandle(int handleNumber)
        {
            var xCenter = _rect.X + _rect.Width / 2;
            var yCenter = _rect.Y + _rect.Height / 2;
            switch (handleNumber)
            {
                case 2:
                    return new PointF(xCenter, _rect.Top);
                case 3:
                    return new PointF(_rect.Right, _rect.Top);
                case 4:
                    return new PointF(_rect.Right, yCenter);
                case 5:
                    return new PointF(_rect.Right, _rect.Bottom);
                case 6:
                    return new PointF(xCenter, _rect.Bottom);
                case 7:
                    return new PointF(_rect.Left, _rect.Bottom);
                case 8:
                    return new PointF(_rect.Left, yCenter);
                default:
                    return _rect.Location;
            }
        }

        public override void Move(float deltaX, float deltaY)
        {
            _rect.Offset(deltaX, deltaY);
            Invalidate();
        }

        /// <summary>
        /// Moves the sides of the handle to point; the opposite sides stay where they are.
        /// </summary>
        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            float left = _rect.Left, top = _rect.Top, right = _rect.Right, bottom = _rect.Bottom;
            switch (handleNumber)
            {
                case 1:
                    left = point.X;
                    top = point.Y;
                    break;
                case 2:
                    top = point.Y;
                    break;
                case 3:
                    right = point.X;
                    top = point.Y;
                    break;
                case 4:
                    right = point.X;
                    break;
                case 5:
                    right = point.X;
                    bottom = point.Y;
                    break;
                case 6:
                    bottom = point.Y;
                    break;
                case 7:
                    left = point.X;
                    bottom = point.Y;
                    break;
                case 8:
                    left = point.X;
                    break;
            }
            _rect = RectangleF.FromLTRB(Math.Min(left, right), Math.Min(top, bottom), Math.Max(left, right), Math.Max(top, bottom));
            Invalidate();
        }

        public override void Resize(SizeF newScale, SizeF oldScale)
        {
            var location = RecalcPoint(_rect.Location, newScale, oldScale);
            var corner = RecalcPoint(new PointF(_rect.Right, _rect.Bottom), newScale, oldScale);
            _rect = RectangleF.FromLTRB(location.X, location.Y, corner.X, corner.Y);
            Invalidate();
        }

        protected override void CreateObjects()
        {
            AreaPath = new System.Drawing.Drawing2D.GraphicsPath();
            AreaPath.AddRectangle(_rect);
            AreaRegion = new Region(AreaPath);
        }

        public override void Draw(Graphics g)
        {
            if (Fill != Color.Empty)
            {
                using (var brush = new SolidBrush(Fill))
                {
                    g.FillRectangle(brush, _rect);
                }
            }
            using (var pen = new Pen(Stroke, StrokeWidth))
            {
                g.DrawRectangle(pen, _rect.X, _rect.Y, _rect.Width, _rect.Height);
            }
        }

        public override AbstractGroup ToAbstractGroup(DrawObject obj)
        {
            var rectangle = new AbstractRectangle(UnitConverter.PixelsToMillimeterF(_rect.Width), UnitConverter.PixelsToMillimeterF(_rect.Height),
                UnitConverter.PixelsToMillimeter(Spessore));
            rectangle.Border.Color = Stroke;
            rectangle.BackColor = Fill == Color.Empty ? Color.Transparent : Fill;
            rectangle.Location = new PointF(UnitConverter.PixelsToMillimeterF(_rect.X), UnitConverter.PixelsToMillimeterF(_rect.Y));
            var group = new AbstractGroup();
            group.Add(rectangle);
            return group;
        }

        public override object Clone()
        {
            var clone = new DrawRectangle(ParentContainer, _rect.X, _rect.Y, _rect.Width, _rect.Height);
            CopyTo(clone);
            return clone;
        }
    }
}
