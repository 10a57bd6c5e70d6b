/*
 * Lays out the fascicle index pages from a template box area. The first part is a header group
 * holding the title, which is skipped for notice-type fascicles, and the template's introductory
 * RTF text. The second part is an alphabetical index: localities with their table numbers,
 * bucketed by first character, each bucket preceded by a placeholder line. RTFRenderer flows that
 * text into the template's column count. DrawAlphabeticBox then swaps every placeholder line for a
 * boxed letter, matching the j-th placeholder to the j-th dictionary key. Render increments
 * PageNumber once per page produced, and the public flags record whether the title, text or letter
 * boxes overflowed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Velberel.TrainTable.Model;
using Velberel.Utils;
using Velberel.Utils.Fonts;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.RTF;
using ReportFramework.Utils;
using RendererLib.Renderers.RTF;
using RendererLib.Template;
using RendererLib.Renderers.Utils;
using System.Windows.Forms;

namespace FascicleRenderer.Renderers.Index
{
    public class FascicleIndexRenderer : RTFPageRenderer<FascicleRenderer>
    {
        #region Constants

        /// <summary>
        /// DrawAlphabeticBox recognises a placeholder line only by its first label having exactly
        /// this text, so a locality line starting with it would be taken for a letter line.
        /// </summary>
        private const string PLACEHOLDER = "[s]"; 

        #endregion

        #region data-Members
        private readonly List<FascicleIndex> _indexList;
        private FascicleIndexPageInfo indexPageInfo;
        /// <summary>
        /// Set after the first oversized-title warning so the dialog is not repeated by later
        /// Render calls on the same instance.
        /// </summary>
        public bool bTitle = false;
        public bool ingombro = false;
        /// <summary>
        /// Only the first overflow is recorded: 'L' for a text line wider than its column plus 5,
        /// 'I' for a letter larger than its box, '-' while none has been found.
        /// </summary>
        public char tipoIngombro = '-';
        #endregion

        #region Constructors

        public FascicleIndexRenderer(FascicleRenderer fascicleRenderer, EditorialPageInfo pageInfo, List<FascicleIndex> indexList)
            : base(fascicleRenderer, pageInfo)
        {
            _indexList = indexList;
            indexPageInfo = (FascicleIndexPageInfo)pageInfo;
            ingombro = false;
            tipoIngombro = '-';
        }

        #endregion
        #region Methods
        public override void Render(uint startPage)
        {
            /**
            * Controllo sull'esistenza del template
            */
            if (!FascicleRenderer.TemplatePageRepository.ExistPageTemplate("index", FascicleRenderer.IsPageLeft((uint)pageInfo.PageNumber)))
                return;
            /**
             * Recupero gli oggetti dalla template
             **/
            List<TemplateObject> lefttemplate = FascicleRenderer.TemplatePageRepository.GetTemplate("index", true);
            // The BOXAREA object supplies the printable area's origin and its max-width,
            // max-height and cols attributes; left and right templates are read separately because
            // the page side picks between them later.
            TemplateObject tableObject = TemplateObject.FindByType(lefttemplate, TemplateObject.ObjectType.BOXAREA);
            //Questa variabile contiene l'area dove posso stampare
            RectangleF leftBox = new RectangleF(tableObject.EvaluateX(lefttemplate), tableObject.EvaluateY(lefttemplate),
                tableObject.EvalExtendedAttributes(lefttemplate, "max-width"), tableObject.EvalExtendedAttributes(lefttemplate, "max-height"));

            int cols = (int)tableObject.EvalExtendedAttributes(lefttemplate, "cols");

            List<TemplateObject> rigthtemplate = FascicleRenderer.TemplatePageRepository.GetTemplate("index", false);
            TemplateObject tableObject1 = TemplateObject.FindByType(rigthtemplate, TemplateObject.ObjectType.BOXAREA);

            RectangleF rightBox = new RectangleF(tableObject1.EvaluateX(rigthtemplate), tableObject1.EvaluateY(rigthtemplate),
               tableObject1.EvalExtendedAttributes(rigthtemplate, "max-width"), tableObject1.EvalExtendedAttributes(rigthtemplate, "max-height"));
            int cols1 = (int)tableObject1.EvalExtendedAttributes(rigthtemplate, "cols");

            /**
            * Creo il Gruppo da inserire poi nella pagina da stampare
            * Questo gruppo contiene il Titolo ed il corpo di testo
            * */
            AbstractGroup group = new AbstractGroup();

            //Aggiungo il titolo del fascicolo se non è un Avviso
            AbstractLabel title = new AbstractLabel();
            if (!FascicleRenderer.Fascicolo.IsAVType)
            {
                title = new AbstractLabel(indexPageInfo.Title);
                title.FontStyle = new FontStyleInfo(indexPageInfo.TitleFont);
                title.FontStyle.ForegroundColor = indexPageInfo.TitleColor;
                title.Size = TextUtils.MeasureString(indexPageInfo.TitleFont, title.Text);
                // Five units are added to the measured width before centering.
                title.Width = title.Width + 5;

                // The title is centered across the left box width regardless of which side the
                // page is on.
                base.CenterInBox(title, new RectangleF(0, 0, leftBox.Width, title.Height), false, true);
                group.Add(title);

                
                // Compared against the whole fascicle page width, not the box width.
                if (title.Width > FascicleRenderer.Fascicolo.Width && bTitle == false)
                {
                    bTitle= true;
                    MessageBox.Show("Attenzione il Font utilizzato per il TITOLO è troppo grande! "
                    +'\n' +"Potrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                //Rimuvo il titolo dalla pagina perchè da ora in poi se non è vuoto sarà reinserito da EditorialPageInfo.Text
                pageInfo.Title = string.Empty;
            }            

            RTFRenderer t = new RTFRenderer(indexPageInfo.Text, new SizeF(leftBox.Width, leftBox.Height), pageInfo.EnableSpelling);
            t.Render(1);

            // Only the first page group of the introductory text is used; whatever the renderer
            // places on further pages is not added.
            AbstractGroup child = t.CalculatePages(0)[0];
            // When the title is skipped, the empty label created above still supplies the Y and
            // Height used here.
            child.Location = new PointF(0, title.Y + title.Height);
            group.Add(child);

            group.Size = new SizeF(leftBox.Width, title.Height + child.Height);

            //Preparo indice alfabetico
            //Produco un testo temporaneo con il contenuto dell'indice alfabetico
            Dictionary<char, RichTextBox> aplhabeticIndex = new Dictionary<char, RichTextBox>();
            SetupModelData(aplhabeticIndex);
            
            RichTextBox richText = new RichTextBox();
            // The size is scaled by 254/72 before creating the font, e.g. a 10-point locality font
            // becomes 35.28.
            richText.Font = FontManager.Instance.GetFont(indexPageInfo.LocalityFont.Name, indexPageInfo.LocalityFont.Size * 254 / 72, indexPageInfo.LocalityFont.Style);
            richText.ForeColor = indexPageInfo.LocalityFontColor;
            // ElementAt walks the dictionary in enumeration order, the same order
            // DrawAlphabeticBox reads with ElementAt(j), which keeps each placeholder paired with
            // its own letter.
            for (int i = 0; i < aplhabeticIndex.Keys.Count; i++)
            {
                richText.AppendText(PLACEHOLDER + "\n");
                richText.AppendText(aplhabeticIndex.ElementAt(i).Value.Text);
            }
            
            //Costruisco linee da scrivere
            RTFRenderer text = new RTFRenderer(richText.Rtf, new SizeF(leftBox.Width, leftBox.Height), pageInfo.EnableSpelling);
            text.FontSize = richText.Font.Size;
            // Only the first page's columns are offset, starting 4 units below the title-and-text
            // group.
            text.PagesOffset = new[] { new PointF(0, group.Height + 4) }; //Offset del testo precedentemente ricavato

            SizeF colSize = text.CalculateColumnSize(cols);

            //Inserisco la gabbia sulla lettera
            List<RTFLine> lines = text.CalculateLines(cols, colSize);
            // Must run before the dictionary's text boxes are disposed and before pages are built,
            // since it rewrites the computed lines in place.
            DrawAlphabeticBox(lines, aplhabeticIndex, colSize);
            richText.Dispose();
            foreach (RichTextBox letterText in aplhabeticIndex.Values)
                letterText.Dispose();

            //Produco pagine
            text.CalculateColumnsPerPage(lines, colSize, cols);
            List<AbstractGroup> pgs = text.CalculatePages(new SizeF(FascicleRenderer.Fascicolo.Width, FascicleRenderer.Fascicolo.Height), 0);
            // The header group is added to the first page only.
            pgs[0].Items.Add(group);

            //Creo le pagine da restituire
            pages = new List<AbstractGroup>(pgs.Count);
            for (int i = 0; i < pgs.Count; i++)
            {
                pages.Add(new AbstractGroup());
                RectangleF box = pageInfo.IsLeftPage ? leftBox : rightBox;
                var pg = pgs[i];
                pg.Size = new SizeF(box.Width, box.Height);
                // Subtracting Height*i moves the i-th page group back by whole page heights; e.g.
                // with height 297 the third group (i=2) is lifted by 594 before the box origin is
                // added.
                pg.Location = new PointF(pg.Location.X + box.X, pg.Y + box.Y-FascicleRenderer.Fascicolo.Height*i);                   
                CenterInBox(pg, box, true, false);

                pages[i].Add(pg);

                //Aggiungo il contenuto di "tutte le pagine"
                pages[i].Add(FascicleRenderer.RenderEditorialPage(pageInfo, "index"));
                
                
                // Each page is stacked at its absolute position in the fascicle; startPage 3, i 1
                // and height 297 give Y = 1188.
                pages[i].Location = new PointF(0, (startPage + i) * FascicleRenderer.Fascicolo.Height);

                //Incremento pageInfo per chiamate successive
                indexPageInfo.PageNumber++;
            }
        }
        /// <summary>
        /// Questa funzione mi costruisce i dati per l'indice alfabetico
        /// </summary>
        protected void SetupModelData(Dictionary<char, RichTextBox> aplhabeticIndex)
        {
            // Key[0] needs a non-empty locality, since an empty string throws
            // IndexOutOfRangeException below; keys are case-sensitive characters, so 'a' and 'A'
            // form separate buckets.
            List<IGrouping<string, FascicleIndex>> indexGrouped = _indexList.GroupBy(p => p.Locality).ToList();
            RichTextBox richText = new RichTextBox();

            foreach (IGrouping<string, FascicleIndex> group in indexGrouped)
            {
                if (!aplhabeticIndex.ContainsKey(group.Key[0]))
                    aplhabeticIndex.Add(group.Key[0], new RichTextBox());

                richText = aplhabeticIndex[group.Key[0]];
                // Each locality becomes one line, e.g. "Roma" with tables 5 and 7 in comparer
                // order gives "Roma, 5, 7, ".
                richText.AppendText(group.Key + ", ");

                var sortedIndex = group.OrderBy(item => item.TableNumber, new NaturalSortComparer<string>());
                foreach (FascicleIndex item in sortedIndex)
                {
                    richText.AppendText(item.TableNumber + ", ");
                }
                // Removes only the final comma, leaving the trailing space ("Roma, 5, 7 "); every
                // group has at least one item, so a comma always exists, and assigning Text
                // replaces the box's contents with plain text.
                richText.Text = richText.Text.Remove(richText.Text.LastIndexOf(","), 1);
                richText.AppendText("\n");
                aplhabeticIndex[group.Key[0]] = richText;
            }
        }

        private void DrawAlphabeticBox(List<RTFLine> lines, Dictionary<char, RichTextBox> aplhabeticIndex, SizeF colSize)
        {
            int j = 0;
            
            // j counts placeholders found so far and indexes the letter key for the next box.
            for (int i = 0; i < lines.Count; i++)
            {
                RTFLine line = lines[i];
                if(line.Line.Items.Count>0)
                {
                    //Controllo sulla quantità di spazio necessaria per disegnare i riquadri senza far andare fuori margine il testo
                    if (line.Paragraph.Size.Width > (colSize.Width + 5) && ingombro == false)
                    {
                        ingombro = true;
                        tipoIngombro = 'L'; // Ingombro nel Testo (Lines)
                    }
                }
                // The first item is cast to AbstractLabel, so a line starting with another
                // component type throws InvalidCastException.
                if (line.Line.Items.Count > 0 && ((AbstractLabel)line.Line.Items[0]).Text == PLACEHOLDER)
                {
                    AbstractGroup group = DrawBox(aplhabeticIndex.ElementAt(j).Key.ToString(),
                                            new PointF(line.Line.X, line.Line.Y), colSize);

                    //Controllo sullo spazio utilizzabile per il disegnare riquadri

                    if (FascicleRenderer.Fascicolo.IsAVType == false)
                    {
                        // Items[0] is the box and Items[1] the letter label, in the order DrawBox
                        // adds them; the letter overflows when wider than the box or taller than
                        // the box plus 3.5 units of tolerance.
                        if ((group.Items[0].Width < group.Items[1].Width) || (group.Items[0].Height < group.Items[1].Height - 3.5f))
                        {
                            if (ingombro == false)
                            {
                                ingombro = true;
                                tipoIngombro = 'I'; // Ingombro maggiore su INDICE
                            }
                        }
                    }
                    else //Nei fascicoli di avviso il riquadro è più grosso perciò effettuo un controllo più stringente
                    {
                        // Notice-type boxes are only 4 units high, and the height tolerance here
                        // is 2.2.
                        if ((group.Items[0].Width < group.Items[1].Width) || (group.Items[0].Height < group.Items[1].Height - 2.2f))
                        {
                            if (ingombro == false)
                            {
                                ingombro = true;
                                tipoIngombro = 'I'; // Ingombro maggiore su INDICE
                            }
                        }
                    }
                    // Every letter box after the first gets an extra 5 units above it.
                    line.OffsetLocation = j > 0 ? new PointF(0, 5) : PointF.Empty;
                    // Reads the following line's height; a placeholder is always followed by its
                    // letter's locality text, so i+1 exists.
                    line.OffestSize = new SizeF(0, lines[i + 1].Line.Height);
                    // The placeholder's content is replaced by the box group, which keeps the
                    // line's position.
                    line.Line = group;
                    j++;
                }
            }
        }

        /// <summary>
        /// Disegna la gabbia attorno alla lettera
        /// </summary>
        private AbstractGroup DrawBox(string text, PointF location, SizeF colSize)
        {
            // Returns a group of a rounded rectangle and a letter label. The regular case uses a
            // 9x6 box with the letter centered in both directions. Notice-type fascicles use a
            // full-column-width box 4 units high with the letter centered vertically and then
            // shifted 5 units right. The group spans the column width and is the box height plus 2
            // tall, e.g. 6 + 2 = 8 in the regular case.
            AbstractGroup group = new AbstractGroup();

            AbstractLabel textBox = new AbstractLabel();
            AbstractComponent box = null;
            Border border = new Border(16);
            if (!FascicleRenderer.Fascicolo.IsAVType)
            {
                box = RenderComponentUtils.CreateRectangleByPageInfo(FascicleRenderer.Fascicolo, indexPageInfo,
                                                                           new RectangleF(0, 0, 9, 6),
                                                                           indexPageInfo.BandColor,
                                                                           border, FadeDirection.None);
                box.Radius = 0.2F;

                textBox = new AbstractLabel(text, new FontStyleInfo(indexPageInfo.SectionIndexFont));
                textBox.FontStyle.ForegroundColor = indexPageInfo.SectionIndexFontColor;
                textBox.Size = TextUtils.MeasureWord(textBox.Font, textBox.Text);

                CenterInBox(textBox, new RectangleF(box.Location, box.Size), true, true);
            }
            else //Se sono un Avviso disegno il riquadro colorato più grande e sistemo sulla parte a sinistra
            {
                box = RenderComponentUtils.CreateRectangleByPageInfo(FascicleRenderer.Fascicolo, indexPageInfo,
                                                                            new RectangleF(0, 0, colSize.Width, 4),
                                                                            indexPageInfo.BandColor,
                                                                            border, FadeDirection.None);
                box.Radius = 1.5f;

                textBox = new AbstractLabel(text, new FontStyleInfo(indexPageInfo.SectionIndexFont));
                textBox.FontStyle.ForegroundColor = indexPageInfo.SectionIndexFontColor;
                textBox.Size = TextUtils.MeasureWord(textBox.Font, textBox.Text);

                CenterInBox(textBox, new RectangleF(box.Location, box.Size), true, false);

                textBox.Location = new PointF(textBox.Location.X + 5, textBox.Location.Y);
            }
            // The box must be added before the label, since DrawAlphabeticBox reads Items[0] as
            // the box and Items[1] as the text.
            group.Add(box);
            group.Add(textBox);

            group.Size = new SizeF(colSize.Width, box.Height + 2);
            group.Location = new PointF(location.X, location.Y);

            return group;
        }

        #endregion
    }
}
