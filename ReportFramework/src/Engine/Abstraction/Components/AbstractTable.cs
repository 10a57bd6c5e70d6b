/*
 * Models a report table made of columns and rows and lays its rows out across fixed-height pages.
 * CalculateHeightForWidth first sizes the columns, then walks the rows while keeping an absolute Y
 * position. It starts a new page when a row does not fit, splits splittable rows and queues their
 * pieces to be inserted once the walk ends. Null entries in the row list are explicit page breaks.
 * Layout sets the BreakPage flag on the last row of each page, and TotalPages, PageNumber,
 * BreakPageRowNumber and SplitTableForPage read those flags, so they are only meaningful after
 * layout. During the same walk it records per-page pre-table heights and carry-back/carry-forward
 * positions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Utils;

namespace ReportFramework.Engine.Abstraction.Components;

public class AbstractTable : AbstractComponent
{
    #region Fields
    /// <summary>
    /// Used by TableDrawer for rows at odd indexes when AlternateRowColor is on; _oddBackColor
    /// covers even indexes.
    /// </summary>
    private System.Drawing.Color _evenBackColor = System.Drawing.Color.Transparent;
    private System.Drawing.Color _headerBackColor = System.Drawing.Color.LightGray;

    private System.Drawing.Color _oddBackColor = System.Drawing.Color.Transparent;

    private bool _showColumnLine = true;

    private bool _showHeader = true;
    /// <summary>
    /// May hold null entries, which mark explicit page breaks added by AppendPageBreak,
    /// PrependPageBreak or InsertPageBreak.
    /// </summary>
    private List<AbstractTableRow> _rows;
    private List<AbstractTableColumn> _columns;
    /// <summary>
    /// Added below the header at the top of every new page in StartNewPage, and passed to rows as
    /// part of their RTF top margin.
    /// </summary>
    private float _topMargin;
    /// <summary>
    /// Reserved at the bottom of each page, together with the carry-forward band and signatures
    /// when those are enabled.
    /// </summary>
    private float _footerHeight;

    private bool _alternateRowColor;
    private Border _border;
    private Border _borderBody;
    private bool _fillHeight;
    private FontStyleInfo _headerFontStyle;
    private bool _isInner;
    /// <summary>
    /// Pages are stacked in one absolute Y space, so page n starts at n * _pageHeight.
    /// </summary>
    private float _pageHeight;
    /// <summary>
    /// Index of the first page the table occupies; RecalculateSpaceLeftInPage uses
    /// _tableFirstHeight only on this page.
    /// </summary>
    private int _pageStart;
    /// <summary>
    /// Cached result of the last CalculateHeaderHeight call; it stays 0 until that method runs.
    /// </summary>
    private float _precalculatedHeaderHeight;

    private float _tableFirstHeight;         // la tabla puede ser diferente en su primera página
    /// <summary>
    /// Acts as a minimum: CalculateHeaderHeight returns this when the tallest column header is
    /// shorter.
    /// </summary>
    private float _tableFixedHeaderHeight;
    /// <summary>
    /// Usable height of every page after the first; minus the header, it also caps how tall a split
    /// row piece may be.
    /// </summary>
    private float _tableHeight;
    private float _headerMargin;
    private List<AbstractTable> _preHeadTables;
    /// <summary>
    /// Heights reserved ahead of the rows and consumed in order: the first on the start page, the
    /// next one after each explicit break when pre-head tables exist.
    /// </summary>
    private List<float> _innerTablesHeights;
    /// <summary>
    /// Filled during layout with page number to reserved height; GetPreTableHeightFromPage reads
    /// it.
    /// </summary>
    private Dictionary<int, float> _innerTablesHeightFromPageNumber;
    /// <summary>
    /// Page number of each consumed pre-table height, in consumption order; PlacePreTables matches
    /// them to PreHeadTables by position.
    /// </summary>
    private List<int> _innerTablesPage;
    private bool _carryBacks;
    private bool _carryForwards;
    private float _carryBacksHeight;
    private float _carryForwardsHeight;
    /// <summary>
    /// Keyed by the index of the row that caused a new page; holds the Y where the previous page's
    /// flow stopped.
    /// </summary>
    private Dictionary<int, float> _carryForwardsLocations;
    /// <summary>
    /// Keyed like _carryForwardsLocations; holds the Y at the top of the new page, after the top
    /// margin and header, where the carry-back band starts.
    /// </summary>
    private Dictionary<int, float> _carryBacksLocations;
    private bool _hasBeenRendered;
    private bool _showSignaturesOnEveryPage;
    private float _signaturesHeight;
    /// <summary>
    /// Memo for BreakPageRowNumber; Clone gives the copy an empty one.
    /// </summary>
    private Dictionary<int, int> _pageBreakRows;
    #endregion Fields

    public AbstractTable()
        : this(0, 0, 0)
    {
    }

    /// <summary>
    /// The first page defaults to the same usable height as the later ones; the four-argument
    /// overload overrides it.
    /// </summary>
    public AbstractTable(float topMargin, float tableHeight, float pageHeight)
    {
        _topMargin = topMargin;
        _pageHeight = pageHeight;
        _tableHeight = tableHeight;
        _tableFirstHeight = tableHeight;
        _headerFontStyle = FontStyleInfo.Default;
        _preHeadTables = new List<AbstractTable>();
        _columns = new List<AbstractTableColumn>();
        _rows = new List<AbstractTableRow>();
        // Handed to each column that the AppendColumn, PrependColumn and InsertColumn overloads
        // build themselves.
        _borderBody = new Border(15, 0.1f);
        // Twice its Size is taken off the space left on every page.
        _border = new Border(15, 0.2f);
        _innerTablesHeights = new List<float>();
        _innerTablesHeightFromPageNumber = new Dictionary<int, float>();
        _innerTablesPage = new List<int>();
        _carryBacks = false;
        _carryForwards = false;
        _carryBacksHeight = 0;
        _carryForwardsHeight = 0;
        _carryBacksLocations = new Dictionary<int, float>();
        _carryForwardsLocations = new Dictionary<int, float>();
        _hasBeenRendered = false;
        _showSignaturesOnEveryPage = false;
        _signaturesHeight = 0;
        _pageBreakRows = new Dictionary<int, int>();
    }

    public AbstractTable(float topMargin, float tableFirstHeight, float tableHeight, float pageHeight)
        : this(topMargin, tableHeight, pageHeight)
    {
        _tableFirstHeight = tableFirstHeight;
    }

    ~AbstractTable()
    {
        _headerFontStyle = null;
        _preHeadTables = null;
        _innerTablesHeights = null;
        _borderBody = null;
        _columns = null;
        _border = null;
        _rows = null;
        _innerTablesHeightFromPageNumber = null;
        _innerTablesPage = null;
        _carryBacksLocations = null;
        _carryForwardsLocations = null;
        _pageBreakRows = null;
    }

    /// <summary>
    /// Base state is cloned into a fresh table. Borders and the header font style are assigned by
    /// reference and shared with the copy. The layout maps start empty, so the copy has to be laid
    /// out again. The pre-head list is a new list holding the same tables. Columns and rows are
    /// cloned one by one, and null rows are recreated as page breaks.
    /// </summary>
    public override object Clone()
    {
        AbstractTable table = base.Clone<AbstractTable>(new AbstractTable());

        table._alternateRowColor = _alternateRowColor;
        table._border = _border;
        table._borderBody = _borderBody;
        table._carryBacks = _carryBacks;
        table._carryBacksHeight = _carryBacksHeight;
        table._carryBacksLocations = new Dictionary<int, float>();
        table._carryForwards = _carryForwards;
        table._carryForwardsHeight = _carryForwardsHeight;
        table._carryForwardsLocations = new Dictionary<int, float>();
        table._evenBackColor = _evenBackColor;
        table._fillHeight = _fillHeight;
        table._footerHeight = _footerHeight;
        table._hasBeenRendered = _hasBeenRendered;
        table._headerBackColor = _headerBackColor;
        table._headerFontStyle = _headerFontStyle;
        table._innerTablesHeightFromPageNumber = new Dictionary<int, float>();
        table._innerTablesHeights = new List<float>(_innerTablesHeights);
        table._innerTablesPage = new List<int>();
        table._isInner = _isInner;
        table._maxSplitHeight = _maxSplitHeight;
        table._oddBackColor = _oddBackColor;
        table._pageBreakRows = new Dictionary<int, int>();
        table._pageHeight = _pageHeight;
        table._pageStart = _pageStart;
        table._precalculatedHeaderHeight = _precalculatedHeaderHeight;
        table._preHeadTables = new List<AbstractTable>(_preHeadTables);
        table._showColumnLine = _showColumnLine;
        table._showHeader = _showHeader;
        table._showSignaturesOnEveryPage = _showSignaturesOnEveryPage;
        table._signaturesHeight = _signaturesHeight;
        table._tableFirstHeight = _tableFirstHeight;
        table._tableFixedHeaderHeight = _tableFixedHeaderHeight;
        table._tableHeight = _tableHeight;
        table._topMargin = _topMargin;
        table._headerMargin = _headerMargin;

        foreach (AbstractTableColumn column in _columns)
        {
            AbstractTableColumn newlyCreatedColumn = (AbstractTableColumn)column.Clone();

            // The adopting overload sets the column's Table to the copy but keeps the cloned
            // column's own Border.
            table.AppendColumn(newlyCreatedColumn);
        }

        foreach (AbstractTableRow row in _rows)
        {
            if (row == null)
            {
                table.AppendPageBreak();
                continue;
            }
            AbstractTableRow newlyCreatedColumn = (AbstractTableRow)row.Clone();

            table.AppendRow(newlyCreatedColumn);
        }
        return table;
    }

    /// <summary>
    /// Counts the table itself as one item, plus whatever each non-null row reports; for example,
    /// two rows reporting 3 each give 7.
    /// </summary>
    public override int NumberOfItems()
    {
        int count = 1;
        _rows.ForEach(delegate (AbstractTableRow row)
        {
            if (row != null)
            {
                count += row.NumberOfItems();
            }
        });
        return count;
    }

    public bool HasBeenRendered // Indica si se calculó la altura del objeto, por lo tanto se corrió el Render.
    {
        get { return _hasBeenRendered; }
    }

    public bool ShowSignaturesOnEveryPage
    {
        get { return _showSignaturesOnEveryPage; }
        set { _showSignaturesOnEveryPage = value; }
    }

    /// <summary>
    /// Added to the footer reservation only when ShowSignaturesOnEveryPage is true.
    /// </summary>
    public float SignaturesHeight
    {
        set { _signaturesHeight = value; }
    }
    /// <summary>
    /// Both maps are filled by CalculateHeightForWidth and keyed by the row index at which a page
    /// was started.
    /// </summary>
    public Dictionary<int, float> CarryBacksLocations => _carryBacksLocations;
    public Dictionary<int, float> CarryForwardLocations => _carryForwardsLocations;

    #region Table Properties

    public bool ShowColumnLine
    {
        get { return _showColumnLine; }
        set { _showColumnLine = value; }
    }

    /// <summary>
    /// Returns the live list; columns added through it get neither the body border nor the Table
    /// back-reference.
    /// </summary>
    public List<AbstractTableColumn> Columns
    {
        get { return _columns; }
    }

    /// <summary>
    /// Indexes top-level columns only; an index out of range throws from the List indexer.
    /// </summary>
    public AbstractTableColumn this[int index]
    {
        get { return _columns[index]; }
    }

    public bool ShowHeader
    {
        get { return _showHeader; }
        set { _showHeader = value; }
    }

    public Color HeaderBackColor
    {
        get { return _headerBackColor; }
        set { _headerBackColor = value; }
    }

    public FontStyleInfo HeaderFontStyle
    {
        get { return _headerFontStyle; }
        set { _headerFontStyle = value; }
    }

    public float FixedHeaderHeight
    {
        get { return _tableFixedHeaderHeight; }
        set { _tableFixedHeaderHeight = value; }
    }

    public void SetFooterHeight(float footerHeight)
    {
        _footerHeight = footerHeight;
    }

    /// <summary>
    /// Added to the header height during layout, so it is also reserved at the top of every page
    /// that StartNewPage opens.
    /// </summary>
    public float HeaderMargin
    {
        get { return _headerMargin; }
        set { _headerMargin = value; }
    }

    public List<AbstractTableRow> Rows
    {
        get { return _rows; }
    }

    /// <summary>
    /// Includes null break entries and, after layout, the inserted split pieces.
    /// </summary>
    public int RowCount
    {
        get { return _rows.Count; }
    }

    public Border Border
    {
        get { return _border; }
        set { _border = value; }
    }

    public Border BorderBody
    {
        get { return _borderBody; }
        set { _borderBody = value; }
    }

    public Color OddBackColor
    {
        get { return _oddBackColor; }
        set { _oddBackColor = value; }
    }

    public Color EvenBackColor
    {
        get { return _evenBackColor; }
        set { _evenBackColor = value; }
    }

    public bool AlternateRowColor
    {
        get { return _alternateRowColor; }
        set { _alternateRowColor = value; }
    }

    public float PageHeight
    {
        get { return _pageHeight; }
    }

    public float TopMargin
    {
        get { return _topMargin; }
        set { _topMargin = value; }
    }

    public bool FillHeight
    {
        get { return _fillHeight; }
        set { _fillHeight = value; }
    }

    public bool IsInner
    {
        get { return _isInner; }
        set { _isInner = value; }
    }

    public float TableHeight
    {
        get { return _tableHeight; }
        set { _tableHeight = value; }
    }

    public float TableFirstHeight
    {
        get { return _tableFirstHeight; }
        set { _tableFirstHeight = value; }
    }

    public List<float> InnerTablesHeights
    {
        get { return _innerTablesHeights; }
    }

    public float PrecalculatedHeaderHeight
    {
        get { return _precalculatedHeaderHeight; }
    }

    public override PointF Location
    {
        get { return base.Location; }
        set
        {
            base.Location = value;
        }
    }
    #endregion Table properties

    #region Multipage funtions
    private void RecalculateRowsPosition(float offsetX, float offsetY)
    {
        foreach (AbstractTableRow r in _rows)
        {
            r.Location = new PointF(r.X + offsetX, r.Y + offsetY);
        }
    }

    #region Table Pages
    public int PageStart
    {
        get { return _pageStart; }
        set { _pageStart = value; }
    }

    /// <summary>
    /// Counts non-null rows flagged BreakPage, each of which ends a page; the result depends on
    /// layout having set those flags.
    /// </summary>
    public int TotalPages
    {
        get
        {
            int total = _rows.Where(x => x != null).Where(x => x.BreakPage == true).Count();
            return total;
        }
    }

    /// <summary>
    /// Counts the BreakPage flags before the given row. For rows A(break), B, C(break), D: index 1
    /// gives 1 and index 3 gives 2. It returns -1 when the index is out of range or points at a
    /// null break entry.
    /// </summary>
    public int PageNumber(int row)
    {
        // Retorno el número de pagina actual
        int page = 0;
        for (int i = 0; i < _rows.Count; i++)
        {
            if (_rows[i] != null)
            {
                if (row == i) return page;
                if (_rows[i].BreakPage) page++;
            }
        }
        return -1;
    }
    #endregion Table Pages
    #endregion Multipage functions

    #region PreHead

    public List<AbstractTable> PreHeadTables
    {
        get { return _preHeadTables; }
    }
    #endregion PreHead

    #region Column related methods
    /// <summary>
    /// There are three kinds of column: fixed columns keep their Width, percent columns take a
    /// rounded share of tableWidth, and elastic columns split what remains by their Elasticity.
    /// Example: tableWidth 500, a fixed 100 and a 20% column (100) leave 300, so an elastic column
    /// with Elasticity 0.5 gets 150.
    /// </summary>
    public void CalculateColumnSize(float tableWidth)
    {
        float elasticWidth = tableWidth - CalculateFixedSizeColumn();
        foreach (AbstractTableColumn c in _columns)
        {
            // Percent widths are removed from the elastic pool only for non-elastic columns,
            // because IsElastic takes precedence below.
            if (!c.IsElastic && c.IsPercentSize) elasticWidth -= (float)Math.Round((tableWidth / 100) * c.PercentWidth);
        }
        float currentLocationX = 0;
        foreach (AbstractTableColumn c in _columns)
        {
            // Columns share the table's Y; X advances by each column's resulting Width, left to
            // right.
            c.Location = new PointF(Location.X + currentLocationX, Location.Y);
            //Si es elastica, se redimensiona
            if (c.IsElastic)
            {
                float size = (float)Math.Round(elasticWidth * c.Elasticity);
                c.CalculateSize(new SizeF(size, -1));
            }
            else
            {
                if (c.IsPercentSize)
                {
                    float size = (float)Math.Round((tableWidth / 100) * c.PercentWidth);
                    c.CalculateSize(new SizeF(size, -1));
                }
                else
                {
                    c.CalculateSize(new SizeF(c.Width, -1));
                }
            }
            currentLocationX += c.Width;
        }
    }

    /// <summary>
    /// Sums the Width of top-level columns that are neither elastic nor percent-sized.
    /// </summary>
    private float CalculateFixedSizeColumn()
    {
        float result = 0;
        for (int i = 0; i < _columns.Count; i++)
        {
            AbstractTableColumn c = _columns[i];
            if (!c.IsElastic && !c.IsPercentSize) result += c.Width;
        }
        return result;
    }

    /// <summary>
    /// Depth-first search: a column is checked before its subcolumns, and the first match wins;
    /// returns null when no name matches.
    /// </summary>
    private AbstractTableColumn FindColumnByName(List<AbstractTableColumn> cols, string name)
    {
        foreach (AbstractTableColumn col in cols)
        {
            if (col.Name.Equals(name))
            {
                return col;
            }
            if (col.HasSubColumns)
            {
                AbstractTableColumn subCol = FindColumnByName(col.SubColumns, name);
                if (subCol != null)
                {
                    return subCol;
                }
            }
        }
        return null;
    }

    public AbstractTableColumn FindColumnByName(string name)
    {
        return FindColumnByName(_columns, name);
    }
    #endregion Column related methods

    #region Columns methods

    public AbstractTableColumn AppendColumn()
    {
        AbstractTableColumn column = new AbstractTableColumn(this);
        column.Border = _borderBody;
        _columns.Add(column);
        return column;
    }

    public AbstractTableColumn AppendColumn(string caption)
    {
        AbstractTableColumn column = new AbstractTableColumn(caption, this);
        column.Border = _borderBody;
        _columns.Add(column);
        return column;
    }

    public AbstractTableColumn AppendColumn(string name, string caption)
    {
        AbstractTableColumn column = new AbstractTableColumn(name, caption, this);
        column.Border = _borderBody;
        _columns.Add(column);
        return column;
    }

    /// <summary>
    /// Adopts the given column by setting its Table, but leaves its Border unchanged.
    /// </summary>
    public void AppendColumn(AbstractTableColumn column)
    {
        column.Table = this;
        _columns.Add(column);
    }

    public AbstractTableColumn PrependColumn()
    {
        AbstractTableColumn column = new AbstractTableColumn(this);
        column.Border = _borderBody;
        _columns.Insert(0, column);
        return column;
    }

    public AbstractTableColumn PrependColumn(string caption)
    {
        AbstractTableColumn column = new AbstractTableColumn(caption, this);
        column.Border = _borderBody;
        _columns.Insert(0, column);
        return column;
    }

    public void PrependColumn(AbstractTableColumn column)
    {
        column.Table = this;
        _columns.Insert(0, column);
    }

    public AbstractTableColumn InsertColumn(int index)
    {
        AbstractTableColumn column = new AbstractTableColumn(this);
        column.Border = _borderBody;
        _columns.Insert(index, column);
        return column;
    }

    public AbstractTableColumn InsertColumn(int index, string caption)
    {
        AbstractTableColumn column = new AbstractTableColumn(caption, this);
        column.Border = _borderBody;
        _columns.Insert(index, column);
        return column;
    }

    public void InsertColumn(int index, AbstractTableColumn column)
    {
        column.Table = this;
        _columns.Insert(index, column);
    }
    #endregion Columns methods

    #region PreHead
    /// <summary>
    /// Sizes the columns, then adds the header height (when shown) and each row's height at this
    /// width, storing each height on its row and setting Size. Unlike CalculateHeightForWidth, it
    /// does no paging and adds no HeaderMargin.
    /// </summary>
    public float CalculatePreTableHeight(float width)
    {
        CalculateColumnSize(width);
        float _preTableHeight = 0;
        if (_showHeader)
        {
            _preTableHeight = CalculateHeaderHeight();
        }
        for (int i = 0; i < _rows.Count; i++)
        {
            AbstractTableRow r = _rows[i];
            float h = r.CalculateHeightForWidth(width);
            r.Height = h;
            _preTableHeight += h;
        }
        Size = new SizeF(width, _preTableHeight);
        return _preTableHeight;
    }

    /// <summary>
    /// Appended heights are consumed in order by CalculateHeightForWidth, one per page that gets a
    /// pre-table.
    /// </summary>
    public void addPretableHeight(float pretableHeight)
    {
        _innerTablesHeights.Add(pretableHeight);
    }

    /// <summary>
    /// Returns 0 when the page received no pre-table height or layout has not run yet.
    /// </summary>
    public float GetPreTableHeightFromPage(int pageNumber)
    {
        if (_innerTablesHeightFromPageNumber.Count == 0)
        {
            return 0;
        }

        if (_innerTablesHeightFromPageNumber.ContainsKey(pageNumber))
        {
            return _innerTablesHeightFromPageNumber[pageNumber];
        }

        return 0;
    }

    /// <summary>
    /// Converts the pre-table's recorded page into the absolute Y of that page's top; for example,
    /// page 3 with page height 1000 gives 3000.
    /// </summary>
    public float GetPreTableAbsoluteLocation(int preTableNumber)
    {
        return _pageHeight * _innerTablesPage[preTableNumber];
    }

    /// <summary>
    /// Pairs each pre-head table with the page recorded for it, by position. Each one is placed at
    /// the top of its page plus its own TopMargin and then laid out at this width.
    /// </summary>
    private void PlacePreTables(float width)
    {
        int i = 0;
        foreach (AbstractTable t in PreHeadTables)
        {
            // Obtengo la altura absoluta (Areas anteriores + posicion de pretabla)
            float absoluteLocation = GetPreTableAbsoluteLocation(i);

            // Redefino la posición de la pretabla.
            t.Location = new PointF(X, absoluteLocation + t.TopMargin);
            // The page index comes from the absolute Y; for example, Y 3020 with page height 1000
            // gives page 3.
            t.PageStart = (int)(t.Location.Y / t.PageHeight);

            // Calculo la altura de la pretabla
            t.CalculateHeightForWidth(width);
            i++;
        }
    }
    #endregion PreHead
    #region Row related methods


    /// <summary>
    /// Has no effect when the table is empty or its last entry is a null break.
    /// </summary>
    public void SetLastRowAsBreak()
    {
        if (_rows.Count > 0 && _rows[_rows.Count - 1] != null)
        {
            _rows[_rows.Count - 1].BreakPage = true;
        }
    }

    /// <summary>
    /// Enables both bands with the same height, reserved below the header at the top of each page
    /// and above the footer at the bottom.
    /// </summary>
    public void PrepareForCarryBacks(float carryBacksHeight)
    {
        _carryBacks = true;
        _carryForwards = true;
        _carryBacksHeight = carryBacksHeight;
        _carryForwardsHeight = carryBacksHeight;
    }
    #endregion Row related methods

    #region Row methods

    public AbstractTableRow AppendRow()
    {
        AbstractTableRow row = new AbstractTableRow(this);
        _rows.Add(row);
        return row;
    }

    public AbstractTableRow PrependRow()
    {
        AbstractTableRow row = new AbstractTableRow(this);
        _rows.Insert(0, row);
        return row;
    }

    /// <summary>
    /// An index past the end is clamped to append; a negative index still throws from List.Insert.
    /// </summary>
    public AbstractTableRow InsertRow(int index)
    {
        AbstractTableRow row = new AbstractTableRow(this);

        if (index > _rows.Count)
        {
            index = _rows.Count;
        }

        _rows.Insert(index, row);
        return row;
    }

    /// <summary>
    /// Inserts at the position that Search.BinarySearch reports for the row's Y, compared with
    /// CompareRowY; a binary search assumes _rows is kept in Y order.
    /// </summary>
    public void InsertRow(AbstractTableRow row)
    {
        var search = new Search<AbstractTableRow>();

        var cc = new Search<AbstractTableRow>.Comparer<float>(AbstractTableRow.CompareRowY);
        search.BinarySearch(_rows, row.Y, cc, out int at);

        _rows.Insert(at, row);
    }


    /// <summary>
    /// Walks the list backwards so the components end up at the top in their original order:
    /// [a,b,c] prepends c, then b, then a.
    /// </summary>
    public void PrependRow(System.Collections.IList componentList)
    {
        for (int i = componentList.Count - 1; i >= 0; i--)
        {
            PrependRow((AbstractComponent)componentList[i]);
        }
    }

    /// <summary>
    /// The component goes into the first column through AddExpanded, so the table needs at least
    /// one column, or _columns[0] throws.
    /// </summary>
    public void PrependRow(AbstractComponent component)
    {
        AbstractTableRow row = PrependRow();
        row.AddExpanded(_columns[0], component);
    }

    public void AppendRow(System.Collections.IList componentList)
    {
        for (int i = 0; i < componentList.Count; i++)
        {
            AppendRow((AbstractComponent)componentList[i]);
        }
    }

    public void AppendRow(AbstractComponent component)
    {
        AbstractTableRow row = AppendRow();
        row.AddExpanded(_columns[0], component);
    }

    /// <summary>
    /// Walks the list backwards for the same reason as PrependRow, so the components keep their
    /// order at the index.
    /// </summary>
    public void InsertRow(int index, System.Collections.IList componentList)
    {
        for (int i = componentList.Count - 1; i >= 0; i--)
        {
            InsertRow(index, (AbstractComponent)componentList[i]);
        }
    }

    public void InsertRow(int index, AbstractComponent component)
    {
        AbstractTableRow row = InsertRow(index);
        row.AddExpanded(_columns[0], component);
    }

    /// <summary>
    /// The null marker makes layout flag the previous row as a page end and open a new page.
    /// </summary>
    public void AppendPageBreak()
    {
        _rows.Add(null);
    }

    public void PrependPageBreak()
    {
        _rows.Insert(0, null);
    }

    public void InsertPageBreak(int index)
    {
        _rows.Insert(index, null);
    }

    /// <summary>
    /// Returns the index of the row that ends the given zero-based page and memoizes it. For rows
    /// A(break), B, C(break): page 0 gives 0 and page 1 gives 2. When there are fewer breaks than
    /// requested it returns Count, which is not memoized.
    /// </summary>
    public int BreakPageRowNumber(int page)
    {
        if (_pageBreakRows.ContainsKey(page))
        {
            return _pageBreakRows[page];
        }

        int actualPage = -1;
        for (int i = 0; i < _rows.Count; i++)
        {
            if (_rows[i] != null && _rows[i].BreakPage)
            {
                actualPage++;
            }

            if (actualPage == page)
            {
                _pageBreakRows.Add(page, i);
                return i;
            }
        }
        return _rows.Count;
    }

    public void InsertPageSpacer(int index, int spaceHeight)
    {
        AbstractTableRow row = new AbstractTableRow(this);
        row.AddExpanded(_columns[0], new AbstractSpacer(spaceHeight));

        _rows.Insert(index, row);
    }
    #endregion Row methods

    #region Size methods
    /// <summary>
    /// Lays rows out page by page in absolute Y and returns the Y reached.
    /// </summary>
    public override float CalculateHeightForWidth(float width)
    {

        CalculateColumnSize(width);

        // Calculo la altura de los componentes
        int pageCounter = _pageStart; // Obtengo la primera hoja en la que la tabla se debe mostrar
        // Index of the next _innerTablesHeights entry to consume.
        int innerTableCounter = 0;
        float reportHeight = 0; // Calculo el alto consumido hasta el momento

        // The first pre-table height is reserved on the start page, before the header.
        if (_innerTablesHeights.Count > 0)
        {
            reportHeight += _innerTablesHeights[innerTableCounter];
            _innerTablesHeightFromPageNumber.Add(pageCounter, _innerTablesHeights[innerTableCounter]);
            _innerTablesPage.Add(pageCounter);
            innerTableCounter++;
        }

        float _header = 0;
        if (_showHeader)
        {
            _header = CalculateHeaderHeight();
            _header += HeaderMargin;
            reportHeight += _header;
        }

        // Example: Location.Y 50, header 30, no pre-table, _pageStart 2, page height 1000 gives
        // 2080.
        float currentYpos = Location.Y + reportHeight + (pageCounter * _pageHeight);

        // The bottom reservation is the footer, plus the carry-forward band and the signatures
        // when each is enabled.
        float footerHeight = _footerHeight;
        if (_carryForwards) footerHeight += _carryForwardsHeight;
        if (_showSignaturesOnEveryPage) footerHeight += _signaturesHeight;

        float spaceLeftInPage = RecalculateSpaceLeftInPage(pageCounter, _header, currentYpos, footerHeight);

        // Split pieces are keyed by their final index and inserted after the loop, so indexes stay
        // stable while iterating.
        Dictionary<int, AbstractTableRow> extraRows = new Dictionary<int, AbstractTableRow>();
        for (int i = 0; i < _rows.Count; i++)
        {
            AbstractTableRow currentRow = _rows[i];

            // An explicit break ends the page at the previous row.
            if (currentRow == null)
            {
                if (i > 0 && _rows[i - 1] != null)
                {
                    _rows[i - 1].BreakPage = true;
                }
                // A trailing break stops layout when every pre-table height has been consumed, so
                // no empty page is opened.
                if ((i == _rows.Count - 1) && (innerTableCounter == _innerTablesHeights.Count))
                {break;}

                currentYpos = StartNewPage(ref pageCounter, _header, currentYpos, i);
                // Each explicit break consumes the next pre-table height, placed below the header
                // and margins of the new page.
                if (_preHeadTables.Count > 0)
                {
                    _innerTablesHeightFromPageNumber.Add(pageCounter, _innerTablesHeights[innerTableCounter]);
                    _innerTablesPage.Add(pageCounter);
                    currentYpos += _innerTablesHeights[innerTableCounter];
                    innerTableCounter++;
                }
                spaceLeftInPage = RecalculateSpaceLeftInPage(pageCounter, _header, currentYpos, footerHeight);
                continue;
            }

            // A split piece may be no taller than the page's table height minus the header.
            currentRow.MaxSplitHeight = _tableHeight - _header;

            // Calculo el alto de la fila
            float currentRowHeight = currentRow.CalculateHeightForWidth(currentYpos, _carryForwardsHeight, _topMargin + _header + _carryBacksHeight, width, spaceLeftInPage, _pageHeight);

            // Si el max min split height de la fila es mayor que el espacio disponible, lo dejo para la siguiente pag
            if (currentRow.GetMinSplitHeightComponent() > spaceLeftInPage)
            {
                // When even the row's smallest part that can't be split does not fit, the whole
                // row moves to a new page and the previous row ends the old one.
                currentYpos = StartNewPage(ref pageCounter, _header, currentYpos, i);
                spaceLeftInPage = RecalculateSpaceLeftInPage(pageCounter, _header, currentYpos, footerHeight);
                if (i > 0)
                {
                    _rows[i - 1].BreakPage = true;
                }
            }


            // Si el alto de la fila es mayor que el espacio disponible
            if (currentRowHeight > spaceLeftInPage)
            {
                // Si la puedo splitear
                if (currentRow.CanBeSplit())
                {
                    // Recomputed because the position and the space may have changed if the row
                    // was just moved to a new page.
                    currentRowHeight = currentRow.CalculateHeightForWidth(currentYpos, _carryForwardsHeight, _topMargin + _header + _carryBacksHeight, width, spaceLeftInPage, _pageHeight);
                    // The first part fills the rest of this page, so the row ends the page and is
                    // clipped to the space left.
                    currentRow.BreakPage = true;
                    currentRow.Location = new PointF(X, currentYpos);
                    currentRow.Size = new SizeF(width, spaceLeftInPage);
                    List<AbstractTableRow> splitRows = currentRow.Split();
                    for (int k = 0; k < splitRows.Count; k++)
                    {
                        if (k > 0)
                        {
                            // Every earlier piece ends a page, because each piece starts on a
                            // fresh one.
                            splitRows[k - 1].BreakPage = true;
                        }

                        AbstractTableRow splittedRow = splitRows[k];
                        // currentYpos + spaceLeftInPage is the bottom of the filled page;
                        // StartNewPage records it as the carry-forward location for row i and
                        // returns the top of the next page.
                        currentYpos = StartNewPage(ref pageCounter, _header, currentYpos + spaceLeftInPage, i);
                        splittedRow.Location = new PointF(X, currentYpos);
                        // Example: row 4 splitting into two pieces with none queued before gives
                        // keys 5 and 6; pieces queued earlier push the keys up by their count,
                        // matching the shift their insertion causes.
                        extraRows.Add(i + 1 + extraRows.Count, splittedRow);
                        currentYpos += splittedRow.Height;
                        spaceLeftInPage = RecalculateSpaceLeftInPage(pageCounter, _header, currentYpos, footerHeight);
                        // When the next entry is an explicit break, the piece also ends its page.
                        if (i + 1 < _rows.Count && _rows[i + 1] == null)
                        {
                            splittedRow.BreakPage = true;
                        }
                    }
                }
                else
                {
                    // A row that is too tall and can't be split goes to a new page whole, and is
                    // placed there even if it still overflows.
                    if (i > 0)
                    {
                        _rows[i - 1].BreakPage = true;
                    }
                    currentYpos = StartNewPage(ref pageCounter, _header, currentYpos, i);
                    spaceLeftInPage = RecalculateSpaceLeftInPage(pageCounter, _header, currentYpos, footerHeight);
                    // The row's RTF margins: no first margin, and a top margin that covers the
                    // margin, the header and the carry-back band.
                    float rtfFirstMargin = 0;
                    float rtfTopMargin = _topMargin + _header + _carryBacksHeight;

                    PlaceRow(width, currentYpos, spaceLeftInPage, currentRow, currentRowHeight, rtfFirstMargin, rtfTopMargin);
                    currentYpos += currentRowHeight;
                    spaceLeftInPage = RecalculateSpaceLeftInPage(pageCounter, _header, currentYpos, footerHeight);
                }
            }
            else
            {
                // The row fits; its top margin here leaves out the carry-back band.
                float rtfFirstMargin = 0;
                float rtfTopMargin = _topMargin + _header;

                PlaceRow(width, currentYpos, spaceLeftInPage, currentRow, currentRowHeight, rtfFirstMargin, rtfTopMargin);
                currentYpos += currentRowHeight;
                spaceLeftInPage = RecalculateSpaceLeftInPage(pageCounter, _header, currentYpos, footerHeight);
            }
        }

        // Comienzo a insertar las filas para fillrows y spliteo
        InsertExtraRows(extraRows);

        // Calculo las localziaciones y las alturas de las pretablas!
        PlacePreTables(width);

        // Me aseguro de que la ultima fila tenga un pagebreak
        SetLastRowAsBreak();

        // Clone copies this flag, while the layout maps it depends on start empty in the copy.
        _hasBeenRendered = true;

        // The value is an absolute Y that includes Location.Y and the page offsets; CalculateSize
        // stores it as the height.
        return currentYpos;
    }

    /// <summary>
    /// Sets the row's position and recomputes it there with the RTF margins; the result is ignored
    /// and the caller advances by the height it already has.
    /// </summary>
    private void PlaceRow(float width, float currentY, float spaceLeftInPage, AbstractTableRow currentRow, float currentRowHeight, float RTFComponentFirstMargin, float RTFComponentTopMargin)
    {
        currentRow.Location = new PointF(X, currentY);
        currentRow.CalculateHeightForWidth(currentY, RTFComponentFirstMargin, RTFComponentTopMargin, width, spaceLeftInPage, _pageHeight);
    }

    /// <summary>
    /// Example: page 1 to 2, page height 1000, header 40, top margin 20, carry-back 15 records 2060
    /// as the band start and returns 2075.
    /// </summary>
    private float StartNewPage(ref int currentAbsolutePage, float header, float currentY, int currentRowNumber)
    {
        if (_carryForwards)
        {
            _carryForwardsLocations[currentRowNumber] = currentY;
        }

        currentAbsolutePage++;
        currentY = _pageHeight * currentAbsolutePage;
        currentY += header;
        currentY += _topMargin;
        if (_carryBacks)
        {
            _carryBacksLocations[currentRowNumber] = currentY;
            currentY += _carryBacksHeight;
        }
        return currentY;
    }

    /// <summary>
    /// Keys are final indexes only when pieces are inserted in increasing key order, which is the
    /// order in which they were added.
    /// </summary>
    private void InsertExtraRows(Dictionary<int, AbstractTableRow> _extraRows)
    {
        foreach (KeyValuePair<int, AbstractTableRow> entry in _extraRows)
        {
            int insertInd = entry.Key;
            _rows.Insert(insertInd, entry.Value);
        }
    }

    /// <summary>
    /// Example: table height 900, footer 50, Y 2300 on page 2 with page height 1000 (300 used)
    /// gives 550, then minus twice Border.Size.
    /// </summary>
    private float RecalculateSpaceLeftInPage(int pageCounter, float header, float currentY, float footerHeight)
    {
        float tableHeight = (pageCounter == _pageStart) ? _tableFirstHeight : _tableHeight;
        float spaceLeftInPage = tableHeight - footerHeight - (currentY - (pageCounter * _pageHeight));
        return spaceLeftInPage - (Border.Size * 2);
    }

    /// <summary>
    /// Example: page width 800 at 50% gives 400, minus Location.X 20, which is 380; the height then
    /// comes from full layout.
    /// </summary>
    public override void CalculateSize(SizeF pageSize)
    {
        if (IsPercentSize)
        {
            Width = (float)Math.Round(pageSize.Width / 100 * PercentWidth) - Location.X;
        }
        float height = CalculateHeightForWidth(Width);
        Size = new SizeF(Width, height);
    }

    /// <summary>
    /// Takes the tallest top-level column header, raises it to FixedHeaderHeight when that is
    /// larger, and caches the result.
    /// </summary>
    public float CalculateHeaderHeight()
    {
        float hHeight = 0f;
        foreach (AbstractTableColumn c in _columns)
        {
            float ch = c.CalculateHeaderHeight();
            if (hHeight < ch)
            {
                hHeight = ch;
            }
        }
        _precalculatedHeaderHeight = (_tableFixedHeaderHeight > hHeight) ? _tableFixedHeaderHeight : hHeight;
        return _precalculatedHeaderHeight;
    }
    #endregion Size methods

    #region Move methods
    /// <summary>
    /// Moves the columns and rows but not the table's own Location, and rebinds each row to this
    /// table.
    /// </summary>
    public void Move(float xOffset, float yOffset)
    {
        foreach (AbstractTableColumn c in Columns)
        {
            c.Move(xOffset, yOffset);
        }
        foreach (AbstractTableRow r in Rows)
        {
            r.Move(xOffset, yOffset);
            r.Table = this;
        }
    }

    /// <summary>
    /// Produces one clone per page. Rows are cloned into the current page until a BreakPage row,
    /// which closes it, and null entries are skipped. Pages after the first are placed at
    /// tableLocation with their columns resized. Page i's columns are then shifted down by i page
    /// heights.
    /// </summary>
    public List<AbstractTable> SplitTableForPage(System.Drawing.SizeF pageSize, PointF tableLocation)
    {
        List<AbstractTable> pages = new List<AbstractTable>();
        // The clone keeps the settings and columns; its cloned rows are discarded.
        AbstractTable currentPage = (AbstractTable)Clone();
        currentPage.Rows.Clear();
        for (int i = 0; i < Rows.Count; i++)
        {
            AbstractTableRow currentRow = Rows[i];
            if (currentRow == null)
            {
                continue;
            }
            if (currentRow.BreakPage)
            {
                currentPage.Rows.Add((AbstractTableRow)currentRow.Clone());
                pages.Add(currentPage);
                currentPage = (AbstractTable)Clone();
                currentPage.Location = tableLocation;
                currentPage.CalculateColumnSize(currentPage.Width);
                currentPage.Rows.Clear();
            }
            else
            {
                currentPage.Rows.Add((AbstractTableRow)currentRow.Clone());
            }
        }
        // Rows after the last BreakPage form a final page; an empty trailing page is dropped.
        if (currentPage.Rows.Count > 0)
        {
            pages.Add(currentPage);
        }

        for (int i = 0; i < pages.Count; i++)
        {
            MoveColumnsRecursive(pages[i].Columns, new PointF(0, i * pageSize.Height));
        }

        return pages;
    }

    /// <summary>
    /// Applies the same offset at every nesting level, subcolumns before their parent.
    /// </summary>
    private void MoveColumnsRecursive(List<AbstractTableColumn> cols, PointF offset)
    {
        foreach (AbstractTableColumn col in cols)
        {
            if (col.HasSubColumns)
            {
                MoveColumnsRecursive(col.SubColumns, offset);
            }
            col.Location = new PointF(col.Location.X + offset.X, col.Location.Y + offset.Y);
        }
    }
    #endregion Move methods
}
