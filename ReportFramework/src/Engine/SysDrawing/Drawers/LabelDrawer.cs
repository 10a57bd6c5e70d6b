/*
 * Draws one report label onto a System.Drawing page. Draw resolves the target page, position, size
 * and font through base-class helpers. It then fills the background, draws any line decorations
 * and draws the wrapped text inside a padded, rotated rectangle. GetBrush and AddPadding build
 * that rectangle and its brushes, while DrawDecorations hands off to DrawSingleLine,
 * DrawDoubleLine and DrawSideLines, which all draw with pens made from the label's border color
 * and size. Labels flagged as new lines draw nothing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Engine.SysDrawing.Templates;
using Velberel.Utils.Fonts;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
    public class LabelDrawer : SDReportDrawer
    {
        // The underline of .NET is very short so we need to use this character to make the line longer
        private const char UNICODE_UNDERLINE = '⎁';
        private const string WORD_SPACE = " "; 
        
        /// <summary>
        /// Set by both constructors and read by every drawing method for geometry, style and
        /// decoration settings.
        /// </summary>
        private AbstractLabel _labelInfo = null;

        public LabelDrawer( AbstractLabel labelInfo,IReportInfo reportInfo )
            :base(reportInfo)
        {
            _labelInfo = labelInfo;            
        }

        public LabelDrawer(AbstractLabel labelInfo, IReportInfo reportInfo,SDReportPage page )
            : base(reportInfo,page)
        {
            _labelInfo = labelInfo;
        }

        ~LabelDrawer()
        { 
            _labelInfo = null;
        }
        
        public override void Draw()
        {
            // Page, location, size and font are all resolved through base-class helpers before
            // anything is drawn.
            SDReportPage reportPage = GetPage(_labelInfo.Location, _labelInfo.Height);
            PointF location = GetPageLocation(_labelInfo.Location);

            SizeF size = GetObjectSize(_labelInfo.Size);

            Font font = GetPageFont(_labelInfo.Font);
            string textToDraw = _labelInfo.GetWrapText(_labelInfo.Width);

            // A lone space in an underlined font is replaced by a single UNICODE_UNDERLINE
            // character, so an otherwise blank underlined label still shows a mark.
            if (textToDraw == WORD_SPACE && font.Underline)
                textToDraw = new string(UNICODE_UNDERLINE, 1);

            // Labels marking a line break produce no output; everything below runs only for
            // ordinary labels.
            if (!_labelInfo.IsNewLine)
            {
                // Unless exact width is requested, 4 units scaled by zoom are added to the width.
                // Location and size are truncated first, e.g. width 100.7 at ZoomFactor 1.5
                // becomes 100 + 6 = 106 before padding is removed.
                float paddingInZoom = (_labelInfo.UseExactWidth) ? 0 : 4 * ZoomFactor;
                RectangleF labelRectanlge = new RectangleF((int)location.X, (int)location.Y, (int)size.Width + paddingInZoom, (int)size.Height);
                labelRectanlge = AddPadding(labelRectanlge);

                // Both brushes are built on the padded rectangle, which only affects gradient
                // brushes; all three disposables are released at the end of this block.
                Brush backgroundColor = GetBrush(labelRectanlge, _labelInfo.FontStyle.BackgroundColor);
                Brush foregroundColor = GetBrush(labelRectanlge, _labelInfo.FontStyle.ForegroundColor);

                Graphics reportGraphics = reportPage.Graphics;
                // The fill uses the unpadded location and size, so the background also covers the
                // padding area; a transparent background skips the fill.
                if (_labelInfo.FontStyle.BackgroundColor != Color.Transparent)
                    reportGraphics.FillRectangle(backgroundColor,
                        location.X, location.Y,
                        size.Width, size.Height);

                // Decorations are drawn before the rotation transform is applied, so they stay
                // unrotated and lie under the text.
                if (_labelInfo.LineDecorations != LineDecorations.None)
                    DrawDecorations(location, reportPage);

                // Rotation pivots at the padded rectangle's top-left corner; resetting the
                // transform afterwards keeps later drawing on the same Graphics unrotated.
                Matrix matrix = new Matrix();
                matrix.RotateAt(_labelInfo.RotationAngle, labelRectanlge.Location);

                reportGraphics.Transform = matrix;

                reportGraphics.DrawString(textToDraw,
                 font, foregroundColor,
                 labelRectanlge);

                reportGraphics.ResetTransform();
                matrix.Dispose();
                backgroundColor.Dispose();
                foregroundColor.Dispose();
            }
        }

        /// <summary>
        /// Returns a new brush that the caller must dispose: a horizontal LinearGradientBrush over
        /// rect when UseGradient is set, otherwise a SolidBrush.
        /// </summary>
        protected Brush GetBrush(RectangleF rect,Color color)
        {
            Brush retBrush = null;
            if (_labelInfo.UseGradient)
                retBrush = new LinearGradientBrush(rect, color, color,LinearGradientMode.Horizontal);
            else
                retBrush = new SolidBrush(color);
            return retBrush;
        }

        /// <summary>
        /// Shrinks and shifts rect by PaddingF scaled by ZoomFactor. Example: rect (10,10,100,20),
        /// padding left 2, right 3, top 1, bottom 1, zoom 2 gives size (90,16) at (14,12). Padding
        /// larger than the rectangle leaves a negative size.
        /// </summary>
        protected RectangleF AddPadding(RectangleF rect)
        {
            float padReflectedRight = _labelInfo.PaddingF.Right * ZoomFactor;
            float padReflectedLeft = _labelInfo.PaddingF.Left * ZoomFactor;
            float padReflectedBottom = _labelInfo.PaddingF.Bottom * ZoomFactor;
            float padReflectedTop = _labelInfo.PaddingF.Top * ZoomFactor;
            rect.Size = new SizeF(rect.Size.Width - padReflectedRight - padReflectedLeft, rect.Size.Height - padReflectedBottom - padReflectedTop);
            rect.Location = new PointF((rect.Location.X + padReflectedLeft), rect.Location.Y + padReflectedTop);
            return rect;
        }

        /// <summary>
        /// Top lines sit at the label's Y and bottom lines at Y plus label height. Dashed, dotted
        /// and custom styles are drawn only as a top line, and values not listed here, such as
        /// None, draw nothing.
        /// </summary>
        protected void DrawDecorations(PointF pgLocation,SDReportPage page )
        {
            switch (_labelInfo.LineDecorations)
            {                
                case LineDecorations.BottomSingleLine:
                    DrawSingleLine(true, DashStyle.Solid, pgLocation, page);
                    break;
                case LineDecorations.TopSingleLine:
                    DrawSingleLine(false, DashStyle.Solid, pgLocation, page);
                    break;
                case LineDecorations.TopDoubleLeLine:
                    DrawDoubleLine(false, DashStyle.Solid, pgLocation, page);
                    break;
                case LineDecorations.BottomDoubleLine:
                    DrawDoubleLine(true, DashStyle.Solid, pgLocation, page);
                    break;
                case LineDecorations.TopSingleLineBottomDoubleLine:
                    DrawSingleLine(false, DashStyle.Solid, pgLocation, page);
                    DrawDoubleLine(true, DashStyle.Solid, pgLocation, page);
                    break;
                case LineDecorations.TopSingleLineBottomSingleLine:
                    DrawSingleLine(false, DashStyle.Solid, pgLocation, page);
                    DrawSingleLine(true, DashStyle.Solid, pgLocation, page);
                    break;
                case LineDecorations.DashedLine:
                    DrawSingleLine(false, DashStyle.Dash, pgLocation, page);
                    break;
                case LineDecorations.DottedLine:
                    DrawSingleLine(false, DashStyle.Dot, pgLocation, page);
                    break;
                case LineDecorations.Custom:
                    DrawSingleLine(false, DashStyle.Custom, pgLocation, page);
                    break;
                case LineDecorations.Left_Right:
                    DrawSideLines(pgLocation, page);
                    break;
            }
        }

        /// <summary>
        /// Draws vertical lines along the left and right edges, spanning the label height.
        /// </summary>
        private void DrawSideLines(PointF pgLocation, SDReportPage page)
        {
            Pen linePen = new Pen(_labelInfo.Border.Color, _labelInfo.Border.Size);
            float bottom = pgLocation.Y + _labelInfo.Size.Height;
            page.Graphics.DrawLine(linePen, pgLocation.X, pgLocation.Y, pgLocation.X, bottom);
            page.Graphics.DrawLine(linePen, pgLocation.X + _labelInfo.Size.Width, pgLocation.Y, pgLocation.X + _labelInfo.Size.Width, bottom);
            linePen.Dispose();
        }

        /// <summary>
        /// The second line is offset only 0.1 units, e.g. a bottom edge at 50 gives lines at 50 and
        /// 50.1, so with pens thicker than that the two overlap.
        /// </summary>
        private void DrawDoubleLine(bool bottom, DashStyle style, PointF pgLocation, SDReportPage page)
        {
            float heigth = pgLocation.Y + (bottom ? _labelInfo.Size.Height : 0);
            DrawLine(heigth, style, pgLocation, page);
            DrawLine(heigth + 0.1f, style, pgLocation, page);
        }

        private void DrawSingleLine(bool bottom, DashStyle style, PointF pgLocation, SDReportPage page)
        {
            DrawLine(pgLocation.Y + (bottom ? _labelInfo.Size.Height : 0), style, pgLocation, page);
        }

        /// <summary>
        /// Draws a horizontal line at y from the label's X to X plus its width, using the border
        /// color and size.
        /// </summary>
        private void DrawLine(float y, DashStyle style, PointF pgLocation, SDReportPage page)
        {
            Pen linePen = new Pen(_labelInfo.Border.Color, _labelInfo.Border.Size);
            linePen.DashStyle = style;

            // When a pattern is set, its values are converted to float and assigned as
            // DashPattern, which in GDI+ switches the pen to a custom dash style and overrides the
            // style passed in.
            if (_labelInfo.LineDecorationsPattern != null)
            {
                float[] pattern = new float[_labelInfo.LineDecorationsPattern.Length];
                for(int i=0;i<_labelInfo.LineDecorationsPattern.Length;i++)
                {                    
                    pattern[i] = (float)_labelInfo.LineDecorationsPattern[i];
                }                
                linePen.DashPattern = pattern;
            }
            
            PointF p1 = new PointF(pgLocation.X, y);
            PointF p2 = new PointF(pgLocation.X + _labelInfo.Size.Width, y);

            page.Graphics.DrawLine(linePen, p1, p2);
            linePen.Dispose();
        }
    }
}
