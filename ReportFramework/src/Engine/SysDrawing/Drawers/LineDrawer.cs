/*
 * Draws one line on a report page with System.Drawing. The page comes from the line's location and
 * height, and the start point is that location converted to page coordinates. The end point
 * depends on the orientation, and the pen's color and width come from the line's border.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.RTF;
using ReportFramework.Engine.SysDrawing.Templates;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
	public class LineDrawer : SDReportDrawer
	{
		#region [ --- Private data --- ]

		private AbstractLine _lineInfo;

		#endregion

		#region [ --- Constructors / Destructor --- ]

		public LineDrawer(AbstractLine lineInfo, IReportInfo reportInfo) : base(reportInfo)
		{	
			_lineInfo = lineInfo;
		}

		public LineDrawer(AbstractLine lineInfo, IReportInfo reportInfo, SDReportPage page) : base(reportInfo, page)
		{	
			_lineInfo = lineInfo;
		}

		~LineDrawer()
		{
			_lineInfo = null;
		}

		#endregion

		#region [ --- Methods --- ]

		public override void Draw()
		{
			var page    = GetPage(_lineInfo.Location, _lineInfo.Height);
			var pageGrp = page.Graphics;

			var location   = GetPageLocation(_lineInfo.Location);
			var objectSize = GetObjectSize(_lineInfo.Size);

			// The end point starts equal to the start point, so any orientation other than the
			// three handled below draws a zero-length line.
			var endPoint = location;
			if (_lineInfo.Direction == AbstractLine.Orientation.Vertical)
			{
				// Vertical lines extend down by the scaled height and horizontal lines extend
				// right by the scaled width. For example, a start of (10,20) with a size of 50x5
				// ends at (10,70) when vertical or at (60,20) when horizontal.
				endPoint = new PointF(location.X, location.Y + objectSize.Height);
			}
			else if (_lineInfo.Direction == AbstractLine.Orientation.Horizontal)
			{
				endPoint = new PointF(location.X + objectSize.Width, endPoint.Y);
			}
			else if (_lineInfo.Direction == AbstractLine.Orientation.Custom)
			{
				// Custom lines ignore the size and convert the stored EndPoint the same way as the
				// start point.
				endPoint = GetPageLocation(_lineInfo.EndPoint);
			}

			using (var pen = new Pen(_lineInfo.Border.Color, _lineInfo.Border.Size))
			{
				pageGrp.DrawLine(pen, location, endPoint);
			}
		}
		#endregion
	}
}
