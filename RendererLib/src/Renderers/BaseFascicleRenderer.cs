using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Loader;
using RendererLib.Renderers.Interfaces;
using RendererLib.Renderers.Notes;
using RendererLib.Renderers.Times;
using RendererLib.Template;
using RendererLib.Warnings;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Layouts;

namespace RendererLib.Renderers
{
    /// <summary>
    /// Classe base dei renderer di fascicolo: impagina i quadri orari del fascicolo e le pagine editoriali
    /// in una lista di pagine di componenti ReportFramework, una sotto l'altra ad altezza di pagina.
    /// I plug-in forniscono i renderer dei singoli elementi (metodi Create*) e l'impaginazione dei template.
    /// </summary>
    public abstract class BaseFascicleRenderer
    {
        #region FasciclePageComponents

        /// <summary>
        /// Componenti renderizzati di una porzione di quadro orario da impaginare in una pagina.
        /// </summary>
        public class FasciclePageComponents
        {
            /// <summary>
            /// Quadro renderizzato.
            /// </summary>
            public Quadro Table { get; set; }

            /// <summary>
            /// Quadro di ritorno compresso con il quadro (null se il quadro non è compresso).
            /// </summary>
            public Quadro ReversedTable { get; set; }

            /// <summary>
            /// Nome del gruppo di pagina.
            /// </summary>
            public string PageGroupName { get; set; }

            /// <summary>
            /// Numero di pagina stampato.
            /// </summary>
            public uint PageNr { get; set; }

            /// <summary>
            /// Indica se la porzione di quadro deve iniziare una nuova pagina.
            /// </summary>
            public bool NeedNewPage { get; set; }

            /// <summary>
            /// Note del quadro: [0] note verticali, [1] note orizzontali.
            /// </summary>
            public AbstractGroup[] Notes { get; set; }

            /// <summary>
            /// Colonna delle località (spallina).
            /// </summary>
            public AbstractGroup LocalitiesColumn { get; set; }

            /// <summary>
            /// Intestazione della colonna delle località.
            /// </summary>
            public AbstractGroup LocalitiesHeader { get; set; }

            /// <summary>
            /// Intestazioni dei treni.
            /// </summary>
            public AbstractGroup TrainHeaders { get; set; }

            /// <summary>
            /// Intestazioni dei treni del quadro di ritorno compresso.
            /// </summary>
            public AbstractGroup TrainReversedHeaders { get; set; }

            /// <summary>
            /// Sfondo delle righe del quadro.
            /// </summary>
            public AbstractGroup TableBgGroup { get; set; }

            /// <summary>
            /// Colonne degli orari dei treni.
            /// </summary>
            public AbstractGroup[] TrainTimeColumns { get; set; }

            /// <summary>
            /// Colonne degli orari dei treni del quadro di ritorno compresso.
            /// </summary>
            public AbstractGroup[] TrainTimeReversedColumns { get; set; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Fascicolo renderizzato.
        /// </summary>
        protected Fascicolo fascicle;

        /// <summary>
        /// Pagina corrente (a partire da 0): la prossima pagina da impaginare.
        /// </summary>
        protected uint currentPage;

        /// <summary>
        /// Pagine del fascicolo che precedono la prima pagina renderizzata e non sono renderizzate.
        /// </summary>
        protected uint fakePage;

        /// <summary>
        /// Pagine editoriali che precedono i quadri: non contano nella numerazione delle pagine dei quadri.
        /// </summary>
        protected uint noTablePage;

        /// <summary>
        /// Numero dei quadri (o porzioni di quadro) impaginati.
        /// </summary>
        protected int renderedTableCount;

        /// <summary>
        /// Oggetti del template della pagina sinistra.
        /// </summary>
        protected List<TemplateObject> leftTemplateObjs;

        /// <summary>
        /// Oggetti del template della pagina destra.
        /// </summary>
        protected List<TemplateObject> rightTemplateObjs;

        /// <summary>
        /// Pagine renderizzate.
        /// </summary>
        protected List<AbstractComponent> pageComponentList;

        /// <summary>
        /// Renderer delle pagine editoriali.
        /// </summary>
        protected IEditorialPagesRenderer editorialRenderer;

        /// <summary>
        /// Nome dei gruppi delle pagine dei quadri.
        /// </summary>
        protected const string TABLE_PAGE_GROUP_NAME = "TablePage";

        private Quadro _currentTable;
        private RenderWarningManager _warningManager;
        private TemplatePageRepository _templatePageRepository;
        private float _maxTableWidth;
        private bool _centerImage;

        #endregion

        #region Constructor

        public BaseFascicleRenderer()
        {
            pageComponentList = new List<AbstractComponent>();
            leftTemplateObjs = new List<TemplateObject>();
            rightTemplateObjs = new List<TemplateObject>();
            _warningManager = new RenderWarningManager();
            _templatePageRepository = new TemplatePageRepository();
        }

        #endregion

        #region Properties

        public Fascicolo Fascicolo
        {
            get { return fascicle; }
        }

        /// <summary>
        /// Pagina corrente nel documento renderizzato.
        /// </summary>
        public uint CurrentPageNr
        {
            get { return currentPage; }
        }

        /// <summary>
        /// Pagina corrente nel fascicolo, contando anche le pagine non renderizzate.
        /// </summary>
        public uint RealCurrentPageNr
        {
            get { return fakePage + currentPage; }
        }

        /// <summary>
        /// Quadro in renderizzazione.
        /// </summary>
        public Quadro CurrentTable
        {
            get { return _currentTable; }
        }

        public List<AbstractComponent> PageComponentList
        {
            get { return pageComponentList; }
        }

        public RenderWarningManager WarningManager
        {
            get { return _warningManager; }
        }

        public TemplatePageRepository TemplatePageRepository
        {
            get { return _templatePageRepository; }
        }

        /// <summary>
        /// Larghezza massima del quadro nella pagina (attributo "max-width" dell'oggetto "Table" del template).
        /// </summary>
        public float MaxTableWidth
        {
            get { return _maxTableWidth; }
        }

        /// <summary>
        /// Indica se le pagine dei quadri sono centrate in verticale.
        /// </summary>
        public bool CenterImage
        {
            get { return _centerImage; }
            set { _centerImage = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Prepara il renderer per il fascicolo: carica i template sinistro e destro del tipo di fascicolo.
        /// </summary>
        public void Initialize(Fascicolo fascicle, IFascicleTemplates templates)
        {
            this.fascicle = fascicle;
            currentPage = 0;
            fakePage = 0;
            noTablePage = 0;
            renderedTableCount = 0;
            _currentTable = null;
            pageComponentList = new List<AbstractComponent>();
            _warningManager = new RenderWarningManager();

            TemplateParser leftParser = new TemplateParser();
            leftParser.Parse(templates.GetTemplatePathByFascicleType(fascicle.Type, true));
            TemplateParser rightParser = new TemplateParser();
            rightParser.Parse(templates.GetTemplatePathByFascicleType(fascicle.Type, false));

            leftTemplateObjs = leftParser.ObjectList;
            rightTemplateObjs = rightParser.ObjectList;
            _templatePageRepository = new TemplatePageRepository(leftParser.ObjectPageList, rightParser.ObjectPageList);

            TemplateObject tableObj = TemplateObject.FindById(leftTemplateObjs, "Table");
            _maxTableWidth = tableObj.EvalExtendedAttributesSafe(leftTemplateObjs, "max-width");
            if (_maxTableWidth <= 0)
            {
                _maxTableWidth = fascicle.Width - 2 * tableObj.EvaluateX(leftTemplateObjs);
            }
        }

        /// <summary>
        /// Renderizza l'intero fascicolo: le pagine editoriali che precedono i quadri, i quadri del fascicolo
        /// (Fascicolo.GetTables()) e le pagine editoriali che li seguono.
        /// </summary>
        /// <param name="fascicle">Il fascicolo con i suoi quadri</param>
        /// <param name="templates">I template del plug-in</param>
        /// <param name="editorialPagesRenderer">Renderer delle pagine editoriali; se null lo crea il plug-in</param>
        /// <returns>Le pagine renderizzate, alla coordinata Y pagina * altezza del fascicolo</returns>
        public List<AbstractComponent> Render(Fascicolo fascicle, IFascicleTemplates templates, IEditorialPagesRenderer editorialPagesRenderer)
        {
            Initialize(fascicle, templates);

            editorialRenderer = editorialPagesRenderer;
            editorialRenderer = GetEditorialPagesRenderer();

            if (editorialRenderer != null)
            {
                editorialRenderer.ExecuteBeforeTableRenderers();
            }
            noTablePage = currentPage;

            List<Quadro> tables = fascicle.GetTables() ?? new List<Quadro>();
            for (int i = 0; i < tables.Count; i++)
            {
                Quadro reversedTable = null;
                if (i + 1 < tables.Count && CanCompress(tables[i], tables[i + 1]) && FascicleUtil.CompressionMerge(tables[i], tables[i + 1]))
                {
                    reversedTable = tables[i + 1];
                }
                RenderTable(tables[i], reversedTable);
                if (reversedTable != null)
                {
                    i++;
                }
            }
            _currentTable = null;

            if (editorialRenderer != null)
            {
                editorialRenderer.ExecuteAfterTableRenderers();
            }

            return pageComponentList;
        }

        /// <summary>
        /// Incrementa la pagina corrente delle pagine aggiunte da un renderer di pagine editoriali.
        /// </summary>
        public void IncrementPageNumber(uint pages)
        {
            currentPage += pages;
        }

        /// <summary>
        /// Indica se la pagina è una pagina sinistra: la prima pagina (0) è una pagina destra.
        /// </summary>
        public bool IsPageLeft(uint pageNumber)
        {
            return pageNumber % 2 == 1;
        }

        /// <summary>
        /// Ritorna gli oggetti del template della pagina sinistra o destra.
        /// </summary>
        public List<TemplateObject> GetTemplateObjects(bool isLeft)
        {
            return isLeft ? leftTemplateObjs : rightTemplateObjs;
        }

        /// <summary>
        /// Renderizza le note dei treni di un quadro.
        /// </summary>
        /// <returns>[0] il gruppo delle note verticali, [1] il gruppo delle note orizzontali</returns>
        public AbstractGroup[] RenderNotes(Quadro table, TrenoQuadro[] trainTables, float tableWidth, float tableHeight)
        {
            List<Note> trainNotes = new List<Note>();
            List<Note> trainTimeNotes = new List<Note>();
            ExtractTrainsNotes(trainTables, trainNotes, trainTimeNotes);

            if (table.Notes.Count == 0 && trainNotes.Count == 0 && trainTimeNotes.Count == 0)
            {
                return RenderData.RenderEmptyNotes();
            }

            List<TemplateObject> templateObjs = GetTemplateObjects(IsPageLeft(RealCurrentPageNr));
            TemplateObject tableObj = TemplateObject.FindById(templateObjs, "Table");
            RectangleF tableBox = new RectangleF(tableObj.EvaluateX(templateObjs), tableObj.EvaluateY(templateObjs), tableWidth, tableHeight);

            float verticalWidth = TemplateObject.FindById(templateObjs, "Notes").EvalExtendedAttributesSafe(templateObjs, "max-width");
            float horizontalHeight = TemplateObject.FindById(templateObjs, "NotesExtra").EvalExtendedAttributesSafe(templateObjs, "max-height");
            if (horizontalHeight <= 0)
            {
                horizontalHeight = fascicle.Height - tableBox.Bottom;
            }

            INotesColumnRenderer notesRenderer = CreateNotesColumnRenderer(new List<Note>(table.Notes), trainNotes, trainTimeNotes);
            return notesRenderer.Render(verticalWidth, tableHeight, tableWidth, horizontalHeight, tableBox);
        }

        #endregion

        #region Table pipeline

        /// <summary>
        /// Indica se il quadro e il quadro successivo (il ritorno) si stampano compressi in una pagina.
        /// </summary>
        private bool CanCompress(Quadro table, Quadro reversedTable)
        {
            return fascicle.EnableCompressFormat
                && table.TableDirection == TableDirection.Going
                && reversedTable.TableDirection != table.TableDirection
                && reversedTable.Number == table.Number
                && table.TrainTables.Count + reversedTable.TrainTables.Count <= fascicle.CompressionMaxTrain
                && Math.Abs(table.Localities.Count - reversedTable.Localities.Count) <= fascicle.MergeLocalityNumber;
        }

        /// <summary>
        /// Renderizza un quadro (con il suo ritorno se compresso) in una o più porzioni di treni,
        /// tante quante ne servono per stare nella larghezza massima del quadro.
        /// </summary>
        protected virtual void RenderTable(Quadro table, Quadro reversedTable)
        {
            bool isCompressed = reversedTable != null;

            SetupTables(table, reversedTable);
            _currentTable = table;

            ILocalityColumnRenderer localityColumnRenderer = CreateLocalityColumnRenderer(table);
            localityColumnRenderer.Render(table, reversedTable);
            AbstractGroup localitiesColumn = localityColumnRenderer.MakeGroup();

            float availableWidth = MaxTableWidth - localitiesColumn.Width;
            float[] widths = CalculateTrainColumnWidths(table);
            float[] reversedWidths = isCompressed ? CalculateTrainColumnWidths(reversedTable) : new float[0];
            _currentTable = table;
            List<int> chunkStarts = isCompressed ? new List<int> { 0 } : SplitTrainColumns(widths, availableWidth);

            int tablesPerPage = 1;
            int tablesOnPage = 0;
            for (int i = 0; i < chunkStarts.Count; i++)
            {
                int start = chunkStarts[i];
                int count = (i + 1 < chunkStarts.Count ? chunkStarts[i + 1] : widths.Length) - start;
                float[] chunkWidths = SpreadColumnWidths(widths.Skip(start).Take(count).Concat(reversedWidths).ToArray(), availableWidth);

                FasciclePageComponents pageComponents = RenderPageComponents(table, reversedTable, table.TrainTables.GetRange(start, count).ToArray(),
                    i == 0 ? localitiesColumn : (AbstractGroup)localitiesColumn.Clone(), chunkWidths);

                float tableWidth = pageComponents.LocalitiesColumn.Width + pageComponents.TrainHeaders.Width + pageComponents.TrainReversedHeaders.Width;
                float tableHeight = pageComponents.TrainHeaders.Height + pageComponents.LocalitiesColumn.Height;

                bool needNewPage = i == 0 && table.IsBreakPage;
                if (i == 0 || tablesOnPage >= tablesPerPage)
                {
                    tablesPerPage = CalculateNumberOfTablesPage(table, tableWidth, tableHeight, i > 0, pageComponents.Notes, ref needNewPage);
                    tablesOnPage = 0;
                }
                pageComponents.NeedNewPage = needNewPage;

                RenderFascicleLayout(pageComponents, i > 0, isCompressed);
                tablesOnPage++;
            }
        }

        /// <summary>
        /// Configura il quadro (e il suo ritorno compresso) prima della renderizzazione; i simboli delle note
        /// sono numerati insieme per i quadri della stessa pagina.
        /// </summary>
        private void SetupTables(Quadro table, Quadro reversedTable)
        {
            Dictionary<decimal, Note> trainNotes = new Dictionary<decimal, Note>();
            Dictionary<string, KeyValuePair<string, Note>> trainNameNotes = new Dictionary<string, KeyValuePair<string, Note>>();
            Dictionary<decimal, Note> trainTimeNotes = new Dictionary<decimal, Note>();

            foreach (Quadro setupTable in new Quadro[] { table, reversedTable })
            {
                if (setupTable == null)
                {
                    continue;
                }
                _currentTable = setupTable;
                SetupTableFascicle(setupTable);
                SetupTrainTable(setupTable);
                SetupTableOriginDestinations(setupTable);
                SetupTableLocalities(setupTable);
                SetupTableTrainTimes(setupTable);
                SetupTableTrainTimesSquareFormat(setupTable);
                SetupTableTrainTimeSymbols(setupTable);

                foreach (TrenoQuadro trainTable in setupTable.TrainTables)
                {
                    SetupTableTrainsNotes(trainTable, trainNotes);
                    SetupTableTrainNameNotes(trainTable, trainNameNotes);
                    SetupTableTrainTimsNotes(trainTable, trainTimeNotes);
                }
            }
            if (reversedTable != null)
            {
                SetupReversedTableOriginDestinations(table, reversedTable);
            }
        }

        /// <summary>
        /// Il ritorno compresso si legge dal basso: la destinazione dei suoi treni va nella cella in alto,
        /// l'origine in quella in basso; ogni cella si mostra in entrambi i quadri se serve a uno dei due.
        /// </summary>
        private static void SetupReversedTableOriginDestinations(Quadro table, Quadro reversedTable)
        {
            foreach (TrenoQuadro trainTable in reversedTable.TrainTables)
            {
                string origin = trainTable.ODOrigin;
                Font originFont = trainTable.OriginFont;
                trainTable.ODOrigin = trainTable.ODDestination;
                trainTable.OriginFont = trainTable.DestinationFont;
                trainTable.ODDestination = origin;
                trainTable.DestinationFont = originFont;
            }
            bool showTop = table.ShowOrigin || reversedTable.ShowDestination;
            bool showBottom = table.ShowDestination || reversedTable.ShowOrigin;
            table.ShowOrigin = reversedTable.ShowOrigin = showTop;
            table.ShowDestination = reversedTable.ShowDestination = showBottom;
        }

        /// <summary>
        /// Calcola la larghezza delle colonne dei treni: la maggiore tra colonna degli orari e intestazione.
        /// </summary>
        private float[] CalculateTrainColumnWidths(Quadro table)
        {
            _currentTable = table;
            float[] widths = new float[table.TrainTables.Count];
            for (int i = 0; i < widths.Length; i++)
            {
                TrenoQuadro trainTable = table.TrainTables[i];
                float timeWidth = CreateTrainTimeColumnRenderer(trainTable).CalculateWidth(table);
                widths[i] = CreateTrainHeaderRenderer(trainTable).CalculateWidth(table, trainTable, timeWidth);
            }
            return widths;
        }

        /// <summary>
        /// Divide le colonne dei treni in porzioni che stanno nella larghezza disponibile (almeno un treno per porzione).
        /// </summary>
        /// <returns>L'indice del primo treno di ogni porzione</returns>
        private static List<int> SplitTrainColumns(float[] widths, float availableWidth)
        {
            List<int> starts = new List<int> { 0 };
            float width = 0;
            for (int i = 0; i < widths.Length; i++)
            {
                if (width > 0 && width + widths[i] > availableWidth)
                {
                    starts.Add(i);
                    width = 0;
                }
                width += widths[i];
            }
            return starts;
        }

        /// <summary>
        /// Distribuisce tra le colonne lo spazio che resta nella larghezza disponibile.
        /// </summary>
        private float[] SpreadColumnWidths(float[] widths, float availableWidth)
        {
            if (widths.Length > 0)
            {
                float spacePerCol = (availableWidth - widths.Sum()) / widths.Length;
                if (spacePerCol > 0)
                {
                    for (int i = 0; i < widths.Length; i++)
                    {
                        widths[i] = CalculateMaxTrainTimeColumnWidth(widths[i], spacePerCol);
                    }
                }
            }
            return widths;
        }

        /// <summary>
        /// Renderizza i componenti di una porzione di quadro: colonne orari, intestazioni, spallina, sfondo e note.
        /// </summary>
        private FasciclePageComponents RenderPageComponents(Quadro table, Quadro reversedTable, TrenoQuadro[] trainTables,
            AbstractGroup localitiesColumn, float[] widths)
        {
            bool isCompressed = reversedTable != null;
            FasciclePageComponents pageComponents = new FasciclePageComponents();
            pageComponents.Table = table;
            pageComponents.ReversedTable = reversedTable;
            pageComponents.PageGroupName = GetCurrentTableGroupName(table);
            pageComponents.LocalitiesColumn = localitiesColumn;

            pageComponents.TrainTimeColumns = RenderTrainTimeColumns(table, trainTables, widths, 0);
            ITrainGroupHeaderRenderer headersRenderer = CreateTrainColumnsHeaders(trainTables, pageComponents.TrainTimeColumns);
            float headerHeight = headersRenderer.CalculateMaxHeight();

            TrenoQuadro[] reversedTrainTables = new TrenoQuadro[0];
            pageComponents.TrainTimeReversedColumns = new AbstractGroup[0];
            pageComponents.TrainReversedHeaders = new AbstractGroup();
            if (isCompressed)
            {
                _currentTable = reversedTable;
                reversedTrainTables = reversedTable.TrainTables.ToArray();
                pageComponents.TrainTimeReversedColumns = RenderTrainTimeColumns(reversedTable, reversedTrainTables, widths, trainTables.Length);
                ITrainGroupHeaderRenderer reversedHeadersRenderer = CreateTrainColumnsHeaders(reversedTrainTables, pageComponents.TrainTimeReversedColumns);
                headerHeight = Math.Max(headerHeight, reversedHeadersRenderer.CalculateMaxHeight());
                reversedHeadersRenderer.Render(headerHeight);
                pageComponents.TrainReversedHeaders = reversedHeadersRenderer.MakeGroup();
                _currentTable = table;
            }

            headersRenderer.Render(headerHeight);
            pageComponents.TrainHeaders = headersRenderer.MakeGroup();

            ILocalityHeaderRenderer localityHeaderRenderer = CreateLocalityHeaderRenderer(table);
            localityHeaderRenderer.Render(localitiesColumn.Width, headerHeight, isCompressed);
            pageComponents.LocalitiesHeader = localityHeaderRenderer.MakeGroup();

            float tableWidth = localitiesColumn.Width + pageComponents.TrainHeaders.Width + pageComponents.TrainReversedHeaders.Width;
            ITableBackgroundRenderer backgroundRenderer = CreateTableBackgroundRenderer(table);
            backgroundRenderer.Render(tableWidth, localitiesColumn.Height);
            pageComponents.TableBgGroup = backgroundRenderer.MakeGroup();

            pageComponents.Notes = RenderNotes(table, trainTables.Concat(reversedTrainTables).ToArray(), tableWidth, headerHeight + localitiesColumn.Height);
            return pageComponents;
        }

        /// <summary>
        /// Renderizza le colonne degli orari dei treni con le larghezze date a partire da widthIndex.
        /// </summary>
        private AbstractGroup[] RenderTrainTimeColumns(Quadro table, TrenoQuadro[] trainTables, float[] widths, int widthIndex)
        {
            AbstractGroup[] columns = new AbstractGroup[trainTables.Length];
            for (int i = 0; i < trainTables.Length; i++)
            {
                ITrainTimeColumnRenderer columnRenderer = CreateTrainTimeColumnRenderer(trainTables[i]);
                columnRenderer.Render(table, widths[widthIndex + i]);
                columns[i] = columnRenderer.MakeGroup();
            }
            return columns;
        }

        #endregion

        #region Page helpers

        /// <summary>
        /// Ritorna il nome del gruppo di pagina del quadro.
        /// </summary>
        protected virtual string GetCurrentTableGroupName(Quadro table)
        {
            return TABLE_PAGE_GROUP_NAME;
        }

        /// <summary>
        /// Coordinata Y dell'inizio dell'ultima pagina impaginata.
        /// </summary>
        private float LastPageTop()
        {
            return currentPage > 0 ? (currentPage - 1) * fascicle.Height : 0;
        }

        /// <summary>
        /// Ritorna i gruppi dell'ultima pagina impaginata.
        /// </summary>
        private List<AbstractGroup> GetLastPageGroups()
        {
            float pageTop = LastPageTop();
            return pageComponentList.OfType<AbstractGroup>().Where(group => group.Y >= pageTop).ToList();
        }

        /// <summary>
        /// Ritorna la Y finale dei componenti di un gruppo di pagina (solo del quadro se onlyTable).
        /// </summary>
        private static float FindGroupLastY(AbstractGroup group, bool onlyTable)
        {
            float lastY = group.Y;
            foreach (AbstractComponent item in group.Items)
            {
                if (!onlyTable || item.Name == "Table")
                {
                    lastY = Math.Max(lastY, group.Y + item.Y + item.Height);
                }
            }
            return lastY;
        }

        /// <summary>
        /// Ritorna la Y finale dell'ultima pagina: se il quadro prosegue quello precedente, solo dei quadri (senza note).
        /// </summary>
        protected float FindPageLastY(bool isSameTableAsBefore)
        {
            float lastY = LastPageTop();
            foreach (AbstractGroup group in GetLastPageGroups())
            {
                lastY = Math.Max(lastY, FindGroupLastY(group, isSameTableAsBefore));
            }
            return lastY;
        }

        /// <summary>
        /// Ritorna la Y finale dei quadri del gruppo di pagina nell'ultima pagina, note comprese;
        /// se l'ultima pagina non ha quadri del gruppo, la fine della pagina.
        /// </summary>
        protected float FindLastTableY(string groupName)
        {
            List<AbstractGroup> groups = GetLastPageGroups().Where(group => group.Name == groupName).ToList();
            if (groups.Count == 0)
            {
                return currentPage * fascicle.Height;
            }
            return groups.Max(group => FindGroupLastY(group, false));
        }

        /// <summary>
        /// Ritorna il componente di nome name dell'ultimo gruppo di pagina pageGroupName dell'ultima pagina che lo contiene.
        /// </summary>
        protected AbstractComponent GetExtraNotesGroup(string pageGroupName, string name)
        {
            List<AbstractGroup> groups = GetLastPageGroups();
            for (int i = groups.Count - 1; i >= 0; i--)
            {
                AbstractComponent component = groups[i].Name == pageGroupName ? groups[i].FindByName(name) : null;
                if (component != null)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// Chiude l'ultima pagina con più quadri: con CenterImage i quadri della pagina sono centrati in verticale.
        /// </summary>
        protected void AdjustLastPageTableLocations()
        {
            List<AbstractGroup> groups = GetLastPageGroups();
            if (!CenterImage || groups.Count == 0)
            {
                return;
            }
            float top = groups.Min(group => group.Y);
            float shift = LastPageTop() + (fascicle.Height - (FindPageLastY(false) - top)) / 2 - top;
            groups.ForEach(group => group.Location = new PointF(group.X, group.Y + shift));
        }

        #endregion

        #region Hooks

        /// <summary>
        /// Ritorna il renderer delle pagine editoriali.
        /// </summary>
        protected virtual IEditorialPagesRenderer GetEditorialPagesRenderer()
        {
            return editorialRenderer;
        }

        /// <summary>
        /// Calcola la larghezza di una colonna di treno a cui si aggiunge lo spazio libero della pagina.
        /// </summary>
        protected virtual float CalculateMaxTrainTimeColumnWidth(float currentWidth, float spacePerCol)
        {
            return currentWidth + spacePerCol;
        }

        /// <summary>
        /// Calcola quante porzioni del quadro stanno in una pagina; needNewPage indica se la prossima porzione inizia una nuova pagina.
        /// </summary>
        protected virtual int CalculateNumberOfTablesPage(Quadro table, float tableWidth, float tableHeight, bool isSameTableBefore, AbstractGroup[] notes, ref bool needNewPage)
        {
            return 1;
        }

        protected virtual void SetupTableTrainsNotes(TrenoQuadro trainTable, Dictionary<decimal, Note> trainNotes)
        {
        }

        protected virtual void SetupTableTrainNameNotes(TrenoQuadro trainTable, Dictionary<string, KeyValuePair<string, Note>> trainNotes)
        {
        }

        protected virtual void SetupTableTrainTimsNotes(TrenoQuadro trainTable, Dictionary<decimal, Note> trainTimeNotes)
        {
        }

        /// <summary>
        /// Estrae le note dei treni e degli orari dei treni.
        /// </summary>
        protected virtual void ExtractTrainsNotes(TrenoQuadro[] trainTables, List<Note> trainNotes, List<Note> trainTimeNotes)
        {
        }

        protected virtual void SetupTrainTable(Quadro table)
        {
        }

        protected virtual void SetupTableOriginDestinations(Quadro table)
        {
        }

        protected virtual void SetupTableLocalities(Quadro table)
        {
        }

        protected virtual void SetupTableTrainTimes(Quadro table)
        {
        }

        protected virtual void SetupTableTrainTimesSquareFormat(Quadro table)
        {
        }

        protected virtual void SetupTableTrainTimeSymbols(Quadro table)
        {
        }

        protected virtual void SetupTableFascicle(Quadro table)
        {
        }

        /// <summary>
        /// Impagina una porzione di quadro: chiama RenderPage e aggiunge la pagina a pageComponentList.
        /// </summary>
        protected abstract void RenderFascicleLayout(FasciclePageComponents pageComponents, bool isSameTableAsBefore, bool isCompressed);

        /// <summary>
        /// Renderizza una pagina di quadro secondo il template della pagina sinistra o destra.
        /// </summary>
        protected abstract AbstractGroup RenderPage(FasciclePageComponents pageComponents, bool isSameTableAsBefore, bool isCompressed, bool isLeft);

        /// <summary>
        /// Renderizza la cornice (fascia, titolo, numero di pagina) di una pagina editoriale.
        /// </summary>
        public abstract AbstractGroup RenderEditorialPage(EditorialPageInfo pageInfo, string pageNameSection);

        #endregion

        #region Renderer factories

        public abstract ILocalityColumnRenderer CreateLocalityColumnRenderer(Quadro table);

        public abstract ILocalityHeaderRenderer CreateLocalityHeaderRenderer(Quadro table);

        public abstract ILocalityRenderer CreateLocalityRenderer(TrenoLocalita locality);

        public abstract INotesColumnRenderer CreateNotesColumnRenderer(List<Note> tableNotes, List<Note> trainNotes, List<Note> trainTimeNotes);

        public abstract INoteRenderer CreateNoteRenderer(RenderData renderData);

        public abstract ITableBackgroundRenderer CreateTableBackgroundRenderer(Quadro table);

        public abstract ITableDescriptionRenderer CreateTableDescriptionRenderer(Quadro table);

        public abstract ITableDirectionRenderer CreateTableDirectionRenderer(Quadro table, Quadro reversedTable);

        public abstract ITableIdRenderer CreateTableIdRenderer(Quadro table);

        public abstract ITrainGroupHeaderRenderer CreateTrainColumnsHeaders(TrenoQuadro[] trainTables, AbstractGroup[] trainTimeColumns);

        public abstract ITrainHeaderColumnRenderer CreateTrainHeaderColumnRenderer(TrenoQuadro trainTable);

        public abstract ITrainHeaderRenderer CreateTrainHeaderRenderer(TrenoQuadro trainTable);

        public abstract ITrainTimeColumnRenderer CreateTrainTimeColumnRenderer(TrenoQuadro trainTable);

        public abstract ITrainTimeRenderer CreateTrainTimeRenderer(TrenoQuadro trainTable, Orario time, TimeComponents timeComponents);

        #endregion
    }
}
