/*
 * An image placed at a point, drawn at its own size; its handles stretch it.
 */
using System.ComponentModel;
using System.Drawing;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Utils;

namespace Velberel.Design.Drawer.Drawers
{
    public class DrawImage : DrawRectangle
    {
        #region fields
        private readonly Image _image;
        #endregion

        #region constructors
        public DrawImage(IDrawObjectContainer container, float x, float y, Image image)
            : base(container, x, y, image.Width, image.Height)
        {
            InitializeName("Image");
            _image = image;
        }
        #endregion

        [Browsable(false)]
        public PointF ImagePosition
        {
            get { return Rect.Location; }
        }

        [Browsable(false)]
        public Image Image
        {
            get { return _image; }
        }

        public override void Draw(Graphics g)
        {
            g.DrawImage(_image, Rect);
        }

        public override AbstractGroup ToAbstractGroup(DrawObject obj)
        {
            var rect = Rect;
            var image = new AbstractImage(_image);
            image.Location = new PointF(UnitConverter.PixelsToMillimeterF(rect.X), UnitConverter.PixelsToMillimeterF(rect.Y));
            image.NewSize = new SizeF(UnitConverter.PixelsToMillimeterF(rect.Width), UnitConverter.PixelsToMillimeterF(rect.Height));
            var group = new AbstractGroup();
            group.Add(image);
            return group;
        }

        public override object Clone()
        {
            var clone = new DrawImage(ParentContainer, Rect.X, Rect.Y, _image);
            clone.MoveHandleTo(new PointF(Rect.Right, Rect.Bottom), 5);
            CopyTo(clone);
            return clone;
        }
    }
}
