/*
 * Builds the travel-info pages inside the template's variable box, and does nothing when no
 * "travelinfo" template exists for the page side. A header of top line, centred title and bottom
 * line is built first. The RTF text is then laid out in "cols" columns below the header and split
 * into page-sized groups, and only the first page gets the header. Each page is wrapped in a new
 * group with its editorial page, placed at its own page slot, and advances pageInfo.PageNumber.
 */
using System;
using System.Collections.Generic;
using System.Drawing;


using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;

using Velberel.Utils.Fonts;
using Velberel.TrainTable.Model;

using ReportFramework.RTF;


using RendererLib;
using RendererLib.Renderers;
using RendererLib.Renderers.RTF;
using RendererLib.Renderers.Utils;

using RendererLib.Template;
using RendererLib.TableMapping;

namespace FascicleRenderer.Renderers.TravelInfo
{
    public class TravelInfoRenderer : RTFPageRenderer<FascicleRenderer>
    {
        /// <summary>
        /// bTitle is a public flag that stops the title warning from showing again on later Render
        /// calls of the same instance.
        /// </summary>
        public bool bTitle = false;

        public TravelInfoRenderer(FascicleRenderer fascicleRenderer, string rtfText, EditorialPageInfo pageInfo) : base(fascicleRenderer, rtfText, pageInfo) { }

        public override void Render(uint startPage)
        {
            if (!base.FascicleRenderer.TemplatePageRepository.ExistPageTemplate("travelinfo", pageInfo.IsLeftPage))
                return;


                List<TemplateObject> templateOrig = base.FascicleRenderer.TemplatePageRepository.GetTemplate("travelinfo", pageInfo.IsLeftPage);

                TemplateObject templateVariableBox = TemplateObject.FindByType(templateOrig, TemplateObject.ObjectType.BOX_VARIABLE);

                float X = templateVariableBox.EvalExtendedAttributes(templateOrig, "max-width");
                float Y = templateVariableBox.EvalExtendedAttributes(templateOrig, "max-height");
                // "cols" is read as a float and cast to int when it is passed as the column count.
                float Cols = templateVariableBox.EvalExtendedAttributes(templateOrig, "cols");
                float offX = templateVariableBox.EvaluateX(templateOrig);
                float offY = templateVariableBox.EvaluateY(templateOrig);
            
                                
                AbstractGroup composite = new AbstractGroup();

                AbstractLine topLine = new AbstractLine(X);
                topLine.Location = new PointF(0, 0);

                AbstractLabel title = new AbstractLabel(pageInfo.Title);
                title.FontStyle = new FontStyleInfo(pageInfo.TitleFont);
                title.FontStyle.ForegroundColor = pageInfo.TitleColor;
                title.Size = TextUtils.MeasureString(pageInfo.TitleFont, title.Text);
                title.Width = title.Width;
                // Centres the title across the box width, so X 180 with a title width of 60 gives
                // x 60. The title sits 1 unit below the top line.
                title.Location = new PointF((X - title.Width) / 2, topLine.Y + 1);

                // The title is checked against the fascicle width plus 1, not the box width X.
                if (title.Width > base.FascicleRenderer.Fascicolo.Width + 1 && !bTitle)
                {
                    bTitle = true;
                    System.Windows.Forms.MessageBox.Show("Attenzione il Font utilizzato per il TITOLO è troppo grande! \nPotrebbe esserci uno sforamento!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }

                AbstractLine bottomLine = new AbstractLine(X);
                bottomLine.Location = new PointF(0, title.Y + title.Height + 1);

                composite.Add(topLine);
                composite.Add(title);
                composite.Add(bottomLine);

                composite.Location = new PointF(0, 0);
                // The header height ends at the bottom line's y.
                composite.Size = new SizeF(X, bottomLine.Y);

                RTFRenderer renderer = new RTFRenderer(rtfText, new SizeF(X, Y), pageInfo.EnableSpelling);
                // The text starts 4 units below the header, at y = 0 + header height + 4.
                renderer.PagesOffset = new PointF[1] { new PointF(0, composite.Y + composite.Height + 4) };

                renderer.SetFontScalingFactor(3);
                renderer.Render((int)Cols);

                // The laid-out text is split into groups the size of a full fascicle page.
                List<AbstractGroup> tempPages = renderer.CalculatePages(new SizeF(base.FascicleRenderer.Fascicolo.Width, base.FascicleRenderer.Fascicolo.Height), 0);

                pages = new List<AbstractGroup>(tempPages.Count);

                // Only the first page gets the header, and this line needs at least one page.
                tempPages[0].Add(composite);

                for (int i = 0; i < tempPages.Count; i++)
                {
                    pages.Add(new AbstractGroup());
                    AbstractGroup currentPage = tempPages[i];
                    // Moves each page by the box origin and lowers it by i page heights; the
                    // wrapper group then adds (startPage + i) page heights. For example, i 2 with
                    // height 297 subtracts 594 here.
                    currentPage.Location = new PointF(currentPage.Location.X + offX, currentPage.Y + offY - base.FascicleRenderer.Fascicolo.Height * i);
                    pages[i].Add(currentPage);
                    pages[i].Add(base.FascicleRenderer.RenderEditorialPage(pageInfo, "travelinfo"));
                    pages[i].Location = new PointF(0, (startPage + i) * base.FascicleRenderer.Fascicolo.Height);
                    pageInfo.PageNumber++;
                }
            }
        }
    }
