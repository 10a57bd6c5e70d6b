/*
 * Renders one page from the "howconsult" template and gathers everything into a single group: two
 * colour bands, a PDF decoded from the page info's Base64 table sample, and the template's
 * editorial components. Before the PDF is placed, ctrlRtfText measures the sample's RTF graphics
 * and sets the public ingombro flag when text overflows its box. DrawTopBox and DrawBottomBox
 * frame rendered RTF text and use AdjustBoxLocation to shift it into page coordinates.
 */
using System; 
using System.Collections.Generic; 
using System.Drawing; 
using System.IO; 
using System.Linq; 
using ReportFramework.Engine.Abstraction; 
using ReportFramework.Engine.Abstraction.Components; 
using ReportFramework.Engine.Abstraction.Layouts; 
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.RTF;
using RendererLib.Renderers.RTF; 
using RendererLib.Template;
using ReportFramework.Engine.Abstraction.RtfParser;
using RendererLib.Renderers.Utils; 
using RendererLib.Utils; 
using System.Windows;
using Velberel.Utils.Serialization;
using Draw.Serialization;
using ReportFramework.Engine.Abstraction.Utils;
using Velberel.TrainTable.Model;

namespace FascicleRenderer.Renderers.HowConsultTable
{
    public class HowConsultTableRenderer : RTFPageRenderer<FascicleRenderer>
    {
        //INPUT
        private HowConsultTablePageInfo _pageInfo;
        private HowConsultTablePageInfo howConsultpageInfo;
        //CONSTANTS
        private string[] _boxArray;
        /// <summary>
        /// Set by ctrlRtfText when laid-out RTF text is taller than its scaled box; nothing in this
        /// class clears it after construction.
        /// </summary>
        public bool ingombro;
  

        #region COSTRUTTORE

        public HowConsultTableRenderer(FascicleRenderer fascicleRenderer, EditorialPageInfo pageInfo, string[] boxArray) :
            base(fascicleRenderer, pageInfo)
        {
            // Throws InvalidCastException unless pageInfo is a HowConsultTablePageInfo; both
            // fields reference the same object.
            _pageInfo = (HowConsultTablePageInfo)pageInfo;
            howConsultpageInfo = (HowConsultTablePageInfo)pageInfo;
            _boxArray = boxArray;
            ingombro = false;
        }

        #endregion

        #region METODI PUBBLICI

        public override void Render(uint startPage)
        {
            AbstractGroup pag1 = new AbstractGroup();
            // Without a template for this page side nothing is rendered, and Location stays
            // unchanged.
            if (!FascicleRenderer.TemplatePageRepository.ExistPageTemplate("howconsult", pageInfo.IsLeftPage))
                return;
            List<TemplateObject> templateHowconsult = FascicleRenderer.TemplatePageRepository.GetTemplate("howconsult", pageInfo.IsLeftPage);
             
            // The template's pdfImage object supplies the position and target size for the
            // embedded PDF.
            TemplateObject templateImgMorTable = TemplateObject.FindByType(templateHowconsult, TemplateObject.ObjectType.pdfImage);
            float pdfWidth = templateImgMorTable.EvalExtendedAttributes(templateHowconsult, "pdf-width");
            float pdfHeight = templateImgMorTable.EvalExtendedAttributes(templateHowconsult, "pdf-height");
            float x = templateImgMorTable.EvaluateX(templateHowconsult);
            float y = templateImgMorTable.EvaluateY(templateHowconsult);

            //Overhead
            RectangleF overHeadrect = new RectangleF(new PointF(30, 0), new SizeF(FascicleRenderer.Fascicolo.Width - 30, 43));
            // The top band rectangle runs from x 30 to the page width and is 43 high; AddAbundance
            // then extends the band by the fascicle's abundance settings.
            AbstractComponent overHead = RenderComponentUtils.CreateRectangleByPageInfo(FascicleRenderer.Fascicolo, pageInfo, overHeadrect, pageInfo.BandColor, pageInfo.BorderStyle);
            CrossHairUtils.AddAbundance(overHead, FascicleRenderer.Fascicolo.Size, FascicleRenderer.Fascicolo.Abundance, FascicleRenderer.Fascicolo.AbundanceHorizontal);
            pag1.Add(overHead);

            //Underband
            RectangleF underbandrect = new RectangleF(new PointF(30, FascicleRenderer.Fascicolo.Height - 26), new SizeF(FascicleRenderer.Fascicolo.Width - 30, 26));
            // The bottom band is 26 high with its top at page height minus 26, so it ends on the
            // page bottom and fades downwards; an 800-high page puts it at y 774.
            AbstractComponent overUnderband = RenderComponentUtils.CreateRectangleByPageInfo(FascicleRenderer.Fascicolo, pageInfo, underbandrect, pageInfo.BandColor, pageInfo.BorderStyle, FadeDirection.ToDown);
            CrossHairUtils.AddAbundance(overUnderband, FascicleRenderer.Fascicolo.Size, FascicleRenderer.Fascicolo.Abundance, FascicleRenderer.Fascicolo.AbundanceHorizontal);
            pag1.Add(overUnderband);

            //CHECK GRAPHIC LIST DI TESTO
            byte[] bytess = Convert.FromBase64String(howConsultpageInfo.TableSample);
            // A malformed TableSample makes FromBase64String throw FormatException before any page
            // is added.
            SerializationObject serializationObject =
            SerializationHelper.BinaryDeSerialize<SerializationObject>(
                new MemoryStream(bytess));
            // Only Rtf graphics are measured, and once one overflows the rest are skipped.
            for (int i = 0; i < serializationObject.GraphicListInfos.Count; i++)
            {
                if (serializationObject.GraphicListInfos[i].GraphicType == GraphicObjectType.Rtf)
                {
                    if (!ingombro)
                    {
                        ctrlRtfText(serializationObject.GraphicListInfos[i]);
                    }
                }
            }

            // The PDF bytes from the same sample become a box at the template's x, y, scaled to
            // pdf-width by pdf-height.
            AbstractPdfBox pdfBox = new AbstractPdfBox(new MemoryStream(serializationObject.SerializedPdf));
            pdfBox.Location = new PointF(x, y);
            pdfBox.NewSize = new SizeF(pdfWidth, pdfHeight);
            pag1.Add(pdfBox);
            pag1.Add(FascicleRenderer.RenderEditorialPage(pageInfo, "howconsult"));
            pages.Add(pag1);
            AddComponents(pag1.Items);
            // Stacks pages vertically by index: startPage 3 on an 800-high page gives y 2400.
            this.Location = new PointF(0, startPage * FascicleRenderer.Fascicolo.Height);
        }

        #endregion

        #region METODI PRIVATI

        /// <summary>
        /// Shifts each group of the first rendered page down by the renderer's own Y; for example,
        /// Location.Y 100 moves a line at 5 to 105. Every item must be an AbstractGroup, or the
        /// foreach cast throws.
        /// </summary>
        private void AdjustBoxLocation(RTFRenderer boxRenderer)
        {
            foreach (AbstractGroup t in boxRenderer.Pages[0].Items)
            {
                t.Location = new PointF(t.Location.X, t.Location.Y + boxRenderer.Location.Y);
            }
        }


        /// <summary>
        /// Renders the RTF at (x, y) and frames it with a background rectangle one unit taller than
        /// the rendered text, plus a 0.8-thick black rule on the rectangle's bottom edge. Returns
        /// the rectangle, the rule, then the text pages, in that order.
        /// </summary>
        private List<AbstractComponent> DrawTopBox(float x, float y, float width, float height, Color boxBackColor, string text)
        {
            List<AbstractComponent> components = new List<AbstractComponent>();
            RTFRenderer textRenderer = new RTFRenderer(text, new SizeF(width, height), pageInfo.EnableSpelling);
            textRenderer.Location = new PointF(x, y);
            textRenderer.Render(1);
            AdjustBoxLocation(textRenderer);

            AbstractRectangle rec;
            AbstractLine line;
            SizeF tSize = textRenderer.Size;
            rec = new AbstractRectangle(tSize.Width, textRenderer.Size.Height + 1);
            rec.Location = textRenderer.Location;
            rec.Border = new Border(15);
            rec.BackColor = boxBackColor;

            line = new AbstractLine(rec.Width, AbstractLine.Orientation.Horizontal);
            line.Location = new PointF(rec.X, rec.Y + rec.Height);
            line.Border = new Border(15, 0.8f, Color.Black);
            components.Add(rec);
            components.Add(line);
            components.AddRange(textRenderer.Pages.ToArray());
            return components;
        }

        /// <summary>
        /// Works like DrawTopBox, except that the rectangle starts one unit higher and the rule
        /// runs along its top edge.
        /// </summary>
        private List<AbstractComponent> DrawBottomBox(float x, float y, float width, float height, Color boxBackColor, string text)
        {
            List<AbstractComponent> components = new List<AbstractComponent>();
            RTFRenderer textRenderer = new RTFRenderer(text, new SizeF(width, height), pageInfo.EnableSpelling);
            textRenderer.Location = new PointF(x, y);
            textRenderer.Render(1);
            AdjustBoxLocation(textRenderer);

            AbstractRectangle rec;
            AbstractLine line;
            SizeF tSize = textRenderer.Size;
            rec = new AbstractRectangle(tSize.Width, textRenderer.Size.Height + 1);
            rec.Location = new PointF(textRenderer.Location.X, textRenderer.Location.Y - 1);
            rec.Border = new Border(15);
            rec.BackColor = boxBackColor;

            line = new AbstractLine(rec.Width, AbstractLine.Orientation.Horizontal);
            line.Location = new PointF(rec.X, rec.Y);
            line.Border = new Border(15, 0.8f, Color.Black);
            components.Add(rec);
            components.Add(line);
            components.AddRange(textRenderer.Pages.ToArray());
            return components;
        }

        /// <summary>
        /// Lays the text out at the box width divided by 1.5, then compares the bottom of the last
        /// row with the box height divided by 1.5 plus 6. Example: a 300 by 150 box lays out at
        /// width 200 with a limit of 106; a last row at y 90 that is 20 high ends at 110 and sets
        /// ingombro.
        /// </summary>
        private void ctrlRtfText(GraphicSerializationObject gsObject)
        {
            Font fnt = new Font("Verdana", 29f);
            var temp = 1.5f;
            bool codice = false;
            TraductorRtf translator = null;
            List<RTFElement> elements = null;
            if (gsObject.RtfText != "")
            {
                translator = new TraductorRtf(false, gsObject.RtfText);
                elements = translator.Translate();

                foreach (RTFElement elem in elements)
                {
                    if (codice == false)
                    {
                        Font elemFont = elem.FontItem;
                        codice = true;
                    }
                }

                float width = gsObject.Rectangle.Width / temp;
                RtfHelper rtfHelper = new RtfHelper(width, gsObject.RtfText);
                // The last row is the one with the largest Y, and its height is that of its
                // tallest label; LINQ Max throws if Coordinates is empty.
                float ymax = rtfHelper.Coordinates.Max(j => j.Y);
                var lastRowHeight = rtfHelper.Coordinates.Where(j => j.Y == ymax).Max(j => j.LabelInfo.Height);
                var r = rtfHelper.Coordinates.Max(j => j.RowNumber);
                var textBottom = ymax + lastRowHeight;

                rtfHelper.CalculateHeight();
                rtfHelper.CalculateNumberOfRows();
                float boxHeight = gsObject.Rectangle.Height;
                float height = boxHeight/1.5f + 6;
                if (textBottom > height)
                {
                    ingombro = true;
                }
            }
            fnt.Dispose();
        }
        #endregion

    }
}
