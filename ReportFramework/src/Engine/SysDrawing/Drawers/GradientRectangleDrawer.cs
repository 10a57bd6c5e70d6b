/*
 * Paints an AbstractGradientRectangle with System.Drawing. It fills the rectangle with a
 * horizontal LinearGradientBrush that spans its bounds from BackColor1 to BackColor2, then may
 * outline it with a pen built from the border colour and size. The rectangle is placed in page
 * coordinates and scaled by the base drawer before any drawing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.SVG.Drawers;
using ReportFramework.Engine.SysDrawing.Templates;

using ReportFramework.Utils;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
    class GradientRectangleDrawer : SDReportDrawer
    {
        private AbstractGradientRectangle _rectangleInfo;

        public GradientRectangleDrawer(AbstractGradientRectangle rectangleInfo, IReportInfo reportInfo)
            : base(reportInfo)
        {
            _rectangleInfo = rectangleInfo;
        }
        public GradientRectangleDrawer(AbstractGradientRectangle rectangleInfo, IReportInfo reportInfo, SDReportPage page)
            : base(reportInfo, page)
        {
            _rectangleInfo = rectangleInfo;
        }

        #region Destructor
        ~GradientRectangleDrawer()
        {
            _rectangleInfo = null;
        }
        #endregion

        public override void Draw()
        {
            var page = GetPage(_rectangleInfo.Location, _rectangleInfo.Height);
            var graph = page.Graphics;
            // create the pen, the rectangle and the brush to fill it
            var pen = new Pen(_rectangleInfo.Border.Color, _rectangleInfo.Border.Size);
            var location = GetPageLocation(_rectangleInfo.Location);
            var size = GetObjectSize(_rectangleInfo.Size);
            var rect = new RectangleF(location, size);
            // LinearGradientBrush throws ArgumentException when the rectangle has zero width or
            // height, so an empty size fails here before anything is drawn.
            Brush lgBrush = new LinearGradientBrush(rect, _rectangleInfo.BackColor1, _rectangleInfo.BackColor2, LinearGradientMode.Horizontal);
            // The fill is skipped only when both colours equal Color.Transparent. A colour built
            // from ARGB with zero alpha is not equal to Color.Transparent under Color equality, so
            // it is still filled.
            if (_rectangleInfo.BackColor1 != Color.Transparent ||
                _rectangleInfo.BackColor2 != Color.Transparent)
            {
                graph.FillRectangle(lgBrush, rect);
            }
            if (_rectangleInfo.Border.IsNone)
            {
                graph.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
            }
            // The brush and the pen wrap GDI+ handles, so they are disposed once both drawing
            // calls have run.
            lgBrush.Dispose();
            pen.Dispose();
        }
    }
}
