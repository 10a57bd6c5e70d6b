/*
 * Lays out the "Dove acquistare il biglietto" section. Each row's RTF text and its icons become
 * one box, the boxes are stacked into a column, and the column is spread over one or more pages.
 * Render reads the "wherebuy" page template to get the column area. It then calls RenderPages, or
 * RenderPagesAV when the fascicle is of type "Alta Velocità"; both fill the inherited pages list
 * through CreatePage. Render then positions every page and adds the bottom band and the editorial
 * frame. The ingombro flag is shared by the page-count and oversize checks, so at most one of
 * those warnings is shown per renderer instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.RTF;
using ReportFramework.RTF.Utils;
using RendererLib.Renderers.RTF;
using RendererLib.Renderers.Utils;
using RendererLib.Template;
using RendererLib.Utils;
using FascicleRenderer;
using System.Windows.Forms;

namespace FascicleRenderer.Renderers.WhereBuyTicket
{
    /// <summary>
    ///  Classe che si occupa di generare l'impaginazione della sezione <c>Dove acquistare il biglietto</c>.
    /// </summary>
    public class WhereBuyTicketRenderer : RTFPageRenderer<FascicleRenderer>
    {
        /// <summary>
        /// Lista delle righe che compongono la sezione.
        /// </summary>
        private List<WhereBuyTicketRow> _rows;
        /// <summary>
        /// The page info given to the constructor, cast to its specific type; the cast throws
        /// InvalidCastException if a different EditorialPageInfo subtype is passed.
        /// </summary>
        private WhereBuyTicketPageInfo _pageInfo;
        /// <summary>
        /// Set once any page-count or oversize warning has been shown, so later checks in
        /// RenderPages, RenderPagesAV and CreatePage stay silent.
        /// </summary>
        private bool ingombro = false;
        /// <summary>
        /// Inizializza un nuovo renderer per la stampa della sezione <c>Dove acquistare il biglietto</c>.
        /// </summary>
        /// <param name="fascicleRenderer">Il generatore di fascicoli.</param>
        /// <param name="pageInfo">Le informazioni di stampa della pagina.</param>
        /// <param name="rows">Le righe da stampare.</param>
        public WhereBuyTicketRenderer(FascicleRenderer fascicleRenderer, EditorialPageInfo pageInfo, List<WhereBuyTicketRow> rows) : base(fascicleRenderer, pageInfo)
        {
            _rows = rows;
            _pageInfo = (WhereBuyTicketPageInfo)pageInfo;
        }

        /// <summary>
        /// Esegue l'impaginazione della sezione.
        /// </summary>
        /// <param name="startPage">Pagina di partenza.</param>
        public override void Render(uint startPage)
        {
            var group = new AbstractGroup();

            // Without a template for this side of the spread nothing is rendered, and the pages
            // list is left as it was.
            if (!FascicleRenderer.TemplatePageRepository.ExistPageTemplate("wherebuy", _pageInfo.IsLeftPage))
            {
                return;
            }

            var template = FascicleRenderer.TemplatePageRepository.GetTemplate("wherebuy", _pageInfo.IsLeftPage);
            var templateContainer = TemplateObject.FindByType(template, TemplateObject.ObjectType.Container);

            // The column size and origin come from the template container's max-width, max-height
            // and position.
            float width = templateContainer.EvalExtendedAttributes(template, "max-width");
            float height = templateContainer.EvalExtendedAttributes(template, "max-height");
            var x = templateContainer.EvaluateX(template);
            var y = templateContainer.EvaluateY(template);

            //Prende l'area di stampa del titolo.
            var templatePageTitle = TemplateObject.FindById(template, "PageTitle");
            // The title's evaluated Y minus its height; only the non-AV branch subtracts this when
            // computing the column height.
            float titleHeight = templatePageTitle.EvaluateY(template) - templatePageTitle.Height;
            #region Controllo Area immagine e testo
            // These checks only warn and never stop rendering; paddings above half the column
            // width or an image size above 30 leave too little room for text.
            if (_pageInfo.HorizontalImagePadding > width / 2)
            {
                MessageBox.Show("Attenzione la SPAZIATURA IMMAGINE impostata è troppo grande. \nPotrebbe esserci una sforamento o un malfunzionamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (_pageInfo.HorizontalTextPadding > width / 2)
            {
                MessageBox.Show("Attenzione la SPAZIATURA TESTO impostata è troppo grande. \nPotrebbe esserci una sforamento o un malfunzionamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (_pageInfo.ImageSize > 30)
            {
                MessageBox.Show("Attenzione la DIMENSIONE IMMAGINE impostata è troppo grande. \nPotrebbe esserci una sforamento o un malfunzionamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            #endregion
            //Setta la banda inferiore con l'altezza fissa.
            if (FascicleRenderer.Fascicolo.IsType("Alta Velocità") == false)
            {
                // For non-AV fascicles the column runs from y down to the top of a full-height
                // band, with 3 units spare. Example: page 297, band 20, y 30, titleHeight 10 gives
                // 297 - 20 - 30 - 10 - 3 = 234.
                height = FascicleRenderer.Fascicolo.Height - (_pageInfo.MaxBandHeight) - y - titleHeight - 3;
            }

            //Inizializza la banda inferiore con l'altezza massima.
            var rectHeight = _pageInfo.MaxBandHeight;

            // rectHeight starts at MaxBandHeight and is passed by ref, so RenderPages can shrink
            // the band when the content overflows a single page.
            if (FascicleRenderer.Fascicolo.IsType("Alta Velocità") == false)
            {
                RenderPages(width, height, x, y, ref rectHeight, _pageInfo.Pages);
            }
            else
            {
                RenderPagesAV(width, height, x, y, ref rectHeight, _pageInfo.Pages);
            }

            AbstractComponent bottomBand = null;
            // AV fascicles get no bottom band, so bottomBand stays null and nothing is inserted
            // below.
            if (FascicleRenderer.Fascicolo.IsType("Alta Velocità") == false)
            {
                bottomBand = RenderBottomBand(rectHeight);
            }

            for (int i = 0; i < pages.Count; i++)
            {
                if (bottomBand != null)
                {
                    // Inserting at index 0 puts the band first in the page's items, ahead of the
                    // content. The same band instance is shared by every page.
                    pages[i].Items.Insert(0, bottomBand);    //---> Ordina le rappresentazioni delle pagine
                }
                // Pages are stacked vertically, each one fascicle height below the previous,
                // starting at startPage.
                pages[i].Location = new PointF(0, FascicleRenderer.Fascicolo.Height * (startPage + i));                                    //---> Imposta la locazione per ogni pagina

                //Aggiunge Numero di pagina, disegna l'abbondanza e la linea di funzionamento
                pages[i].Add( FascicleRenderer.RenderEditorialPage(_pageInfo, "wherebuy") );       //---> Aggiunge la pagina
                // The title is cleared after the first page, so RenderEditorialPage gets the real
                // title only for the first page of the section.
                _pageInfo.PageNumber++;
                _pageInfo.Title = string.Empty;
            }
        }
        /// <summary>
        /// Renders all rows once to measure them. If they fit the column, or fit after shrinking
        /// the band, one page is made; otherwise rows are split evenly over the requested number of
        /// pages.
        /// </summary>
        private void RenderPages(float colWidth, float colHeight, float x, float y, ref float rectHeight, int pages)
        {
            AbstractGroup pageGroup;
            //Prende il template
            var template = FascicleRenderer.TemplatePageRepository.GetTemplate("wherebuy", _pageInfo.IsLeftPage);
            var templateContainer = TemplateObject.FindByType(template, TemplateObject.ObjectType.Container);
            // Rows are rendered from y 0; CreatePage later places the group inside the column box
            // at the container's Y.
            var groups = RenderRows(colWidth, colHeight, x, 0, _rows, out pageGroup);
            var fixedY = templateContainer.EvaluateY(template);
            this.pages = new List<AbstractGroup>();
            //Controllo se c'è ingombro nella prima pagina
            if (((pageGroup.Height - (_pageInfo.MaxBandHeight - _pageInfo.MinBandHeight)) / colHeight) > pages && ingombro == false)
            {
                // The content height, less the room the band could give up, measured in column
                // heights, is compared with the page count. Example: 350 high, band 20 to 10,
                // column 100 gives 3.4, which is more than 3 pages.
                ingombro = true;
                MessageBox.Show("Attenzione il NUMERO PAGINE impostato non è sufficiente! \nPotrebbe esserci una sovrapposizione del testo sul testo, uno sforamento o una sovrapposizione del testo sulla banda!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Overflow is first absorbed by the band. Example: band 20, column 100, content 108
            // gives 12; with a minimum of 10 the band becomes 12 and a single page is made.
            if (pageGroup.Height > colHeight)
            {
                float temp = rectHeight - (pageGroup.Height - colHeight);
                if (temp > _pageInfo.MinBandHeight)
                {
                    rectHeight = temp;
                    CreatePage(colWidth, colHeight, x, fixedY, pageGroup);
                }
                else
                {
                    // Rows per page are rounded up and the last slice is cut to what remains.
                    // Example: 7 rows on 3 pages gives 3, 3, then 1. A zero page count makes the
                    // decimal division throw.
                    int numRows = (int)Math.Ceiling((decimal)groups.Count / (decimal)pages);
                    int end = 0;
                    for (int i = 0; i < pages; i++)
                    {
                        var list = ArrayUtils.Copy(_rows, end, numRows).ToList();
                        // Each slice is rendered again from y 0, so every page starts its rows at
                        // the column top.
                        RenderRows(colWidth, colHeight, x, 0, list, out pageGroup);
                        CreatePage(colWidth, colHeight, x, templateContainer.EvaluateY(template), pageGroup);

                        y = FascicleRenderer.Fascicolo.Height * (i + 1) + fixedY;
                        end += numRows;
                        if (end + numRows > _rows.Count)
                            numRows = _rows.Count - end;

                    }
                }
            }
            else
            {
                CreatePage(colWidth, colHeight, x, fixedY, pageGroup);
            }
        }
        /// <summary>
        /// Same flow as RenderPages for AV fascicles, but the split pages alternate their top
        /// position between left and right pages, and rectHeight does not feed a bottom band.
        /// </summary>
        private void RenderPagesAV(float colWidth, float colHeight, float x, float y, ref float rectHeight, int pages)
        {
            AbstractGroup pageGroup;
            //Prende la regione pagina sinistra.
            var templateLeft = FascicleRenderer.TemplatePageRepository.GetTemplate("userpage", true);
            var templateContainerLeft = TemplateObject.FindByType(templateLeft, TemplateObject.ObjectType.Container);
            // The left and right regions come from the "userpage" templates, not from the
            // "wherebuy" template used for the column size.
            var regionLeft = new RectangleF(templateContainerLeft.EvaluateX(templateLeft), templateContainerLeft.EvaluateY(templateLeft), templateContainerLeft.EvalExtendedAttributes(templateLeft, "max-width"), templateContainerLeft.EvalExtendedAttributes(templateLeft, "max-height"));

            //Prende la regione pagina destra.
            var templateRight = FascicleRenderer.TemplatePageRepository.GetTemplate("userpage", false);
            var templateContainerRight = TemplateObject.FindByType(templateRight, TemplateObject.ObjectType.Container);
            var regionRight = new RectangleF(templateContainerRight.EvaluateX(templateRight), templateContainerRight.EvaluateY(templateRight), templateContainerRight.EvalExtendedAttributes(templateRight, "max-width"), templateContainerRight.EvalExtendedAttributes(templateRight, "max-height"));

            var groups = RenderRows(colWidth, colHeight, x, 0, _rows, out pageGroup);

            // RectangleF is a struct, so later changes to rect.Y leave regionLeft and regionRight
            // untouched.
            var rect = pageInfo.IsLeftPage ? regionLeft : regionRight;
            // The right region's Y is used as the single-page top on both sides.
            var fixedY = regionRight.Y;
            this.pages = new List<AbstractGroup>();
            float bandAV = 0;
            #region Calcolo orientamento pagine AV
            // bandAV is the band slack used in the page-count check, capped at 9. Examples: max 15
            // and min 3 give 9; max 8 and min 8 give 4; max 10 and min 4 give 6.
            if (_pageInfo.MaxBandHeight - _pageInfo.MinBandHeight > 9)
            {
                bandAV = 9f;
            }
            else if (_pageInfo.MaxBandHeight == _pageInfo.MinBandHeight)
            {
                bandAV = 4;
            }
            else
            {
                bandAV = _pageInfo.MaxBandHeight - _pageInfo.MinBandHeight;
            }
            #endregion
            //Controllo se c'è ingombro nella prima pagina
            if (((pageGroup.Height - bandAV) / colHeight) > pages && ingombro == false)
            {
                ingombro = true;
                MessageBox.Show("Attenzione il NUMERO PAGINE impostato non è sufficiente! \nPotrebbe esserci una sovrapposizione del testo o uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            //Controlla lo sforamento della pagina
            if (pageGroup.Height > colHeight)
            {
                float temp = rectHeight - (pageGroup.Height - colHeight);
                if (temp > _pageInfo.MinBandHeight)
                {
                    rectHeight = temp;
                    CreatePage(colWidth, colHeight, x, fixedY, pageGroup);
                }
                else
                {
                    // Same rounded-up split as RenderPages. Example: 7 rows on 3 pages gives 3, 3,
                    // then 1.
                    int numRows = (int)Math.Ceiling((decimal)groups.Count / (decimal)pages);
                        int end = 0;
                        for (int i = 0; i < pages; i++)
                        {
                            // Left pages start their column at 9, right pages at 0.5.
                            if (pageInfo.PagePosition == PagePosition.Left)
                            {
                                rect.Y = 9;
                            }
                            else
                            {
                                rect.Y = 0.5F;
                            }
                            var list = ArrayUtils.Copy(_rows, end, numRows).ToList();
                            RenderRows(colWidth, colHeight, x, 0, list, out pageGroup);
                            CreatePage(colWidth, colHeight, x, rect.Y, pageGroup);
                            y = FascicleRenderer.Fascicolo.Height * (i + 1) + fixedY;
                            end += numRows;
                            if (end + numRows > _rows.Count)
                                numRows = _rows.Count - end;

                            // PagePosition is flipped on the shared page info after each page, so
                            // the next page uses the opposite top. The flip stays in effect after
                            // this method returns.
                            if (pageInfo.PagePosition == PagePosition.Left)
                            {
                                pageInfo.PagePosition = PagePosition.Right;
                            }
                            else
                            {
                                pageInfo.PagePosition = PagePosition.Left;
                            }
                        }
                    
                }
            }
            else
            {
                CreatePage(colWidth, colHeight, x, fixedY, pageGroup);
            }
        }

        /// <summary>
        /// Fits a page's content group into the column box and appends it, wrapped in a fresh
        /// group, to the pages list.
        /// </summary>
        private void CreatePage(float colWidth, float colHeight, float x, float y, AbstractGroup pageGroup)
        {
            // The wrapper group added below lets Render insert the band and the editorial frame
            // beside the content without changing it.
            CenterInBox(pageGroup, new RectangleF(x, y, colWidth, colHeight), false, false);

            if (_pageInfo.VerticalSpreading)
                VerticalSpread(pageGroup, pageGroup.Height, colHeight);

            // After centering and optional spreading, content still taller than the column brings
            // up the single warning, for non-AV fascicles only.
            if (pageGroup.Height > colHeight && ingombro == false && FascicleRenderer.Fascicolo.IsType("Alta Velocità") == false)
            {
                ingombro = true;
                MessageBox.Show("Attenzione le proprietà impostate non consentono al sistema di elaborare correttamente la pagina. E' possibile uno sforamente o una sovrapposizione del testo sulla banda!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            pages.Add(new AbstractGroup());
            pages.Last().Add(pageGroup);
        }

        /// <summary>
        /// Builds a full-width rectangle of the given height at the bottom edge of the page, styled
        /// from the page info, and adds the fascicle's abundance to it.
        /// </summary>
        private AbstractComponent RenderBottomBand(float height)
        {
            var rect = new RectangleF(new PointF(0, FascicleRenderer.Fascicolo.Height - height), new SizeF(FascicleRenderer.Fascicolo.Width, height));
                var band = RenderComponentUtils.CreateRectangleByPageInfo(FascicleRenderer.Fascicolo, _pageInfo, rect, _pageInfo.BandColor, _pageInfo.BorderStyle);
                CrossHairUtils.AddAbundance(band, FascicleRenderer.Fascicolo.Size, FascicleRenderer.Fascicolo.Abundance, FascicleRenderer.Fascicolo.AbundanceHorizontal);
                return band;
        }

        /// <summary>
        /// Renderizza gli blocchi di informazioni e li restituisce sotto forma di gruppi.
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="pageGroup"></param>
        /// <returns></returns>
        private List<AbstractGroup> RenderRows(float colWidth, float colHeight, float x, float y, List<WhereBuyTicketRow> rows, out AbstractGroup pageGroup)
        {
            // pageGroup collects every box of the given rows and its height is the sum of their
            // heights; the returned list is used to count rows when splitting pages.
            pageGroup = new AbstractGroup();
            var groups = new List<AbstractGroup>(_rows.Count);

            foreach (WhereBuyTicketRow row in rows)
            {
                // y is passed by ref, so each box starts where the previous box, including its
                // spacing, ended.
                var title = DrawBox(x, ref y, colWidth, colHeight, row.RTFDescription, row.GetRowImages().ToArray());
                groups.Add(title);
                pageGroup.Add(title);
                // The width is fixed to the column, and the height grows by each box's height,
                // which already includes VerticalPadding.
                pageGroup.Size = new SizeF(colWidth, pageGroup.Height + title.Height);
            }
            return groups;
        }
        /// <summary>
        /// Normalizes line endings, wraps the title to the width, and stacks one label per line
        /// with a 0.1 gap starting at y.
        /// </summary>
        private AbstractGroup DrawTitle(float x, float y, float width, float height, string title, Font titleFont)
        {
            AbstractGroup returnGroup = new AbstractGroup();
            title = title.Replace("\r\n", "\n").Replace("\r", "");

            //Spezzone il testo per occupare spazio orizzontale.
            string[] titleLines = RenderTextUtils.SplitInLines(titleFont, width, title, '\n');

            foreach (string titleLine in titleLines)
            {
                AbstractLabel titleLabel = new AbstractLabel(titleLine, new FontStyleInfo(titleFont));
                titleLabel.Location = new PointF(x, y);
                y += titleLabel.Height + 0.1f;
                returnGroup.Add(titleLabel);
            }
            returnGroup.Location = new PointF(0, 0);

            return returnGroup;
        }
        /// <summary>
        /// Draws one row: icons two per line in a block on the left, with the RTF text to their
        /// right, vertically centered against the taller of the two. It advances y to where the
        /// next row should start.
        /// </summary>
        private AbstractGroup DrawBox(float x, ref float y, float width, float height, string textRtf, Image[] symbols)
        {
            var group = new List<AbstractComponent>();
            RectangleF boundaries = new RectangleF();
            float symbolsWidth = _pageInfo.ImageSize;
            float yCurr = y;
            // With empty RTF nothing is drawn, y is unchanged, and the box has zero width and only
            // VerticalPadding height.
            if (!textRtf.RTFIsNullOrEmpty())
            {
                if (symbols != null)
                {
                    // Icons are placed right to left. Example: size 10, padding 2 puts the first
                    // icon at x 12 and the second at x 0; a third opens a new line at x 12, 11
                    // units lower.
                    x = _pageInfo.ImageSize * 2 + _pageInfo.HorizontalImagePadding;

                    for (int i = 0, j = 0; i < symbols.Length; i++)
                    {
                        Image symbol = symbols[i];
                        AbstractImage symbolImageComponent = new AbstractImage(symbol);
                        if (j % 2 == 0 && j > 0)
                        {
                            y = y + (_pageInfo.ImageSize+1);
                            x = _pageInfo.ImageSize * 2 + _pageInfo.HorizontalImagePadding;
                            // symbolsWidth is the height of the icon block: one image size plus
                            // size + 1 for each extra line. Example: 3 icons of size 10 give 21.
                            symbolsWidth += _pageInfo.ImageSize+1;
                        }
                        symbolImageComponent.Location = new PointF(x - _pageInfo.ImageSize, y);
                        symbolImageComponent.NewSize = new SizeF(_pageInfo.ImageSize, _pageInfo.ImageSize);
                        group.Add(symbolImageComponent);
                        x = symbolImageComponent.X - _pageInfo.HorizontalImagePadding;
                        j++;
                    }
                }
                // The text always starts after room for two icons plus both paddings, even when
                // the row has fewer icons.
                x = _pageInfo.ImageSize * 2 + _pageInfo.HorizontalImagePadding + _pageInfo.HorizontalTextPadding;
                RTFRenderer textRenderer = new RTFRenderer(textRtf, new SizeF(width - x, height), _pageInfo.EnableSpelling);
                textRenderer.Render(1);
                // Only the first page computed by the RTF renderer is used for this box.
                AbstractGroup renderedTextPage = textRenderer.CalculatePages(0).First();
                // The box's height is the greater of the text height and the icon block height,
                // measured from the row's starting y.
                boundaries = new RectangleF(x, yCurr, renderedTextPage.Width, Math.Max(renderedTextPage.Height, symbolsWidth));
                CenterInBox(renderedTextPage, boundaries, true, true);
                // The next row starts below this box, with a 0.8 gap when vertical spreading is
                // on, otherwise VerticalPadding.
                y = boundaries.Y + boundaries.Height + (_pageInfo.VerticalSpreading ? 0.8f : _pageInfo.VerticalPadding);
                group.Add(renderedTextPage);
            }

            //Crea e resituisce il gruppo contenente l'intero assieme.
            var returnGroup = new AbstractGroup(group);
            // VerticalPadding is added to the reported height so RenderRows accounts for the gap
            // between boxes.
            returnGroup.Size = new SizeF(boundaries.Size.Width, boundaries.Size.Height + _pageInfo.VerticalPadding);
            return returnGroup;
        }

    }
}
