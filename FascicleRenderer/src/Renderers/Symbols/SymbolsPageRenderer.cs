/*
 * Lays out a fascicle's symbol legend over one or more pages. Symbols are sorted by section, then
 * placed in columns, each as a section header, a glyph label and an RTF description, moving to a
 * new column or page when the template's height is exceeded. Render drives the process:
 * RenderSymbols tries combinations of vertical padding and column count through RenderColumns,
 * each call clearing and rebuilding the components and the pages list. ChooseBestRendererSolution
 * then picks one, which Render lays out a final time before adding the editorial page frames.
 * Layout problems found along the way are recorded in the shared ingombro and tipoIngombro fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Velberel.TrainTable.Model;
using RendererLib.Renderers.RTF;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.RTF;
using RendererLib.Utils;
using RendererLib.Template;
using Velberel.Utils.Fonts;
using System.Windows.Forms;

namespace FascicleRenderer.Renderers.Symbols
{
	public class SymbolsPageRenderer : RTFPageRenderer<FascicleRenderer>
    {

        /// <summary>
        /// Viene impostata a true dal renderer in caso di Ingombro.
        /// </summary>                                                            // PARTE PER LA RICERCA DEI SIMBOLI
        public bool ingombro = false;

        /// <summary>
        /// Holds the kind of overflow recorded with ingombro: '-' none, 'P' more pages than
        /// configured, 'S' a glyph wider than half a column, 'C' a row too wide for its column or
        /// too tall for the page, 'F' a section title wider than its column. Several checks run
        /// only while ingombro is false, so the first code recorded by them stays, but the 'S', 'F'
        /// and 'P' checks overwrite it unconditionally.
        /// </summary>
        public Char tipoIngombro = '-';
        private List<SimboloSezioneFascicolo> _symbols;
        private SymbolsPageInfo _pageInfo;

        public SymbolsPageRenderer(FascicleRenderer fascicleRenderer, List<SimboloSezioneFascicolo> symbols, EditorialPageInfo pageInfo) : base(fascicleRenderer, pageInfo)
        {
            _symbols = symbols;
            // The cast throws if the page info is not a SymbolsPageInfo. Both overflow flags are
            // reset so each instance starts with no recorded overflow.
            _pageInfo = (SymbolsPageInfo)pageInfo;
            ingombro = false;
            tipoIngombro = '-';
        }

        ~SymbolsPageRenderer()
        {
            _symbols = null;
        }

        private int GetPageDistance(List<AbstractGroup> pages)
        {
            // Returns the largest difference in component count between consecutive pages; counts
            // 40, 12 and 30 give max(28, 18) = 28, and zero or one page gives 0.
            int i = 0;
            int distance = 0;
            while (i < pages.Count - 1)
            {
                distance = Math.Max(distance, Math.Abs(pages[i].Items.Count - pages[i + 1].Items.Count));
                i++;
            }

            return distance;
        }

        /// <summary>
        /// Scorre la lista e sceglie la soluzione migliore in termini di colonne totali
        /// e distanza tra 2 pagine consecutive
        /// </summary>
        /// <param name="infos"></param>
        /// <returns></returns>
        private SymbolsPageRendererInfo ChooseBestRendererSolution(List<SymbolsPageRendererInfo> infos, int pages, int cols)
        {
            // Keeps only layouts within the requested page count, then prefers exactly the
            // requested column count, else any with fewer columns, then the smallest page
            // distance. RenderSymbols adds attempts in decreasing column order, so First breaks
            // ties in favour of more columns.
            var info = infos.Where(x => x.Pages <= pages);                         
            if (info.Count() > 0)
            {
                var info1 = info.Where(x => x.Columns == cols);
                if (info1.Count() == 0)
                {
                    info1 = info.Where(x => x.Columns <= cols);
                }
                int minDist = info1.Min(x => x.Distance);
                info1 = info1.Where(x => x.Distance == minDist);
                return info1.First();
            }
            // When no attempt fits the page count, the most evenly spread attempt wins, whatever
            // its pages or columns.
            return infos.First(x => x.Distance == infos.Min(m => m.Distance));
        }

        public override void Render(uint startPage)
        {
            // Loads the symbols template for the left or right page variant; its rectangle object
            // defines the text area.
            List<TemplateObject> objects = FascicleRenderer.TemplatePageRepository.GetTemplate("symbols", _pageInfo.IsLeftPage);
            TemplateObject text = TemplateObject.FindByType(objects, RendererLib.Template.TemplateObject.ObjectType.Rectangle);
            if (text.ExistExtendedAttribute("cols"))
                text.EvalExtendedAttributes(objects, "cols");
            if (_symbols.Count > 0)
            {
                // Sorting replaces the stored list, so the Symbols property returns the sorted
                // order after rendering.
                _symbols = PrepareSymbolsToPrint(_symbols);
                Dictionary<int, int> colsForPage;
                SymbolsPageRendererInfo rendererInfo = RenderSymbols(startPage, _pageInfo.Pages, _pageInfo.ColumnsForPage, _pageInfo.ColumnWidth, _pageInfo.MaxRowPadding, _pageInfo.MinRowPadding, out colsForPage);
                // The search leaves the pages of its last attempt, which may not be the chosen
                // one, so the chosen columns, width and padding are laid out again, with a page
                // budget five higher than configured.
                colsForPage = RenderColumns(startPage, _pageInfo.Pages + 5, rendererInfo.Columns, rendererInfo.ColumnWidth, rendererInfo.VerticalPadding);
                for (int i = 0; i < pages.Count; i++)
                {
                    // Each page group is moved to its own slot, counted in page heights from
                    // startPage, and receives the editorial frame; the title is cleared after the
                    // first page so only that page shows it.
                    pages[i].Location = new PointF(0, FascicleRenderer.Fascicolo.Height * (startPage + i));
                    pages[i].Add(FascicleRenderer.RenderEditorialPage(_pageInfo, "symbols"));
                    _pageInfo.PageNumber++;
                    _pageInfo.Title = string.Empty;
                }
                // Per questi due tipi non voglio centrare il titolo
                if(!FascicleRenderer.Fascicolo.IsAVType)
                {
                    // Settaggio della label del titolo al centro della pagina
                    AbstractLabel lbl = (AbstractLabel)Pages[0].FindByName("PageTitle");
                    if (lbl != null)
                    {
                        TemplateObject texts = TemplateObject.FindById(objects, "PageTitle");
                        float w = texts.EvalExtendedAttributes(objects, "widthband");
                        float x = texts.EvalExtendedAttributes(objects, "xband");

                        // Centres the title in the template band: with xband 10, widthband 180 and
                        // a label 60 wide, X becomes 10 + 90 - 30 = 70.
                        lbl.Location = new PointF(x + w / 2 - lbl.Width / 2, lbl.Location.Y);
                    }
                }
            }

            // Producing more pages than configured is recorded as a page overflow.
            if (_pageInfo.Pages < pages.Count)
            {
                ingombro = true; 
                tipoIngombro = 'P';
            }  // Settaggio variabile x ricerca simboli
        }

        private SymbolsPageRendererInfo RenderSymbols(uint startPage, int pages, int cols, float columnPadding, float maxVerticalPadding, float minVerticalPadding, out Dictionary<int, int> colsForPage)
        {
            float verticalPadding = minVerticalPadding;
            int startColumn = cols;
            List<SymbolsPageRendererInfo> infos = new List<SymbolsPageRendererInfo>();
            // Starts from the configured columns and the minimum padding. The value received as
            // columnPadding is used by RenderColumns as the column width.
            colsForPage = RenderColumns(startPage, pages, startColumn, columnPadding, verticalPadding);
            int distance = GetPageDistance(this.pages);
            // A layout is accepted once no two consecutive pages differ by more than 20
            // components, about five symbols at four components each. Until then padding grows by
            // 0.2 per attempt and can end up to 0.2 above the maximum; after that the attempt is
            // recorded, padding resets and one column is dropped, stopping at a single column.
            while (distance > 20)
            {
                if (verticalPadding <= maxVerticalPadding)
                    verticalPadding = verticalPadding + 0.2f;
                else
                {
                    if (startColumn <= 1)
                        break;
                    // Pages is recorded as the number of dictionary entries, which RenderColumns
                    // creates one per page.
                    infos.Add(new SymbolsPageRendererInfo(distance, startColumn, colsForPage.Count, columnPadding, verticalPadding));
                    verticalPadding = minVerticalPadding;
                    startColumn--;
                }
                colsForPage = RenderColumns(startPage, pages, startColumn, columnPadding, verticalPadding);
                distance = GetPageDistance(this.pages);
            }
            // The last attempt, accepted or not, is always a candidate, so the list passed to the
            // chooser is never empty.
            infos.Add(new SymbolsPageRendererInfo(distance, startColumn, colsForPage.Count, columnPadding, verticalPadding));
            return ChooseBestRendererSolution(infos, pages, cols);
        }

        /// <summary>
        /// Render the symbols in n columns.
        /// </summary>        
        /// <returns>Key represents the page number, value represents how many columns the renderer has used</returns>
        private Dictionary<int, int> RenderColumns(uint startPage, int pageCount, int cols, float columnWidth, float verticalPadding)
        {
            // Every call starts from empty components and a new pages list, so only the most
            // recent call's layout survives.
            ComponentList.Clear();
            List<TemplateObject> objects = FascicleRenderer.TemplatePageRepository.GetTemplate("symbols", _pageInfo.IsLeftPage);
            TemplateObject text = TemplateObject.FindByType(objects, RendererLib.Template.TemplateObject.ObjectType.Rectangle);
            float colWidth = columnWidth;
            float maxHeigth = text.EvalExtendedAttributes(objects, "max-height");
            float colPadding = 0.2f;          

            if (cols > 1)
            {
                // Spreads the columns across the template's max-width: with max-width 180, three
                // columns of 50 leave 30, giving a gap of 15. A single column uses a fixed 0.2
                // gap.
                colPadding = (text.EvalExtendedAttributes(objects, "max-width") - cols * colWidth ) / (cols - 1);
            }

            float stdLastY = text.EvaluateY(objects);
            float stdLastX = text.EvaluateX(objects);            

            // Warns when the columns cannot fit the text area; setting ingombro keeps the repeated
            // layout attempts from showing the box again.
            if (columnWidth * cols + 0.2 > text.EvalExtendedAttributes(objects, "max-width") && !ingombro)
            {
                ingombro = true;
                MessageBox.Show("Attenzione le proprietà impostate, relative alle COLONNE, non sono \ncongruenti. Potrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            float lastY = stdLastY;
            float lastX = stdLastX;
            float labelOffset = 0.0f;
            Dictionary<int, int> currentColumns = new Dictionary<int, int>();
            int c = 1;

            float maxLabelWidth = 0.0f;
            // The widest glyph among all symbols sets a common indent, so every description starts
            // at the same distance from its label.
            foreach (SimboloSezioneFascicolo s in _symbols)
            {
                var lbl = new AbstractLabel(s.Symbol, new FontStyleInfo(FontManager.Instance.GetFont(s.Font, _pageInfo.SymbolSize, FontStyle.Regular)));
                float length = TextUtils.MeasureString(lbl.Font, lbl.Text).Width;

                if (length > maxLabelWidth)
                {
                    maxLabelWidth = length;
                }
            }

            // simbolo grande Ingombro
            if (maxLabelWidth > (columnWidth / 2))
            {
                // A glyph wider than half a column is recorded as a symbol overflow.
                ingombro = true;
                tipoIngombro = 'S';
            }

            pages = new List<AbstractGroup>();
            pages.Add(new AbstractGroup());
            // Each symbol is stacked as separator line, optional section header, glyph label and
            // description; lastX and lastY carry the current position from one symbol to the next.
            for (int i = 0; i < _symbols.Count; i++)
            {
                // Vertical origin of the current page in the combined coordinate space, one page
                // height per page after startPage.
                float offset = FascicleRenderer.Fascicolo.Height * (pages.Count - 1 + startPage);
                SimboloSezioneFascicolo symbol = _symbols[i];
                SimboloSezioneFascicolo prevSymbol = i > 0 ? _symbols[i - 1] : null;
 
                Font font = FontManager.Instance.GetFont(symbol.Font, _pageInfo.SymbolSize, FontStyle.Regular);  
                // Only the first symbol's separator spans the whole text area width; later ones
                // span one column.
                float maxSectionDescrWidth = i == 0 ? text.EvalExtendedAttributes(objects, "max-width") : colWidth;
                AbstractLine line = RenderLine(maxSectionDescrWidth, lastY, lastX, i);
                float labelFutureY, labelDescrFutureY, sectionFutureY;
                AbstractGroup sectionDescriptionGroup = RenderSectionDescription(colWidth, symbol, prevSymbol, line, out sectionFutureY, verticalPadding);
                AbstractLabel symbolLabel = RenderSymbolLabel(sectionFutureY, sectionDescriptionGroup.X, symbol, font, out labelFutureY, verticalPadding);
                // Descriptions start 4 units right of the widest glyph and get the remaining
                // column width.
                AbstractGroup symbolDescriptionGroup = RenderSymbolDescription(symbolLabel.X + maxLabelWidth + 4, symbolLabel.Y, colWidth - maxLabelWidth - 4, symbol, out labelDescrFutureY);

                float colHeight = maxHeigth;
                // If the label or description would pass the template's max-height, the symbol
                // moves to the next column.
                if (labelFutureY > colHeight || labelDescrFutureY > colHeight)
                {
                    lastX += colWidth + colPadding;
                    // A new page starts when the next column would pass the page width while the
                    // budget allows another page, or when all columns are used; otherwise only the
                    // column counter advances.
                    if ((lastX + colWidth > FascicleRenderer.Fascicolo.Width && pages.Count + 1 <= pageCount) || c + 1 > cols)
                    {
                        lastX = stdLastX;
                        // The new page's top is one page height below the current page's origin
                        // plus the template's Y. The separator and header are rebuilt, and
                        // labelOffset keeps the height they take so labels in later columns start
                        // below it.
                        stdLastY = offset + FascicleRenderer.Fascicolo.Height + text.EvaluateY(objects);
                        line = RenderLine(text.EvalExtendedAttributes(objects, "max-width"), text.EvaluateY(objects), stdLastX, i);
                        sectionDescriptionGroup = RenderSectionDescription(colWidth, symbol, prevSymbol, line, out sectionFutureY, verticalPadding);
                        labelOffset = sectionFutureY - stdLastY;
                        // Records the finished page's column count, keyed by its 1-based page
                        // number.
                        currentColumns.Add(pages.Count, c);
                        c = 1;
                        pages.Add(new AbstractGroup());
                    }
                    else
                        c++;
                    // The label moves to the top of the new column, and the description lines are
                    // restacked starting 0.5 below the label's top, each 0.5 below the previous
                    // one.
                    lastY = stdLastY + 1 + labelOffset;
                    symbolLabel.Location = new PointF(lastX, lastY);
                    for (int j = 0; j < symbolDescriptionGroup.Items.Count; j++)
                    {
                        float offsetD = j == 0 ? symbolLabel.Y + 0.5f : symbolDescriptionGroup.Items[j - 1].Y + symbolDescriptionGroup.Items[j - 1].Height + 0.5f;
                        symbolDescriptionGroup.Items[j].Location = new PointF(symbolLabel.X + maxLabelWidth + 4, offsetD);
                    }
                }

                // Verifica sforamento colonna
                if(maxLabelWidth + 4 + symbolDescriptionGroup.Width - 0.09 > _pageInfo.ColumnWidth && !ingombro)
                {
                    // Flags a row whose indent plus description exceeds the configured column
                    // width, allowing 0.09 of tolerance.
                    ingombro = true;
                    tipoIngombro = 'C';
                }                                                               

                AbstractComponent lastSDescr = symbolDescriptionGroup.Items[symbolDescriptionGroup.Items.Count - 1];
                // The next symbol starts one unit below whichever ends lower, the glyph or the
                // last description line.
                lastY = Math.Max(symbolLabel.Y + symbolLabel.Height, (lastSDescr.Y + lastSDescr.Height)) + 1;
                // These four additions are the per-symbol components counted by GetPageDistance.
                pages.Last().Add(line);
                pages.Last().Add(sectionDescriptionGroup);
                pages.Last().Add(symbolLabel);
                pages.Last().Add(symbolDescriptionGroup);

                // Verifica sforamento pagina
                if ((symbolDescriptionGroup.Height + symbolLabel.Y) > FascicleRenderer.Fascicolo.Height && !ingombro)
                {
                    // A description ending below the page height is also recorded as 'C'.
                    ingombro = true; tipoIngombro = 'C';
                }
            }
            // The last page's count is added after the loop; two pages using three and then two
            // columns yield {1: 3, 2: 2}.
            currentColumns.Add(pages.Count, c);
            return currentColumns;
        }

        private List<SimboloSezioneFascicolo> PrepareSymbolsToPrint(List<SimboloSezioneFascicolo> symbols)
        {
            // OrderBy is a stable sort, so symbols of the same section keep their incoming order.
            return symbols.OrderBy(s => s.SectionIncremental).ToList();
        }

        #region Rendering Methods

        private AbstractLine RenderLine(float maxWidth, float lastY, float lastX, int index)
        {
            AbstractLine line = new AbstractLine();
            // A zero-height line of the given width, used as the separator above a symbol.
            line.Size = new SizeF(maxWidth, 0);
            line.Location = new PointF(lastX, lastY);
            return line;
        }

        private AbstractGroup RenderSymbolDescription(float x, float y, float maxWidth, SimboloSezioneFascicolo symbol, out float labelDescrFutureY)
        {
            labelDescrFutureY = 0;

            // The RTF description is wrapped to maxWidth, with a full page height available.
            var rtfRenderer = new RTFRenderer(symbol.RTFDescription, new SizeF(maxWidth, FascicleRenderer.Fascicolo.Height), _pageInfo.EnableSpelling, GetRtfTextAlignFromTextAlign(_pageInfo.TextAlign));
            rtfRenderer.Location = new PointF(x, y);
            rtfRenderer.Render(1);
            // Only the first calculated page is used. Its child groups are shifted down by the
            // renderer's Y, and the out value is that Y plus the group's height, the description's
            // bottom edge.
            AbstractGroup pages = rtfRenderer.CalculatePages(0)[0]; var offset = rtfRenderer.Location.Y;
            foreach (AbstractGroup p in pages.Items)
            {
                p.Location = new PointF(p.Location.X, p.Location.Y + offset);
            }
            labelDescrFutureY = offset + pages.Size.Height;
            return pages;
        }

        private AbstractLabel RenderSymbolLabel(float y, float x, SimboloSezioneFascicolo symbol, Font labelFont, out float labelFutureY, float verticalPadding)
        {
            var fontstyles = new FontStyleInfo(labelFont);
            // Symbols starting with a backslash in the infotra2 font are drawn two sizes larger
            // and bold.
            if (symbol.Symbol[0] == '\\' && labelFont.Name == "infotra2")
                fontstyles.Font = FontManager.Instance.GetFont(labelFont.Name, labelFont.Size + 2, System.Drawing.FontStyle.Bold);
                                 

            AbstractLabel lblSymbol = new AbstractLabel(symbol.Symbol, fontstyles);
            lblSymbol.Size = TextUtils.MeasureString(lblSymbol.Font, lblSymbol.Text);
            // The label is sized to its measured text and placed verticalPadding below the given
            // Y; the out value is its bottom edge.
            lblSymbol.Location = new PointF(x, y + verticalPadding);

            labelFutureY = lblSymbol.Location.Y + lblSymbol.Height;
            return lblSymbol;
        }

        private AbstractGroup RenderSectionDescription(float colWidth, SimboloSezioneFascicolo symbol, SimboloSezioneFascicolo prevsymbol, AbstractLine line, out float sectionFutureY, float verticalPadding)
        {
            AbstractGroup ret = new AbstractGroup();
            ret.Location = line.Location;
            // Without a header, the next element starts at the separator's Y.
            sectionFutureY = ret.Y;

                // Se il tipo fascicolo non è AVIO o AVIO PRODOTTI
                if (!FascicleRenderer.Fascicolo.IsAVType)
                {
                    // Se sono i primi simboli oppure la sezione è diversa da quella precedente
                    if (prevsymbol == null || symbol.SectionDescription.ToUpper() != prevsymbol.SectionDescription.ToUpper())
                    {
                        // A header is drawn only for non-AV fascicles and only when the section
                        // changes, compared after upper-casing; the out value becomes the
                        // separator Y plus the underline's offset.
                        PointF loc = CreateSectionDescription(colWidth, symbol, prevsymbol, line, ret, verticalPadding);
                        sectionFutureY = loc.Y + line.Y;
                    }
                }
            
            return ret;
        }

        private PointF CreateSectionDescription(float colWidth, SimboloSezioneFascicolo symbol, SimboloSezioneFascicolo prevsymbol, AbstractLine line, AbstractGroup sectionGroup, float verticalPadding)
        {
            // Creazione testo romano sezione
            RomanNumberConverter romanConverter = new RomanNumberConverter((uint)symbol.SectionIncremental);
            // The header text is the section number as a Roman numeral, a dash and the upper-cased
            // section description.
            string descr = string.Format("{0} - {1}", romanConverter.ToRoman(), symbol.SectionDescription.ToUpper());

            AbstractLabel lblSectionDescription = new AbstractLabel(descr, new FontStyleInfo(_pageInfo.SectionFont));
            lblSectionDescription.FontStyle.ForegroundColor = _pageInfo.SectionFontColor;
            // Positions inside the group are relative; the group itself is placed 0.5 below the
            // separator.
            lblSectionDescription.Location = new PointF(0, verticalPadding);
            lblSectionDescription.Size = TextUtils.MeasureString(lblSectionDescription.Font, lblSectionDescription.Text);

           if (prevsymbol != null)
            {
                // Separators between symbols get a 0.3 border; the first symbol's separator keeps
                // its default.
                line.Border.Size = 0.3f;
            }
            
            // La seconda linea del gruppo
            AbstractLine sectionLine = new AbstractLine();
            // The underline sits 0.5 below the header label and spans one column; its relative
            // location is returned to the caller.
            sectionLine.Location = new PointF(0, lblSectionDescription.Y + lblSectionDescription.Height + 0.5f);
            sectionLine.Size = new SizeF(colWidth, 1);

            sectionGroup.Add(lblSectionDescription);
            sectionGroup.Add(sectionLine);
            sectionGroup.Location = new PointF(line.X, line.Y + 0.5f);
            
            // Assegnazione variabile x ricerca simboli
            if (lblSectionDescription.Width > colWidth)
            {
                // A header wider than its column is recorded as 'F'.
                ingombro = true;
                tipoIngombro = 'F';
            }
            return sectionLine.Location;
        }

        #endregion

        /// <summary>
        /// Returns the list passed in, or its sorted copy once Render has run with symbols.
        /// </summary>
        public List<SimboloSezioneFascicolo> Symbols { get { return _symbols; } }

        private ReportFramework.RTF.RtfTextAlign GetRtfTextAlignFromTextAlign(Velberel.TrainTable.Model.TextAlign align)
        {
            switch (align)
            {
                case Velberel.TrainTable.Model.TextAlign.Left:
                    return ReportFramework.RTF.RtfTextAlign.Left;
                case Velberel.TrainTable.Model.TextAlign.Right:
                    return ReportFramework.RTF.RtfTextAlign.Right;
                case Velberel.TrainTable.Model.TextAlign.Center:
                    return ReportFramework.RTF.RtfTextAlign.Center;
                case Velberel.TrainTable.Model.TextAlign.Distribute:
                    return ReportFramework.RTF.RtfTextAlign.Distribute;
                case Velberel.TrainTable.Model.TextAlign.Justify:
                    return ReportFramework.RTF.RtfTextAlign.Justify;
                // Unrecognised values fall back to justified text.
                default:
                    return ReportFramework.RTF.RtfTextAlign.Justify;
            }
        }


    }
}
