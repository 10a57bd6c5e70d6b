/*
 * Turns one timetable table (Quadro) and its trains (TrenoQuadro) into images of type T, one piece
 * at a time: the locality column, the company, origin and destination cells, each train's header
 * and time column, the table header and the notes. Most Render methods follow the same path. A
 * sub-renderer builds a component tree, the needed parts are picked with FindByName, rectangle
 * components are stripped, and Y positions are reset or restacked from 0. Some methods then add a
 * white background before the subclass's RenderComponent draws the tree. Widths and heights come
 * from _info.PageInfo[page], so page and trainIndex must be valid indexes there. SelectedTrain,
 * SelectedTrainTimeStation and SelectedNotes must be set before rendering to change the output,
 * and the column time renderers write SelectedCell as a side effect.
 */
namespace FascicleRenderer.CD.Renderer
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Drawing;

    using RendererLib;
    using RendererLib.Template;

    using Velberel.TrainTable.Model;
    using Velberel.TrainTable.Data.Serialization;

    using global::FascicleRenderer.Infos;
    using global::FascicleRenderer.Renderers;
    using global::FascicleRenderer.Renderers.Locality;
    using global::FascicleRenderer.Renderers.Train;
    using global::FascicleRenderer.Renderers.Table;
    using ReportFramework.Engine.Abstraction.Utils;
    using ReportFramework.Engine.Abstraction.Layouts;
    using ReportFramework.Engine.Abstraction.Components;
    using ReportFramework.Engine.Abstraction;

    using Velberel.Utils.Fonts;

    /// <summary>
    /// Abstract base for the table renderers; T is whatever image type a subclass produces, and
    /// subclasses supply RenderComponent and RenderComponentWithGraphic, which every public render
    /// method ends by calling.
    /// </summary>
    public abstract class BaseTableRenderer<T>
    {
        /// <summary>
        /// Set only through SetExternalGraphics and not read in this class; it is protected so
        /// subclasses can draw with it.
        /// </summary>
        protected System.Drawing.Graphics _externalGraphic;
        protected FascicleRenderer _fascicleRenderer;
        protected Quadro _table;
        protected TableRendererInfo _info;
        protected TrenoQuadro _selectedTrain;
        /// <summary>
        /// Row index, within the TimeCells group after its border cells are removed, of the time to
        /// highlight; null means no time is selected.
        /// </summary>
        protected int? _selectedTrainTimeStation = null;
        /// <summary>
        /// When this list is non-empty, RenderNotes leaves note groups whose symbol is in it
        /// untouched and applies its gray italic styling only to the other groups.
        /// </summary>
        protected List<Note> _selectedNotes;
        /// <summary>
        /// Background for the single highlighted time row; protected and non-readonly, so a
        /// subclass can replace it before rendering.
        /// </summary>
        protected Color SelectedCellBackColor = Color.FromArgb(172, 0, 2);
        /// <summary>
        /// Written only by the two RenderTrainTimesColumn overloads when a row is highlighted, and
        /// never reset to null here, so it keeps the last highlighted cell across later calls.
        /// </summary>
        private Rectangle? _selectedCell = null;

        /// <summary>
        /// Stores the shared renderer, the table and the page layout info without checking them;
        /// every render method dereferences _table and _info.
        /// </summary>
        public BaseTableRenderer(FascicleRenderer fascicleRenderer, Quadro table, TableRendererInfo info)
        {
            this._fascicleRenderer = fascicleRenderer;
            this._table = table;
            this._info = info;
        }

        public TrenoQuadro SelectedTrain
        {
            get
            {
                return _selectedTrain;
            }
            set
            {
                _selectedTrain = value;
            }
        }

        /// <summary>
        /// Compared with each row index in the column time renderers; it takes effect only when
        /// SelectedTrain is also set and equals the train being drawn.
        /// </summary>
        public int? SelectedTrainTimeStation
        {
            get
            {
                return _selectedTrainTimeStation;
            }
            set
            {
                _selectedTrainTimeStation = value;
            }
        }

        public List<Note> SelectedNotes
        {
            get
            {
                return _selectedNotes;
            }
            set
            {
                _selectedNotes = value;
            }
        }

        /// <summary>
        /// Read-only from outside; the highlight rectangle is in the coordinates of the time column
        /// image, offset by the preceding rows' height in the overload that also renders the
        /// company cell.
        /// </summary>
        public Rectangle? SelectedCell
        {
            get
            {
                return _selectedCell;
            }
        }

        /// <summary>
        /// This is a shortcut method to create a group of components.
        /// It calculates the size of the group by checking the height and width of
        /// each individual component.
        /// </summary>
        /// <returns></returns>
        protected AbstractGroup CreateGroup(params AbstractComponent[] components)
        {
            // Tracks the tallest component. For example, components of height 12, null and 20 give
            // a group height of 20 with two items, since nulls are skipped.
            float height = 0;

            // Creates a group
            AbstractGroup group = new AbstractGroup();

            // Goes through each component
            foreach (AbstractComponent component in components)
            {
                if (component != null)
                {
                    // Checks if the height of this component is higher then the maximum
                    // registered height and if so change it ...
                    height = Math.Max(height, component.Height);

                    // Moving every component to Y 0 before adding it puts them all on one line,
                    // which is why the tallest one alone gives the group height.
                    NormalizeLocation(component);

                    // Adds the component to the group
                    group.Add(component);
                }
            }

            // The size of the group will thus be its width and the maximum
            // detected height
            group.Size = new SizeF(group.Width, height);

            // All components null or none passed gives an empty group, reported as null;
            // RenderLocalitiesColumn checks for this before using the result.
            if (group.Items.Count > 0)
                return group;

            return null;
        } // CreateGroup(params AbstractComponent[] components)

        /// <summary>
        /// Normalizes recursively the location of the specified component
        /// so the Y is 0. This is because the group widths should be equal.
        /// </summary>
        protected void NormalizeLocation(AbstractComponent comp)
        {
            // Children are reset before the group itself, so a nested group that stacked children
            // at Y 0 and Y 10 ends with both at Y 0; only X positions survive.
            if (comp is AbstractGroup)
            {
                foreach (AbstractComponent child in (comp as AbstractGroup).Items)
                {
                    NormalizeLocation(child);
                }
            }
            comp.Location = new PointF(comp.Location.X, 0);
        } // NormalizeLocation(AbstractComponent comp)

        /// <summary>
        /// Removes recursively all the Rectangle components for the specified component
        /// </summary>
        /// <param name="comp"></param>
        protected void RemoveRectangleComponent(AbstractComponent comp)
        {
            // Null and non-group components are left alone, so a rectangle passed in directly is
            // not removed; only rectangles inside a group are.
            if (comp == null || !(comp is AbstractGroup))
            {
                return;
            }
            AbstractGroup group = (AbstractGroup)comp;
            for (int itemPos = 0; itemPos < group.Items.Count; itemPos++)
            {
                AbstractComponent item = group.Items[itemPos];
                if (item is AbstractRectangle)
                {
                    // After a removal the index is stepped back so the item that slid into this
                    // slot is checked next. For example, items [rectangle, label, rectangle]
                    // become [label].
                    group.Items.Remove(item);
                    itemPos--;
                }
                else
                {
                    // Only non-rectangle items are searched deeper, so rectangles are removed at
                    // every nesting level below the starting group.
                    RemoveRectangleComponent(item);
                }
            }
        }

        /// <summary>
        /// Stores the graphics for subclasses; none of the methods here use it themselves.
        /// </summary>
        public void SetExternalGraphics(Graphics g)
        {
            _externalGraphic = g;
        }

        /// <summary>
        /// Render method for the localities
        /// </summary>
        /// <param name="page"></param>
        /// <param name="localityImages"></param>
        /// <param name="originImage"></param>
        /// <param name="destinationImage"></param>
        public void RenderLocalities(int page, out List<T> localityImages, out T originImage, out T destinationImage, float zoomFactor)
        {
            // The out values start empty or default, so a caller always gets defined values.
            localityImages = new List<T>();
            originImage = default(T);
            destinationImage = default(T);

            // A new locality renderer is built and rendered on each call; MakeGroup then gives the
            // component tree whose named parts are used below.
            LocalityColumnRendererCD localityColumnRenderer = new LocalityColumnRendererCD(_fascicleRenderer, _table.Localities);
            localityColumnRenderer.Render(_table);
            AbstractGroup localityGroup = localityColumnRenderer.MakeGroup();
            AbstractComponent originGroup = localityGroup.FindByName("Origin");
            // Rectangles are stripped so the origin cell image carries only its text and line
            // parts, not the boxes drawn around cells in the full table.
            RemoveRectangleComponent(originGroup);
            AbstractComponent originKmGroup = localityGroup.FindByName("OriginKm");
            AbstractComponent originKmLineGroup = localityGroup.FindByName("OriginKmLine");
            // The origin name, its km value and its km line are merged on one line. Their height
            // is the tallest part, and the width is forced to the page's locality column width on
            // the next line.
            AbstractGroup originCompGroup = CreateGroup(originGroup, originKmGroup, originKmLineGroup);
            originImage = RenderComponent(originCompGroup, new SizeF(_info.PageInfo[page].LocalityColumnWidth, originCompGroup.Height), zoomFactor);

            AbstractComponent destinationGroup = localityGroup.FindByName("Destination");
            RemoveRectangleComponent(destinationGroup);
            AbstractComponent destinationeKmLineGroup = localityGroup.FindByName("DestinationKmLine");
            // The middle null is skipped by CreateGroup, so the destination image is built only
            // from the destination name and its km line.
            AbstractGroup destinationCompGroup = CreateGroup(destinationGroup, null, destinationeKmLineGroup);
            destinationImage = RenderComponent(destinationCompGroup, new SizeF(_info.PageInfo[page].LocalityColumnWidth, destinationCompGroup.Height), zoomFactor);

            // iterates all of the locality rows
            for (int itemPos = 0; itemPos < localityGroup.Items.Count; itemPos++)
            {
                AbstractComponent comp = localityGroup.Items[itemPos];
                // Only top-level items whose name starts with Locality become row images, in list
                // order; each is moved to Y 0 and rendered at its own size.
                if (comp.Name != null && comp.Name.StartsWith("Locality"))
                {
                    NormalizeLocation(comp);
                    T image = RenderComponent(comp, comp.Size, zoomFactor);
                    localityImages.Add(image);
                }
            }
        } // RenderLocalities(int page, out List<T> localityImages, out T originImage, out T destinationImage)

        /// <summary>
        /// Render method for the localities
        /// </summary>
        /// <param name="page"></param>
        /// <param name="localityImagesColumn"></param>
        /// <param name="originImage"></param>
        /// <param name="destinationImage"></param>
        /// <param name="companyImage"></param>
        public void RenderLocalitiesColumn(int page, out T localityImagesColumn, out T originImage, out T destinationImage, out T companyImage, float zoomFactor)
        {
            // Every out image defaults first, so a missing company, origin or destination part
            // leaves that output at default(T).
            localityImagesColumn = default(T);
            originImage = default(T);
            destinationImage = default(T);
            companyImage = default(T);

            LocalityColumnRendererCD localityColumnRenderer = new LocalityColumnRendererCD(_fascicleRenderer, _table.Localities);
            localityColumnRenderer.Render(_table);

            AbstractGroup localityGroup = localityColumnRenderer.MakeGroup();
            AbstractComponent companyGroup = localityGroup.FindByName("Company");
            RemoveRectangleComponent(companyGroup);
            AbstractGroup compCompanyGroup = CreateGroup(companyGroup);
            // CreateGroup returns null when the Company part is absent, and the company image is
            // then left at default.
            if (compCompanyGroup != null)
            {
                // The width is set to the locality column before the background is added, because
                // AddBackgroundRectangle sizes its rectangle from group.Size.
                compCompanyGroup.Size = new SizeF(_info.PageInfo[page].LocalityColumnWidth, compCompanyGroup.Height);
                AddBackgroundRectangle(ref compCompanyGroup, Color.FromArgb(255, 255, 255));
                companyImage = RenderComponent(compCompanyGroup, new SizeF(_info.PageInfo[page].LocalityColumnWidth, compCompanyGroup.Height), zoomFactor);
            }

            AbstractComponent originGroup = localityGroup.FindByName("Origin");
            RemoveRectangleComponent(originGroup);
            AbstractComponent originKmGroup = localityGroup.FindByName("OriginKm");
            AbstractComponent originKmLineGroup = localityGroup.FindByName("OriginKmLine");
            AbstractGroup compOriginGroup = CreateGroup(originGroup, originKmGroup, originKmLineGroup);
            if (compOriginGroup != null)
            {
                compOriginGroup.Size = new SizeF(_info.PageInfo[page].LocalityColumnWidth, compOriginGroup.Height);
                AddBackgroundRectangle(ref compOriginGroup, Color.FromArgb(255, 255, 255));
                originImage = RenderComponent(compOriginGroup, new SizeF(_info.PageInfo[page].LocalityColumnWidth, compOriginGroup.Height), zoomFactor);
            }

            AbstractComponent destinationGroup = localityGroup.FindByName("Destination");
            RemoveRectangleComponent(destinationGroup);
            AbstractComponent destinationeKmLineGroup = localityGroup.FindByName("DestinationKmLine");
            AbstractGroup compDestinationGroup = CreateGroup(destinationGroup, null, destinationeKmLineGroup);
            if (compDestinationGroup != null)
            {
                compDestinationGroup.Size = new SizeF(_info.PageInfo[page].LocalityColumnWidth, compDestinationGroup.Height);
                AddBackgroundRectangle(ref compDestinationGroup, Color.FromArgb(255, 255, 255));
                destinationImage = RenderComponent(compDestinationGroup, new SizeF(_info.PageInfo[page].LocalityColumnWidth, compDestinationGroup.Height), zoomFactor);
            }

            // From here on only the Locality child group is used, cast to a group; Items[0] below
            // requires at least one locality row.
            localityGroup = (AbstractGroup)localityGroup.FindByName("Locality");
            // The first row's Y is subtracted from every row so the column image starts at 0. For
            // example, rows at 40, 52 and 64 move to 0, 12 and 24.
            var startY = localityGroup.Items[0].Y;
            for (int itemPos = 0; itemPos < localityGroup.Items.Count; itemPos++)
            {
                AbstractGroup localityGroupItem = (AbstractGroup)localityGroup.Items[itemPos];
                AbstractRectangle rectangle = new AbstractRectangle();
                // Rows alternate colors by index: rows 0, 2 and 4 take EvenRowColor, and rows 1, 3
                // and 5 take OddRowColor.
                rectangle.BackColor = (itemPos % 2 != 0) ? _table.OddRowColor : _table.EvenRowColor;
                rectangle.Size = new SizeF(_info.PageInfo[page].LocalityColumnWidth, localityGroupItem.Height);
                rectangle.Border.Color = Color.Transparent;
                rectangle.Border.Size = 0;
                // Row positions are matched one-to-one with _table.Localities, so there must be at
                // least as many localities as rows.
                if (_table.Localities[itemPos].Separator)
                {
                    AbstractLine line = new AbstractLine();
                    // The separator is a 0.1-high line placed flush with the bottom edge of the
                    // row.
                    line.Location = new PointF(0, localityGroupItem.Height - 0.1f);
                    line.Height = 0.1f;
                    line.Width = _info.PageInfo[page].LocalityColumnWidth;
                    localityGroupItem.Add(line);
                }
                // The background goes first in the item list, ahead of the row's text, which is
                // where AddBackgroundRectangle also places backgrounds.
                localityGroupItem.Items.Insert(0, rectangle);
                localityGroupItem.Location = new PointF(localityGroupItem.X, localityGroupItem.Y - startY);
            }
            localityGroup.Location = PointF.Empty;
            // After the rows are restacked, the group height is recomputed from its items and the
            // group moves to the origin, so the image covers exactly the rows.
            localityGroup.Size = new SizeF(localityGroup.Width, AbstractComponent.CalculateHeight(localityGroup.Items));
            localityImagesColumn = RenderComponent(localityGroup, localityGroup.Size, zoomFactor);
        } // RenderLocalitiesColumn(int page, out T localityImagesColumn, out T originImage, out T destinationImage, out T companyImage)

        /// <summary>
        /// Method to render train times
        /// </summary>
        /// <param name="page"></param>
        /// <param name="train"></param>
        /// <param name="trainIndex"></param>
        /// <param name="timeImages"></param>
        /// <param name="originImage"></param>
        /// <param name="destinationImage"></param>
        public void RenderTrainTimes(int page, TrenoQuadro train, int trainIndex, out List<T> timeImages, out T originImage, out T destinationImage, float zoomFactor)
        {
            // Out values start empty or default so they are defined for the caller.
            timeImages = new List<T>();
            originImage = default(T);
            destinationImage = default(T);

            // Renders the time column
            TrainTimeColumnRenderer trainTimeColumnRenderer = new TrainTimeColumnRenderer(_fascicleRenderer, train);
            // The full time column for this train is built; the origin, destination and time parts
            // are taken from it by name.
            trainTimeColumnRenderer.Render(_table);
            AbstractGroup trainTimeGroup = trainTimeColumnRenderer.MakeGroup();

            // Origin column (should be already cut out of the train group)
            AbstractComponent originGroup = trainTimeGroup.FindByName("OriginGroup");
            RemoveRectangleComponent(originGroup);
            // The origin part is lifted to Y 0 so its image starts at its own top instead of its
            // position in the column.
            NormalizeLocation(originGroup);
            originImage = RenderComponent(originGroup, originGroup.Size, zoomFactor);

            // Destination column (should be already cut out of the train group)
            AbstractComponent destinationGroup = trainTimeGroup.FindByName("DestinationGroup");
            RemoveRectangleComponent(destinationGroup);
            NormalizeLocation(destinationGroup);
            destinationImage = RenderComponent(destinationGroup, destinationGroup.Size, zoomFactor);

            // The TimeCells part is cast to a group; the loop below turns each of its items into
            // one image, in row order.
            AbstractGroup timeCellsGroup = (AbstractGroup)trainTimeGroup.FindByName("TimeCells");
            // For each time cell
            for (int itemPos = 0; itemPos < timeCellsGroup.Items.Count; itemPos++)
            {
                AbstractComponent comp = timeCellsGroup.Items[itemPos];

                // Ignores the time cell contour component, because its Size.Height equals 1 pixel
                if (comp.Name != null && comp.Name.Equals("BorderTimeCells"))
                    continue;

                // toe each InputBitmap has a height with exactly the same size as the text
                // but to make it nice, we want it to have the same height as all the rest
                // in the time column
                NormalizeLocation(comp);
                // Every time image takes the page's width for this train column
                // (TrainColumnWidth[trainIndex]) and the cell's own height.
                T image = RenderComponent(comp, new SizeF(_info.PageInfo[page].TrainColumnWidth[trainIndex], comp.Size.Height), zoomFactor);
                timeImages.Add(image);
            }
        } // RenderTrainTimes(int page, Train train, int trainIndex, out List<Bitmap> timeImages, out Bitmap originImage, out Bitmap destinationImage)

        public void RenderTrainTimesColumn(int page, TrenoQuadro train, int trainIndex, out T timeColumnImage, out T originImage, out T destinationImage, float zoomFactor)
        {
            // Out values default so they are defined even if rendering stops early.
            timeColumnImage = default(T);
            originImage = default(T);
            destinationImage = default(T);

            // Renders the time column
            TrainTimeColumnRenderer trainTimeColumnRenderer = new TrainTimeColumnRenderer(_fascicleRenderer, train);
            trainTimeColumnRenderer.Render(_table);
            AbstractGroup trainTimeGroup = trainTimeColumnRenderer.MakeGroup();

            // Origin column (should be already cut out of the train group)
            AbstractComponent originGroup = trainTimeGroup.FindByName("OriginGroup");
            RemoveRectangleComponent(originGroup);
            NormalizeLocation(originGroup);
            originImage = RenderComponent(originGroup, originGroup.Size, zoomFactor);

            // Destination column (should be already cut out of the train group)
            AbstractComponent destinationGroup = trainTimeGroup.FindByName("DestinationGroup");
            RemoveRectangleComponent(destinationGroup);
            NormalizeLocation(destinationGroup);
            destinationImage = RenderComponent(destinationGroup, destinationGroup.Size, zoomFactor);

            // fix break hours and skipped
            // removing station borders that were used only to define origin/destination width
            AbstractGroup timeCellsGroup = (AbstractGroup)trainTimeGroup.FindByName("TimeCells");
            // Border cells are removed before the row loop, so itemPos counts only real time rows
            // and can be compared with the selected station index.
            timeCellsGroup.Items.RemoveAll(
                cell => cell.Name != null && cell.Name.Equals("BorderTimeCells")
            );

            // draws background for each table row
            bool isSelectedCell = false; //In some cases, more than one cell have the same value of time, therefore, 'if' is used, because only one row will be painted in the color of the selected cell
            for (int itemPos = 0; itemPos < timeCellsGroup.Items.Count; itemPos++)
            {
                bool isSelectedTime = false;
                AbstractGroup localityGroupItem = (AbstractGroup)timeCellsGroup.Items[itemPos];
                AbstractRectangle rectangle = new AbstractRectangle();
                // Comparing itemPos with the nullable index is false when it is null. Once one row
                // is highlighted, isSelectedCell blocks any later row.
                if (isSelectedCell == false && itemPos == _selectedTrainTimeStation && _selectedTrainTimeStation != null && _selectedTrain != null)
                {
                    var timeLabel = (AbstractLabel)localityGroupItem.FindByName("TimeLabel");
                    // A row is highlighted only if it has a non-empty TimeLabel and this train
                    // equals the selected one. For example, selecting station 3 when row 3 has no
                    // time highlights nothing.
                    if (timeLabel != null && !string.IsNullOrEmpty(timeLabel.Text) && train.Equals(_selectedTrain))
                    {
                        isSelectedTime = true;
                        isSelectedCell = true;
                    }
                }
                // Each row background takes the size of the whole train time group rather than the
                // row's own size.
                rectangle.Size = trainTimeGroup.Size;
                rectangle.Border.Color = Color.Transparent;
                rectangle.Border.Size = 0;
                if (isSelectedTime)
                {
                    rectangle.BackColor = SelectedCellBackColor;
                    // Convert.ToInt32 rounds half to even, so a width of 35.5 becomes 36 and 34.5
                    // becomes 34.
                    _selectedCell = new Rectangle(
                        Convert.ToInt32(rectangle.X),
                        Convert.ToInt32(rectangle.Y),
                        Convert.ToInt32(rectangle.Width),
                        Convert.ToInt32(rectangle.Height));
                }
                else
                    rectangle.BackColor = (itemPos % 2 != 0) ? _table.OddRowColor : _table.EvenRowColor;
                localityGroupItem.Items.Insert(0, rectangle);
                // Separators follow the locality list as in the locality column, so the row count
                // must not exceed _table.Localities.
                if (_table.Localities[itemPos].Separator)
                {
                    AbstractLine line = new AbstractLine();
                    line.Location = new PointF(0, localityGroupItem.Height - 0.1f);
                    line.Height = 0.1f;
                    // The separator length is taken from the locality column width of the page,
                    // not from the train column width.
                    line.Width = _info.PageInfo[page].LocalityColumnWidth;
                    localityGroupItem.Add(line);
                }
            }

            // The column is moved to the origin and its height recomputed from the rows before
            // rendering, as in RenderLocalitiesColumn.
            timeCellsGroup.Location = PointF.Empty;
            timeCellsGroup.Size = new SizeF(timeCellsGroup.Width, AbstractComponent.CalculateHeight(timeCellsGroup.Items));
            timeColumnImage = RenderComponent(timeCellsGroup, timeCellsGroup.Size, zoomFactor);
        }

        /// <summary>
        /// renders a given train table
        /// </summary>
        /// <param name="page"></param>
        /// <param name="train"></param>
        /// <param name="trainIndex"></param>
        /// <param name="headerImage"></param>
        public void RenderTrainHeader(int page, TrenoQuadro train, int trainIndex, out T headerImage, float zoomFactor)
        {
            // The header is laid out in the page's width for this train column and the page's
            // header height, the same size GetHeaderSize reports.
            headerImage = default(T);
            // Train iteration
            // renders the train headers first
            TrainHeaderColumnRenderer trainHeaderColumnRenderer = new TrainHeaderColumnRenderer(_fascicleRenderer, train);
            trainHeaderColumnRenderer.Render(_info.PageInfo[page].TrainColumnWidth[trainIndex], _info.PageInfo[page].TrainHeaderHeight);
            AbstractGroup trainHeaderGroup = trainHeaderColumnRenderer.MakeGroup();
            RemoveRectangleComponent(trainHeaderGroup);
            // Only the first item of the header group is rendered, at its own size, so the group
            // must have at least one item.
            headerImage = RenderComponent(trainHeaderGroup.Items[0], trainHeaderGroup.Items[0].Size, zoomFactor);
        }

        /// <summary>
        /// Builds the full time column only to measure it, and returns the first non-empty size in
        /// this order: origin, destination, time cells.
        /// </summary>
        public SizeF GetColumnSize(TrenoQuadro train)
        {
            TrainTimeColumnRenderer trainTimeColumnRenderer = new TrainTimeColumnRenderer(_fascicleRenderer, train);
            trainTimeColumnRenderer.Render(_table);
            AbstractGroup trainTimeGroup = trainTimeColumnRenderer.MakeGroup();

            // Origin column (should be already cut out of the train group)
            AbstractComponent originGroup = trainTimeGroup.FindByName("OriginGroup");
            // Size.Empty converts to a zero SizeF, so a 0x0 origin falls through. For example,
            // origin 0x0 and destination 40x18 return 40x18.
            if (originGroup.Size != Size.Empty)
            {
                return originGroup.Size;
            }

            // Destination column (should be already cut out of the train group)
            AbstractComponent destinationGroup = trainTimeGroup.FindByName("DestinationGroup");
            if (destinationGroup.Size != Size.Empty)
            {
                return destinationGroup.Size;
            }

            AbstractComponent timeCellsGroup = trainTimeGroup.FindByName("TimeCells");
            return timeCellsGroup.Size;
        }

        public SizeF GetHeaderSize(int page, int trainIndex)
        {
            // Gives the same width and height the five-argument RenderTrainHeader lays the header
            // out in.
            return new SizeF(_info.PageInfo[page].TrainColumnWidth[trainIndex], _info.PageInfo[page].TrainHeaderHeight);
        }

        /// <summary>
        /// renders a given train table
        /// </summary>
        /// <param name="page"></param>
        /// <param name="train"></param>
        /// <param name="trainIndex"></param>
        /// <param name="headerImage"></param>
        public void RenderTrainHeader(int page, TrenoQuadro train, int trainIndex, out T headerImage, float newWidth, float zoomFactor)
        {
            // Unlike the other overload, the header is laid out in newWidth instead of the page's
            // column width, and gets a white background.
            headerImage = default(T);
            // Train iteration
            // renders the train headers first
            TrainHeaderColumnRenderer trainHeaderColumnRenderer = new TrainHeaderColumnRenderer(_fascicleRenderer, train);
            trainHeaderColumnRenderer.Render(newWidth, _info.PageInfo[page].TrainHeaderHeight);
            AbstractGroup trainHeaderGroup = trainHeaderColumnRenderer.MakeGroup();
            RemoveRectangleComponent(trainHeaderGroup);
            // The background is added to the same object that is rendered two lines below;
            // AddBackgroundRectangle only inserts into Items and never reassigns the reference.
            AbstractGroup trainHeaderGroupCasted = (AbstractGroup)trainHeaderGroup.Items[0];
            AddBackgroundRectangle(ref trainHeaderGroupCasted, Color.FromArgb(255, 255, 255));
            headerImage = RenderComponent(trainHeaderGroup.Items[0], trainHeaderGroup.Items[0].Size, zoomFactor);
        }

        // Método novo para ser usado na renderização de modelo colunar
        public void RenderTrainTimesColumn(int page, TrenoQuadro train, int trainIndex, out T timeColumnImage, out T originImage, out T destinationImage, out T companyImage, float newWidth, float zoomFactor)
        {
            // All four out images default first; each is assigned below once its part is found.
            timeColumnImage = default(T);
            originImage = default(T);
            destinationImage = default(T);
            companyImage = default(T);

            // Cria um size empty para ser usado na definição do Height
            SizeF columnSize = new SizeF(newWidth, 0);

            // Renderiza a coluna de tempo
            TrainTimeColumnRenderer trainTimeColumnRenderer = new TrainTimeColumnRenderer(_fascicleRenderer, train);
            trainTimeColumnRenderer.Render(_table);
            AbstractGroup trainTimeGroup = trainTimeColumnRenderer.MakeGroup();

            // Faz a renderização do nome da Companhia
            AbstractComponent companyGroup = trainTimeGroup.FindByName("CompanyGroup");
            RemoveRectangleComponent(companyGroup);
            NormalizeLocation(companyGroup);
            columnSize.Height = companyGroup.Size.Height;
            AbstractGroup companyGroupCasted = (AbstractGroup)companyGroup;
            AddBackgroundRectangle(ref companyGroupCasted, Color.FromArgb(255, 255, 255));
            // The company image is rendered at newWidth even when the group itself is narrower,
            // and the white background only covers the group's own size.
            companyImage = RenderComponent(companyGroup, columnSize, zoomFactor);

            // Faz a renderização da célula de origem
            AbstractComponent originGroup = trainTimeGroup.FindByName("OriginGroup");
            RemoveRectangleComponent(originGroup);
            NormalizeLocation(originGroup);
            columnSize.Height = originGroup.Size.Height;

            AbstractGroup originGroupCasted = (AbstractGroup)originGroup;
            AddBackgroundRectangle(ref originGroupCasted, Color.FromArgb(255, 255, 255));
            originImage = RenderComponent(originGroup, columnSize, zoomFactor);


            // Faz a renderização da célula de destino
            AbstractComponent destinationGroup = trainTimeGroup.FindByName("DestinationGroup");
            RemoveRectangleComponent(destinationGroup);
            NormalizeLocation(destinationGroup);
            columnSize.Height = destinationGroup.Size.Height;
            AbstractGroup destinationGroupCasted = (AbstractGroup)destinationGroup;
            AddBackgroundRectangle(ref destinationGroupCasted, Color.FromArgb(255, 255, 255));
            destinationImage = RenderComponent(destinationGroup, columnSize, zoomFactor);

            // fix break hours and skipped
            // removing station borders that were used only to define origin/destination width
            AbstractGroup timeCellsGroup = (AbstractGroup)trainTimeGroup.FindByName("TimeCells");
            timeCellsGroup.Items.RemoveAll(
                cell => cell.Name != null && cell.Name.Equals("BorderTimeCells")
            );

            // draws background for each table row
            bool isSelectedCell = false; //In some cases, more than one cell have the same value of time, therefore, 'if' is used, because only one row will be painted in the color of the selected cell
            int selectedCellHeight = 0;
            for (int itemPos = 0; itemPos < timeCellsGroup.Items.Count; itemPos++)
            {
                bool isSelectedTime = false;
                AbstractGroup timeCellsGroupItem = (AbstractGroup)timeCellsGroup.Items[itemPos];
                AbstractRectangle rectangle = new AbstractRectangle();
                if (isSelectedCell == false && itemPos == _selectedTrainTimeStation && _selectedTrainTimeStation != null && _selectedTrain != null)
                {
                    var timeLabel = (AbstractLabel)timeCellsGroupItem.FindByName("TimeLabel");
                    if (timeLabel != null && !string.IsNullOrEmpty(timeLabel.Text) && train.Equals(_selectedTrain))
                    {
                        // The time text turns white so it stays readable on SelectedCellBackColor.
                        timeLabel.FontStyle.ForegroundColor = Color.White;
                        isSelectedTime = true;
                        isSelectedCell = true;
                    }
                }
                // Every row background takes newWidth and the height of the whole train time
                // group.
                columnSize.Height = trainTimeGroup.Size.Height;
                rectangle.Size = columnSize;
                rectangle.Border.Color = Color.Transparent;
                rectangle.Border.Size = 0;
                if (isSelectedTime)
                {
                    // The highlight's Y offset is the height of the rows before this one, cut down
                    // to an int. For example, 36.8 becomes 36.
                    selectedCellHeight = (int)AbstractComponent.CalculateHeight(timeCellsGroup.Items.Take(itemPos).ToList());
                    rectangle.BackColor = SelectedCellBackColor;
                    // Adding the offset gives SelectedCell in the coordinates of the whole time
                    // column image, not of the single row.
                    _selectedCell = new Rectangle(
                        Convert.ToInt32(rectangle.X),
                        Convert.ToInt32(rectangle.Y + selectedCellHeight),
                        Convert.ToInt32(rectangle.Width),
                        Convert.ToInt32(rectangle.Height));
                }
                else
                {
                    rectangle.BackColor = (itemPos % 2 != 0) ? _table.OddRowColor : _table.EvenRowColor;
                }
                timeCellsGroupItem.Items.Insert(0, rectangle);
                if (_table.Localities[itemPos].Separator)
                {
                    AbstractLine line = new AbstractLine();
                    line.Location = new PointF(0, timeCellsGroupItem.Height - 0.1f);
                    line.Height = 0.1f;
                    line.Width = _info.PageInfo[page].LocalityColumnWidth;
                    timeCellsGroupItem.Add(line);
                }
            }

            timeCellsGroup.Location = PointF.Empty;
            timeCellsGroup.Size = new SizeF(timeCellsGroup.Width, AbstractComponent.CalculateHeight(timeCellsGroup.Items));
            // The final height replaces the background-sized height, so the column image covers
            // exactly the restacked rows at newWidth.
            columnSize.Height = timeCellsGroup.Size.Height;
            timeColumnImage = RenderComponent(timeCellsGroup, columnSize, zoomFactor);
        }

        // Método novo para ser usado na renderização de modelo colunar
        public void RenderLocalityHeader(int page, out T localityHeaderImage, float zoomFactor)
        {
            // The out image defaults first; the header is laid out in the page's locality column
            // width and header height, and false is passed as the third argument.
            localityHeaderImage = default(T);

            var localityHeaderRenderer = new LocalityHeaderRenderer(_fascicleRenderer, _table);
            localityHeaderRenderer.Render(_info.PageInfo[page].LocalityColumnWidth, _info.PageInfo[page].TrainHeaderHeight, false);

            var localityHeaderGroup = localityHeaderRenderer.MakeGroup();

            this.RemoveRectangleComponent(localityHeaderGroup);
            // Rectangles are stripped recursively, then a single white background the size of the
            // group is inserted first.
            this.AddBackgroundRectangle(ref localityHeaderGroup, Color.FromArgb(255, 255, 255));

            localityHeaderImage = this.RenderComponent(localityHeaderGroup, localityHeaderGroup.Size, zoomFactor);
        }

        public void RenderHeaderImage(int page, out T imgHeader, float zoomFactor)
        {
            imgHeader = default(T);

            AbstractGroup imageGroupId = new AbstractGroup();
            AbstractGroup imageGroupDirection = new AbstractGroup();
            AbstractGroup imageGroupDescription = new AbstractGroup();

            // The id is built first because its width shifts the direction to the right and its
            // height shifts the description down.
            imageGroupId = RenderHeaderIdImage(page);
            imageGroupDirection = RenderHeaderDirectionImage(page, imageGroupId.Width);
            imageGroupDescription = RenderHeaderDescriptionImage(page, imageGroupId.Height);

            AbstractGroup groupImageHeader = new AbstractGroup(
                new List<AbstractComponent>
                {
                    imageGroupId,
                    imageGroupDirection,
                    imageGroupDescription
                });

            // Id and direction sit side by side and the description sits below. For example, id
            // 50x20, direction 80x15 and description 120x10 give a width of max(130, 120) = 130
            // and a height of 20 + 10 = 30.
            float height = (float)(Math.Max(imageGroupId.Height, imageGroupDirection.Height) + imageGroupDescription.Height);
            float widht = (float)(Math.Max((imageGroupId.Width + imageGroupDirection.Width), imageGroupDescription.Width));

            groupImageHeader.Size = new SizeF(widht, height);

            AddBackgroundRectangle(ref groupImageHeader, Color.FromArgb(255, 255, 255));

            imgHeader = RenderComponent(groupImageHeader, new SizeF(widht, height), zoomFactor);
        }

        /// <summary>
        /// The template objects come from the left or right page set according to IsPageLeft, and
        /// the TableDirection object's max-height and max-width bound the id area at 0,0.
        /// </summary>
        private AbstractGroup RenderHeaderIdImage(int page)
        {
            var idRenderer = new TableIdRenderer(this._fascicleRenderer, this._table);

            var train = this._fascicleRenderer.GetTemplateObjects(this._fascicleRenderer.IsPageLeft((uint)page));

            var label = TemplateObject.FindById(train, "TableDirection");

            var height = label.EvalExtendedAttributesSafe(train, "max-height");
            var width = label.EvalExtendedAttributesSafe(train, "max-width");

            label.EvaluateX(train);
            label.EvaluateY(train);

            idRenderer.Render(new RectangleF(0, 0, width, height));

            var firstGroup = idRenderer.MakeGroup();

            return firstGroup;
        }
        /// <summary>
        /// Same as the overload above, but the bounding box is scaled by zoomFactor. For example, a
        /// max-width of 100 at zoom 1.5 gives 150.
        /// </summary>
        private AbstractGroup RenderHeaderIdImage(int page, float zoomFactor)
        {
            var idRenderer = new TableIdRenderer(this._fascicleRenderer, this._table);

            var train = this._fascicleRenderer.GetTemplateObjects(this._fascicleRenderer.IsPageLeft((uint)page));

            var label = TemplateObject.FindById(train, "TableDirection");

            var height = label.EvalExtendedAttributesSafe(train, "max-height");
            var width = label.EvalExtendedAttributesSafe(train, "max-width");

            label.EvaluateX(train);
            label.EvaluateY(train);

            idRenderer.Render(new RectangleF(0, 0, width * zoomFactor, height * zoomFactor));

            var firstGroup = idRenderer.MakeGroup();

            return firstGroup;
        }

        /// <summary>
        /// The TableId object's attributes are evaluated but their values are not kept; the
        /// direction is placed at (rightShift, 0), with false passed to Render.
        /// </summary>
        private AbstractGroup RenderHeaderDirectionImage(int page, float rightShift)
        {
            var directionRenderer = new TableDirectionRenderer(this._fascicleRenderer, this._table, null);

            var train = this._fascicleRenderer.GetTemplateObjects(this._fascicleRenderer.IsPageLeft((uint)page));

            var label = TemplateObject.FindById(train, "TableId");

            label.EvalExtendedAttributesSafe(train, "max-height");
            label.EvalExtendedAttributesSafe(train, "max-width");

            label.EvaluateX(train);
            label.EvaluateY(train);

            directionRenderer.Render(new PointF(rightShift, 0), false);

            var firstGroup = directionRenderer.MakeGroup();

            return firstGroup;
        }

        /// <summary>
        /// The description is laid out under the header id at (0, downShift), within the
        /// TableDescription object's max-width and max-height.
        /// </summary>
        private AbstractGroup RenderHeaderDescriptionImage(int page, float downShift)
        {
            var descriptionRenderer = new TableDescriptionRenderer(this._fascicleRenderer, this._table);

            var train = this._fascicleRenderer.GetTemplateObjects(this._fascicleRenderer.IsPageLeft((uint)page));

            var label = TemplateObject.FindById(train, "TableDescription");

            var height = label.EvalExtendedAttributesSafe(train, "max-height");
            var width = label.EvalExtendedAttributesSafe(train, "max-width");

            label.EvaluateX(train);
            label.EvaluateY(train);

            descriptionRenderer.Render(new RectangleF(0, downShift, width, height));

            var firstGroup = descriptionRenderer.MakeGroup();

            return firstGroup;
        }

        /// <summary>
        /// Same as the overload above, with the width and height scaled by zoomFactor; the
        /// downShift offset is not scaled.
        /// </summary>
        private AbstractGroup RenderHeaderDescriptionImage(int page, float downShift, float zoomFactor)
        {
            var descriptionRenderer = new TableDescriptionRenderer(this._fascicleRenderer, this._table);

            var train = this._fascicleRenderer.GetTemplateObjects(this._fascicleRenderer.IsPageLeft((uint)page));

            var label = TemplateObject.FindById(train, "TableDescription");

            var height = label.EvalExtendedAttributesSafe(train, "max-height");
            var width = label.EvalExtendedAttributesSafe(train, "max-width");

            label.EvaluateX(train);
            label.EvaluateY(train);

            descriptionRenderer.Render(new RectangleF(0, downShift, width * zoomFactor, height * zoomFactor));

            var firstGroup = descriptionRenderer.MakeGroup();

            return firstGroup;
        }

        public void RenderNotes(int page, List<TrenoQuadro> trainTables, out T verticalNote, out T horizontalNote, float zoomFactor)
        {
            // Word spacing is set here and cleared with EraseWordSpacing at the end, so both note
            // render passes share the 0.7 spacing.
            TextUtils.SetWordSpacing(0.7f);
            verticalNote = default(T);
            horizontalNote = default(T);
            // Gathers every note attached to the table, to each given train and to each of their
            // train times; a note label whose text matches none of these symbols is drawn gray and
            // italic.
            List<Note> inactiveNotes = new List<Note>();
            inactiveNotes.AddRange(_table.Notes);
            foreach (TrenoQuadro trainTable in trainTables)
            {
                inactiveNotes.AddRange(trainTable.Notes);
                foreach (List<Note> notasOrario in trainTable.TrainTimes.Select(x => x.Notes).ToList())
                {
                    inactiveNotes.AddRange(notasOrario);
                }
            }

            // Index 0 holds the vertical notes and index 1 the horizontal notes, and each item is
            // a group whose first item is the label holding the note symbol.
            AbstractGroup[] renderVect = _fascicleRenderer.RenderNotes(_table, trainTables.ToArray(), _info.PageInfo[page].TableWidth, _info.PageInfo[page].TableHeight);

            if (_selectedNotes != null && _selectedNotes.Count > 0)
            {

                for (int vertical = 0; vertical < renderVect.Length; vertical++)
                {
                    foreach (AbstractGroup group in renderVect[vertical].Items)
                    {
                        string symbolNote = (group.Items[0] as AbstractLabel).Text;
                        // A group whose symbol is among the selected notes is skipped; only the
                        // remaining groups go through the per-label test.
                        if (_selectedNotes.Where(x => x.SymbolNote.Symbol == symbolNote).Count() == 0)
                        {
                            for (int item = 0; item < group.Items.Count; item++)
                            {
                                AbstractLabel label = (AbstractLabel)group.Items[item];
                                // Each label, not just the symbol, is tested. For example, in a
                                // group with labels B and a description, B stays as is when it is
                                // a collected symbol, and the description turns gray italic unless
                                // its text equals a symbol.
                                if (inactiveNotes.Where(x => x.SymbolNote.Symbol == label.Text).Count() == 0)
                                {
                                    var font = FontManager.Instance.GetFont(label.FontStyle.Font, FontStyle.Italic);
                                    label.FontStyle.Font = font;
                                    label.FontStyle.ForegroundColor = Color.Gray;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // With no selection, every group of both note areas gets the same per-label test.
                for (int vertical = 0; vertical < renderVect.Length; vertical++)
                {
                    foreach (AbstractGroup group in renderVect[vertical].Items)
                    {
                        for (int item = 0; item < group.Items.Count; item++)
                        {
                            AbstractLabel label = (AbstractLabel)group.Items[item];
                            if (inactiveNotes.Where(x => x.SymbolNote.Symbol == label.Text).Count() == 0)
                            {
                                var font = FontManager.Instance.GetFont(label.FontStyle.Font, FontStyle.Italic);
                                label.FontStyle.Font = font;
                                label.FontStyle.ForegroundColor = Color.Gray;
                            }
                        }
                    }
                }
            }

            if (renderVect[0].Items.Count > 0)
            {
                AbstractGroup verticalGroup = (AbstractGroup)renderVect[0].Items[0];
                AbstractLabel verticalLabel = (AbstractLabel)verticalGroup.Items[0];
                // Only when the first vertical note's first label uses the font named infotra1
                // with text r are its following labels set to bold black and the first label to
                // bold.
                if (verticalLabel.Font.Name == "infotra1" && verticalLabel.Text == "r")
                {
                    for (int verticalItem = 0; verticalItem < verticalGroup.Items.Count; verticalItem++)
                    {
                        if (verticalItem > 0)
                        {
                            var labelItem = (AbstractLabel)verticalGroup.Items[verticalItem];
                            var font = FontManager.Instance.GetFont(labelItem.FontStyle.Font, FontStyle.Bold);
                            labelItem.FontStyle.Font = font;
                            labelItem.FontStyle.ForegroundColor = Color.Black;
                        }
                    }
                    verticalLabel.FontStyle.Font = FontManager.Instance.GetFont(verticalLabel.FontStyle.Font, FontStyle.Bold);
                }
                // The white background is added after styling, sized from the group's current
                // Size.
                AddBackgroundRectangle(ref renderVect[0], Color.White);
            }
            if (renderVect[1].Items.Count > 0)
            {
                AddBackgroundRectangle(ref renderVect[1], Color.White);
            }
            // An empty note area leaves its out image at default(T) instead of rendering an empty
            // group.
            if (renderVect[0].Items.Count > 0)
            {
                verticalNote = RenderComponent(renderVect[0], renderVect[0].Size, zoomFactor);
            }
            if (renderVect[1].Items.Count > 0)
            {
                horizontalNote = RenderComponent(renderVect[1], renderVect[1].Size, zoomFactor);
            }
            TextUtils.EraseWordSpacing();
        }

        /// <summary>
        /// Adiciona um retângulo de fundo branco para ser utilizado no momento em
        /// que a tabela for renderizada em modelo colunar. Isto se faz necessário
        /// para que na área em branco não seja possíver ver a linha horizontal durante o corte
        /// da imagem, uma vez que a imagem é retangulra e nem todos os trens tem o mesmo
        /// N° de horários
        /// </summary>
        /// <param name="group">Grupo onde será feita a alteração</param>
        private void AddBackgroundRectangle(ref AbstractGroup group, Color bgColor)
        {
            var rectangle = new AbstractRectangle();
            Size sizeTmp;
            sizeTmp = new Size();
            // Math.Round rounds half to even, so a width of 35.5 becomes 36 and 34.5 becomes 34;
            // the group's own size is not changed.
            sizeTmp.Width = (int)Math.Round((double)(group.Size.Width));
            sizeTmp.Height = (int)Math.Round((double)group.Size.Height);
            rectangle.BackColor = bgColor;
            rectangle.Size = sizeTmp;
            rectangle.Border.Color = Color.Transparent;
            // The rectangle goes first in the item list, ahead of the group's existing content;
            // the ref argument is never reassigned.
            group.Items.Insert(0, rectangle);
        }

        public SizeF RenderHorizontalNote(int page, List<TrenoQuadro> trainTables, float zoomFactor)
        {
            // The notes are laid out again only to measure the horizontal area. An empty area
            // passes null to the subclass together with its size.
            AbstractGroup[] renderVect = _fascicleRenderer.RenderNotes(_table, trainTables.ToArray(), _info.PageInfo[page].TableWidth, _info.PageInfo[page].TableHeight);
            return RenderComponentWithGraphic((renderVect[1].Items.Count > 0) ? renderVect[1] : null, renderVect[1].Size, zoomFactor);
        }

        /// <summary>
        /// Subclasses turn a component tree into a T at the given size and zoom; every
        /// image-producing method here ends with this call.
        /// </summary>
        protected abstract T RenderComponent(AbstractComponent comp, SizeF size, float zoomFactor);
        /// <summary>
        /// Subclasses return a measured size; RenderHorizontalNote can pass a null component here.
        /// </summary>
        protected abstract SizeF RenderComponentWithGraphic(AbstractComponent comp, SizeF size, float zoomFactor);

    } // BaseTableRenderer
}
