/*
 * Renders the page built from the "intro" template. The RTF text is paginated inside the area
 * given by the template's pdfImage object, and only the first resulting page is centred there and
 * added; a warning dialog appears when more pages would be needed. The template's editorial
 * components follow, and for AV-type fascicles a row of up to three logo images is added. A
 * rendered page advances the page info's PageNumber by one.
 */
using RendererLib.Renderers.RTF;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using RendererLib.Template;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.RTF;
using System.Windows.Forms;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction;

namespace FascicleRenderer.Renderers.Introduction
{
    public class IntroductionRenderer : RTFPageRenderer<FascicleRenderer>
    {
        #region COSTRUTTORE

        public IntroductionRenderer(FascicleRenderer fascicleRenderer, string rtfText, EditorialPageInfo pageInfo)
            : base(fascicleRenderer, rtfText, pageInfo)
        {
        }

        #endregion

        #region METODI PUBBLICI

        public override void Render(uint startPage)
        {
            // A missing template for this page side renders nothing and leaves Location and
            // PageNumber unchanged.
            if (!base.FascicleRenderer.TemplatePageRepository.ExistPageTemplate("intro", pageInfo.IsLeftPage))
                return;

            List<TemplateObject> templateIntro = base.FascicleRenderer.TemplatePageRepository.GetTemplate("intro", pageInfo.IsLeftPage);

            TemplateObject templateImgIntro = TemplateObject.FindByType(templateIntro, TemplateObject.ObjectType.pdfImage);
            float maxWidth = templateImgIntro.EvalExtendedAttributes(templateIntro, "max-width");
            float maxHeight = templateImgIntro.EvalExtendedAttributes(templateIntro, "max-height");
            float x = templateImgIntro.EvaluateX(templateIntro);
            float y = templateImgIntro.EvaluateY(templateIntro);
            // max-width and max-height bound the text; the same max-width is also the span the
            // logos are centred in.
            RectangleF workingArea = new RectangleF(x, y, maxWidth, maxHeight);

            RTFRenderer rtfRenderer = RenderComponents(workingArea);

            //Ciclo di stampa delle varie pagine
            Pages = rtfRenderer.CalculatePages(0);

            int cntPages = Pages.Count;

            // The modal dialog blocks rendering until dismissed; it warns that the text font is
            // too large and that only the first page will be printed.
            if (cntPages > 1)
            {
                MessageBox.Show("Attenzione il Font utilizzato per il TESTO è troppo grande! \nVerrà stampata solo la prima pagina!",
   "",
   MessageBoxButtons.OK,
   MessageBoxIcon.Warning);
            }
            // With zero pages nothing is added and PageNumber is not incremented, though Location
            // is still set below.
            if (cntPages > 0)
            {
                AbstractGroup pag0 = Pages[0];
                CenterInBox(pag0, workingArea);
                AddComponent(pag0);
                AddComponent(FascicleRenderer.RenderEditorialPage(pageInfo, "intro"));
                if (FascicleRenderer.Fascicolo.IsAVType)
                {
                    AddComponent(RenderLogo(templateIntro, maxWidth));
                }
                pageInfo.PageNumber += 1;
            }
            // Stacks pages vertically by index: startPage 2 on an 800-high page gives y 1600.
            this.Location = new PointF(0, startPage * FascicleRenderer.Fascicolo.Height);
        }

        #endregion

        #region METODI PRIVATI

        #region LOGO

        /// <summary>
        /// Loads the images for ImageFrecciaArgento, ImageFrecciaRossa and ImageFrecciaBianca that
        /// the template defines, from FascicleTemplate/Images beside the TemplateObject assembly,
        /// and lays them left to right in that order. All logos take the size and position of the
        /// last one found, offset so the row is centred in pageWidth: with a width of 400 and three
        /// 100-wide logos the offset is 50, giving x+50, x+150 and x+250. Returns an empty group
        /// when no logo is defined.
        /// </summary>
        private AbstractGroup RenderLogo(List<TemplateObject> templateObjs, float pageWidth)
        {
            int numberOfLogo = 0;
            Image img_arrowSilver = null;
            Image img_arrowRed = null;
            Image img_arrowWhite = null;
            TemplateObject logoTempl = null;
            AbstractGroup group = new AbstractGroup();
            string imgPath = @"Images";
            string imgPath2 = Path.Combine(Path.GetDirectoryName(typeof(TemplateObject).Assembly.Location), Path.Combine("FascicleTemplate", imgPath));
            if (!TemplateObject.FindById(templateObjs, "ImageFrecciaArgento").IsEmpty)
            {
                // Image.FromFile throws FileNotFoundException if the src file is missing.
                img_arrowSilver = Image.FromFile(Path.Combine(imgPath2, TemplateObject.FindById(templateObjs, "ImageFrecciaArgento").GetExtendedAttributeSafe("src")));
                logoTempl = TemplateObject.FindById(templateObjs, "ImageFrecciaArgento");
                numberOfLogo++;
            }
            if (!TemplateObject.FindById(templateObjs, "ImageFrecciaRossa").IsEmpty)
            {
                img_arrowRed = Image.FromFile(Path.Combine(imgPath2, TemplateObject.FindById(templateObjs, "ImageFrecciaRossa").GetExtendedAttributeSafe("src")));
                logoTempl = TemplateObject.FindById(templateObjs, "ImageFrecciaRossa");
                numberOfLogo++;
            }
            if (!TemplateObject.FindById(templateObjs, "ImageFrecciaBianca").IsEmpty)
            {
                img_arrowWhite = Image.FromFile(Path.Combine(imgPath2, TemplateObject.FindById(templateObjs, "ImageFrecciaBianca").GetExtendedAttributeSafe("src")));
                logoTempl = TemplateObject.FindById(templateObjs, "ImageFrecciaBianca");
                numberOfLogo++;
            }
            if (logoTempl != null)
            {
                float totalExeedLogoWidth = pageWidth - (logoTempl.Width * (float)(numberOfLogo));
                float exeedLogoWidth = totalExeedLogoWidth / 2f;
                PointF position = new PointF(logoTempl.EvaluateX(templateObjs) + exeedLogoWidth, logoTempl.EvaluateY(templateObjs));
                SizeF size = new SizeF(logoTempl.Width, logoTempl.Height);

                if (img_arrowSilver != null)
                {
                    group.Add(CreateLogoImage(img_arrowSilver, position, size));
                    // Each placed logo moves the position one logo width to the right, so the
                    // logos that are present sit side by side with no gap.
                    position.X += logoTempl.Width;
                }
                if (img_arrowRed != null)
                {
                    group.Add(CreateLogoImage(img_arrowRed, position, size));
                    position.X += logoTempl.Width;
                }
                if (img_arrowWhite != null)
                {
                    group.Add(CreateLogoImage(img_arrowWhite, position, size));
                }
            }
            return group;
        }

        /// <summary>
        /// Wraps the image so it is drawn at location and stretched to size.
        /// </summary>
        private AbstractImage CreateLogoImage(Image img, PointF location, SizeF size)
        {
            AbstractImage aImg = new AbstractImage(img);
            aImg.NewSize = size;
            aImg.Location = location;
            return aImg;
        }

        #endregion //LOGO

        #endregion
    }
}
