/*
 * Renders a user page whose RTF text is laid out inside a free text area defined by the page
 * templates, with an optional colour band and a title above the text. Render reads the left and
 * right templates, shrinks or offsets the text area for the band, places the title, and lets
 * RTFRenderer split the text into page groups. It then builds one output group per page holding
 * the band, the text and the editorial page elements from FascicleRenderer, while DrawBand builds
 * the band rectangle. Font overflow warnings use the bTitle and ingombro flags, so each appears at
 * most once per instance.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velberel.TrainTable.Model;
using ReportFramework;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.RTF;
using RendererLib.Renderers.RTF;
using RendererLib.Renderers.Utils;
using RendererLib.Template;
using RendererLib.Utils;
using Alignment = Velberel.TrainTable.Model.Alignment;

namespace FascicleRenderer.Renderers.UserPage
{
    public class UserPageRenderer : RTFPageRenderer<FascicleRenderer>
    {
        private UserPagePageInfo _pageInfo;
        private bool bTitle = false;
        private bool ingombro = false;

        public UserPageRenderer(FascicleRenderer fascicleRenderer, string rtfText, EditorialPageInfo pageInfo)
            : base(fascicleRenderer, rtfText, pageInfo)
        {
            _pageInfo = (UserPagePageInfo) pageInfo;
        }

        public override void Render(uint startPage)
        {
            // Early out per templates
            if (!FascicleRenderer.TemplatePageRepository.ExistPageTemplate("userpage", _pageInfo.IsLeftPage)) { return; }

            List<TemplateObject> tplBoxLeft = FascicleRenderer.TemplatePageRepository.GetTemplate("userpage", true);
            TemplateObject userpageTextBoxLeftTemplate = TemplateObject.FindByType(tplBoxLeft, TemplateObject.ObjectType.TEXTAREAFREE);
            // The box is the template's TEXTAREAFREE object: its evaluated X and Y give the
            // origin, and its max-width and max-height attributes give the size.
            RectangleF userpageBoxLeft = new RectangleF(userpageTextBoxLeftTemplate.EvaluateX(tplBoxLeft), userpageTextBoxLeftTemplate.EvaluateY(tplBoxLeft), userpageTextBoxLeftTemplate.EvalExtendedAttributes(tplBoxLeft, "max-width"), userpageTextBoxLeftTemplate.EvalExtendedAttributes(tplBoxLeft, "max-height"));

            List<TemplateObject> tplBxRight = FascicleRenderer.TemplatePageRepository.GetTemplate("userpage", false);
            TemplateObject userpageTextBoxRightTemplate = TemplateObject.FindByType(tplBxRight, TemplateObject.ObjectType.TEXTAREAFREE);
            RectangleF userpageBoxRight = new RectangleF(userpageTextBoxRightTemplate.EvaluateX(tplBxRight), userpageTextBoxRightTemplate.EvaluateY(tplBxRight), userpageTextBoxRightTemplate.EvalExtendedAttributes(tplBxRight, "max-width"), userpageTextBoxRightTemplate.EvalExtendedAttributes(tplBxRight, "max-height"));

            // Only the current side's size is used for layout; both boxes are kept because the AV
            // case and the page loop read them by side.
            float width = _pageInfo.IsLeftPage ? userpageBoxLeft.Width : userpageBoxRight.Width;
            float height = _pageInfo.IsLeftPage ? userpageBoxLeft.Height : userpageBoxRight.Height;

            // Treats a zero or negative column count as one column.
            if (_pageInfo.ColumnsForPage < 1)
                _pageInfo.ColumnsForPage = 1;

            PointF offset = PointF.Empty;

            AbstractComponent rect = new AbstractRectangle();
            if (_pageInfo.PrintBand && !FascicleRenderer.Fascicolo.IsAVType)
            {
                rect = DrawBand(_pageInfo.BandSize, _pageInfo.BandColor, _pageInfo.BandPosition);

                // The band takes space on its own side: with BandSize 20 and width 400, a left
                // band gives offset (20, 0) and width 380, a top band only moves the text down 20,
                // and a bottom or right band only reduces the height or width. Any other alignment
                // is handled as left.
                switch (_pageInfo.BandPosition)
                {
                    case Alignment.AlignRight:
                        width -= _pageInfo.BandSize;
                        break;
                    case Alignment.AlignTop:
                        offset = new PointF(0, _pageInfo.BandSize);
                        break;
                    case Alignment.AlignBottom:
                        height -= _pageInfo.BandSize;
                        break;
                    default:
                        offset = new PointF(_pageInfo.BandSize, 0);
                        width -= _pageInfo.BandSize;
                        break;
                }
            }

            AbstractGroup abs = new AbstractGroup();
            AbstractLabel label = new AbstractLabel();
            if (!FascicleRenderer.Fascicolo.IsAVType)
            {
                #region "titolo"

                label = new AbstractLabel(pageInfo.Title);
                label.FontStyle = new FontStyleInfo(pageInfo.TitleFont);
                label.FontStyle.ForegroundColor = pageInfo.TitleColor;
                label.Size = TextUtils.MeasureString(pageInfo.TitleFont,label.Text);
                // Adds 5 to the measured width as padding around the title text.
                label.Width = label.Width + 5;
                CenterInBox(label, new RectangleF(offset.X, offset.Y, width, label.Height), false, true);

                abs.Add(label);

                // Warns once if the title is wider than the page; when the band is on the left or
                // right its size is added, since it takes horizontal space.
                if (label.Width > FascicleRenderer.Fascicolo.Width && !bTitle && ((!_pageInfo.PrintBand) || (_pageInfo.PrintBand && ((_pageInfo.BandPosition == Alignment.AlignTop) || (_pageInfo.BandPosition == Alignment.AlignBottom)))) ||
                    ((label.Width + _pageInfo.BandSize > FascicleRenderer.Fascicolo.Width) && !bTitle && _pageInfo.PrintBand && ((_pageInfo.BandPosition == Alignment.AlignLeft) || (_pageInfo.BandPosition == Alignment.AlignRight))))
                {
                    bTitle = true;
                    MessageBox.Show("Attenzione il Font utilizzato per il TITOLO è troppo grande! \nPotrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // posiziona l'intestazione in alto
                abs.Location = new PointF(0, 0);
                abs.Size = label.Size;
                // Clearing the title means the later RenderEditorialPage calls receive pageInfo
                // with an empty title.
                pageInfo.Title = string.Empty;

                #endregion "titolo"
            }

            // Render del testo
            RTFRenderer rtfRenderer;
            if (!FascicleRenderer.Fascicolo.IsAVType)
            {
                rtfRenderer = new RTFRenderer(rtfText, new SizeF(width, height), pageInfo.EnableSpelling);
            }
            else
            {
                // AV fascicles skip the band and title adjustments and always use the right-hand
                // box size.
                rtfRenderer = new RTFRenderer(rtfText, new SizeF(userpageBoxRight.Width, userpageBoxRight.Height), pageInfo.EnableSpelling);
            }
            
            // The first page's text starts 4 units below the title group: with offset.Y 20, abs at
            // 0 and a title 30 high, the text begins at y 54.
            rtfRenderer.PagesOffset = new[] { new PointF(offset.X, offset.Y + abs.Y + abs.Height + 4) };
            rtfRenderer.Location = offset;
            rtfRenderer.Render(_pageInfo.ColumnsForPage);

            List<AbstractGroup> tmpPages = rtfRenderer.CalculatePages(FascicleRenderer.Fascicolo.Size, 0);

            // The title group is appended last to the first page, which the overflow check below
            // relies on.
            tmpPages[0].Add(abs);

            #region creo le pagine

            pages = new List<AbstractGroup>(tmpPages.Count);
            
            for (int i = 0; i < tmpPages.Count; i++)
            {

                pages.Add(new AbstractGroup());

                RectangleF textBox = _pageInfo.IsLeftPage ? userpageBoxLeft : userpageBoxRight;

                // Recupero il gruppo AbstractGroup contenente il testo formattato
                AbstractGroup ag = tmpPages[i];
                ag.Size = new SizeF(textBox.Width, textBox.Height);

                // Segnalazioni nel caso di ingombro di un font con righe insecabili (ad esempio URL)
                if (!FascicleRenderer.Fascicolo.IsAVType && _pageInfo.ColumnsForPage <= 1 && !ingombro)
                {
                    int lastItem = 0;
                    // On the first page the last item is the title group added above, so it is
                    // left out of the width check.
                    if (i == 0 && abs.Items.Count > 0)
                    {
                        // se c'è titolo non considera l'ultimo item come riga di testo di corpo vera e proprio
                        lastItem = ag.Items.Count - 1;
                    } else
                    {
                        lastItem = ag.Items.Count;
                    }

                    for (int j = 0; j < lastItem; j++)
                    {
                        // Allows 6 units of tolerance beyond the text width before warning.
                        if (ag.Items[j].Width > width + 6 && !ingombro)
                        {
                            ingombro = true;
                            MessageBox.Show("Attenzione il Font utilizzato per una parte di TESTO è troppo grande! \nPotrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }

                // Aggiusto la posizione del testo in modo da posizionarlo nel punto corretto.
                ag.Location = new PointF(ag.Location.X + textBox.X, ag.Y + textBox.Y - (FascicleRenderer.Fascicolo.Height * i));

                CenterInBox(ag, textBox, true, false);

                // The same band component is added to every page; without a band it is an empty
                // AbstractRectangle.
                pages[i].Add(rect);
                pages[i].Add(ag);
                pages[i].Add(FascicleRenderer.RenderEditorialPage(pageInfo, "userpage"));
                pages[i].Location = new PointF(0, (startPage + i) * FascicleRenderer.Fascicolo.Height);

                // Advances the page number once per page produced, so pageInfo ends at its
                // starting number plus the page count.
                pageInfo.PageNumber++;
            }
            #endregion

        }

        /// <summary>
        /// Builds a full-height strip for left or right and a full-width strip for top or bottom,
        /// sized from the fascicle; for example, width 600, size 20 and a right band give x 580.
        /// Left and right fade horizontally, top and bottom vertically, and other alignments give a
        /// left strip with no fade. The rectangle is then extended by the fascicle's Abundance
        /// margins before being drawn with pageInfo's border style.
        /// </summary>
        private AbstractComponent DrawBand(float size, Color color, Alignment alignment)
        {
            FadeDirection dir = FadeDirection.None;

            var rectangleSize = new RectangleF();

            switch (alignment)
            {
                case Alignment.AlignLeft:
                    rectangleSize = new RectangleF(0, 0, size, FascicleRenderer.Fascicolo.Height);
                    dir = FadeDirection.Orizzontale;
                    break;

                case Alignment.AlignRight:
                    rectangleSize = new RectangleF(FascicleRenderer.Fascicolo.Width - size, 0, size, FascicleRenderer.Fascicolo.Height);
                    dir = FadeDirection.Orizzontale;
                    break;

                case Alignment.AlignTop:
                    rectangleSize = new RectangleF(0, 0, FascicleRenderer.Fascicolo.Width, size);
                    dir = FadeDirection.Verticale;
                    break;

                case Alignment.AlignBottom:
                    rectangleSize = new RectangleF(0, FascicleRenderer.Fascicolo.Height - size, FascicleRenderer.Fascicolo.Width, size);
                    dir = FadeDirection.Verticale;
                    break;

                default:
                    rectangleSize = new RectangleF(0, 0, size, FascicleRenderer.Fascicolo.Height);
                    break;
            }

            rectangleSize = CrossHairUtils.AddAbundance(rectangleSize, FascicleRenderer.Fascicolo.Size, FascicleRenderer.Fascicolo.Abundance, FascicleRenderer.Fascicolo.AbundanceHorizontal);
            AbstractComponent component = RenderComponentUtils.CreateRectangleByPageInfo(FascicleRenderer.Fascicolo, pageInfo, rectangleSize, color, pageInfo.BorderStyle, dir);
            return component;
        }
    }
}
