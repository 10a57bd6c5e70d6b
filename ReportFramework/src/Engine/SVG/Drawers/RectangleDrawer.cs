/*
 * Renders an AbstractRectangle as a single SVG rect element. It picks the page for the rectangle's
 * location and height, converts location and size to page coordinates, and builds the attributes
 * in a StringBuilder. It then appends the markup to that page.
 */
using System.Drawing;
using System.Text;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.SVG.Drawers;
using ReportFramework.Engine.SVG.Templates;
using ReportFramework.Utils;

namespace ReportFramework.Engine.SVG.Drawers 
{
	public class RectangleDrawer : SVGReportDrawer
	{
		private AbstractRectangle _rectangleInfo;

		public RectangleDrawer(AbstractRectangle rectangleInfo, IReportInfo reportInfo)
			: base(reportInfo)
		{
			_rectangleInfo = rectangleInfo;
		}

		public RectangleDrawer(AbstractRectangle rectangleInfo, IReportInfo reportInfo, SVGReportPage page)
			: base(reportInfo, page)
		{
			_rectangleInfo = rectangleInfo;
		}

		~RectangleDrawer()
		{
			_rectangleInfo = null;
		}

		public override void Draw() 
		{
			var page = GetPage(_rectangleInfo.Location, _rectangleInfo.Height);
			var pageLocation = GetPageLocation(_rectangleInfo.Location);
			var objectSize = GetObjectSize(_rectangleInfo.Size);
			var rect = new RectangleF(pageLocation, objectSize);
			StringBuilder builder = new StringBuilder();

			// The tag is left open with a trailing space so that optional attributes can follow
			// before it is closed at the end.
			builder.AppendFormat("<rect x=\"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\" ",
				GetSvgUnitValue(rect.X),
				GetSvgUnitValue(rect.Y),
				GetSvgUnitValue(rect.Width),
				GetSvgUnitValue(rect.Height)
			);

			if (_rectangleInfo.Radius != null)
			{
				// One value fills both rx and ry, so the corners are circular, and it is scaled by
				// ZoomFactor here. With no Radius, neither attribute is written.
				builder.AppendFormat(" rx=\"{0}\" ry=\"{0}\"",
					GetSvgUnitValue(_rectangleInfo.Radius.Value * ZoomFactor)
				);
			}

			builder.AppendFormat(" fill=\"{0}\"",
				_rectangleInfo.BackColor.ToHex()
			);

			// Stroke attributes are written only when Border.IsNone is true and Border.Size is
			// positive.
			if (_rectangleInfo.Border.IsNone && _rectangleInfo.Border.Size > 0)
			{
				builder.AppendFormat(" stroke=\"{0}\" stroke-width=\"{1}\"",
					_rectangleInfo.Border.Color.ToHex(),
					GetSvgUnitValue(_rectangleInfo.Border.Size)
				);
			}

			SetSVGAttributeForComponentCode(builder, _rectangleInfo);
			SetSVGAttributeForActions(builder, _rectangleInfo);

			// Closes the tag after the helpers above have added their attributes.
			builder.AppendFormat("></rect>");

			page.AppendSvg(builder);
		}
	}
}
