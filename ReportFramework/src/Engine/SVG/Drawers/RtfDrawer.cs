/*
 * Renders rich text as a set of positioned labels. A helper cloned with the text and this
 * component's X and Y yields the label coordinates, and each label is drawn by a LabelDrawer.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Utils;

namespace ReportFramework.Engine.SVG.Drawers
{
    public class RtfDrawer : SVGReportDrawer
    {
        private AbstractRtf _rtfInfo;

        public RtfDrawer(AbstractRtf rtfInfo, IReportInfo reportInfo)
            : base( reportInfo )
        {
            _rtfInfo = rtfInfo;
        }

        public RtfDrawer(AbstractRtf rtfInfo, IReportInfo reportInfo, Templates.SVGReportPage page)
            : base( reportInfo, page )
        {
            _rtfInfo = rtfInfo;
        }

        ~RtfDrawer()
        {
            _rtfInfo = null;
        }

        #region SVGReportDrawer Members

        public override void Draw()
        {
            var rtfHelper = _rtfInfo.RtfHelper.CloneWith( _rtfInfo.RtfText, _rtfInfo.X, _rtfInfo.Y ); ;
            var coordinates = rtfHelper.Coordinates;
            // Text that produces no coordinates draws nothing.
            if( coordinates.Count < 1 )return;

            var parallel = new Parallel<AbstractRtfLabelCoordinate>( false );
            parallel.Foreach( coordinates, coordItem => {
                var labelInfo = coordItem.LabelInfo;
                // Each label's alignment and location are overwritten on the label object itself
                // before it is drawn.
                labelInfo.TextAlignment = new Alignment( 96 );
                labelInfo.Location = new PointF( coordItem.X, coordItem.Y );
                
                // The label drawer is built from the report info alone, without this drawer's
                // page.
                SVGReportDrawer drawer = new LabelDrawer( labelInfo, this.ReportInfo );
                drawer.Draw();
            } );
        }

        #endregion
    }
}
