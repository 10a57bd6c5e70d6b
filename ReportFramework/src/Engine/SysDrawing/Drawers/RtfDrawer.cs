/*
 * Draws rich text as a set of positioned labels. A helper is built from the text and the
 * component's X and Y, and each entry in its coordinate list gives one label. That label gets its
 * alignment and location from the entry and is drawn by LabelDrawer. If the helper yields no
 * coordinates, nothing is drawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Engine.SysDrawing.Templates;
using ReportFramework.Utils;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
	public class RtfDrawer : SDReportDrawer
	{
		#region [ --- Private data --- ]
		
		private AbstractRtf _rtfInfo;

		#endregion

		#region [ --- Constructors / Destructor --- ]
		
		public RtfDrawer(AbstractRtf rtfInfo, IReportInfo reportInfo) : base(reportInfo)
		{
			_rtfInfo = rtfInfo;
		}

		public RtfDrawer(AbstractRtf rtfInfo, IReportInfo reportInfo, SDReportPage page) : base(reportInfo, page)
		{
			_rtfInfo = rtfInfo;
		}

		~RtfDrawer()
		{
			_rtfInfo = null;
		}

		#endregion

		#region [ --- Methods --- ]

		public override void Draw()
		{
			var rtfHelper        = _rtfInfo.RtfHelper.CloneWith(_rtfInfo.RtfText, _rtfInfo.X, _rtfInfo.Y);
			var rtfCoordinateset = rtfHelper.Coordinates;

			if(rtfCoordinateset.Count < 1)
			{
				return;
			}
			
			var prll = new Parallel<AbstractRtfLabelCoordinate>(false);
			// Each label is drawn through a LabelDrawer created with only the report info and no
			// page argument, so it uses the base constructor that takes the report info alone.
			prll.Foreach(rtfCoordinateset, delegate(AbstractRtfLabelCoordinate coordItem)
				{
					var label = coordItem.LabelInfo;
					label.TextAlignment   = new Alignment(96);
					label.Location        = new PointF(coordItem.X, coordItem.Y);

					var labelDrawer = new LabelDrawer(label, ReportInfo);
					labelDrawer.Draw();
				});
		}

		#endregion
	}
}
