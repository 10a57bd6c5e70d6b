/*
 * Draws a grid layout into a PDF by walking its cells row by row, left to right within each row.
 * Each occupied cell's component goes to a drawer made by the base class's CreateDrawer.
 */
using System.Windows.Forms;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.PDF.Templates;
using ReportFramework.Engine.Abstraction.Components;

namespace ReportFramework.Engine.PDF.Drawers
{
	public class GridLayoutDrawer : PDFReportDrawer
	{
		#region [ --- Private data --- ]
		
		private AbstractGridLayout _layoutInfo;

		#endregion

		#region [ --- Constructors / Destructor --- ]

		public GridLayoutDrawer(AbstractGridLayout layoutInfo, IReportInfo reportInfo) : base(reportInfo)
		{
			_layoutInfo = layoutInfo;
		}

		public GridLayoutDrawer(AbstractGridLayout layoutInfo, IReportInfo reportInfo, PDFReportPage page) : base(reportInfo, page)
		{
			_layoutInfo = layoutInfo;
		}

		~GridLayoutDrawer()
		{
			_layoutInfo = null;
		}

		#endregion

		#region [ --- Methods --- ]

		public override void Draw()
		{
			var colNum = _layoutInfo.ColumnCount;
			var rowNum = _layoutInfo.RowCount;

			for(var row = 0; row < rowNum; row++)
			{
				for(var col = 0; col < colNum; col++)
				{
					var layoutItem = _layoutInfo.ItemAt(row, col);
					// Empty cells are skipped; the cast throws if CreateDrawer returns something
					// that is not a PDFReportDrawer.
					if(!layoutItem.IsNull)
					{
						var drawer = (PDFReportDrawer)CreateDrawer(layoutItem.Component);
						drawer.Draw();
					}
				}
			}
		}

		#endregion
	}
}
