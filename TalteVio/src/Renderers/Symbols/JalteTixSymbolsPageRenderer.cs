/*
 * Lays out the symbols page: each symbol is drawn as a label with its RTF description, stacked
 * down columns and spilling across as many fascicle pages as needed. Render sorts the symbols and
 * calls RenderSymbols, which re-runs RenderColumns with growing vertical padding and then fewer
 * columns until consecutive pages differ by at most 20 items. ChooseBestRendererSolution then
 * picks one of the recorded candidates, and Render lays out once more with its settings and adds
 * the editorial page furniture. RenderColumns discards and rebuilds this.pages on every call, so
 * only the last call's layout survives. Layout overflows are reported through the public ingombro
 * flag and the tipoIngombro letter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Components;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction;
using RendererLib.Template;
using RendererLib.Renderers.RTF;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using System.Windows.Forms;
using ReportFramework.RTF;
using Velberel.Utils.Fonts;
using FascicleRenderer.Renderers.Symbols;

namespace TalteVio.Renderers.Symbols
{
    public class JalteTixSymbolsPageRenderer:RTFPageRenderer<JalteTixFascicleRenderer>
    {
        /// <summary>
        /// Replaced in Render by a sorted copy, which is also what the Symbols property returns
        /// afterwards.
        /// </summary>
        private List<SimboloSezioneFascicolo> _symbols;
        private SymbolsPageInfo _pageInfo;
        /// <summary>
        /// Becomes true when any overflow check trips and nothing but the constructor sets it back
        /// to false. RenderColumns' column-width warning also tests it, so that message box appears
        /// at most once per instance.
        /// </summary>
        public bool ingombro;
        /// <summary>
        /// Overflow kind: 'P' for more pages than configured, 'S' for a symbol wider than half a
        /// column, 'C' for a symbol row too wide or too tall, 'F' for a section title wider than
        /// the column; '-' when none.
        /// </summary>
        public char tipoIngombro='-';
        /// <summary>
        /// Constructor
        /// </summary>        
        /// <param name="symbols">The simbols to print</param>
        /// <param name="pageInfo">The page informations</param>
        public JalteTixSymbolsPageRenderer(JalteTixFascicleRenderer fascicleRenderer, List<SimboloSezioneFascicolo> symbols, EditorialPageInfo pageInfo)
            : base(fascicleRenderer, pageInfo)
        {
            _symbols = symbols;
            // pageInfo must really be a SymbolsPageInfo, otherwise this cast throws
            // InvalidCastException.
            _pageInfo = (SymbolsPageInfo)pageInfo;
            ingombro = false;
            tipoIngombro = '-';
        }
        ~JalteTixSymbolsPageRenderer()
        {
            _symbols = null;
        }

        /// <summary>
        /// Returns the largest absolute difference in item count between neighbouring pages of the
        /// renderer's current layout, or 0 with fewer than two pages. Each symbol adds four items
        /// (line, section group, label, description), so counts 40, 12, 36 give differences 28 and
        /// 24 and a result of 28, about seven symbols of imbalance.
        /// </summary>
        private int GetPageDistance(List<AbstractGroup> pages)
        {
            int maxDistance = 0;
            for (int i = 0; i < this.pages.Count-1; i++)
            {
                maxDistance = Math.Max(maxDistance, Math.Abs(this.pages[i].Items.Count - this.pages[i + 1].Items.Count));
            }
            return maxDistance;
        }

        /// <summary>
        /// Prefers candidates that fit within the requested page count, then those with exactly
        /// cols columns, then any with fewer columns, and among those the lowest Distance, first in
        /// list order on ties. Example: pages 2, cols 3, candidates (distance 28, 3 cols, 3 pages)
        /// and (8, 2 cols, 2 pages): only the second fits the page limit, no candidate has exactly
        /// 3 columns, so the 2-column one is chosen.
        /// </summary>
        private SymbolsPageRendererInfo ChooseBestRendererSolution(List<SymbolsPageRendererInfo> infos, int pages, int cols)
        {
            /*Scelgo quella che ha numero di cols e page uguali o minori. Con Distance uguale o minore a 20*/
            var query = infos.Where(x => x.Pages <= pages);
            if (query.Count() > 0)
            {
                var pagesQuery = query;
                /*Cols uguali*/
                query = query.Where(x => x.Columns == cols);
                /*Se non trova, cerca tutte le colonne uguali o più basse*/
                if (query.Count() == 0)
                    query = pagesQuery.Where(x => x.Columns <= cols);
                // RenderSymbols only ever lowers the column count from cols, so the "columns <=
                // cols" fallback is never empty and Min has values to work on.
                int minDist = query.Min(x => x.Distance);
                query = query.Where(x => x.Distance == minDist);
                return query.First();
            }
            // When no candidate fits the page limit, the most balanced one overall wins; infos
            // always holds at least the entry added after the search loop.
            return infos.First(x => x.Distance == infos.Min(m => m.Distance));
        }

        /// <summary>
        /// Renders the page
        /// </summary>
        /// <param name="startPage">The page where start printing</param>
        public override void Render(uint startPage)
        {
            List<TemplateObject> templates = FascicleRenderer.TemplatePageRepository.GetTemplate("symbols", _pageInfo.IsLeftPage);
            TemplateObject obj = TemplateObject.FindByType(templates, TemplateObject.ObjectType.IndexColumn);

            //se è presente parametrizzazione delle colonne allora carico i valori per il corrente volume
            if (obj.ExistExtendedAttribute("cols"))
            {
                obj.EvalExtendedAttributes(templates, "cols");
            }
            
            // With no symbols, nothing is laid out or positioned and only the page-count check
            // below runs.
            if (_symbols.Count != 0)
            {
                //ordino i symboli
                _symbols = PrepareSymbolsToPrint(_symbols);
                Dictionary<int, int> pagesDictionarColsY;
                // The search leaves its own trial layout in pages; the call below replaces it with
                // the chosen settings and allows up to five pages beyond the configured count,
                // which the 'P' check at the end then reports.
                SymbolsPageRendererInfo best = RenderSymbols(startPage, _pageInfo.Pages, _pageInfo.ColumnsForPage, _pageInfo.ColumnWidth,_pageInfo.MaxRowPadding,_pageInfo.MinRowPadding, out pagesDictionarColsY);
                pagesDictionarColsY = RenderColumns(startPage, _pageInfo.Pages + 5, best.Columns, best.ColumnWidth, best.VerticalPadding);
                // Each page group is moved to its absolute slot, startPage + i fascicle heights
                // down, and page numbers advance once per page actually produced.
                for (int i = 0; i < pages.Count; i++)
                {
                    pages[i].Location = new PointF(0, FascicleRenderer.Fascicolo.Height * (startPage + i));
                    pages[i].Add(FascicleRenderer.RenderEditorialPage((EditorialPageInfo)_pageInfo, "symbols"));
                    //Incremento il page number
                    _pageInfo.PageNumber += 1;
                }

                // <modifica 25-02-2011 /> allineamento titolo
                if (!FascicleRenderer.Fascicolo.IsAVType)
                {
                    AbstractLabel label = (AbstractLabel)Pages[0].FindByName("PageTitle");
                    if (label != null)
                    {
                        /*Trovo l'oggetto nel template originario*/
                        TemplateObject templateObj = TemplateObject.FindById(templates, "PageTitle");
                        float width = templateObj.EvalExtendedAttributes(templates, "widthband");
                        float x = templateObj.EvalExtendedAttributes(templates, "xband");
                        // Centres the title inside the template's band: with xband 10, widthband
                        // 100 and a label 30 wide, x = 10 + 50 - 15 = 45.
                        label.Location = new PointF(x + width / 2 - label.Width / 2, label.Location.Y);
                    }
                }
                // </modifica 25-02-2011>
            }
            // More pages were needed than the page info allows.
            if(_pageInfo.Pages<pages.Count){
                ingombro=true;
                tipoIngombro='P';
            }
        }
        /// <summary>
        /// Starts from the given columns at minimum vertical padding, then relaxes the layout while
        /// pages are unbalanced by more than 20 items. Padding rises by 0.2 per pass; once it
        /// passes the maximum, the current state is recorded as a candidate, padding resets and one
        /// column is dropped. The search stops at balance or at one column, and the final state is
        /// always added before choosing.
        /// </summary>
        private SymbolsPageRendererInfo RenderSymbols(uint startPage, int pages, int cols, float columnPadding, float maxVerticalPadding, float minVerticalPadding, out Dictionary<int, int> colsForPage)
        {
            
            float verticalPadding = minVerticalPadding;
            int colsTemp = cols;
            List<SymbolsPageRendererInfo> infos = new List<SymbolsPageRendererInfo>();
            colsForPage = RenderColumns(startPage, pages, colsTemp, columnPadding, verticalPadding);
            int distance = GetPageDistance(this.pages);
            while (distance > 20)
            {
                if (verticalPadding <= maxVerticalPadding)
                {
                    verticalPadding += .2f;
                }
                else
                {
                    /*Se sono arrivato al massimo del padding verticale, allora mi abbasso di una colonna*/
                    if (colsTemp <= 1)
                    {
                        break;
                    }
                    // The recorded padding is the value that already exceeded the maximum; Pages
                    // is the number of entries in the column dictionary, one per laid-out page.
                    infos.Add(new SymbolsPageRendererInfo(distance, colsTemp, colsForPage.Count, columnPadding, verticalPadding));
                    verticalPadding = minVerticalPadding;
                    colsTemp--;
                }
                colsForPage = RenderColumns(startPage, pages, colsTemp, columnPadding, verticalPadding);
                distance = GetPageDistance(this.pages);
            }
            infos.Add(new SymbolsPageRendererInfo(distance, colsTemp, colsForPage.Count, columnPadding, verticalPadding));

            return ChooseBestRendererSolution(infos, pages, cols);
        }

        /// <summary>
        /// Lays out every symbol from scratch into a new this.pages and returns how many columns
        /// each page used, keyed by 1-based page number. Rows flow down a column until they pass
        /// the template's max-height, then move right; when the page width or column count runs
        /// out, a new page starts, but only while pageCount allows. Past that limit no page is
        /// added and the row stays on the last page at the advanced x.
        /// </summary>
        private Dictionary<int,int> RenderColumns(uint startPage, int pageCount, int cols, float columnWidth, float verticalPadding)
        {

            this.ComponentList.Clear();
            List<TemplateObject> templates = FascicleRenderer.TemplatePageRepository.GetTemplate("symbols", _pageInfo.IsLeftPage);
            List<TemplateObject> templatesRight = FascicleRenderer.TemplatePageRepository.GetTemplate("symbols", !_pageInfo.IsLeftPage);
            TemplateObject obj = TemplateObject.FindByType(templates, TemplateObject.ObjectType.IndexColumn);
            float nextColumnPadding = columnWidth;
            float maxHeight = obj.EvalExtendedAttributes(templates, "max-height");
            float pageHeight = FascicleRenderer.Fascicolo.Height;
            float colPadding = 0.2f;
            if (cols > 1)
            {
                // Spreads the unused template width evenly between columns: max-width 180 with 3
                // columns of 50 gives (180 - 150) / 2 = 15 between each pair; a single column just
                // uses 0.2.
                colPadding = (obj.EvalExtendedAttributes(templates, "max-width") - (cols * nextColumnPadding)) / (cols - 1);
            }
            
            float lastY = obj.EvaluateY(templates);
            float lastX = obj.EvaluateX(templates);
            float lastYPar;
            float lastXPar = obj.EvaluateX(templatesRight);

            // Example: 3 columns of 60 need 180.2 against a max-width of 180, so the warning
            // appears; it sets ingombro but leaves tipoIngombro unchanged.
            if ((columnWidth*cols+0.2) > obj.EvalExtendedAttributes(templates, "max-width") && !this.ingombro)
            {
                this.ingombro = true;
                MessageBox.Show("Attenzione le proprietà impostate, relative alle COLONNE, non sono \ncongruenti. Potrebbe esserci uno sforamento!" , "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
            float startYPosition = lastY;
            float startXPosition = lastX;
            float heightLastDescription = 0;
            Dictionary<int, int> dictionaryColsForPage = new Dictionary<int, int>();
            int currentColsForPage = 1;
            float largestSymbol = 0.0f;
            // The widest symbol at the page's regular symbol font sets a shared indent, so all
            // descriptions in a column start at the same x.
            foreach (var symbol in _symbols)
            {
                Font fontTemp = FontManager.Instance.GetFont(symbol.Font, _pageInfo.SymbolSize, FontStyle.Regular);
                AbstractLabel symbolTemp = new AbstractLabel(symbol.Symbol,new FontStyleInfo(fontTemp));
                SizeF sizeTemp = TextUtils.MeasureString(symbolTemp.Font, symbolTemp.Text);
                if (sizeTemp.Width > largestSymbol)
                    largestSymbol = sizeTemp.Width;
            }
            if (largestSymbol > (columnWidth / 2))
            {
                this.ingombro = true;
                this.tipoIngombro = 'S';
            }
            

                    // Rebuilding the list here is what lets the search loop call this method
                    // repeatedly without pages from earlier passes piling up.
                    this.pages = new List<AbstractGroup>();
                    this.pages.Add(new AbstractGroup());
                    for (int i = 0; i < _symbols.Count; i++)
                    {
                        // Absolute top of the current page, counting pages before startPage.
                        float pageStartY = pageHeight * (pages.Count - 1 + startPage);
                        SimboloSezioneFascicolo symbol = _symbols[i];
                        SimboloSezioneFascicolo prevsymbol = i > 0 ? _symbols[i - 1] : null;
                        float sectionFutureY;
                        float labelFutureY;
                        
                        Font labelFont = FontManager.Instance.GetFont(symbol.Font, _pageInfo.SymbolSize, FontStyle.Regular);
                        AbstractLine line = RenderLine(columnWidth, startYPosition, startXPosition, i);
                        AbstractGroup sectionDescrGroup = RenderSectionDescription(columnWidth, symbol, prevsymbol, line, out sectionFutureY,verticalPadding);
                        AbstractLabel symbolLabel = RenderSymbolLabel(sectionFutureY, sectionDescrGroup.X, symbol, labelFont, out labelFutureY,verticalPadding);
                        // The description starts 4 units past the widest symbol and gets the rest
                        // of the column width.
                        AbstractGroup symbolDescr = RenderSymbolDescription(symbolLabel.X + largestSymbol + 4, symbolLabel.Y, columnWidth - largestSymbol-4, symbol, out lastYPar);

                        // Either the label or its description would pass the template's usable
                        // height, so the row moves to the next column or page instead.
                        if (labelFutureY > maxHeight || lastYPar > maxHeight)
                        {
                            startXPosition += columnWidth + colPadding;
                            int nextPageNr = pages.Count + 1;
                            if (startXPosition + columnWidth > FascicleRenderer.Fascicolo.Width ||
                                currentColsForPage+1 > cols)
                            {
                                if (nextPageNr <= pageCount)
                                {
                                    // The new page's number decides its side: even numbers take
                                    // the x of the opposite-side template, odd numbers the x of
                                    // this side's template.
                                    startXPosition = (nextPageNr % 2 == 0) ? lastXPar : lastX;
                                    lastY = pageStartY + FascicleRenderer.Fascicolo.Height + obj.EvaluateY(templates);
                                    line = RenderLine(obj.EvalExtendedAttributes(templates, "max-width"), obj.EvaluateY(templates), startXPosition, i);
                                    sectionDescrGroup = RenderSectionDescription(columnWidth, symbol, prevsymbol, line, out sectionFutureY, verticalPadding);
                                    heightLastDescription = sectionFutureY - lastY;
                                    // Records the finished page's column count under its page
                                    // number before the new page is appended.
                                    dictionaryColsForPage.Add(pages.Count, currentColsForPage);
                                    currentColsForPage = 1;
                                    pages.Add(new AbstractGroup());
                                }
                            }
                            else
                            {
                                currentColsForPage++;
                            }
                            // On the same page lastY and heightLastDescription still hold the
                            // values of the page's top, so a new column starts level with the
                            // first column's rows; then the label moves there and the description
                            // lines are restacked beside it with 0.5 between lines.
                            startYPosition = lastY + 1 + heightLastDescription;
                            symbolLabel.Location = new PointF(startXPosition, startYPosition);
                            for (int j = 0; j < symbolDescr.Items.Count; j++)
                            {
                                float yPos = j == 0 ? symbolLabel.Y + 0.5f : (symbolDescr.Items[j - 1].Y + symbolDescr.Items[j - 1].Height + 0.5f);
                                symbolDescr.Items[j].Location = new PointF(symbolLabel.X + largestSymbol + 4, yPos);
                            }
                        }
                        // A tolerance of 0.09 absorbs measuring rounding; this check only fires
                        // while no other overflow has been flagged.
                        if (largestSymbol + symbolDescr.Width + 4 - .09 > _pageInfo.ColumnWidth && !ingombro)
                        {
                            ingombro = true;
                            tipoIngombro = 'C';
                        }
                        AbstractComponent lastDescr = symbolDescr.Items[symbolDescr.Items.Count - 1];
                        // The next row begins 1 unit below whichever of the label and its
                        // description ends lower.
                        startYPosition = Math.Max(symbolLabel.Y + symbolLabel.Height, lastDescr.Y + lastDescr.Height) + 1;
                        this.pages.Last().Add(line);
                        this.pages.Last().Add(sectionDescrGroup);
                        this.pages.Last().Add(symbolLabel);
                        this.pages.Last().Add(symbolDescr);
                        if (symbolDescr.Height + symbolLabel.Y > FascicleRenderer.Fascicolo.Height)
                        {
                            ingombro = true;
                            tipoIngombro = 'C';
                        }
                    }
                    // The last page's count is added here, so three pages might give {1: 3, 2: 3,
                    // 3: 1}.
                    dictionaryColsForPage.Add(pages.Count, currentColsForPage);
                    return dictionaryColsForPage;
        }
        /// <summary>
        /// OrderBy is stable, so symbols with equal SectionIncremental keep their input order; the
        /// result is a new list.
        /// </summary>
        private List<SimboloSezioneFascicolo> PrepareSymbolsToPrint(List<SimboloSezioneFascicolo> symbols)
        {
            //ordino i simboli
            return symbols.OrderBy(s => s.SectionIncremental).ToList();
        }
        private AbstractLine RenderLine(float maxWidth, float lastY, float lastX, int index)
        {
            AbstractLine line = new AbstractLine();
            //riga per la separazione delle colonne
            line.Size = new SizeF(maxWidth, 0);
            line.Location = new PointF(lastX, lastY);
            return line;
        }
        /// <summary>
        /// Renders the RTF description into a box maxWidth wide and one fascicle tall and keeps
        /// only the first calculated page. Each line group is shifted by the requested y so its
        /// coordinates are absolute. The out value is that y plus the block's height.
        /// </summary>
        private AbstractGroup RenderSymbolDescription(float x, float y, float maxWidth, SimboloSezioneFascicolo symbol, out float labelDescrFutureY)
        {
            labelDescrFutureY = 0;
            RTFRenderer rtf = new RTFRenderer(symbol.RTFDescription, new SizeF(maxWidth,FascicleRenderer.Fascicolo.Height), _pageInfo.EnableSpelling, this.GetRtfTextAlignFromTextAlign(_pageInfo.TextAlign));
            rtf.Location = new PointF(x, y);
            rtf.Render(1);
            AbstractGroup symbolDescr = rtf.CalculatePages(0)[0];
            // Every item of the page must be an AbstractGroup, otherwise the foreach cast throws
            // InvalidCastException.
            foreach (AbstractGroup group in symbolDescr.Items)
            {
                group.Location = new PointF(group.Location.X, group.Location.Y + rtf.Location.Y);
            }
            labelDescrFutureY = rtf.Location.Y + symbolDescr.Size.Height;
            return symbolDescr;
        }
        private AbstractLabel RenderSymbolLabel(float y, float x, SimboloSezioneFascicolo symbol, Font labelFont, out float labelFutureY, float verticalPadding)
        {
            FontStyleInfo style = new FontStyleInfo(labelFont);
            // Symbol must be non-empty, since its first character is read. A backslash symbol in
            // the infotra2 font is drawn bold and 2 points larger.
            if (symbol.Symbol[0] == '\\' && labelFont.Name == "infotra2")
            {
                style.Font = FontManager.Instance.GetFont(labelFont.Name, labelFont.Size + 2, FontStyle.Bold);
            }
            AbstractLabel labelSymbol = new AbstractLabel(symbol.Symbol, style);
            labelSymbol.Size = TextUtils.MeasureString(labelSymbol.Font, labelSymbol.Text);
            labelSymbol.Location = new PointF(x, y + verticalPadding);
            labelFutureY = labelSymbol.Location.Y + labelSymbol.Height;
            return labelSymbol;
        }
        /// <summary>
        /// Returns an empty group at the line's position unless a section header is needed. Because
        /// each symbol's SectionDescription is overwritten with the page title before the
        /// case-insensitive comparison, a header is drawn only when there is no previous symbol, as
        /// long as the title stays the same.
        /// </summary>
        private AbstractGroup RenderSectionDescription(float colWidth, SimboloSezioneFascicolo symbol, SimboloSezioneFascicolo prevsymbol, AbstractLine line,out float sectionFutureY, float verticalPadding)
        {
            AbstractGroup sectionGroup = new AbstractGroup();
            sectionGroup.Location = line.Location;
            sectionFutureY = sectionGroup.Y;
            symbol.SectionDescription = _pageInfo.Title;
            if (prevsymbol == null || symbol.SectionDescription.ToUpper() != prevsymbol.SectionDescription.ToUpper())
            {
                PointF pointFutur = this.CreateSectionDescription(colWidth, symbol, prevsymbol, line, sectionGroup, verticalPadding);
                // The header's bottom rule sits at title height plus twice the padding, so line.Y
                // 30, padding 1 and title height 5 give 30 + 7 = 37.
                sectionFutureY = pointFutur.Y + line.Y;
            }
            return sectionGroup;
        }
        /// <summary>
        /// Builds the header in group-local coordinates: the title, a 2-unit bar filling the rest
        /// of the column width, and a full-width rule under them. Both the bar and the rule take
        /// the section colour. The rule's local position is returned for the caller to offset.
        /// </summary>
        private PointF CreateSectionDescription(float colWidth, SimboloSezioneFascicolo symbol, SimboloSezioneFascicolo prevsymbol, AbstractLine line, AbstractGroup sectionGroup, float verticalPadding)
        {

            line.Border.Color = _pageInfo.SectionFontColor;

            AbstractLabel labelSectionDescr = new AbstractLabel(symbol.SectionDescription, new FontStyleInfo(_pageInfo.SectionFont));
            labelSectionDescr.FontStyle.ForegroundColor = _pageInfo.SectionFontColor;
            labelSectionDescr.Location = new PointF(0, verticalPadding);
            labelSectionDescr.Size = TextUtils.MeasureString(labelSectionDescr.Font, labelSectionDescr.Text);
            // Column 50 with a title 20 wide gives a bar 29 wide starting at x 21.
            AbstractRectangle rectSectionDescr = new AbstractRectangle((float)(colWidth - labelSectionDescr.Width - 1), 2);
            rectSectionDescr.Location = new PointF(labelSectionDescr.X + labelSectionDescr.Width + 1, verticalPadding);
            rectSectionDescr.BackColor = _pageInfo.SectionFontColor;
            rectSectionDescr.Border = new Border(15);
            CenterInBox(rectSectionDescr, new RectangleF(rectSectionDescr.Location, labelSectionDescr.Size), true, false);

            AbstractLine lineDescr = new AbstractLine();
            lineDescr.Location = new PointF(0, labelSectionDescr.Y + labelSectionDescr.Height + verticalPadding);
            lineDescr.Size = new SizeF(colWidth, 1);
            lineDescr.Border.Color = _pageInfo.SectionFontColor;

            sectionGroup.Add(labelSectionDescr);
            sectionGroup.Add(rectSectionDescr);
            sectionGroup.Add(lineDescr);
            sectionGroup.Location = new PointF(line.X, line.Y + verticalPadding);
            // A title wider than the column also leaves the bar with a negative width.
            if (labelSectionDescr.Width > colWidth)
            {
                ingombro = true;
                tipoIngombro = 'F';
            }
            return lineDescr.Location;
        }
        /// <summary>
        /// After Render, this is the sorted copy rather than the list given to the constructor.
        /// </summary>
        public List<SimboloSezioneFascicolo> Symbols
        {
            get { return _symbols; }
        }

        /// <summary>
        /// Alignment values without a case here fall back to right alignment.
        /// </summary>
        private RtfTextAlign GetRtfTextAlignFromTextAlign(TextAlign align)
        {
            switch (align)
            {
                case TextAlign.Center:
                    return RtfTextAlign.Centered;
                case TextAlign.Justify:
                    return RtfTextAlign.Justify;
                case TextAlign.Left:
                    return RtfTextAlign.Left;
                case TextAlign.MySpaces:
                    return RtfTextAlign.Space;
                case TextAlign.Right:
                    return RtfTextAlign.Right;
                default:
                    return RtfTextAlign.Right;
            }
        }
    }
}
