/*
 * Lays out an index of tables (table number plus table name per entry) in columns across one or
 * more fascicle pages, using page templates named "tableindex" for the box and column count.
 * Render builds one RTF string from the entries, has RTFRenderer wrap it into lines and columns,
 * and restyles and realigns the lines in AdjustLines. It then splits the lines into pages and adds
 * a column header to each column with DrawTitle. Along the way it records, in the public ingombro
 * and tipoIngombro fields, the first kind of overflow it detects, so callers can read them after
 * Render returns.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.RTF;
using RendererLib.Renderers.RTF;
using RendererLib.Template;
using System.Windows.Forms;
using ReportFramework.Utils;
using Velberel.Utils.Fonts;

namespace FascicleRenderer.Renderers.IndexTables {
    public class TablesIndexRenderer: RTFPageRenderer<FascicleRenderer> {
        /// <summary>
        /// Vertical gap added below the page title before the index columns start.
        /// </summary>
        private const float SPACE_BETWEEN_SECTIONS = 3f;
        /// <summary>
        /// The same object as the base pageInfo, cast once so that index-specific fonts, colours
        /// and flags are reachable.
        /// </summary>
        private TablesIndexPageInfo indexPageInfo;
        private List<TableIndex> _indexList;

        /// <summary>
        /// Set once the oversized-title warning has been shown, so the warning box appears at most
        /// once per instance; the constructor does not reset it.
        /// </summary>
        public bool bTitle;
        /// <summary>
        /// True once an overflow has been detected; every check is guarded by it, so only the first
        /// detected kind is recorded.
        /// </summary>
        public bool ingombro = false;
        /// <summary>
        /// Kind of the first overflow: 'T' column header too wide, 'N' a line wider than its
        /// column, 'Q' name font shorter than number font; '-' when none.
        /// </summary>
        public char tipoIngombro= '-';



        public TablesIndexRenderer(FascicleRenderer fascicleRenderer, EditorialPageInfo pageInfo, List<TableIndex> indexList): base(fascicleRenderer, pageInfo) {
            _indexList = indexList;
            indexPageInfo = (TablesIndexPageInfo)pageInfo;
            ingombro = false;
            tipoIngombro = '-';
        }

        public override void Render(uint startPage) {
            float titleHeight = 0f;
            float symbolFontHeight = 0f;

            // Only the template for the side of the current page number is checked, yet both left
            // and right templates are read below.
            if (!FascicleRenderer.TemplatePageRepository.ExistPageTemplate("tableindex", FascicleRenderer.IsPageLeft((uint)indexPageInfo.PageNumber))) {
                return;
            }

            List<TemplateObject> templateLeftPage = FascicleRenderer.TemplatePageRepository.GetTemplate("tableindex", true);
            TemplateObject templateBoxLeft = TemplateObject.FindByType(templateLeftPage, TemplateObject.ObjectType.Box);
            RectangleF indexLeftPageLocation = new RectangleF(templateBoxLeft.EvaluateX(templateLeftPage), 
                                                              templateBoxLeft.EvaluateY(templateLeftPage),
                                                              templateBoxLeft.EvalExtendedAttributes(templateLeftPage, "max-width"),
                                                              templateBoxLeft.EvalExtendedAttributes(templateLeftPage, "max-height"));
            // Column count is read from the box's "cols" attribute and truncated to an int.
            int indexLeftPageCols = (int)templateBoxLeft.EvalExtendedAttributes(templateLeftPage, "cols");



            List<TemplateObject> templateRightPage = FascicleRenderer.TemplatePageRepository.GetTemplate("tableindex", false);
            TemplateObject templateBoxRight = TemplateObject.FindByType(templateRightPage, TemplateObject.ObjectType.Box);
            RectangleF indexRightPageLocation = new RectangleF(templateBoxRight.EvaluateX(templateRightPage),
                                                              templateBoxRight.EvaluateY(templateRightPage),
                                                              templateBoxRight.EvalExtendedAttributes(templateRightPage, "max-width"),
                                                              templateBoxRight.EvalExtendedAttributes(templateRightPage, "max-height"));
            int indexRightPageCols = (int)templateBoxRight.EvalExtendedAttributes(templateRightPage, "cols");
            
            AbstractLabel pageTitle = new AbstractLabel();

            if (!FascicleRenderer.Fascicolo.IsAVType) {
                pageTitle = new AbstractLabel(indexPageInfo.Title);
                pageTitle.FontStyle = new FontStyleInfo(indexPageInfo.TitleFont);
                pageTitle.FontStyle.ForegroundColor = indexPageInfo.TitleColor;
                pageTitle.Size = TextUtils.MeasureString(indexPageInfo.TitleFont, pageTitle.Text);
                pageTitle.Width = pageTitle.Width + 5;
                // When bTitle is already true the warning is skipped, even if the title is still
                // too wide.
                if (pageTitle.Width + pageTitle.Y >  FascicleRenderer.Fascicolo.Width && !bTitle)
                {
                    bTitle = true;
                   
                    MessageBox.Show("Attenzione il Font utilizzato per il TITOLO è troppo grande! \nPotrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
               
                CenterInBox(pageTitle, new RectangleF(0, 0, indexLeftPageLocation.Width, pageTitle.Height), false, false);
                titleHeight =  pageTitle.Height + SPACE_BETWEEN_SECTIONS;
                // The title is drawn here as a label, so it is cleared on pageInfo, presumably to
                // keep RenderEditorialPage from drawing it a second time.
                pageInfo.Title = string.Empty;
            }
            
            
            float symbolFontYOffset = symbolFontHeight;
            SizeF titleSize = TextUtils.MeasureString(indexPageInfo.TableNumberTitleFont, indexPageInfo.TitleTableNumber);
            // Columns start below the header row: header text height plus 1, e.g. a header 4.2
            // high makes the columns start at 5.2.
            symbolFontYOffset += (titleSize.Height +1);

            string rtfText = CreateRTFText();
            RTFRenderer renderer = new RTFRenderer(rtfText, new SizeF(indexLeftPageLocation.Width, indexLeftPageLocation.Height- pageTitle.Height), indexPageInfo.EnableSpelling);

            renderer.ColumnStartLocation = new System.Nullable<PointF>(new PointF(0, symbolFontYOffset));
            renderer.CustomWordSeparators = new string[] { " ", "-" };
            // A single offset is given, so the title height pushes down only the first page.
            renderer.PagesOffset = new PointF[] { new PointF(0, titleHeight) };


            SizeF columnSize = renderer.CalculateColumnSize(indexLeftPageCols);
            // Lines are wrapped 2 units narrower than the real column, which leaves some slack
            // before the right edge.
            List<RTFLine> lines = renderer.CalculateLines(indexLeftPageCols, new SizeF(columnSize.Width - 2, columnSize.Height));
            AdjustLines(lines, columnSize);

            renderer.CalculateColumnsPerPage(lines, columnSize, indexLeftPageCols);
            List<AbstractGroup> pagesGroups = renderer.CalculatePages(new SizeF(FascicleRenderer.Fascicolo.Width, FascicleRenderer.Fascicolo.Height), 0);

            // Walks every page group, nested groups included.
            pagesGroups.ForEach(g => SearchNull(g));

            if (!FascicleRenderer.Fascicolo.IsAVType)
            {
                // The title label goes only on the first page, matching the offset given to that
                // page alone.
                pagesGroups[0].Items.Add(pageTitle);
            }
           
            pages = new List<AbstractGroup>(pagesGroups.Count);
            for (int i = 0; i < pagesGroups.Count; i++) {
                pages.Add(new AbstractGroup());
                // pageInfo.IsLeftPage is evaluated per page; whether it flips as PageNumber grows
                // depends on pageInfo itself.
                int currentCols = pageInfo.IsLeftPage ? indexLeftPageCols : indexRightPageCols;
                RectangleF currentPageLocation = pageInfo.IsLeftPage ? indexLeftPageLocation : indexRightPageLocation;
                
                AbstractGroup pageGroup = pagesGroups[i];
              
                // Column headers are sized from this page's offset and its actual column count, so
                // a last page with fewer columns gets fewer headers.
                pageGroup.AddRange(DrawTitle(currentPageLocation.Width, renderer.GetPageOffset(i).Y, currentCols, renderer.GetPageColumns(i)));
                pageGroup.Size = new SizeF(currentPageLocation.Width, currentPageLocation.Height);
                //correzione x
                pageGroup.Location = new PointF(pageGroup.Location.X + currentPageLocation.X, pageGroup.Y + currentPageLocation.Y- FascicleRenderer.Fascicolo.Height*i);
                // Subtracting Height * i removes page i's place in the stacked result of
                // CalculatePages, and adding the box origin moves the group into the template box;
                // for example, page 2 loses two page heights.
                CenterInBox(pageGroup, currentPageLocation, true, false);
                pages[i].Add(pageGroup);
                pages[i].Add(FascicleRenderer.RenderEditorialPage(pageInfo, "index"));
                // Each output page sits at its absolute position, startPage + i page heights down,
                // together with its editorial frame.
                pages[i].Location = new PointF(0, (startPage + i) * FascicleRenderer.Fascicolo.Height);
                indexPageInfo.PageNumber++;
            }

            // These heights feed the 'Q' check below; it runs after the page loop, so a 'T' found
            // by DrawTitle takes precedence.
            float maxHeightNum  = TextUtils.MeasureStringHeight(indexPageInfo.TableNumberFont, "1");
            float maxHeightName = TextUtils.MeasureStringHeight(indexPageInfo.TableNameFont, "AbfjG");
          
            for (int i = 0; i < lines.Count; i++)
            {

                // A line counts as overflowing only when it is more than 6 units wider than the
                // column.
                if(lines[i].Line.Width - 6 > columnSize.Width && !ingombro)
                {
                    ingombro = true;
                   
                    tipoIngombro = 'N';
                   

                }

            }

            // 'Q' is recorded when the name font is more than 2.9 units shorter than the number
            // font.
            if (maxHeightName < maxHeightNum - 2.9f && !ingombro)
            {
                ingombro = true;
                tipoIngombro = 'Q';

            }


        }


        /// <summary>
        /// Recurses through nested groups and reads the text of each label it meets.
        /// </summary>
        public void  SearchNull (AbstractGroup g)
        {
            foreach (AbstractComponent ac in g.Items)
            {
                if (ac is AbstractGroup)
                {
                    SearchNull((AbstractGroup)ac);
                }
                else
                {
                    if (ac is AbstractLabel)
                    {
                        string s = ((AbstractLabel)ac).Text;
                    }
                }

            }
        }

        /// <summary>
        /// Builds the RTF through a RichTextBox, one paragraph per entry: "number name" when the
        /// number comes first, otherwise "name number". All of the text uses the name font and
        /// colour; AdjustLines later restyles the number words.
        /// </summary>
        private string CreateRTFText() {
            RichTextBox rtfBox = new RichTextBox();
            foreach (TableIndex index in _indexList) {
                rtfBox.SelectionAlignment = HorizontalAlignment.Left;
                if (indexPageInfo.IsFirstSectionTableNumber()) {
                    // The font size is stored in millimetres and is converted to printer points
                    // for the RichTextBox.
                    rtfBox.SelectionFont = FontManager.Instance.GetFont(indexPageInfo.TableNameFont.Name, UnitConvert.Millimeter2PrinterPoint(indexPageInfo.TableNameFont.Size), indexPageInfo.TableNameFont.Style);
                    rtfBox.SelectionColor = indexPageInfo.TableNameFontColor;
                    rtfBox.AppendText(index.TableNumber);
                    rtfBox.AppendText(" ");
                    rtfBox.AppendText(index.TableName);
                }
                else {
                    rtfBox.SelectionFont = FontManager.Instance.GetFont(indexPageInfo.TableNameFont.Name, UnitConvert.Millimeter2PrinterPoint(indexPageInfo.TableNameFont.Size), indexPageInfo.TableNameFont.Style);
                    rtfBox.SelectionColor = indexPageInfo.TableNameFontColor;
                    rtfBox.AppendText(index.TableName);
                    rtfBox.AppendText(" ");
                    rtfBox.AppendText(index.TableNumber);
                }
                rtfBox.AppendText(System.Environment.NewLine);
            }
            // Trimming removes the final newline, so the RTF ends without an empty paragraph.
            rtfBox.Text = rtfBox.Text.TrimEnd();
            string rtf = rtfBox.Rtf;
            rtfBox.Dispose();
            return rtf;
        }

        /// <summary>
        /// Adjusts the wrapped lines in place: every line after the first is moved down by 1, and
        /// each line is then handled according to where the table number sits.
        /// </summary>
        private void AdjustLines(List<RTFLine> lines, SizeF colSize) {
            for (int i = 0; i < lines.Count; i++) {
                AbstractGroup group = lines[i].Line;
                lines[i].OffsetLocation = i != 0 ? new PointF(0, 1) : PointF.Empty;
                if (indexPageInfo.IsFirstSectionTableNumber()) {
                    float maxWordWidth = GetMaxTableNumberWidth();
                    // A first word that matches no table number means a continuation of a wrapped
                    // name, so the whole line is indented to the name column.
                    if (_indexList.Where(x => x.TableNumber.Equals(lines[i].GetWordAt(0))).Count() == 0) {
                        // Names start at the widest number plus 3; with numbers 4 and 10 wide,
                        // every name starts at 13.
                        lines[i].SetHorizontalLocationFromIndex(maxWordWidth + 3, 0);
                    }
                    else {
                        AbstractLabel spaceLabel = (AbstractLabel)lines[i].GetComponentAt(0, true);
                        spaceLabel.FontStyle = new FontStyleInfo(indexPageInfo.TableNumberFont);
                        spaceLabel.FontStyle.ForegroundColor = indexPageInfo.TableNumberFontColor;
                        // From component 2 on, the words are placed at the same name column, so
                        // names align whatever the width of their own number.
                        lines[i].SetHorizontalLocationFromIndex(maxWordWidth + 3, 2);
                    }
                }
                else {
                    if (group.Items.Count > 0) {
                        AbstractLabel lastWord = (AbstractLabel)group.Items[group.Items.Count - 1];
                        // The line ends with a table number, so it closes an entry.
                        if (_indexList.Where(x => x.TableNumber.Equals(lastWord.Text)).Count() > 0) {
                            if (i > 0) {
                                AbstractLabel prevLastWord = (AbstractLabel)lines[i - 1].GetLastComponent(false);
                                // A previous line that does not end with a number means this line
                                // continues a wrapped name, so it is indented by 3; the first line
                                // skips this check.
                                if (_indexList.Where(x => x.TableNumber.Equals(prevLastWord.Text)).Count() == 0) {
                                    lines[i].SetOffestForEachWordX(3, 0);
                                }
                            }
                            lastWord.FontStyle = new FontStyleInfo(indexPageInfo.TableNumberFont);
                            lastWord.FontStyle.ForegroundColor = indexPageInfo.TableNumberFontColor;
                            float occupied = lastWord.X + lastWord.Width;
                            // The number is pushed to the column's right edge: in a 50-wide
                            // column, a word ending at 42 moves 8 to the right.
                            lines[i].SetOffestForEachWordX(colSize.Width - occupied, group.Items.Count - 1);
                        }
                        else {
                            // The entry wraps, and the next line would hold only the number, so
                            // this line's last word moves down to sit with it.
                            if (lines[i].NextLine != null && lines[i].NextLine.CountWords() == 1) {
                                AbstractComponent lastComponent = lines[i].GetLastComponent(true);
                                lines[i].NextLine.InsertComponent(lastComponent, 0);
                                lines[i].Line.Items.Remove(lastComponent);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one header per column (titleCount copies of TitleTableNumber) and lays them out
        /// in cols columns starting at yOffset. It returns no groups when titleCount is 0.
        /// </summary>
        private AbstractGroup[] DrawTitle(float width, float yOffset, int cols, int titleCount) {
            List<AbstractGroup> currentPages = new List<AbstractGroup>();
            if (titleCount > 0) {
                RichTextBox rtfTitleText = new RichTextBox();
                for (int i = 0; i < titleCount; i++) {

                    // Headers align left when numbers come first and right otherwise, matching
                    // where the numbers sit.
                    rtfTitleText.SelectionAlignment = indexPageInfo.IsFirstSectionTableNumber() ? HorizontalAlignment.Left : HorizontalAlignment.Right;


                    rtfTitleText.SelectionFont = FontManager.Instance.GetFont(indexPageInfo.TableNumberTitleFont.Name, (indexPageInfo.TableNumberTitleFont.Size * 254f) / 72, indexPageInfo.TableNumberTitleFont.Style);
                    rtfTitleText.SelectionColor = indexPageInfo.TableNumberTitleFontColor;
                    rtfTitleText.AppendText(indexPageInfo.TitleTableNumber + "\n");

                    
                }


                float maxHeight = TextUtils.MeasureStringHeight(indexPageInfo.TableNumberTitleFont, indexPageInfo.TitleTableNumber);
                float maxWidthTest = TextUtils.MeasureStringWidth(indexPageInfo.TableNumberTitleFont, indexPageInfo.TitleTableNumber);


                // The area is only about one header line tall below yOffset, so the repeated
                // header lines flow one per column.
                RTFRenderer renderer = new RTFRenderer(rtfTitleText.Rtf, new SizeF(width, maxHeight+yOffset + 1), indexPageInfo.EnableSpelling);
                rtfTitleText.Dispose();
                renderer.ColumnStartLocation = new System.Nullable<PointF>(new PointF(0, yOffset));
                SizeF columnSize = renderer.CalculateColumnSize(cols);
                List<RTFLine> lines = renderer.CalculateLines(cols, new SizeF(columnSize.Width, columnSize.Height));


                // 'T' is recorded when the header plus 12 units is wider than a column.
                if (maxWidthTest  + 12 > columnSize.Width && !ingombro  )
                {
                    tipoIngombro = 'T';
                    ingombro = true;
                    
                }
                currentPages = renderer.CalculateColumnsPerPage(lines, columnSize, cols);

                
            }
            return currentPages.ToArray();
        }

        /// <summary>
        /// Widest table number in the number font, which sets the shared name column.
        /// Enumerable.Max throws on an empty list, so the list must hold at least one entry.
        /// </summary>
        private float GetMaxTableNumberWidth() {
            return _indexList.Max(x => TextUtils.MeasureWord(indexPageInfo.TableNumberFont, x.TableNumber).Width);
        }
    }
}
