/*
 * Base class for SVG drawers. It maps report coordinates, sizes and fonts onto template pages by
 * scaling them with ZoomFactor, and it writes custom SVG attributes (cc, bb, ac, ap) for a
 * component into a StringBuilder. The template is ReportInfo.ReportObject cast to
 * SVGReportTemplate. GetSvgUnitValue formats values through the current page, so a page must first
 * be supplied to the constructor or chosen by GetPage. SetSVGAttributeForBackgroundBounds depends
 * on that same page.
 */
using System.Drawing;
using System.Text;
using Velberel.Utils.Fonts;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Actions;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.SVG.Templates;

namespace ReportFramework.Engine.SVG
{
    public abstract class SVGReportDrawer : AbstractDrawer
    {
        /// <summary>
        /// Current target page. Every GetPage call replaces it, and GetSvgUnitValue reads it.
        /// </summary>
        private SVGReportPage _reportPage = null;

        public SVGReportDrawer(IReportInfo reportInfo): base( reportInfo ){}

        public SVGReportDrawer(IReportInfo reportInfo,SVGReportPage reportPage)
            : base(reportInfo)
        {
            _reportPage = reportPage;
        }

        ~SVGReportDrawer()
        {
            _reportPage = null;    
        }

        /// <summary>
        /// Picks the template page that contains the zoomed Y coordinate and makes it the current
        /// page for later unit formatting.
        /// </summary>
        protected SVGReportPage GetPage( PointF location, float height )
        {
            SVGReportTemplate reportTemplate = ReportTemplate;
            
            float templatePageHeight = reportTemplate.PageSize.Height;
            // The page index is the zoomed Y divided by the page height, truncated. For example, Y
            // 500 with zoom 2 and page height 297 gives 1000 / 297 = 3.37, so page 3.
            int numberOfPage = (int)(location.Y * ZoomFactor / templatePageHeight);

            _reportPage = reportTemplate.GetPage(numberOfPage);
            return _reportPage;
        }

        protected PointF GetPageLocation( PointF location )
        {
            SVGReportInfo actualReportInfo = (SVGReportInfo)ReportInfo;
            float templatePageHeight = ReportTemplate.PageSize.Height;
            int numberOfPage = (int)(location.Y * ZoomFactor / templatePageHeight);

            // Scales both coordinates, then subtracts the heights of the earlier pages from Y. The
            // result is a position on the page that GetPage picks for the same point; in the
            // example above, Y becomes 1000 - 3 * 297 = 109.
            return new PointF(location.X * ZoomFactor, (location.Y * ZoomFactor) - numberOfPage * templatePageHeight);
        }

        protected SizeF GetObjectSize(SizeF size)
        {
            return new SizeF(size.Width * ZoomFactor, size.Height * ZoomFactor);
        }

        protected SizeF GetObjectSize(float width, float height)
        {
            return new SizeF(width * ZoomFactor, height * ZoomFactor);
        }

        /// <summary>
        /// Gets the same family and style from the shared FontManager at the zoomed size, so text
        /// scales along with the layout.
        /// </summary>
        protected Font GetPageFont(Font font)
        {
            return FontManager.Instance.GetFont(font.FontFamily.Name, font.Size * ZoomFactor, font.Style);   
        }

        protected string GetSvgUnitValue(float value)
        {
            return _reportPage.GetSvgUnitValue(value);
        }

        /// <summary>
        /// The cast throws InvalidCastException if the report object is not an SVGReportTemplate.
        /// </summary>
        public SVGReportTemplate ReportTemplate
        {
            get
            {
                return (SVGReportTemplate)this.ReportInfo.ReportObject;
            }
        }

        /// <summary>
        /// Writes the component code as a cc attribute, and writes nothing when the code is null or
        /// empty.
        /// </summary>
        protected void SetSVGAttributeForComponentCode( StringBuilder source, AbstractComponent component)
        {
            if (!string.IsNullOrEmpty(component.ComponentCode))
                source.Append(string.Format(" cc=\"{0}\"", component.ComponentCode));
        }
        /// <summary>
        /// Writes the parent group's zoomed page bounds as bb="width;height;x;y", with each value
        /// formatted by the current page. Components without a parent group get no attribute.
        /// </summary>
        protected void SetSVGAttributeForBackgroundBounds(StringBuilder source, AbstractComponent component)
        {            
            if (component.ParentGroup != null)
            {
                PointF location = GetPageLocation(component.ParentGroup.Location);
                SizeF size = GetObjectSize(component.ParentGroup.Size);

                source.AppendFormat(string.Format(" bb=\"{0};{1};{2};{3}\"", GetSvgUnitValue(size.Width), GetSvgUnitValue(size.Height),
                                                            GetSvgUnitValue(location.X), GetSvgUnitValue(location.Y)));
            }
        }

        /// <summary>
        /// Encodes the actions as two attributes. ac lists the integer action codes separated by
        /// '|'. ap lists each action's parameters, each followed by '|', plus one more '|' closing
        /// each action. For example, action 3 with parameters a and b, and action 5 with none, give
        /// ac="3|5" and ap="a|b||" after the last separator is trimmed from each list.
        /// </summary>
        protected void SetSVGAttributeForActions(StringBuilder source,AbstractComponent component)
        {
            if (component.ComponentActions != null)
            {   
                string TERMINATOR_ACTION = "|";
                string TERMINATOR_PARAMETERS = "|";
                string actionList = string.Empty;
                string paramList = string.Empty;
                foreach (AbstractAction action in component.ComponentActions)
                {                    
                    actionList += ((int)action.ActionCode) + TERMINATOR_ACTION; 
                    foreach(string param in action.ActionParameters)
                    {
                        paramList += param + TERMINATOR_ACTION;
                    }                    
                    paramList += TERMINATOR_PARAMETERS;
                }

                // An empty action collection leaves actionList empty, so neither attribute is
                // written.
                if (!string.IsNullOrEmpty(actionList))
                {
                    if (actionList.EndsWith(TERMINATOR_ACTION))
                        actionList = actionList.Substring(0, actionList.Length - 1);
                    if (paramList.EndsWith(TERMINATOR_PARAMETERS))
                        paramList = paramList.Substring(0, paramList.Length - 1);

                    source.AppendFormat(string.Format(" ac=\"{0}\"", actionList));
                    // A single action without parameters leaves paramList as "|". That trims to
                    // empty, so no ap attribute appears.
                    if (!string.IsNullOrEmpty(paramList))
                    {
                        source.Append(string.Format(" ap=\"{0}\"", paramList));
                    }
                }
            }
        }
    }
}
