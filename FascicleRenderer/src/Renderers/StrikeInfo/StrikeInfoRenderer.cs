/*
 * Renders a strike information page: RTF text laid out in a box framed by a white rectangle, with
 * a black rectangle offset beneath it, plus the editorial page content. It can then append the
 * regional trains list, produced by a separate renderer. The information page and the train list
 * are each optional. RPPageInfo and RPData must be set before Render whenever the train list is
 * printed. The page numbering and the left/right position of the list follow on from the
 * information page when that page is printed.
 */
using System.Collections.Generic;
using System.Drawing;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Entities.CommercialServices;
using RendererLib.Renderers.RTF;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using RendererLib.Template;
using System.Windows.Forms;
using ReportFramework.RTF;

namespace FascicleRenderer.Renderers.StrikeInfo
{
    public class StrikeInfoRenderer : RTFPageRenderer<FascicleRenderer>
    {
        private StrikeServicesPageInfo strikeServPageInfo;
        private RPPageInfo rpPageInfo;
        private List<RPRegionalTrains> rpData;
        /// <summary>
        /// Both paddings are subtracted from the template's max sizes to inset the text box and the
        /// rectangles.
        /// </summary>
        private const float BOX_PADDING = 2; //Padding interno ai valori assoluti in cm del Rettangolo Nero visualizzato sotto quello Bianco.
        private const float RECT_PADDING = 2; //Padding del Rettangolo Bianco in relaizone ai valori assoluti in cm del Rettangolo Nero.

        #region Constructor

        public StrikeInfoRenderer(FascicleRenderer fascicleRenderer, string rtfText, EditorialPageInfo pageInfo)
            : base(fascicleRenderer, rtfText, pageInfo)
        {
            strikeServPageInfo = (StrikeServicesPageInfo)pageInfo;
        }

        #endregion

        #region Properties
        public RPPageInfo RPPageInfo 
        {
            get { return rpPageInfo; }
            set { rpPageInfo = value; }

        }

        public List<RPRegionalTrains> RPData
        {
            get { return rpData; }
            set { rpData = value; }
        }

        #endregion

        public override void Render(uint startPage)
        {
            var page = new AbstractGroup();

            // Without a "strike" template for this page side nothing is rendered and no pages are
            // added.
            if (!FascicleRenderer.TemplatePageRepository.ExistPageTemplate("strike", strikeServPageInfo.IsLeftPage)) return;

            var template = FascicleRenderer.TemplatePageRepository.GetTemplate("strike", strikeServPageInfo.IsLeftPage);
            var pageTemplObj = TemplateObject.FindByType(template, TemplateObject.ObjectType.Page);

            float maxWidth = pageTemplObj.EvalExtendedAttributes(template, "max-width");
            float maxHeight = pageTemplObj.EvalExtendedAttributes(template, "max-height");

            float xPos = pageTemplObj.EvaluateX(template);
            float yPos = pageTemplObj.EvaluateY(template);

            // Text area inset by RECT_PADDING at the top-left and shrunk by both paddings.
            // Example: maxWidth 180 gives a width of 176 starting at xPos + 2.
            var page_box = new RectangleF(xPos + RECT_PADDING, yPos + RECT_PADDING, maxWidth - BOX_PADDING - RECT_PADDING, maxHeight - BOX_PADDING - RECT_PADDING);
            var rpContainerRect = new AbstractRectangle
                                  {
                                      Size = new SizeF(maxWidth - BOX_PADDING, maxHeight - BOX_PADDING),
                                      Location = new PointF(xPos, yPos),
                                      BackColor = Color.White                                      
                                  };

            // Same size as the white rectangle, shifted 2 right and 2 down. It is added to the
            // page before the white one.
            var rpRect = new AbstractRectangle
                    {
                        Size = rpContainerRect.Size,
                        Location = new PointF(rpContainerRect.X + 2, rpContainerRect.Y + 2),
                        BackColor = Color.Black
                    };

            // Text is laid out for the text box size; only the first laid-out page is kept, and
            // the user is warned when more exist.
            var txtRenderer = new RTFRenderer(rtfText, page_box.Size, pageInfo.EnableSpelling);
            txtRenderer.Render(1);
            var txtControl = txtRenderer.CalculatePages(0)[0];

            if (txtRenderer.Pages.Count > 1)
                MessageBox.Show("Attenzione: il testo inserito o il Font selezionato per la Pagina di Informazione è troppo grande! Potrebbe essere tagliato dopo la prima pagina!",
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

            if (strikeServPageInfo.PrintInfoPage)
            {
                page.Add(rpRect);
                page.Add(rpContainerRect);
                page.Add(txtControl);

                page.Add(FascicleRenderer.RenderEditorialPage(pageInfo, "strike"));

                CenterInBox(txtControl, page_box);

                // The page group is offset vertically by startPage fascicle heights. Incrementing
                // startPage makes the train list begin on the following page.
                page.Location = new PointF(0, startPage * FascicleRenderer.Fascicolo.Height);
                pages.Add(page);
                pageInfo.PageNumber++;
                startPage++;
            }

            if (strikeServPageInfo.PrintTrainList)
            {
                // With an information page, the list numbering continues after it; otherwise the
                // list keeps its own start number.
                rpPageInfo.StartPageNumber = strikeServPageInfo.PrintInfoPage ? pageInfo.PageNumber : rpPageInfo.StartPageNumber;
                rpPageInfo.PageNumber = rpPageInfo.StartPageNumber;
               
                if (strikeServPageInfo.PrintInfoPage)
                {
                    // The list goes on the side opposite the information page.
                    rpPageInfo.PagePosition = pageInfo.PagePosition == PagePosition.Left ? PagePosition.Right : PagePosition.Left;
                }
                var rpSRenderer = new Renderers.CommercialServices.RPRegionalTrainsRenderer(FascicleRenderer, rpData, rpPageInfo);

                rpSRenderer.Render(startPage);

                // The sub-renderer's pages are appended after the information page, if any.
                pages.AddRange(rpSRenderer.Pages.ToArray());

            }
        }
    }
}
