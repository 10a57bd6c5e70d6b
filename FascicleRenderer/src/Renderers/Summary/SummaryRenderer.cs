/*
 * Renders the summary page into the area of the template's variable box, and does nothing when no
 * "summary" template exists for the page side. The warning text is drawn first. Outside the AV
 * type it is centred vertically in a band at the page foot; for the AV type it sits at the bottom
 * of the box. The main RTF text is then split into pages, and each page is centred in the box
 * together with its editorial page, which advances pageInfo.PageNumber. The ingombro flag shows
 * each overflow warning box at most once per phase.
 */
using System.Drawing;
using System.Collections.Generic;

using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Engine.Abstraction.Layouts;

using Velberel.Utils.Fonts;
using Velberel.TrainTable.Model;

using ReportFramework.RTF;


using RendererLib;
using RendererLib.Renderers;
using RendererLib.Renderers.RTF;
using RendererLib.Renderers.Utils;

using RendererLib.Template;
using ReportFramework.Engine.Abstraction.Styles;

namespace FascicleRenderer.Renderers.Summary
{
    public class SummaryRenderer : RTFPageRenderer<FascicleRenderer>
    {
        private string _warningText;
        /// <summary>
        /// Once set, later overflow checks skip their message box. It is reset to false before the
        /// main-text loop, so the main text can still warn after the warning text has warned.
        /// </summary>
        bool ingombro = false;

        public SummaryRenderer(FascicleRenderer fascicleRenderer, string rtfText, string warningText, EditorialPageInfo pageInfo) : base(fascicleRenderer, rtfText, pageInfo)
        {
            _warningText = warningText;
        }

        public override void Render(uint startPage)
        {
            // With no template for this page side, nothing is added and Location is left
            // unchanged.
            if (!base.FascicleRenderer.TemplatePageRepository.ExistPageTemplate("summary", pageInfo.IsLeftPage))
                return;
            

                List<TemplateObject> templateOrig = base.FascicleRenderer.TemplatePageRepository.GetTemplate("summary", pageInfo.IsLeftPage);

                TemplateObject templateVariableBox = TemplateObject.FindByType(templateOrig, TemplateObject.ObjectType.BOX_VARIABLE);

                // The max-width and max-height attributes give the box size, and
                // EvaluateX/EvaluateY give its origin. That same size also bounds both RTF
                // renderings.
                float X = templateVariableBox.EvalExtendedAttributes(templateOrig, "max-width");
                float Y = templateVariableBox.EvalExtendedAttributes(templateOrig, "max-height");
                float offX = templateVariableBox.EvaluateX(templateOrig);
                float offY = templateVariableBox.EvaluateY(templateOrig);

                RectangleF box = new RectangleF(offX, offY, X, Y);
                
                // The title is only measured and is not added here; its height moves the main text
                // down outside the AV type.
                AbstractLabel title = new AbstractLabel();
                title = new AbstractLabel(pageInfo.Title);
                title.FontStyle = new FontStyleInfo(pageInfo.TitleFont);
                title.FontStyle.ForegroundColor = pageInfo.TitleColor;
                title.Size = TextUtils.MeasureString(pageInfo.TitleFont, title.Text);
 
                float h = 0;
                    if(!base.FascicleRenderer.Fascicolo.IsAVType)
                    {
                        AbstractComponent abstractComponent = DrawWarningsBand();
                    RTFRenderer renderer = new RTFRenderer(this._warningText, new SizeF(X, Y), pageInfo.EnableSpelling);
                        renderer.Render(1);
                        AbstractGroup renderedWarningText = renderer.CalculatePages(0)[0];
                        // Centres the text in the band. For example, a page height of 300 puts the
                        // band at y 270 with height 30; text 10 high then gets top 270 + 15 - 5 =
                        // 280.
                        float warningTextTop = (abstractComponent.Height / 2 - renderedWarningText.Size.Height / 2) + abstractComponent.Y;

                        renderedWarningText.Location = new PointF(box.X, warningTextTop);
                        
                        AddComponent(abstractComponent);
                        AddComponent(renderedWarningText);

                            // Warns when the text is taller than the band height minus 2.
                            if (abstractComponent.Height < renderedWarningText.Height + 2 && !ingombro)
                            {
                            ingombro = true;
                                System.Windows.Forms.MessageBox.Show("Attenzione il TESTO contenuto nella sezione di 'Avvertenza' è troppo grande. Potrebbe esserci uno sforamento rispetto all'area dedicata o un malfunzionamento!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            }
                    }

                    else
                    {
                    RTFRenderer renderer = new RTFRenderer(this._warningText, new SizeF(X, Y), pageInfo.EnableSpelling);
                        renderer.Render(1);
                        AbstractGroup renderedWarningText = renderer.CalculatePages(0)[0];
                            // Places the text bottom 3 units above the box bottom. For example,
                            // offY 20, Y 250 and height 40 give a top of 227.
                            float warningTextTop = offY + Y - renderedWarningText.Height-3;

                        renderedWarningText.Location = new PointF(box.X, warningTextTop);
                        // Warns when the text would reach past the page height.
                        if ((warningTextTop+ renderedWarningText.Height > base.FascicleRenderer.Fascicolo.Height) && !ingombro)
                        {
                        ingombro = true;
                            System.Windows.Forms.MessageBox.Show("Attenzione il TESTO contenuto nella sezione di 'Avvertenza' è troppo grande. Potrebbe esserci uno sforamento rispetto all'area dedicata o un malfunzionamento!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                    

                    // h keeps the warning height for the AV overlap check below; outside the AV
                    // type it stays 0.
                    h = renderedWarningText.Height;
                    
                        AddComponent(renderedWarningText);
                    }
                
            

                             

                RTFRenderer rendererr = new RTFRenderer(rtfText, new SizeF(X, Y), pageInfo.EnableSpelling);
                rendererr.Render(1);
                              

                pages = rendererr.CalculatePages(0);

                ingombro = false;
                for (int i = 0; i < pages.Count; i++)
                {
                    AbstractGroup currentPage = pages[i];

                    // Outside the AV type the box top is moved down by the title height before
                    // centring; the box height is unchanged.
                    if (!base.FascicleRenderer.Fascicolo.IsAVType)
                        box.Y = offY + title.Height;

                    CenterInBox(currentPage, box);

                    AddComponent(currentPage);
                    // Each summary page gets its own editorial page and increments
                    // pageInfo.PageNumber, so numbering carries on page by page.
                    AddComponent(base.FascicleRenderer.RenderEditorialPage(pageInfo, "summary"));

                    pageInfo.PageNumber++;                   

                    if (!base.FascicleRenderer.Fascicolo.IsAVType)
                    {
                        // The check adds the page height, the title offset (box.Y - offY) and 4,
                        // and compares the sum with the box height.
                        if ((box.Height < (currentPage.Height + (box.Y - offY)+4)) && !ingombro)
                        {
                        ingombro = true;
                        System.Windows.Forms.MessageBox.Show("Attenzione il TESTO contenuto nella sezione principale è troppo grande. Potrebbe esserci uno sforamento rispetto all'area dedicata o un malfunzionamento!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                    // The check adds the page height, the warning height h and the box top, and
                    // compares the sum with the page height, because both areas share the page.
                    if (((currentPage.Height + h + box.Y) > base.FascicleRenderer.Fascicolo.Height) && !ingombro)
                        {
                        ingombro = true;
                        System.Windows.Forms.MessageBox.Show("Attenzione il TESTO contenuto in una delle due aree è troppo grande. Potrebbe esserci uno accavallamento dei contenuti!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                }
                }
                // Puts the renderer startPage page heights down; for example, startPage 3 with
                // height 297 gives y 891.
                this.Location = new PointF(0, startPage * (float)base.FascicleRenderer.Fascicolo.Height);
        }


        private AbstractComponent DrawWarningsBand()
        {
            // The band is 30 units tall at the page foot. It is wider by Abundance on both sides,
            // starts at -Abundance, and is taller by AbundanceHorizontal; negative values count as
            // 0. For example, width 210 with both values at 3 gives x -3, width 216 and height 33
            // at y Height - 30.
            Color translucentGray = Color.LightGray;

            float abundance = 0;
            float abundanceHorizontal = 0;

            if (base.FascicleRenderer.Fascicolo.Abundance >= 0)
            {
                abundance = base.FascicleRenderer.Fascicolo.Abundance;
            }
            if (base.FascicleRenderer.Fascicolo.AbundanceHorizontal >= 0)
            {
                abundanceHorizontal = base.FascicleRenderer.Fascicolo.AbundanceHorizontal;
            }

            float height = 30 + abundanceHorizontal;
            float width = base.FascicleRenderer.Fascicolo.Width + (abundance*2);
            float x = -abundance;
            float y = base.FascicleRenderer.Fascicolo.Height - 30;
            
            AbstractComponent retRectangle = RenderComponentUtils.CreateRectangleByPageInfo(base.FascicleRenderer.Fascicolo, pageInfo, new PointF(x, y), new SizeF(width, height), pageInfo.BandColor, pageInfo.BorderStyle, FadeDirection.NONE);


            return retRectangle;
        }
       
    }
}
