/*
 * Paints an AbstractRectangle with System.Drawing onto the Graphics of the page chosen for its
 * location and height. It applies an optional fill and then an optional outline, in coordinates
 * from GetPageLocation and GetObjectSize.
 */
using System.Drawing;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.SysDrawing.Drawers;
using ReportFramework.Engine.SysDrawing.Templates;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
	public class RectangleDrawer : SDReportDrawer
	{
		private AbstractRectangle _rectangleInfo;

		public RectangleDrawer(AbstractRectangle rectangleInfo, IReportInfo reportInfo) :
			base(reportInfo)
		{
			_rectangleInfo = rectangleInfo;
		}

		public RectangleDrawer(AbstractRectangle rectangleInfo, IReportInfo reportInfo, SDReportPage page) :
			base(reportInfo, page)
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
			var graph = page.Graphics;
			var pen = new Pen(_rectangleInfo.Border.Color, _rectangleInfo.Border.Size);
			var pageLocation = GetPageLocation(_rectangleInfo.Location);
			var objectSize = GetObjectSize(_rectangleInfo.Size);
			var brush = new SolidBrush(_rectangleInfo.BackColor);
			var rect = new RectangleF(pageLocation, objectSize);

			// The fill comes first so the outline drawn next paints over its edge. A BackColor
			// equal to Color.Transparent skips the fill.
			if (_rectangleInfo.BackColor != Color.Transparent) graph.FillRectangle(brush, rect);
			// The outline is drawn only when Border.IsNone is true.
			if (_rectangleInfo.Border.IsNone) graph.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
			// Each Draw call creates a new Pen and SolidBrush, so both are disposed before
			// returning.
			pen.Dispose();
			brush.Dispose();
		}
	}
}
