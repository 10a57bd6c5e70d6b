/*
 * Builds the "how to consult" pages from two optional base64 payloads, a table sample and a note
 * sample. Each payload is deserialized, and its page-info text boxes are checked for text overflow
 * through ctrlRtfText, which can set the shared ingombro flag. The embedded PDF is then fitted
 * into the template's image container and grouped with the editorial page content. The table page
 * is laid out first and advances both the page number and startPage, so the note page goes on the
 * next page, using the template re-read for that page's side.
 */
namespace FascicleRenderer.Renderers.HowConsultTable
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Utility = Velberel.Utils.Fonts.FontManager;
    using System.IO;
    using System.Linq;
    using Draw.Serialization;
    using ReportFramework.Engine.Abstraction;
    using ReportFramework.Engine.Abstraction.Components;
    using ReportFramework.Engine.Abstraction.Layouts;
    using ReportFramework.Engine.Abstraction.RtfParser;
    using ReportFramework.Engine.Abstraction.Styles;
    using ReportFramework.Engine.Abstraction.Utils;
    using ReportFramework.RTF;
    using Velberel.Utils.Serialization;
    using RendererLib.Renderers.RTF;
    using RendererLib.Template;
    using Velberel.TrainTable.Model;

    /// <summary>
    /// Each call to Render appends page groups to Pages, placed vertically by page index.
    /// </summary>
    public class HowConsultTableRendererAV : RTFPageRenderer<FascicleRenderer>
    {
        #region Private members
        private string[] _boxArray;

        // Descrizione Render HowToConsult
        private HowConsultTablePageInfo howConsultpageInfo;

        /// <summary>
        /// Set to true by ctrlRtfText when a text box's measured height exceeds its visible area.
        /// It is never reset in the shown code, so once it is true, later overflow checks are
        /// skipped and callers can read it after Render.
        /// </summary>
        public bool ingombro;
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="HowConsultTableRendererAV"/> class.
        /// </summary>
        /// <param name="fascicleRenderer">The fascicle renderer.</param>
        /// <param name="pageInfo">The page info.</param>
        /// <param name="boxArray">The box array.</param>
        public HowConsultTableRendererAV(FascicleRenderer fascicleRenderer, EditorialPageInfo pageInfo, string[] boxArray)
            : base(fascicleRenderer, pageInfo)
        {
            this._boxArray = boxArray;
            // The page info must really be a HowConsultTablePageInfo, or this cast throws during
            // construction.
            howConsultpageInfo = (HowConsultTablePageInfo)pageInfo;
            ingombro = false;
        }

        /// <summary>
        /// Renders the specified start page to pdf.
        /// </summary>
        /// <param name="startPage">The start page.</param>
        public override void Render(uint startPage)
        {
            AbstractGroup g = new AbstractGroup();
            AbstractGroup g1 = new AbstractGroup();

            #region HowToConsult_Page
            // Without a template for this page side nothing is rendered and Pages is left
            // unchanged.
            if (!FascicleRenderer.TemplatePageRepository.ExistPageTemplate("howconsult", pageInfo.IsLeftPage))
            {
                return;
            }
            List<TemplateObject> templatesCT = FascicleRenderer.TemplatePageRepository.GetTemplate("howconsult", pageInfo.IsLeftPage);
            // The image container's pdf-width and pdf-height attributes, together with its
            // evaluated X and Y, define the rectangle that receives the sample PDF.
            TemplateObject templateCT = TemplateObject.FindByType(templatesCT, TemplateObject.ObjectType.ImageContainer);
            float wdhCT = templateCT.EvalExtendedAttributes(templatesCT, "pdf-width");
            float hgtCT = templateCT.EvalExtendedAttributes(templatesCT, "pdf-height");
            float xCT = templateCT.EvaluateX(templatesCT);
            float yCT = templateCT.EvaluateY(templatesCT);

            if (!string.IsNullOrEmpty(howConsultpageInfo.TableSample))
            {
                // Convert.FromBase64String throws FormatException if the stored sample is not
                // valid base64.
                byte[] serializedTable = Convert.FromBase64String(howConsultpageInfo.TableSample);
                SerializationObject shSample =  SerializationHelper.BinaryDeSerialize<SerializationObject>(new MemoryStream(serializedTable));
                for (int i = 0; i < shSample.GraphicListInfos.Count; i++)
                {
                    // Only page-info graphics are measured, and only until one of them has been
                    // found to overflow.
                    if ((shSample.GraphicListInfos[i].GraphicType == GraphicObjectType.tPageInfo) && (!ingombro))
                    {
                        ctrlRtfText(shSample.GraphicListInfos[i]);
                    }
                }

                AbstractPdfBox pdfTable = new AbstractPdfBox(new MemoryStream(shSample.SerializedPdf));
                pdfTable.Location = new PointF(xCT, yCT);
                pdfTable.NewSize = new SizeF(wdhCT, hgtCT);
                // Location and size are set first, then the box is centered inside the template
                // rectangle.
                CenterInBox(pdfTable, new RectangleF(xCT, yCT, wdhCT, hgtCT));
                g.Add(pdfTable);
                g.Add(FascicleRenderer.RenderEditorialPage(howConsultpageInfo, "howconsult"));
                // Pages are stacked vertically: with startPage 3 and a fascicle height of 297, the
                // group sits at y = 891.
                g.Location = new PointF(0, startPage * FascicleRenderer.Fascicolo.Height);
                Pages.Add(g);
                howConsultpageInfo.PageNumber += 1;
                startPage += 1;
                // The template is re-read for the page that is now current, because that page's
                // side can call for a different layout.
                templatesCT = FascicleRenderer.TemplatePageRepository.GetTemplate("howconsult", howConsultpageInfo.IsLeftPage);
                templateCT = TemplateObject.FindByType(templatesCT, TemplateObject.ObjectType.ImageContainer);
                wdhCT = templateCT.EvalExtendedAttributes(templatesCT, "pdf-width");
                hgtCT = templateCT.EvalExtendedAttributes(templatesCT, "pdf-height");
                xCT = templateCT.EvaluateX(templatesCT);
                yCT = templateCT.EvaluateY(templatesCT);
            }
            // If there was no table sample, the note page uses the original template values and
            // the unchanged startPage. This branch does not advance PageNumber.
            if (!string.IsNullOrEmpty(howConsultpageInfo.NoteSample))
            {
                byte[] serializedTable = Convert.FromBase64String(howConsultpageInfo.NoteSample);
                SerializationObject shSample = SerializationHelper.BinaryDeSerialize<SerializationObject>(new MemoryStream(serializedTable));
                for (int i = 0; i < shSample.GraphicListInfos.Count; i++)
                {
                    if ((shSample.GraphicListInfos[i].GraphicType == GraphicObjectType.tPageInfo)&& (!ingombro))
                    {
                        ctrlRtfText(shSample.GraphicListInfos[i]);
                    }
                }

                AbstractPdfBox pdfNote = new AbstractPdfBox(new MemoryStream(shSample.SerializedPdf));
                pdfNote.Location = new PointF(xCT, yCT);
                pdfNote.NewSize = new SizeF(wdhCT, hgtCT);
                CenterInBox(pdfNote, new RectangleF(xCT, yCT, wdhCT, hgtCT));
                g1.Add(pdfNote);
                g1.Add(FascicleRenderer.RenderEditorialPage(howConsultpageInfo, "howconsult"));
                g1.Location = new PointF(0, startPage * FascicleRenderer.Fascicolo.Height);
                Pages.Add(g1);
            }
            #endregion

        }
        /// <summary>
        /// Draws the box.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="number">The number.</param>
        /// <returns></returns>
        private List<AbstractComponent> DrawBox(float x, ref float y, float width, float height, string textRtf, int number)
        {
            #region DrawBox Formato
            // Render prima parte della cella:
            // numero del box e la icona di occhio
            List<AbstractComponent> comps = new List<AbstractComponent>();
            // s is a running x cursor that moves right past each element of the row.
            float s = x;
            AbstractLabel number_au = new AbstractLabel(number.ToString(),
                                                         new FontStyleInfo(Utility.Instance.GetFont("Century Gothic", 3.6f, FontStyle.Bold)));
            number_au.Size = TextUtils.MeasureWord(number_au.Font, number_au.Text);
            number_au.Location = new PointF(s, y);

            // The eye icon starts 1 unit right of the number label.
            s = number_au.X + number_au.Width + 1;
            AbstractLabel eyeIcon = new AbstractLabel("è", new FontStyleInfo(Utility.Instance.GetFont("Wingdings", 3, FontStyle.Bold)));
            eyeIcon.Size = TextUtils.MeasureWord(eyeIcon.Font, eyeIcon.Text);
            // The icon's rectangle is as tall as the taller of the two labels, so centering aligns
            // the icon with the number.
            RectangleF rect2 = new RectangleF(s, y, eyeIcon.Width, Math.Max(eyeIcon.Height, number_au.Height));
            CenterInBox(eyeIcon, rect2, true, true);
            comps.Add(number_au);
            comps.Add(eyeIcon);
            #endregion

            // Render body-textual area of table
            s = eyeIcon.X + eyeIcon.Width + 3;
            // The body takes the width left between the cursor and the right edge x + width: with
            // x = 10, width = 100 and s = 25, it gets 85.
            RectangleF rect = new RectangleF(s, y, width - s + x, height);

            RTFRenderer rtfBody = new RTFRenderer(textRtf, new SizeF(rect.Width, rect.Height), pageInfo.EnableSpelling);
            rtfBody.Render(1);
            // Only the first calculated page is used to position the body.
            AbstractGroup g = rtfBody.CalculatePages(0)[0];
            CenterInBox(g, new RectangleF(rect.X, y - 0.1F, g.Width, g.Height));
            // Advancing the ref y past the body plus a gap of 2 lets the caller place the next box
            // directly below this one.
            y = g.Y + g.Height + 2;
            comps.AddRange(rtfBody.Pages);
            return comps;

        }

        /// <summary>
        /// Lays out the graphic's RTF at its rectangle width divided by 1.5 and sets ingombro when
        /// the resulting text height is larger than the scaled visible height.
        /// </summary>
        private void ctrlRtfText(GraphicSerializationObject gsObject)
        {
            Font the_font = new Font("Verdana", 29);
            the_font.Dispose();
            bool dimStattiche = false;
            // An empty RTF string is not measured and leaves ingombro unchanged.
            if (gsObject.RtfText != "")
            {
                TraductorRtf _translator = new TraductorRtf(false, gsObject.RtfText);
                List<RTFElement> element = _translator.Translate();
                foreach (RTFElement e in element)
                {
                    if (dimStattiche == false)
                    {
                        string familyStd = e.FontItem.Name;
                        dimStattiche = true;
                    }
                }
                float scalaDimFont = 1.5f;

                RectangleF rect = gsObject.Rectangle;
                float width = rect.Width / scalaDimFont;
                RtfHelper rtfHelper = new RtfHelper(width, gsObject.RtfText);
                // ymax is the top of the last row. Max throws InvalidOperationException if the
                // helper produced no coordinates.
                float ymax = rtfHelper.Coordinates.Max(rtfcoo => rtfcoo.Y);
                float lastRowHeight = rtfHelper.Coordinates
                                               .Where(rtfcoo => rtfcoo.Y == ymax)
                                               .Max(rtfcoo => rtfcoo.LabelInfo.Height);
                // The full text height is the last row's top plus that row's tallest label: ymax
                // 40 with a row height of 8 gives 48.
                float maxHeightText = ymax + lastRowHeight;

                rtfHelper.CalculateHeight();
                rtfHelper.CalculateNumberOfRows();

                // metto +6 per evitare errori di calcolo in area visuale di sotto rispetto altezza totale in area di sopra
                float areaVisuale = (gsObject.Rectangle.Height / scalaDimFont) + 6;
                // With a rectangle height of 60 the visible area is 60 / 1.5 + 6 = 46, so a text
                // height of 48 sets ingombro.
                if (maxHeightText > areaVisuale)
                {
                    ingombro = true;
                }

            }
        }
    }
}
