/*
 * Draws a group by drawing each of its child components, optionally with a generated background
 * rectangle placed first. Children hold positions relative to the group; each one is shifted to
 * absolute coordinates just for its own draw and then restored.
 */
using System.Drawing;

using ReportFramework.Engine.SVG.Templates;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Utils;

namespace ReportFramework.Engine.SVG.Drawers
{
    public class GroupDrawer : SVGReportDrawer
    {
        private AbstractGroup _groupInfo;

        public GroupDrawer(AbstractGroup groupInfo, IReportInfo reportInfo)
            : base( reportInfo )
        {
            _groupInfo = groupInfo;
        }

        public GroupDrawer(AbstractGroup groupInfo, IReportInfo reportInfo, SVGReportPage page)
            : base( reportInfo, page )
        {
            _groupInfo = groupInfo;
        }

        ~GroupDrawer()
        {
            _groupInfo = null;
        }

        #region SVGReportDrawer Members

        public override void Draw()
        {
            SVGReportPage page = GetPage( _groupInfo.Location, _groupInfo.Height );

            // The generated rectangle sits at 0,0 relative to the group and takes over the group's
            // component code and inheritable actions, which are then cleared from the group;
            // inserting it at index 0 puts it first in the item list.
            if( _groupInfo.DrawBackgroundOnRender ){
                AbstractRectangle rect = new AbstractRectangle();
                rect.Size = _groupInfo.Size;
                rect.Location = new PointF( 0f, 0f );
                rect.ComponentCode = _groupInfo.ComponentCode;
                rect.ComponentActions = _groupInfo.GetInheritableActions();
                _groupInfo.CleanInheritableAction();
                _groupInfo.ComponentCode = null;
                _groupInfo.Insert( 0, rect );
            }

            var parallel = new Parallel<AbstractComponent>( false );
            parallel.Foreach( _groupInfo.Items, component => {
                // When the group draws its own background, rectangles marked IsBackgroundRectangle
                // are skipped.
                if( _groupInfo.DrawBackgroundOnRender && component is AbstractRectangle && ((AbstractRectangle)component).IsBackgroundRectangle ) return;
                
                var location = component.Location;
                component.Location = new PointF( component.X + _groupInfo.X, component.Y + _groupInfo.Y );
                SVGReportDrawer drawer = (SVGReportDrawer)CreateDrawer( component, page );
                drawer.Draw();
                // Restoring the relative location keeps a later draw from adding the group offset
                // twice.
                component.Location = location;            
            } );
        }

        #endregion
    }
}
