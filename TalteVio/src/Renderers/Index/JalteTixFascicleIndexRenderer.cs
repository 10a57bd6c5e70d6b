/*
 * Builds the index pages. Index entries are grouped by locality into lines listing their table
 * numbers, and those lines are bucketed by the locality's first character. Render joins the
 * buckets behind a placeholder line and has RTFRenderer break the result into lines. It then swaps
 * the placeholder for a ruled title box, lets RTFRenderer paginate, and places each page in the
 * template rectangle. The ingombro flag and tipoIngombro code record the first overflow for the
 * caller.
 */
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Utils;
using System.Collections.Generic;
using ReportFramework.Engine.Abstraction.Layouts;
using System;
using RendererLib.Renderers;
using RendererLib.Renderers.RTF;
using RendererLib.Template;
using TemplateObjectShape = RendererLib.Template.TemplateObject.ObjectType;
using System.Linq;
using Velberel.Utils.Fonts;
using ReportFramework.RTF;
using Velberel.TrainTable.Model;
using System.Drawing;
using System.Windows.Forms;

namespace TalteVio.Renderers.Index
{
    public class JalteTixFascicleIndexRenderer : RTFPageRenderer<JalteTixFascicleRenderer>
    {
        /// <summary>
        /// This marker is written as the first line. DrawAlphabeticBox replaces the line whose
        /// first label holds exactly this text with the title box.
        /// </summary>
        private const string PLACEHOLDER = "[s]";
        private FascicleIndexPageInfo indexPageInfo;
        private List<FascicleIndex> _indexList;
        /// <summary>
        /// These start as '-' and false. DrawAlphabeticBox sets them once, to 'L' or 'I', and later
        /// overflows do not overwrite them.
        /// </summary>
        public Char tipoIngombro = '-';
        public bool ingombro;

        public JalteTixFascicleIndexRenderer(JalteTixFascicleRenderer fascicleRenderer, EditorialPageInfo pageInfo, List<FascicleIndex> indexList) :
            base(fascicleRenderer, pageInfo)
        {
            this._indexList = indexList;
            this.indexPageInfo = (FascicleIndexPageInfo)pageInfo;
            this.ingombro = false;
            this.tipoIngombro = '-';
        }

        public override void Render(uint startPage)
        {
            // When no index template exists for the side of the current page number, nothing is
            // rendered and pages is left as it was. Otherwise both the even (true) and odd (false)
            // templates are loaded.
            if (FascicleRenderer.TemplatePageRepository.ExistPageTemplate("index", FascicleRenderer.IsPageLeft((uint)indexPageInfo.PageNumber)))
            {
                //Get template for even page
                List<TemplateObject> template = FascicleRenderer.TemplatePageRepository.GetTemplate("index", true);
                // The first rectangle gives the text box from its X, Y, max-width and max-height,
                // and its cols attribute, truncated to int, gives the column count.
                TemplateObject position = TemplateObject.FindByType(template, TemplateObjectShape.Rectangle);
                RectangleF evenPageBox = new RectangleF(position.EvaluateX(template), position.EvaluateY(template),
                position.EvalExtendedAttributes(template, "max-width"), position.EvalExtendedAttributes(template, "max-height"));
                int colCount = (int)position.EvalExtendedAttributes(template, "cols");
                //Get template for odd page
                List<TemplateObject> template1 = FascicleRenderer.TemplatePageRepository.GetTemplate("index", false);
                TemplateObject position1 = TemplateObject.FindByType(template1, TemplateObjectShape.Rectangle);
                RectangleF oddPageBox = new RectangleF(position1.EvaluateX(template1), position1.EvaluateY(template1),
                position1.EvalExtendedAttributes(template1, "max-width"), position1.EvalExtendedAttributes(template1, "max-height"));
                int colCountOdd = (int)position1.EvalExtendedAttributes(template1, "cols");

                Dictionary<char, RichTextBox> aplhabeticIndex = new Dictionary<char, RichTextBox>();

                SetupModelData(aplhabeticIndex);

                RichTextBox rtb = new RichTextBox();
                // The point size is scaled by 254/72, so a 10 pt font is requested at about 35.3.
                rtb.Font = FontManager.Instance.GetFont(indexPageInfo.LocalityFont.Name, indexPageInfo.LocalityFont.Size * 254f / 72f,
                                            indexPageInfo.LocalityFont.Style);
                rtb.ForeColor = indexPageInfo.LocalityFontColor;

                rtb.AppendText(PLACEHOLDER + "\n");

                for (int i = 0; i < aplhabeticIndex.Keys.Count; i++)
                {
                    rtb.AppendText(aplhabeticIndex.ElementAt(i).Value.Text);
                }


                // Only the even-page box size and column count drive line breaking and pagination.
                // The text box is disposed once its RTF string has been handed over.
                RTFRenderer rtfRenderer = new RTFRenderer(rtb.Rtf, new SizeF(evenPageBox.Width, evenPageBox.Height), pageInfo.EnableSpelling);
                rtb.Dispose();

                SizeF colSize = rtfRenderer.CalculateColumnSize(colCount);
                List<RTFLine> lines = rtfRenderer.CalculateLines(colCount, colSize);

                // This runs before CalculateColumnsPerPage, so column fitting sees the title box
                // and its height offset instead of the placeholder. The letter boxes only supplied
                // text and are then disposed.
                DrawAlphabeticBox(lines, aplhabeticIndex, colSize);
                foreach (RichTextBox letterBox in aplhabeticIndex.Values)
                {
                    letterBox.Dispose();
                }

                rtfRenderer.CalculateColumnsPerPage(lines, colSize, colCount);

                List<AbstractGroup> pagesFromRtf = rtfRenderer.CalculatePages(new SizeF(FascicleRenderer.Fascicolo.Width, FascicleRenderer.Fascicolo.Height), 0);

                pages = new List<AbstractGroup>(pagesFromRtf.Count);

                for (int i = 0; i < pagesFromRtf.Count; i++)
                {
                    pages.Add(new AbstractGroup());
                    RectangleF currentBox = pageInfo.IsLeftPage ? evenPageBox : oddPageBox;
                    AbstractGroup element = pagesFromRtf[i];
                    element.Size = new SizeF(currentBox.Width, currentBox.Height);
                    // Content is shifted into the template box and up by i page heights. With a
                    // page height of 3000, content on page 2 at Y 6100 in a box at Y 200 lands at
                    // 300. The outer group is then placed at (startPage + i) page heights.
                    element.Location = new PointF(element.Location.X + currentBox.X, element.Y + currentBox.Y - FascicleRenderer.Fascicolo.Height * i);
                    CenterInBox(element, currentBox, true, false);
                    pages[i].Add(element);
                    pages[i].Add(FascicleRenderer.RenderEditorialPage(pageInfo, "index"));
                    pages[i].Location = new PointF(0, (startPage + i) * FascicleRenderer.Fascicolo.Height);
                    // The index page number advances once per page produced.
                    indexPageInfo.PageNumber++;
                }
            }
        }

        /// <summary>
        /// Groups come in order of first appearance, and each one appends "Locality, " followed by
        /// its table numbers in natural order to the box for its first character. Locality must
        /// therefore be non-empty, and 'a' and 'A' get separate boxes.
        /// </summary>
        protected void SetupModelData(Dictionary<char, RichTextBox> aplhabeticIndex)
        {

            var q = _indexList
                    .GroupBy(p => p.Locality)
                    .ToList();
            RichTextBox currentRTB = new RichTextBox();
            foreach (var d in q)
            {
                if (!aplhabeticIndex.ContainsKey(d.Key[0]))
                {
                    aplhabeticIndex.Add(d.Key[0], new RichTextBox());
                }
                currentRTB = aplhabeticIndex[d.Key[0]];

                //writing locality
                currentRTB.AppendText(d.Key + ", ");
                var currentList = d.OrderBy(item => item.TableNumber, new NaturalSortComparer<string>());

                // After the loop only the final comma is removed, so "Alba, 1, 12, " becomes
                // "Alba, 1, 12 ". LastIndexOf finds this group's comma because it was appended
                // last, and resetting Text keeps plain text only.
                foreach (var val in currentList)
                {
                    currentRTB.AppendText(val.TableNumber + ", ");
                }
                //Remove last comma of list
                currentRTB.Text = currentRTB.Text.Remove(currentRTB.Text.LastIndexOf(","), 1);
                currentRTB.AppendText("\n");
                aplhabeticIndex[d.Key[0]] = currentRTB;

               }
        }

        /// <summary>
        /// A non-empty line whose paragraph is more than 5 units wider than the column marks 'L'.
        /// The placeholder line is replaced by a title box, and the box's height becomes the line's
        /// offset size.
        /// </summary>
        private void DrawAlphabeticBox(List<RTFLine> lines, Dictionary<char, RichTextBox> aplhabeticIndex, SizeF colSize)
        {
            int j = 0;
            for (int i = 0; i < lines.Count; i++)
            {
                RTFLine element = lines[i];
                if(element.Line.Items.Count > 0 && element.Paragraph.Size.Width > colSize.Width + 5 && !ingombro)
                    {
                        ingombro = true;
                        tipoIngombro = 'L';
                    }
                if (element.Line.Items.Count > 0 && ((AbstractLabel)(object)element.Line.Items[0]).Text == PLACEHOLDER)
                {
                    AbstractGroup box = DrawTitleBox(element.Line.Location, colSize);
                    element.OffestSize = new SizeF(0, box.Height);
                    element.Line = box;
                    j++;
                    // Items[1] is the title label, the second item DrawTitleBox adds, so a title
                    // wider than the column marks 'I'.
                    if (box.Items[1].Width > colSize.Width && !ingombro)
                    {
                        ingombro = true;
                        tipoIngombro = 'I';
                    }
                }
            }
        }

        /// <summary>
        /// Stacks a one-unit top rule, a label showing indexPageInfo.Title, a 2-high bar filling
        /// the rest of the row, and a bottom rule.
        /// </summary>
        private AbstractGroup DrawTitleBox(PointF location, SizeF colSize)
        {
            AbstractGroup alphabeticBox = new AbstractGroup();
            //add line on top
            AbstractLine lineUp = new AbstractLine();
            lineUp.Size = new SizeF(colSize.Width, 1f);
            lineUp.Border.Color = indexPageInfo.TitleIndexFontColor;

            //add letter
            AbstractLabel letter = new AbstractLabel(indexPageInfo.Title);
            letter.FontStyle = new FontStyleInfo(indexPageInfo.TitleIndexFont);
            letter.FontStyle.ForegroundColor = indexPageInfo.TitleIndexFontColor;
            letter.Location = new PointF(lineUp.Location.X, lineUp.Location.Y + 1f);

            //add line near the letter
            AbstractRectangle lineAbs = new AbstractRectangle((colSize.Width - letter.Width - 1), 2f); // -1 == empty space
            // The bar starts 1 unit after the label and is 1 unit shorter than the remaining
            // width. For example, with a 500 column and a 120 label at X 0, it runs from X 121 and
            // is 379 wide.
            lineAbs.Location = new PointF(letter.Location.X + letter.Width + 1f, letter.Location.Y); // +1 == empty space
            lineAbs.BackColor = indexPageInfo.TitleIndexFontColor;
            lineAbs.Border = new Border(15);
            CenterInBox(lineAbs, new RectangleF(lineAbs.Location, letter.Size), true, false);

            //add line on bottom
            AbstractLine lineBottom = new AbstractLine();
            lineBottom.Location = new PointF(0f, letter.Y + letter.Height + 1f);
            lineBottom.Size = new SizeF(colSize.Width, 1f);
            lineBottom.Border.Color = indexPageInfo.TitleIndexFontColor;

            alphabeticBox.Add(lineUp);
            alphabeticBox.Add(letter);
            alphabeticBox.Add(lineAbs);
            alphabeticBox.Add(lineBottom);
            alphabeticBox.Location = location;
            // With the top rule at Y 0 and a 40-high label, the bottom rule sits at 42 and the box
            // is 43 high.
            alphabeticBox.Size = new SizeF(colSize.Width, lineBottom.Y + lineBottom.Height);


            return alphabeticBox;
        }
    }
}
