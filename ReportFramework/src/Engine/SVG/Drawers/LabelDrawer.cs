using System;
using System.Text;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Components;
using System.Drawing;
using ReportFramework.Engine.SVG.Templates;
using ReportFramework.Engine.Abstraction.Utils;
using System.Drawing.Drawing2D;
using ReportFramework.Utils;
using System.Globalization;
using System.Linq;

namespace ReportFramework.Engine.SVG.Drawers
{
    /// <summary>
    /// drawer per le label 
    /// </summary>
    public class LabelDrawer : SVGReportDrawer
    {
        /// <summary>
        /// dati comuni alle label
        /// </summary>
        private AbstractLabel _labelInfo;

        #region Costruttori
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="labelInfo">info label</param>
        /// <param name="reportInfo">info intestopagina</param>
        public LabelDrawer(AbstractLabel labelInfo, IReportInfo reportInfo)
            :base(reportInfo)
        {      
            _labelInfo = labelInfo;
            _labelInfo.Name = Guid.NewGuid().ToString();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="labelInfo">info label</param>
        /// <param name="reportInfo">info intestopagina</param> 
        /// <param name="page">pagian dove disegnare</param>
        public LabelDrawer(AbstractLabel labelInfo, IReportInfo reportInfo, SVGReportPage page)
            : base(reportInfo, page)
        {
            _labelInfo = labelInfo;
            _labelInfo.Name = Guid.NewGuid().ToString();
        }
        #endregion

        /// <summary>
        /// Destructor
        /// </summary>
        ~LabelDrawer()
        {
            _labelInfo = null;
        }

        /// <summary>
        /// disegna l'oggetto con la spline
        /// </summary>
        public override void Draw()
        {
            SVGReportPage pg = GetPage(_labelInfo.Location, _labelInfo.Height);
            PointF location = GetPageLocation(_labelInfo.Location);
            SizeF objSize = GetObjectSize(_labelInfo.Size);
            Font font = GetPageFont(_labelInfo.Font);

            if (!_labelInfo.IsNewLine)
            {
                float adjustment = _labelInfo.UseExactWidth ? 0f : 4 * ZoomFactor; //Note: RTF baseline adjustment accounted for here!
                objSize.Width = (objSize.Width > 0) ? objSize.Width : TextUtils.MeasureWord(_labelInfo.Font, _labelInfo.Text).Width * ZoomFactor;               
                objSize.Height = (objSize.Height < 0) ? 0.1f : objSize.Height;                

                var rect = new RectangleF(location.X, location.Y, objSize.Width + adjustment, objSize.Height);
                rect = AddPadding(rect);

                StringBuilder sbSvg = new StringBuilder();
                sbSvg.AppendFormat("<text x=\"{0}\" y=\"{1}\" ",
                    GetSvgUnitValue(rect.X), GetSvgUnitValue(rect.Y + font.Size)); //use pt, i.e. font.Size

                //font family
                var fontConverter = new FontConverter();
                sbSvg.AppendFormat(" font=\"{0}\"",
                                   fontConverter.ConvertToString(null, CultureInfo.InvariantCulture, font).Replace("pt", ""));
                sbSvg.AppendFormat(" fill=\"{0}\"", _labelInfo.FontStyle.ForegroundColor.ToHex());

                if (_labelInfo.RotationAngle != 0)
                    sbSvg.AppendFormat(" rotate=\"{0}\"", _labelInfo.RotationAngle);

                //aggiungo il tag per il code da mantenere nel post di re.pdfit
                SetSVGAttributeForComponentCode(sbSvg, _labelInfo);
                SetSVGAttributeForActions(sbSvg, _labelInfo);
                SetSVGAttributeForBackgroundBounds(sbSvg, _labelInfo);

                sbSvg.AppendFormat(">{0}</text>", GetText(_labelInfo.GetWrapText(rect.Width)));
                
                //back color
                if (_labelInfo.FontStyle.BackgroundColor != Color.Transparent)
                {
                   DrawRectangle(_labelInfo.FontStyle.BackgroundColor, rect, pg);
                }    

                //decorazioni
                if (_labelInfo.LineDecorations != LineDecorations.None)
                    DrawDecorations(location, pg);
                
                pg.AppendSvg(sbSvg);
            }
        }

        /// <summary>
        /// restituisce il testo da mettere nell'SVG. Se il testo contiene caratteri particolari
        /// viene inserito all'interno del tag di CDATA
        /// </summary>
        /// <param name="text">testo da verificare</param>
        /// <returns>testo da utilizzare</returns>
        protected string GetText(string text)
        {
            char[] requireCDATA = new char[] { '&', '<', '>','~','\\' };
            bool addCDATA = text.ToCharArray().Any(c => c > '}' || requireCDATA.Contains(c));

            if (addCDATA)
            {
                return string.Format("<![CDATA[{0}]]>", text.Replace("]]>", "]]]]><![CDATA[>"));
            }

            return text;
        }

        /// <summary>
        /// aggiunge il padding al rettangolo
        /// </summary>
        /// <param name="rect">rettangolo da provvedere di padding</param>
        /// <returns>rettangolo modificato</returns>
        protected RectangleF AddPadding(RectangleF rect)
        {
            float parentRight = _labelInfo.PaddingF.Right * ZoomFactor;
            float parentLeft = _labelInfo.PaddingF.Left * ZoomFactor;
            float parentBottom = _labelInfo.PaddingF.Bottom * ZoomFactor;
            float parentTop = _labelInfo.PaddingF.Top * ZoomFactor;

            //padding
            rect.Size = new SizeF(rect.Size.Width - parentRight - parentLeft,
                               rect.Size.Height - parentBottom - parentTop);
            rect.Location = new PointF(rect.Location.X + parentLeft, rect.Location.Y + parentTop);

            return rect;
        }

        /// <summary>
        /// disegno il rettangolo di sfondo
        /// </summary>
        /// <param name="color">colore del rettangolo</param>
        /// <param name="rect">rettangolo</param>
        /// <param name="page">pagina su cui disegnare</param>
        private void DrawRectangle(Color color, RectangleF rect, SVGReportPage page)
        {
            var sbSvg = new StringBuilder();

            sbSvg.AppendFormat("<rect x=\"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\"", 
                GetSvgUnitValue(rect.X), GetSvgUnitValue(rect.Y), 
                GetSvgUnitValue(rect.Width), GetSvgUnitValue(rect.Height));

            sbSvg.AppendFormat(" fill=\"{0}\"", color.ToHex());

            sbSvg.AppendFormat("></rect>");
            page.AppendSvg(sbSvg.ToString());
        }

        /// <summary>
        /// disegna le decorazioni
        /// </summary>
        /// <param name="pgLocation">location della pagina</param>
        /// <param name="page">pagina</param>
        private void DrawDecorations(PointF pgLocation, SVGReportPage page)
        {
            LineDecorations tmpDec = _labelInfo.LineDecorations;

            switch (tmpDec)
            {
                case LineDecorations.TopSingleLine:
                    DrawSingleLine(false, DashStyle.Solid, pgLocation, page);
                    break;
                case LineDecorations.BottomSingleLine:
                    DrawSingleLine(true, DashStyle.Solid, pgLocation, page);
                    break;
                case LineDecorations.TopSingleLineBottomSingleLine:
                    DrawSingleLine(true, DashStyle.Solid, pgLocation, page); //linea sotto
                    DrawSingleLine(false, DashStyle.Solid, pgLocation, page); //linea sopra
                    break;
                case LineDecorations.TopDoubleLeLine:
                    DrawDoubleLine(false, DashStyle.Solid, pgLocation, page);
                    break;
                case LineDecorations.BottomDoubleLine:
                    DrawDoubleLine(true, DashStyle.Solid, pgLocation, page);
                    break;
                case LineDecorations.TopSingleLineBottomDoubleLine:
                    DrawDoubleLine(true, DashStyle.Solid, pgLocation, page); //linea sotto
                    DrawSingleLine(false, DashStyle.Solid, pgLocation, page); //linea sopra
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
                    DrawLine(new PointF(pgLocation.X, pgLocation.Y), new PointF(pgLocation.X, pgLocation.Y + _labelInfo.Size.Height), page);
                    DrawLine(new PointF(pgLocation.X + _labelInfo.Size.Width, pgLocation.Y), new PointF(pgLocation.X + _labelInfo.Size.Width, pgLocation.Y + _labelInfo.Size.Height), page);
                    break;
            }
            
        }

        /// <summary>
        /// disegna la linea doppia
        /// </summary>
        /// <param name="bottom">indica se la linea parte da sotto o no</param>
        /// <param name="style">stile della linea</param>
        /// <param name="pgLocation">location della pagina</param>
        /// <param name="page">pagina</param>
        private void DrawDoubleLine(bool bottom, DashStyle style, 
            PointF pgLocation, SVGReportPage page)
        {
            //linea sopra
            float basicY = pgLocation.Y + (bottom ? _labelInfo.Size.Height : 0);
            DrawLine(basicY, style, pgLocation, page);            
            DrawLine(basicY + 0.1f, style, pgLocation, page); 
        }

        /// <summary>
        /// disegno la linea singola
        /// </summary>
        /// <param name="bottom">se true la linea parte da sotto</param>
        /// <param name="style">stile della linea</param>
        /// <param name="pgLocation">location della pagina</param>
        /// <param name="page">pagina</param>
        private void DrawSingleLine(bool bottom, DashStyle style, 
            PointF pgLocation, SVGReportPage page)
        {
            //linea sopra
            float basicY = pgLocation.Y + (bottom ? _labelInfo.Size.Height : 0);
            DrawLine(basicY, style, pgLocation, page);
        }

        /// <summary>
        /// disegna la linea
        /// </summary>
        /// <param name="y">y di partenza della linea</param>
        /// <param name="style">stile della linea</param>
        /// <param name="pgLocation">location della linea</param>
        /// <param name="page">pagina per il disegno</param>
        private void DrawLine(float y, DashStyle style, PointF pgLocation, SVGReportPage page)
        {
            DrawLine(new PointF(pgLocation.X, y), new PointF(pgLocation.X + _labelInfo.Size.Width, y), page);
        }

        /// <summary>
        /// disegna la linea tra due punti
        /// </summary>
        private void DrawLine(PointF from, PointF to, SVGReportPage page)
        {
            StringBuilder sbSvg = new StringBuilder();
            sbSvg.AppendFormat("<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" ",
                GetSvgUnitValue(from.X), GetSvgUnitValue(from.Y), GetSvgUnitValue(to.X), GetSvgUnitValue(to.Y));
            sbSvg.AppendFormat(" stroke=\"{0}\"", _labelInfo.Border.Color.ToHex());
            sbSvg.AppendFormat(" stroke-width=\"{0}\"", GetSvgUnitValue(_labelInfo.Border.Size));
            sbSvg.AppendFormat("></line>");

            page.AppendSvg(sbSvg.ToString());
        }        
    }
}
