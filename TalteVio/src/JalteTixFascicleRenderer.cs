/*
 * Lays out the pages of a train-timetable fascicle and builds the specialised sub-renderers for
 * localities, notes, tables, train headers and times. The factory overrides hand each sub-renderer
 * this instance, so they share its fascicle settings. Before layout, SetupTrainTable marks certain
 * trains with a service symbol. Each table is then placed on a page by RenderFascicleLayout, which
 * calls RenderPage to walk the left or right page template and position the notes, table,
 * description, direction, id and page number groups. When multi-table pages are on, several tables
 * stack on one page. RenderEditorialPage draws a coloured band, a rotated title and a page number
 * from a separate template section.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using FascicleRenderer;
using FascicleRenderer.Renderers.Table;
using TalteVio.Renderers.Locality;
using TalteVio.Renderers.Table;
using TalteVio.Renderers.Train;
using TalteVio.Renderers.Notes;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using RendererLib.Renderers.Interfaces;
using RendererLib.Renderers.Notes;
using RendererLib.Renderers.Times;
using RendererLib.Template;
using RendererLib.Utils;
using Velberel.TrainTable.Model.Activators;
using Velberel.Utils.Fonts;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Utils;


namespace TalteVio
{
    /// <summary>
    /// Fascicle renderer that swaps in its own sub-renderers and overrides the page-count,
    /// page-layout and editorial-page steps. Pages are laid out in one vertical coordinate space:
    /// page n starts at n times the fascicle height.
    /// </summary>
    public class JalteTixFascicleRenderer : FascicleRenderer.FascicleRenderer
    {
        /// <summary>
        /// Character inserted as the text of the service symbol added in SetupTrainTable. It is
        /// drawn with the FONTNAME_TRAINSERVICES font.
        /// </summary>
        private const char EXPRESS_EXTRA_SERVICE = 'd';
        /// <summary>
        /// Font name passed to FontManager for the inserted service symbol. The font size follows
        /// the fascicle's table font.
        /// </summary>
        private const string FONTNAME_TRAINSERVICES = "infotln";
        /// <summary>
        /// Latch for the oversized-title warning in RenderEditorialPage. Nothing in this class
        /// clears it, so the message box appears at most once per renderer instance, however many
        /// editorial pages are drawn.
        /// </summary>
        private bool alertIngombro = false;

        public JalteTixFascicleRenderer()
        {
        }

        /// <summary>
        /// Creazione del LocalityColumnRenderer
        /// </summary>
        public override RendererLib.Renderers.Interfaces.ILocalityColumnRenderer CreateLocalityColumnRenderer(Quadro table)
        {
            // Only the table's locality list is passed, not the whole table.
            return new JalteTixLocalityColumnRenderer(this, table.Localities);
        }

        /// <summary>
        /// Creazione di LocalityHeaderRenderer
        /// </summary>
        public override RendererLib.Renderers.Interfaces.ILocalityHeaderRenderer CreateLocalityHeaderRenderer(Quadro table)
        {
            // Every factory below follows the same pattern. It passes this renderer as the first
            // argument, so the created renderer can read the shared fascicle settings and fonts.
            return new JalteTixLocalityHeaderRenderer(this, table);
        }

        /// <summary>
        /// Creazione del LocalityRenderer
        /// </summary>
        /// <param name="locality">La località di cui fare la renderizzazione</param>
        public override RendererLib.Renderers.Interfaces.ILocalityRenderer CreateLocalityRenderer(TrenoLocalita locality)
        {
            // One locality renderer is created for each TrenoLocalita, so this is called once per
            // row rather than once per table.
            return new JalteTixLocalityRenderer(this, locality);
        }

        /// <summary>
        /// Creazione del NoteColumnRenderer
        /// </summary>
        /// <param name="tableNotes">Note della tabella</param>
        /// <param name="trainNotes">Note dei treni</param>
        /// <param name="trainTimeNotes">Note degli orari</param>
        public override RendererLib.Renderers.Interfaces.INotesColumnRenderer CreateNotesColumnRenderer(List<Velberel.TrainTable.Model.Note> tableNotes, List<Velberel.TrainTable.Model.Note> trainNotes, List<Velberel.TrainTable.Model.Note> trainTimeNotes)
        {
            // The three note lists stay separate here: table notes, train notes and time notes.
            return new JalteTixNotesColumnRenderer(this, tableNotes, trainNotes, trainTimeNotes);
        }

        /// <summary>
        /// Creazione di NoteRenderer
        /// </summary>
        /// <param name="renderData">I dati relativi alla nota</param>
        public override RendererLib.Renderers.Interfaces.INoteRenderer CreateNoteRenderer(RenderData renderData)
        {
            // Builds the renderer for a single note from its RenderData.
            return new JalteTixNoteRenderer(this, renderData);
        }

        /// <summary>
        /// Creazione del TableBackgroundRenderer
        /// </summary>
        public override RendererLib.Renderers.Interfaces.ITableBackgroundRenderer CreateTableBackgroundRenderer(Quadro table)
        {
            // Creates the background group, which RenderPage later places at the train-header
            // height inside the table group.
            return new JalteTixTableBackgroundRenderer(this, table);
        }

        /// <summary>
        /// Creazione di TableDescriptionRenderer
        /// </summary>
        public override RendererLib.Renderers.Interfaces.ITableDescriptionRenderer CreateTableDescriptionRenderer(Quadro table)
        {
            // RenderPage casts the result of this method to JalteTixTableDescriptionRenderer. An
            // override that returns another type would break that cast.
            return new JalteTixTableDescriptionRenderer(this, table);
        }

        /// <summary>
        /// Creazione di TableDirectionRenderer
        /// </summary>
        public override RendererLib.Renderers.Interfaces.ITableDirectionRenderer CreateTableDirectionRenderer(Quadro table, Quadro reversedTable)
        {
            // Takes the table and its reversed counterpart. RenderPage passes
            // pageComponents.ReversedTable and casts the result back to
            // JalteTixTableDirectionRenderer.
            return new JalteTixTableDirectionRenderer(this, table, reversedTable);
        }

        /// <summary>
        /// Creazione di TableIdRenderer
        /// </summary>
        public override RendererLib.Renderers.Interfaces.ITableIdRenderer CreateTableIdRenderer(Quadro table)
        {
            // RenderPage casts this result to JalteTixTableIdRenderer and then sets TemplateObj on
            // it, so the concrete type matters here.
            return new JalteTixTableIdRenderer(this, table);
        }   

        /// <summary>
        /// Creazione di TrainGroupHeaderRenderer
        /// </summary>
        /// <param name="trainTables">I quadri di diversi treni e dei quali bisogna fare la renderizzazione</param>
        /// <param name="trainTimeColumns">Le colonne contenenti le informazioni relative agli orari dei treni</param>
        public override RendererLib.Renderers.Interfaces.ITrainGroupHeaderRenderer CreateTrainColumnsHeaders(TrenoQuadro[] trainTables, ReportFramework.Engine.Abstraction.Layouts.AbstractGroup[] trainTimeColumns)
        {
            // The train tables and the time column groups are passed as parallel arrays to the
            // group header renderer.
            return new JalteTixTrainGroupHeaderRenderer(this, trainTables, trainTimeColumns);
        }

        /// <summary>
        /// Creazione di TrainHeaderColumnRenderer
        /// </summary>
        public override RendererLib.Renderers.Interfaces.ITrainHeaderColumnRenderer CreateTrainHeaderColumnRenderer(TrenoQuadro trainTable)
        {
            // Builds the header column renderer for a single train's table.
            return new JalteTixTrainHeaderColumnRenderer(this, trainTable);
        }

        /// <summary>
        /// Creazione di TrainHeaderRenderer
        /// </summary>
        public override RendererLib.Renderers.Interfaces.ITrainHeaderRenderer CreateTrainHeaderRenderer(TrenoQuadro trainTable)
        {
            // Builds the header renderer for a single train's table.
            return new JalteTixTrainHeaderRenderer(this, trainTable);
        }

        /// <summary>
        /// Creazione di TrainTimeColumnRenderer
        /// </summary>
        /// <param name="trainTable">Il quadro del treno di riferimento per gli orari</param>
        public override RendererLib.Renderers.Interfaces.ITrainTimeColumnRenderer CreateTrainTimeColumnRenderer(TrenoQuadro trainTable)
        {
            // Builds the time column renderer for a single train's table.
            return new JalteTixTrainTimeColumnRenderer(this, trainTable);
        }

        /// <summary>
        /// Creazione di TrainTimeRenderer
        /// </summary>
        /// <param name="trainTable">Il quadro del treno a cui tali orari si riferiscono</param>
        /// <param name="time">L'orario</param>
        /// <param name="timeComponents">I componenti dell'orario</param>
        public override RendererLib.Renderers.Interfaces.ITrainTimeRenderer CreateTrainTimeRenderer(TrenoQuadro trainTable, Orario time, TimeComponents timeComponents)
        {
            // Builds the renderer for one time cell. It receives the train table, the time value
            // and the already split TimeComponents.
            return new JalteTixTrainTimeRenderer(this, trainTable, time, timeComponents);
        }

        /// <summary>
        /// Changes the model in place before rendering. Every train table gets StarFormat cleared.
        /// Trains whose Type is "MXP" and whose Company is "TN" get a Simbolo inserted at the front
        /// of their Services list. Each call inserts again, so running this twice on the same table
        /// adds the symbol twice.
        /// </summary>
        protected override void SetupTrainTable(Quadro table)
        {
            //In modo di compattare il default layout, aggiungo il simbolo nella struttura per rappresentarlo
            //nella tabella. Questo potrebbe causare problemi nell' inversione dei quadri, che però non influisce
            //sul nord.
            Font ft = FontManager.Instance.GetFont(FONTNAME_TRAINSERVICES, this.fascicle.AllTableFont.Size, FontStyle.Regular);

            // The delegate runs once for each TrenoQuadro in table.TrainTables. The font object ft
            // is created once, before this call, and shared by every inserted symbol.
            new Parallel<TrenoQuadro>(true).Foreach(table.TrainTables, delegate(TrenoQuadro trainTable)
            {
                // Cleared for every train, whatever its type or company.
                trainTable.StarFormat = false;

                // Both comparisons are exact string matches through Equals. A null Type or Company
                // on a train table would throw here.
                if (trainTable.Type.Equals("MXP") && trainTable.Company.Equals("TN"))
                {
                    Simbolo serviceEn = new Simbolo(JalteTixFascicleRenderer.EXPRESS_EXTRA_SERVICE.ToString(), ft);
                    // Inserting at index 0 makes the symbol the first service of the train, ahead
                    // of any existing ones.
                    trainTable.Services.Insert(0, serviceEn);
                }
            });
        }

        /// <summary>
        /// Returns how many tables fit on one page, at least 1. It always sets needNewPage to true.
        /// Without multi-table pages the answer is 1.
        /// </summary>
        protected override int CalculateNumberOfTablesPage(Quadro table, float tableWidth, float tableHeight, bool isSameTableBefore, AbstractGroup[] notes, ref bool needNewPage)
        {
            needNewPage = true;

            float y = 0;
            if (table.EnableMultiTablePage)
            {
                // The Table template is read from the left or right template set, depending on the
                // side of the current page.
                List<TemplateObject> template = this.IsPageLeft(currentPage) ? this.leftTemplateObjs : this.rightTemplateObjs;
                TemplateObject templateTable = TemplateObject.FindById(template, "Table");
                // Vertical offset of the table area in the template, measured from the top of the
                // page.
                float tableY = templateTable.EvaluateY(template);

                // Reserves the height of the first notes group, so notes[0] must exist when
                // multi-table pages are enabled.
                y = notes[0].Height;
                // One table row takes the table height, a 1.2 gap and the template offset again.
                // Example: tableHeight 50 and tableY 30 give 81.2.
                float rowWidth = tableHeight + 1.2F + tableY;
                // Example: fascicle height 297, notes height 20 and tableY 30 leave 247, and 247 /
                // 81.2 = 3.04, which truncates to 3. Math.Max keeps the result at 1 when even one
                // row does not fit.
                int maxTablesPerPage = Math.Max(1, (int)((this.fascicle.Height - y - tableY) / rowWidth));
                return maxTablesPerPage;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Positions one rendered table page and appends its group to pageComponentList. The first
        /// table, or any table without multi-table pages, takes the else branch and gets a full
        /// page of its own. Later tables with multi-table pages may be stacked below the previous
        /// group on the same page. needNewPage and isSameTableAsBefore decide whether to start a
        /// page and whether headers and notes are drawn again.
        /// </summary>
        protected override void RenderFascicleLayout(FasciclePageComponents pageComponents, bool isSameTableAsBefore, bool isCompressed)
        {
            bool needNewPage = pageComponents.NeedNewPage;

            // renderedTableCount > 0 sends the very first table of the fascicle to the single-page
            // branch, even when the table allows several per page.
            if (pageComponents.Table.EnableMultiTablePage && this.renderedTableCount > 0)
            {
                this.renderedTableCount++;
                float y = 0;
                float lh = 0;
                if (isSameTableAsBefore)
                {
                    // A continuation of the same table starts 0.4 below the lowest content on the
                    // current page.
                    y = this.FindPageLastY(isSameTableAsBefore) + 0.4F;
                }
                else
                {
                    // A different table starts 0.4 below the last table group carrying this page
                    // group name.
                    y = this.FindLastTableY(pageComponents.PageGroupName) + 0.4F;
                }
                TemplateObject notesRow = TemplateObject.FindById(this.leftTemplateObjs, "Notes");
                string typeNotes = notesRow.GetExtendedAttributeSafe("direction");
                // The Notes template's "direction" attribute picks the layout. "Horizontal" means
                // notes are drawn under each table; any other value uses the separate
                // extended-notes area.
                bool extendedNotes = typeNotes == "Horizontal";
                // Locality column and header heights plus the extended notes, Notes[1]. Notes must
                // hold at least two groups here.
                float columnAndNotesHeight = pageComponents.LocalitiesColumn.Height + pageComponents.LocalitiesHeader.Height + pageComponents.Notes[1].Height;
                float firstNotesHeight = pageComponents.Notes[0].Height;
                if (extendedNotes)
                {
                    List<TemplateObject> template = this.IsPageLeft(currentPage) ? this.leftTemplateObjs : this.rightTemplateObjs;
                    TemplateObject templateTable = TemplateObject.FindById(template, "Table");
                    float tableY = templateTable.EvaluateY(this.leftTemplateObjs);
                    // For a continuation, the next group is placed under the previous page group's
                    // notes. A real "Note" group is preferred over a "FakeNote" placeholder.
                    if (isSameTableAsBefore && pageComponentList.Count > 0)
                    {
                        AbstractGroup tableGroup = (AbstractGroup)pageComponentList[pageComponentList.Count - 1];
                        AbstractComponent aGroup = tableGroup.FindByName("Note");
                        AbstractComponent noAGroup = tableGroup.FindByName("FakeNote");
                        if (aGroup != null)
                        {
                            // Group offsets are relative to their parent, so the parent Y is added
                            // to get the absolute bottom of the notes.
                            y = tableGroup.Y + aGroup.Y + aGroup.Height;
                        }
                        else if (noAGroup != null)
                        {
                            // A FakeNote is a clone of the notes group added further down in this
                            // method. It only marks where those notes end.
                            y = tableGroup.Y + noAGroup.Y + noAGroup.Height;
                            // The placeholder is taken out of the earlier group once its bottom
                            // has been read, so it appears in only one page group at a time.
                            tableGroup.Items.Remove(noAGroup);
                        }
                    }
                }
                else
                {
                    if (!isSameTableAsBefore)
                    {
                        // Height reserved for a new table: the larger of columns plus extended
                        // notes, or first notes plus the locality header.
                        lh = Math.Max(columnAndNotesHeight, firstNotesHeight + pageComponents.LocalitiesHeader.Height);
                    }
                    TemplateObject templateTable = TemplateObject.FindById(this.leftTemplateObjs, "Table");
                    float tableY = templateTable.EvaluateY(this.leftTemplateObjs);
                    if (pageComponentList.Count > 0)
                    {
                        AbstractGroup tableGroup = (AbstractGroup)pageComponentList[pageComponentList.Count - 1];
                        // Looks up the extended-notes group of this page group. If it has height,
                        // the later continuation step treats the notes as present even in the
                        // non-horizontal layout.
                        AbstractComponent aGroup = this.GetExtraNotesGroup(pageComponents.PageGroupName, "NoteExtra");
                        AbstractComponent noAGroup = tableGroup.FindByName("FakeNote");
                        if (aGroup != null)
                        {
                            extendedNotes = aGroup.Height > 0;
                        }
                        if (noAGroup != null)
                        {
                            // Continues below the FakeNote left by the previous call, in absolute
                            // coordinates.
                            y = tableGroup.Y + noAGroup.Y + noAGroup.Height;
                        }
                    }
                }
                float pageHeight = this.fascicle.Height;
                TemplateObject templatePageNumber = TemplateObject.FindById(this.leftTemplateObjs, "PageNumber");
                // The page-height value is replaced by the vertical position of the PageNumber
                // template object.
                pageHeight = templatePageNumber.EvaluateY(this.leftTemplateObjs);
                AbstractGroup pageGroup = null;
                // Absolute top of the current page in the stacked coordinate space.
                float pageY = currentPage * this.fascicle.Height;
                if (!isSameTableAsBefore)
                {
                    // A different table always starts a new page, even if the caller allowed
                    // sharing.
                    needNewPage = true;
                }
                // Page index of the group being rendered. When sharing the page, currentPage has
                // already been advanced past it, hence the minus 1. The arithmetic is unsigned, so
                // currentPage is expected to be at least 1 on that path.
                uint previousPage = this.fakePage + (uint)(needNewPage ? this.currentPage : this.currentPage - 1);
                bool showPageNumber = this.fascicle.ShowPageNumber;
                if (!needNewPage)
                {
                    // RenderPage draws the page number only when fascicle.ShowPageNumber is set.
                    // It is switched off here so a table added to an existing page draws no second
                    // number, then restored below.
                    this.fascicle.ShowPageNumber = false;
                }
                // Example: fakePage 0, currentPage 3, sharing the page gives previousPage 2. With
                // FirstPageNumber 1 and noTablePage 0, PageNr is 3.
                pageComponents.PageNr = previousPage + (uint)this.fascicle.FirstPageNumber - this.noTablePage;
                // On a new page the table is drawn in full, with notes, description and headers.
                // Only a shared page passes the caller's isSameTableAsBefore flag through.
                pageGroup = this.RenderPage(pageComponents, needNewPage ? false : isSameTableAsBefore, isCompressed, this.IsPageLeft(previousPage));
                if (needNewPage)
                {
                    // The earlier page's table positions are adjusted before the page counter
                    // moves on, so this runs only when a page is finished.
                    this.AdjustLastPageTableLocations();
                    // The new group starts at the top of its page, whatever offset was worked out
                    // above.
                    y = pageY;
                    this.currentPage++;
                }
                else if (isSameTableAsBefore)
                {
                    // For a continuation with notes under the table, the notes group is moved
                    // below the newly rendered table. A clone named FakeNote is added so the next
                    // call can find where these notes end.
                    if (extendedNotes)
                    {
                        AbstractComponent contentGroup = null;
                        AbstractGroup tableGroup = (AbstractGroup)pageComponentList[pageComponentList.Count - 1];
                        contentGroup = this.GetExtraNotesGroup(pageComponents.PageGroupName, "Note");
                        AbstractComponent row = pageGroup.FindByName("Table");
                        // Bottom of the new table inside its page group.
                        float nY = row.Y + row.Height;
                        y = this.FindPageLastY(isSameTableAsBefore) + 0.4F;
                        if (contentGroup != null)
                        {
                            // Subtracts previousPage times the page height to turn the absolute y
                            // into a page-relative one, then adds the table bottom and a 0.4 gap.
                            contentGroup.Location = new PointF(contentGroup.X, y - previousPage * this.fascicle.Height + nY + 0.4F);
                            AbstractGroup fakeAGroup = (AbstractGroup)contentGroup.Clone();
                            fakeAGroup.Name = "FakeNote";
                            pageGroup.Add(fakeAGroup);
                        }
                    }
                }
                if (!needNewPage)
                {
                    // Restores the page-number setting switched off above, so later pages are
                    // numbered again.
                    this.fascicle.ShowPageNumber = showPageNumber;
                }
                // The whole page group is positioned absolutely. Its children were laid out
                // relative to this origin by RenderPage.
                pageGroup.Location = new PointF(0, y);
                this.pageComponentList.Add(pageGroup);
            }
            else
            {
                // Single-table page: the counter still counts tables, so later calls know the
                // first table is done.
                this.renderedTableCount++;
                float pageY = this.currentPage * this.fascicle.Height;
                // Page index including the leading pages counted by fakePage. The printed number
                // then adds FirstPageNumber and removes the noTablePage pages.
                uint pageNumber = this.fakePage + this.currentPage;
                pageComponents.PageNr = pageNumber + (uint)this.fascicle.FirstPageNumber - this.noTablePage;
                // Sharing is always false here, so notes, description, direction and id are all
                // drawn.
                AbstractGroup pageGroup = this.RenderPage(pageComponents, false, isCompressed, this.IsPageLeft(pageNumber));
                this.currentPage++;
                if (this.CenterImage)
                {
                    this.CalculateGroupHeight(pageGroup);
                    // Centres the page content vertically. Example: page 2 of height 297 with a
                    // group 200 high gives pageY 594 and y = 594 + 48.5 = 642.5.
                    float y = pageY + (this.fascicle.Height - this.CalculateGroupHeight(pageGroup)) / 2;
                    pageGroup.Location = new PointF(0, y);
                }
                else
                {
                    pageGroup.Location = new PointF(0, pageY);
                }
                this.pageComponentList.Add(pageGroup);
            }
        }

        /// <summary>
        /// Builds one page group by walking the left or right template objects in list order and
        /// placing each component at the template's evaluated position. It tracks a bounding box of
        /// the placed objects, leaving out the page number, and uses it as the group size. Sizes
        /// measured for each object are written back onto its TemplateObject.
        /// </summary>
        protected override AbstractGroup RenderPage(FasciclePageComponents pageComponents, bool isSameTableAsBefore, bool isCompressed, bool isLeft)
        {
            AbstractGroup pageGroup = new AbstractGroup();
            pageGroup.Name = pageComponents.PageGroupName;

            // Minimums start at float.MaxValue and maximums at 0, so the first placed object sets
            // the minimum. Coordinates are assumed non-negative for the maximum.
            float minX = float.MaxValue;
            float maxX = 0;
            float minY = float.MaxValue;
            float maxY = 0;

            List<TemplateObject> templateObjs = this.GetTemplateObjects(isLeft);

            templateObjs.ForEach(delegate(TemplateObject templateObject)
                                     {
                                         float y = templateObject.EvaluateY(templateObjs);
                                         float x = templateObject.EvaluateX(templateObjs);

                                         // Evaluates the "max-width" expression against the list
                                         // before any object type needs it. The result is not kept
                                         // here.
                                         if (templateObject.ExistExtendedAttribute("max-width"))
                                         {
                                             templateObject.EvalExtendedAttributes(templateObjs, "max-width");
                                         }

                                         // The page number does not count toward the page group's
                                         // size.
                                         if (templateObject.GetObjectType() != TemplateObject.ObjectType.PageNumber)
                                         {
                                             minX = Math.Min(minX, x);
                                             maxX = Math.Max(maxX, x);
                                             minY = Math.Min(minY, y);
                                             maxY = Math.Max(maxY, y);
                                         }

                                         switch (templateObject.GetObjectType())
                                         {
                                             case TemplateObject.ObjectType.Notes:
                                                 // Notes, extended notes, description, direction and
                                                 // id are skipped for a continuation of the same
                                                 // table. Only the table and page number are drawn
                                                 // again.
                                                 if (isSameTableAsBefore)
                                                 {
                                                     break;
                                                 }
                                                 AbstractGroup notesGroup = pageComponents.Notes[0];
                                                 notesGroup.Name = "Note";
                                                 // The notes align with the table's left edge, so a
                                                 // "Table" object must come earlier in the template
                                                 // list than "Notes".
                                                 float tableX = pageGroup.FindByName("Table").X;
                                                 notesGroup.Location = new PointF(tableX, y);
                                                 pageGroup.Add(notesGroup);
                                                 // The notes' right and bottom edges extend the
                                                 // bounding box.
                                                 float notesX = tableX + notesGroup.Width;
                                                 float notesY = y + notesGroup.Height;
                                                 minX = Math.Min(minX, notesX);
                                                 maxX = Math.Max(maxX, notesX);
                                                 minY = Math.Min(minY, notesY);
                                                 maxY = Math.Max(maxY, notesY);
                                                 // The measured size goes back onto the template
                                                 // object, which is part of the list used to evaluate
                                                 // the positions of other objects.
                                                 templateObject.Width = notesGroup.Width;
                                                 templateObject.Height = notesGroup.Height;
                                                 break;

                                             case TemplateObject.ObjectType.ExtendedNotes:
                                                 if (isSameTableAsBefore)
                                                 {
                                                     break;
                                                 }
                                                 AbstractGroup notesExtraGroup = pageComponents.Notes[1];
                                                 // Named "NoteExtra" so RenderFascicleLayout can find
                                                 // it through GetExtraNotesGroup on later calls.
                                                 notesExtraGroup.Name = "NoteExtra";
                                                 notesExtraGroup.Location = new PointF(x, y);
                                                 pageGroup.Add(notesExtraGroup);
                                                 float notesExtraX = x + notesExtraGroup.Width;
                                                 float notesExtraY = y + notesExtraGroup.Height;
                                                 minX = Math.Min(minX, notesExtraX);
                                                 maxX = Math.Max(maxX, notesExtraX);
                                                 minY = Math.Min(minY, notesExtraY);
                                                 maxY = Math.Max(maxY, notesExtraY);
                                                 templateObject.Width = notesExtraGroup.Width;
                                                 templateObject.Height = notesExtraGroup.Height;
                                                 break;

                                             case TemplateObject.ObjectType.Table:
                                                 // Full table height: the locality column plus the
                                                 // train header row above it.
                                                 float tableHeight = pageComponents.LocalitiesColumn.Height + pageComponents.TrainHeaders.Height;

                                                 float tableHeaders = pageComponents.TrainHeaders.Height;
                                                 float pageWidth = 0;

                                                 // The bounding box uses the position before the
                                                 // overflow adjustment below.
                                                 minY = Math.Min(minY, y + tableHeight);
                                                 maxY = Math.Max(maxY, y + tableHeight);

                                                 AbstractGroup tableGroup = new AbstractGroup();
                                                 tableGroup.Location = new PointF(x, y);

                                                 // il quadro esce di poco dal foglio: si sposta in alto, lasciando 2.5 di spazio in aggiunta
                                                 while (y > 1 && y + tableHeight + 2.5F > this.fascicle.Height)
                                                 {
                                                     y -= (y > 1 ? 1 : 0.1F);
                                                     tableGroup.Location = new PointF(x, y);
                                                 }

                                                 // Still too tall after moving up: a TableTooLarge
                                                 // warning is recorded with the table and page
                                                 // number, and rendering carries on.
                                                 if (y + tableHeight > this.fascicle.Height)
                                                 {
                                                     this.WarningManager.AddWarning(RendererLib.Warnings.RenderWarningType.TableTooLarge, pageComponents.Table, (int)pageComponents.PageNr, string.Format("Quadro {0} oltre la dimensione del Fascicolo", pageComponents.Table.PrintTableNumber));
                                                 }

                                                 tableGroup.Name = "Table";

                                                 // The compressed layout puts forward trains on the
                                                 // left, the locality column in the middle and
                                                 // reversed trains on the right. Width is the sum of
                                                 // all three parts.
                                                 if (isCompressed)
                                                 {
                                                     pageWidth = pageComponents.LocalitiesColumn.Width + pageComponents.TrainHeaders.Width + pageComponents.TrainReversedHeaders.Width;
                                                     float maxTableX = this.MaxTableWidth - pageComponents.LocalitiesColumn.Width;
                                                     // Centres the table in the space before
                                                     // MaxTableWidth minus the locality column, never
                                                     // moving it left of x. Example: maxTableX 160, x 10
                                                     // and pageWidth 100 give 10 + max(0, 75 - 50) = 35.
                                                     tableGroup.Location = new PointF(x + Math.Max(0f, (maxTableX - x) / 2 - pageWidth / 2), y);

                                                     float nextX = 0;
                                                     // Background and time columns start below the header
                                                     // row. Headers sit at y 0 inside the table group.
                                                     pageComponents.TableBgGroup.Location = new PointF(0, tableHeaders);
                                                     tableGroup.Add(pageComponents.TableBgGroup);

                                                     pageComponents.TrainHeaders.Location = new PointF(nextX, 0);
                                                     tableGroup.Add(pageComponents.TrainHeaders);

                                                     // Time columns are placed left to right. nextX grows
                                                     // by each column's width, so the locality column
                                                     // lands right after the last forward train.
                                                     foreach (AbstractGroup pageComponent in pageComponents.TrainTimeColumns)
                                                     {
                                                         pageComponent.Location = new PointF(nextX, tableHeaders);
                                                         tableGroup.Add(pageComponent);
                                                         nextX += pageComponent.Width;
                                                     }

                                                     pageComponents.LocalitiesColumn.Location = new PointF(nextX, tableHeaders);
                                                     tableGroup.Add(pageComponents.LocalitiesColumn);

                                                     pageComponents.LocalitiesHeader.Location = new PointF(nextX, 0);
                                                     tableGroup.Add(pageComponents.LocalitiesHeader);

                                                     // Skips over the locality column so the reversed
                                                     // headers and columns start to its right.
                                                     nextX += pageComponents.LocalitiesColumn.Width;

                                                     pageComponents.TrainReversedHeaders.Location = new PointF(nextX, 0);
                                                     tableGroup.Add(pageComponents.TrainReversedHeaders);

                                                     foreach (AbstractGroup pageComponent in pageComponents.TrainTimeReversedColumns)
                                                     {
                                                         pageComponent.Location = new PointF(nextX, tableHeaders);
                                                         tableGroup.Add(pageComponent);
                                                         nextX += pageComponent.Width;
                                                     }
                                                 }
                                                 else
                                                 {
                                                     // The normal layout has the locality column at x 0,
                                                     // with train headers and time columns starting at
                                                     // its width.
                                                     float tableImageWidthF = pageComponents.LocalitiesColumn.Width;
                                                     pageWidth = pageComponents.LocalitiesColumn.Width + pageComponents.TrainHeaders.Width;

                                                     // The table width, relative to 0, also extends the
                                                     // bounding box.
                                                     minX = Math.Min(minX, pageWidth);
                                                     maxX = Math.Max(maxX, pageWidth);

                                                     pageComponents.TableBgGroup.Location = new PointF(0, tableHeaders);
                                                     tableGroup.Add(pageComponents.TableBgGroup);

                                                     pageComponents.LocalitiesColumn.Location = new PointF(0, tableHeaders);
                                                     tableGroup.Add(pageComponents.LocalitiesColumn);

                                                     pageComponents.LocalitiesHeader.Location = new PointF(0, 0);
                                                     tableGroup.Add(pageComponents.LocalitiesHeader);

                                                     pageComponents.TrainHeaders.Location = new PointF(tableImageWidthF, 0);
                                                     tableGroup.Add(pageComponents.TrainHeaders);

                                                     foreach (AbstractGroup pageComponent in pageComponents.TrainTimeColumns)
                                                     {
                                                         // Each time column follows the previous one, so
                                                         // tableImageWidthF ends at the right edge of the
                                                         // last column.
                                                         pageComponent.Location = new PointF(tableImageWidthF, tableHeaders);
                                                         tableGroup.Add(pageComponent);
                                                         tableImageWidthF += pageComponent.Width;
                                                     }
                                                 }

                                                 // Stores the table's size on the template and on the
                                                 // group, so objects later in the list can be placed
                                                 // relative to it.
                                                 templateObject.Height = tableHeight;
                                                 templateObject.Width = pageWidth;
                                                 tableGroup.Size = new SizeF(pageWidth, tableHeight);

                                                 pageGroup.Add(tableGroup);
                                                 break;

                                             case TemplateObject.ObjectType.Description:
                                                 if (isSameTableAsBefore)
                                                 {
                                                     break;
                                                 }
                                                 // The description is confined to a rectangle from
                                                 // the template's "max-width" and "max-height"
                                                 // attributes.
                                                 float descMaxHeight = templateObject.EvalExtendedAttributesSafe(templateObjs, "max-height");
                                                 float descMaxWidth = templateObject.EvalExtendedAttributesSafe(templateObjs, "max-width");
                                                 RectangleF descRectangle = new RectangleF(x, y, descMaxWidth, descMaxHeight);
                                                 // The concrete renderer type is needed for Render
                                                 // with a rectangle and for MakeGroup.
                                                 JalteTixTableDescriptionRenderer descRenderer = (JalteTixTableDescriptionRenderer)this.CreateTableDescriptionRenderer(pageComponents.Table);
                                                 descRenderer.Render(descRectangle);
                                                 AbstractGroup descGroup = descRenderer.MakeGroup();
                                                 // The measured description size is written back to
                                                 // the template before its items are added.
                                                 templateObject.Height = descGroup.Height;
                                                 templateObject.Width = descGroup.Width;
                                                 //XXX: Not a so elegant solution, I know. But Advanced Text Renderer doesn't properly embed its elements in a group and since it's not a group we can't group it ourselves...
                                                 pageGroup.AddRange(descGroup.Items);
                                                 break;

                                             case TemplateObject.ObjectType.Direction:
                                                 if (isSameTableAsBefore)
                                                 {
                                                     break;
                                                 }
                                                 FascicleRenderer.Renderers.Table.TableDirectionRenderer dirRenderer = (JalteTixTableDirectionRenderer)this.CreateTableDirectionRenderer(pageComponents.Table, pageComponents.ReversedTable);
                                                 // The direction renderer takes only a point and the
                                                 // compressed flag. Its size comes from what it
                                                 // renders.
                                                 dirRenderer.Render(new PointF(x, y), isCompressed);
                                                 AbstractGroup dirGroup = dirRenderer.MakeGroup();
                                                 templateObject.Height = dirGroup.Height;
                                                 templateObject.Width = dirGroup.Width;
                                                 //XXX: Not a so elegant solution, I know. But Advanced Text Renderer doesn't properly embed its elements in a group and since it's not a group we can't group it ourselves...
                                                 pageGroup.AddRange(dirGroup.Items);
                                                 break;

                                             case TemplateObject.ObjectType.Id:
                                                 if (isSameTableAsBefore)
                                                 {
                                                     break;
                                                 }

                                                 float idMaxHeight = templateObject.EvalExtendedAttributesSafe(templateObjs, "max-height");
                                                 float idMaxWidth = templateObject.EvalExtendedAttributesSafe(templateObjs, "max-width");

                                                 RectangleF idRect = new RectangleF(x, y, idMaxWidth, idMaxHeight);

                                                 JalteTixTableIdRenderer idRenderer = (JalteTixTableIdRenderer)this.CreateTableIdRenderer(pageComponents.Table);
                                                 // Unlike the description, the id renderer is given
                                                 // its template object before rendering.
                                                 idRenderer.TemplateObj = templateObject;
                                                 idRenderer.Render(idRect);
                                                 AbstractGroup idGroup = idRenderer.MakeGroup();
                                                 templateObject.Height = idGroup.Height;
                                                 templateObject.Width = idGroup.Width;
                                                 //XXX: Not a so elegant solution, I know. But Advanced Text Renderer doesn't properly embed its elements in a group and since it's not a group we can't group it ourselves...
                                                 pageGroup.AddRange(idGroup.Items);
                                                 break;

                                             case TemplateObject.ObjectType.PageNumber:
                                                 // Reads the fascicle-wide flag, which
                                                 // RenderFascicleLayout switches off while drawing a
                                                 // table that shares a page.
                                                 if (this.fascicle.ShowPageNumber)
                                                 {
                                                     string pageNumberText = string.Empty;
                                                     // Arabic digits for PageNumberType.Number; any other
                                                     // type goes through RomanNumberConverter.
                                                     if (this.fascicle.PageNumberType == PageNumberType.Number)
                                                     {
                                                         pageNumberText = pageComponents.PageNr.ToString();
                                                     }
                                                     else
                                                     {
                                                         RomanNumberConverter converter = new RomanNumberConverter(pageComponents.PageNr);
                                                         pageNumberText = converter.ToRoman();
                                                     }
                                                     AbstractLabel pageNumberLabel = new AbstractLabel(pageNumberText);
                                                     pageNumberLabel.FontStyle = new FontStyleInfo(this.fascicle.PageNumberFont);
                                                     pageNumberLabel.FontStyle.ForegroundColor = this.fascicle.PageNumberColor;
                                                     pageNumberLabel.Location = new PointF(x, y);
                                                     // The template records the label's own size before
                                                     // alignment moves it.
                                                     templateObject.Width = pageNumberLabel.Width;
                                                     templateObject.Height = pageNumberLabel.Height;
                                                     string alignAttribute = templateObject.GetExtendedAttributeSafe("align");
                                                     // modificare le coordinate in base alle dimensioni dell'oggetto
                                                     if (alignAttribute == "left")
                                                     {
                                                         pageNumberLabel.Location = new PointF(x + 0, y);
                                                     }
                                                     else if (alignAttribute == "right")
                                                     {
                                                         // For "right", x acts as a margin from the right
                                                         // edge. Example: page width 210, label width 6 and x
                                                         // 15 give 189.
                                                         pageNumberLabel.Location = new PointF(this.fascicle.Width - pageNumberLabel.Width - x, y);
                                                     }
                                                     else
                                                     {
                                                         // With no or unknown "align", the label is centred
                                                         // and the template x is ignored.
                                                         pageNumberLabel.Location = new PointF(this.fascicle.Width / 2 - pageNumberLabel.Width / 2, y);
                                                     }
                                                     pageGroup.Add(pageNumberLabel);
                                                 }
                                                 break;
                                         }
                                     });

            // Size of the box around the non-page-number objects, with note and table extents
            // included.
            pageGroup.Size = new SizeF(maxX - minX, maxY - minY);

            return pageGroup;
        }

        /// <summary>
        /// Draws an editorial page from the template section named pageNameSection. It places a
        /// coloured band with an optional rotated title, and a page number with an optional symbol
        /// in front. A null pageInfo yields an empty group.
        /// </summary>
        public override AbstractGroup RenderEditorialPage(EditorialPageInfo pageInfo, string pageNameSection)
        {
            if (pageInfo == null)
            {
                return new AbstractGroup();
            }

            AbstractGroup pageGroup = new AbstractGroup();
            AbstractGroup pageNumberGroup = new AbstractGroup();

            float minX = float.MaxValue;
            float maxX = 0;
            float minY = float.MaxValue;
            float maxY = 0;

            // The template comes from the repository by section name and page side, not from the
            // table page templates.
            List<TemplateObject> templateObjs = this.TemplatePageRepository.GetTemplate(pageNameSection, pageInfo.IsLeftPage);

            Quadro table = (Quadro)ObjectActivator.CreateInstance(typeof(Quadro));

            templateObjs.ForEach(delegate(TemplateObject templateObject)
                                     {
                                         float y = templateObject.EvaluateY(templateObjs);
                                         float x = templateObject.EvaluateX(templateObjs);

                                         // Evaluates "max-width" when present. The result is not
                                         // used below.
                                         if (templateObject.ExistExtendedAttribute("max-width"))
                                         {
                                             float maxWidth = templateObject.EvalExtendedAttributes(templateObjs, "max-width");
                                         }

                                         // As in RenderPage, the page number is left out of the
                                         // bounding box.
                                         if (templateObject.GetObjectType() != TemplateObject.ObjectType.PageNumber)
                                         {
                                             minX = Math.Min(minX, x);
                                             maxX = Math.Max(maxX, x);
                                             minY = Math.Min(minY, y);
                                             maxY = Math.Max(maxY, y);
                                         }

                                         switch (templateObject.GetObjectType())
                                         {
                                             case TemplateObject.ObjectType.EditorialBand:

                                                 Color color = pageInfo.BandColor;

                                                 // Band position and size come from the "heightband",
                                                 // "widthband", "xband" and "yband" attributes. The
                                                 // "widthband" value is held in weightBand.
                                                 float heightBand = templateObject.EvalExtendedAttributes(templateObjs, "heightband");
                                                 float weightBand = templateObject.EvalExtendedAttributes(templateObjs, "widthband");
                                                 float xBand = templateObject.EvalExtendedAttributes(templateObjs, "xband");
                                                 float yBand = templateObject.EvalExtendedAttributes(templateObjs, "yband");

                                                 //SERVANO A FAR PARTIRE IL RETTANGOLO DA SOTTO
                                                 RectangleF rectangleBand = new RectangleF(xBand, yBand, weightBand, heightBand);

                                                 AbstractRectangle rect = new AbstractRectangle();
                                                 rect.Location = new PointF(xBand, yBand);
                                                 rect.Size = new SizeF(weightBand, heightBand);
                                                 rect.BackColor = color;
                                                 rect.Border = new Border(15);
                                                 pageGroup.Add(rect);

                                                 // The title is drawn only when it is not null or
                                                 // empty. The band is drawn either way.
                                                 if (!String.IsNullOrEmpty(pageInfo.Title))
                                                 {
                                                     AbstractLabel titleLabel = new AbstractLabel(pageInfo.Title);
                                                     titleLabel.FontStyle.Font = pageInfo.TitleFont;
                                                     titleLabel.FontStyle.ForegroundColor = pageInfo.TitleColor;

                                                     // Uses the height of the title's first character to
                                                     // centre the rotated text across the band width.
                                                     float stringWidth = TextUtils.MeasureWord(titleLabel.Font, titleLabel.Text[0].ToString()).Height;

                                                     titleLabel.Size = TextUtils.MeasureString(titleLabel.Font, titleLabel.Text);
                                                     // The measured width is widened by one unit.
                                                     titleLabel.Width = titleLabel.Width + 1;

                                                     // Anchored 5 units above the bottom of the band and
                                                     // rotated -90 degrees, so the title runs upward from
                                                     // that point.
                                                     titleLabel.Location = new PointF(rectangleBand.X + (rectangleBand.Width / 2) - (stringWidth / 2), rectangleBand.Y + rectangleBand.Height - 5);
                                                     titleLabel.RotationAngle = -90;
                                                     titleLabel.UseGradient = true;

                                                     //TEST STRINGA NASCOSTA 
                                                     //DOVREBBE SPARIRE SEMPRE UNA SEGNALAZIONE PER L' UTENTE QUANDO QUALCOSA NON TORNA 
                                                     float testStringHeight = TextUtils.MeasureStringHeight(titleLabel.Font, titleLabel.Text[0].ToString());
                                                     float testStringWidth = TextUtils.MeasureStringWidth(titleLabel.Font, titleLabel.Text);

                                                     if (!alertIngombro)
                                                     {
                                                         // Warns when the character height exceeds the band
                                                         // width, or when the text width plus the distance
                                                         // from the label to the page bottom exceeds the band
                                                         // height.
                                                         if (((testStringHeight > weightBand) || ((testStringWidth + (this.fascicle.Height - titleLabel.Location.Y)) > heightBand)))
                                                         {
                                                             // Set before the message box is shown, so later
                                                             // editorial pages skip the check.
                                                             alertIngombro = true;
                                                             MessageBox.Show("Attenzione il Font utilizzato per il TITOLO è troppo grande! " + "\n" + "Potrebbe esserci uno sforamento opppure il TITOLO potrebbe essere troncato! ", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                         }
                                                     }
                                                     pageGroup.Add(titleLabel);
                                                 }

                                                 // The band's dimensions, not the title's, are
                                                 // recorded as the template object's size.
                                                 templateObject.Width = weightBand;
                                                 templateObject.Height = heightBand;

                                                 break;

                                             case TemplateObject.ObjectType.PageNumber:
                                                 // Uses the editorial page's own page number
                                                 // settings, but the fascicle's page number font and
                                                 // colour.
                                                 if (pageInfo.ShowPageNumber)
                                                 {
                                                     string pageNumberText = string.Empty;
                                                     if (pageInfo.PageNumberType == PageNumberType.Number)
                                                     {
                                                         pageNumberText = pageInfo.PageNumber.ToString();
                                                     }
                                                     else
                                                     {
                                                         // Roman numerals need an unsigned value, so
                                                         // PageNumber is cast to uint.
                                                         RomanNumberConverter converter = new RomanNumberConverter((uint)pageInfo.PageNumber);
                                                         pageNumberText = converter.ToRoman();
                                                     }
                                                     AbstractLabel pageNumberLabel = new AbstractLabel(pageNumberText);
                                                     pageNumberLabel.UseGradient = true;
                                                     pageNumberLabel.FontStyle = new FontStyleInfo(this.fascicle.PageNumberFont);
                                                     pageNumberLabel.FontStyle.ForegroundColor = this.fascicle.PageNumberColor;

                                                     // Unlike RenderPage, the label is sized explicitly
                                                     // with MeasureWord, which the alignment maths below
                                                     // depends on.
                                                     pageNumberLabel.Size = TextUtils.MeasureWord(pageNumberLabel.Font, pageNumberLabel.Text);

                                                     pageNumberLabel.Location = new PointF(x, y);
                                                     templateObject.Width = pageNumberLabel.Width;
                                                     templateObject.Height = pageNumberLabel.Height;
                                                     string alignAttribute = templateObject.GetExtendedAttributeSafe("align");
                                                     // modificare le coordinate in base alle dimensioni dell'oggetto
                                                     if (alignAttribute == "left")
                                                     {
                                                         pageNumberLabel.Location = new PointF(x, y);
                                                     }
                                                     else if (alignAttribute == "right")
                                                     {
                                                         pageNumberLabel.Location = new PointF(this.fascicle.Width - pageNumberLabel.Width - x, y);
                                                     }
                                                     else
                                                     {
                                                         pageNumberLabel.Location = new PointF(this.fascicle.Width / 2 - pageNumberLabel.Width / 2, y);
                                                     }

                                                     // The symbol label "&" is drawn with the "infotra1"
                                                     // font at the page number's size, and the number
                                                     // moves to its right.
                                                     if (pageInfo.ShowPageNumberSymbol)
                                                     {
                                                         AbstractLabel canaleLabel = new AbstractLabel("&");
                                                         canaleLabel.FontStyle = new FontStyleInfo(FontManager.Instance.GetFont("infotra1", fascicle.PageNumberFont.Size, FontStyle.Regular));
                                                         canaleLabel.Size = TextUtils.MeasureWord(canaleLabel.Font, canaleLabel.Text);
                                                         canaleLabel.UseGradient = false;

                                                         // Half the height difference between symbol and
                                                         // number. Adding it to y centres the number
                                                         // vertically against the taller symbol.
                                                         float decrement = (canaleLabel.Height - pageNumberLabel.Height) / 2;

                                                         if (alignAttribute == "left")
                                                         {
                                                             canaleLabel.Location = new PointF(x, y);
                                                         }
                                                         else if (alignAttribute == "right")
                                                         {
                                                             // Right alignment places the symbol, a 1-unit gap
                                                             // and the number so they end x units from the right
                                                             // edge. Example: width 210, number 6, symbol 4 and x
                                                             // 15 put the symbol at 184.
                                                             canaleLabel.Location = new PointF(this.fascicle.Width - (pageNumberLabel.Width + canaleLabel.Width + x + 1), y);
                                                         }
                                                         else
                                                         {
                                                             // Centres the symbol, the gap and the number as one
                                                             // block on the page.
                                                             canaleLabel.Location = new PointF(this.fascicle.Width / 2 - (pageNumberLabel.Width + canaleLabel.Width + 1) / 2, y);
                                                         }
                                                         // The number sits 1 unit after the symbol, whatever
                                                         // the alignment.
                                                         pageNumberLabel.Location = new PointF(canaleLabel.Location.X + canaleLabel.Width + 1, y + decrement);

                                                         pageNumberGroup.Add(canaleLabel);
                                                     }

                                                     pageNumberGroup.Add(pageNumberLabel);
                                                 }
                                                 break;
                                         }
                                     });

            // The page number items go into a separate group and are appended only at the end,
            // after the band and title in the page group's item list.
            if (pageNumberGroup.Items.Count > 0)
            {
                pageGroup.AddRange(pageNumberGroup.Items.ToArray());
            }

            // Size of the box around the non-page-number template positions. Unlike RenderPage,
            // the band's actual extent does not widen it.
            pageGroup.Size = new SizeF(maxX - minX, maxY - minY);

            return pageGroup;
        }
    }
}
