/*
 * One drawn element of a page in the viewer's graphics list, with the bounds it covers on the page
 * (in page units), used to find the element under the mouse.
 */
using System.Drawing;
using Svg;

namespace Velberel.Svg.Drawer
{
    public class DrawObject
    {
        private RectangleF? _bounds;

        public DrawObject(Velberel.Svg.SvgElement element)
        {
            this.SVGElement = element;
        }

        public Velberel.Svg.SvgElement SVGElement { get; private set; }

        /// <summary>
        /// The bounds of the element on the page, measured once by the Svg package.
        /// </summary>
        public RectangleF Bounds
        {
            get
            {
                if (!this._bounds.HasValue)
                {
                    SvgVisualElement visual = this.SVGElement.Element as SvgVisualElement;
                    this._bounds = visual == null ? RectangleF.Empty : visual.Bounds;
                }
                return this._bounds.Value;
            }
        }

        public bool HitTest(PointF point)
        {
            return this.Bounds.Contains(point);
        }
    }
}
