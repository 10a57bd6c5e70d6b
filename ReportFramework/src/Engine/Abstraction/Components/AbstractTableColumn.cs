/*
 * Models a table column that can hold nested sub-columns under a master column, forming a tree
 * whose members are bound to one table. Only the constructors that take a table create the
 * sub-column list. The append, prepend and insert methods set each child's table and master link
 * before storing it. CalculateSize lays the children out left to right: fixed widths are kept,
 * percent widths take a share of the parent's width, and elastic columns divide what is left.
 * Header height and per-page body height are derived from the table's fonts and heights.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Xml.Serialization;

using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Utils;

namespace ReportFramework.Engine.Abstraction.Components
{
  [Serializable]
  public class AbstractTableColumn : AbstractComponent
  {
    private string _name = String.Empty;
    private Border _border;
    private string _caption;
    /// <summary>
    /// Zero means the column is not elastic; otherwise CalculateSize multiplies the width left over
    /// by this factor.
    /// </summary>
    private float _elasticity;
    /// <summary>
    /// Parent column, or null for a top-level column; SubColumnLevel walks this chain.
    /// </summary>
    private AbstractTableColumn _masterColumn;
    /// <summary>
    /// Stays null when only the parameterless constructor runs, so the sub-column methods need a
    /// table-bound constructor.
    /// </summary>
    private List<AbstractTableColumn> _subColumns;
    private AbstractTable _table;

    /// <summary>
    /// Every constructor chains down to this one, so each column starts with its own border object.
    /// </summary>
    public AbstractTableColumn()
    {
      _border = new Border(15, 0.1f);
    }

    /// <summary>
    /// Creates the empty sub-column list that the append, insert, clone and layout methods work on.
    /// </summary>
    public AbstractTableColumn(AbstractTable table) :
      this()
    {
      _table = table;
      _subColumns = new List<AbstractTableColumn>();
    }

    public AbstractTableColumn(AbstractTable table, AbstractTableColumn masterColumn) :
      this(table)
    {
      _masterColumn = masterColumn;
    }

    public AbstractTableColumn(string caption, AbstractTable table) :
      this(table)
    {
      _caption = caption;
    }

    public AbstractTableColumn(string name, string caption, AbstractTable table) :
      this(caption, table)
    {
      _name = name;
    }

    public AbstractTableColumn(string caption, AbstractTable table, AbstractTableColumn masterColumn) :
      this(caption, table)
    {
      _masterColumn = masterColumn;
    }

    public AbstractTableColumn(string name, string caption, AbstractTable table, AbstractTableColumn masterColumn) :
      this(name, caption, table)
    {
      _masterColumn = masterColumn;
    }

    /// <summary>
    /// The seed column is bound to the same table and has an empty list, so AppendColumn can
    /// re-parent each recursively cloned sub-column to the clone. The border object is shared by
    /// reference, and the clone keeps the original's master.
    /// </summary>
    public override object Clone()
    {
      AbstractTableColumn clone = base.Clone<AbstractTableColumn>(new AbstractTableColumn(_table));

      clone._name = this._name;
      clone._border = this._border;
      clone._caption = this._caption;
      clone._elasticity = this._elasticity;
      clone._maxSplitHeight = this._maxSplitHeight;
      clone._masterColumn = this._masterColumn;

      if (this._subColumns != null)
      {
        foreach (AbstractTableColumn column in this._subColumns)
        {
          AbstractTableColumn clonedSubColumn = (AbstractTableColumn)column.Clone();
          clone.AppendColumn(clonedSubColumn);
        }
      }

      return clone;
    }

    #region Public Properties
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }
    public List<AbstractTableColumn> SubColumns
    {
      get { return _subColumns; }
    }
    public bool HasSubColumns
    {
      get { return (_subColumns.Count > 0); }
    }

    public AbstractTableColumn MasterColumn
    {
      get { return _masterColumn; }
    }

    /// <summary>
    /// Counts ancestors: a top-level column gives 0, its child 1, and a grandchild 2.
    /// </summary>
    public int SubColumnLevel
    {
      get
      {
        int level = 0;
        AbstractTableColumn master = _masterColumn;
        while (master != null)
        {
          master = master.MasterColumn;
          level++;
        }
        return level;
      }
    }

    public bool IsSubColumn
    {
      get
      {
        return _masterColumn != null;
      }
    }

    public AbstractTable Table
    {
      get { return _table; }
      set { _table = value; }
    }

    public string Caption
    {
      get { return _caption; }
      set { _caption = value; }
    }
    public Border Border
    {
      get { return _border; }
      set { _border = value; }
    }
    /// <summary>
    /// Any nonzero factor counts, including a negative one.
    /// </summary>
    public bool IsElastic
    {
      get { return _elasticity != 0; }
    }

    public float Elasticity
    {
      get { return _elasticity; }
      set { _elasticity = value; }
    }
    #endregion

    #region Destructor
    ~AbstractTableColumn()
    {
      _masterColumn = null;
      _subColumns = null;
      _caption = null;
      _border = null;
      _table = null;
    }
    #endregion

    #region Internal Methods
    /// <summary>
    /// Fixed-width children keep their Width. The width left for elastic children is the parent
    /// width minus fixed and rounded percent widths. For example, with width 200, one fixed child
    /// of 50 and one 25% child (50), 100 remains, so two elastic children at 0.5 each get 50.
    /// Children sit one offset below the parent's top and are laid out recursively with height -1.
    /// </summary>
    public override void CalculateSize(SizeF pageSize)
    {
      float height = CalculateHeightForWidth(pageSize.Width);
      Size = new SizeF(pageSize.Width, height);
      float fixedSubColsWidth = Width - CalculateFixedSizeSubColumn();
      foreach (AbstractTableColumn subColumn in _subColumns)
      {
        if (!subColumn.IsElastic && subColumn.IsPercentSize)
        {
          fixedSubColsWidth -= (float)Math.Round(Width / 100 * subColumn.PercentWidth);
        }
      }
      float currentXLocation = Location.X;

      foreach (AbstractTableColumn subColumn in _subColumns)
      {
        if (subColumn.IsElastic)
        {
          subColumn.Width = (float)Math.Round(fixedSubColsWidth * subColumn.Elasticity);
        }
        else if (subColumn.IsPercentSize)
        {
          subColumn.Width = (float)Math.Round(Width / 100 * subColumn.PercentWidth);
        }
        subColumn.Location = new PointF(currentXLocation, Location.Y + UnitConvert.HundredthsInc2Millimeter(25));
        subColumn.CalculateSize(new SizeF(subColumn.Width, -1));
        currentXLocation += subColumn.Width;
      }
    }

    /// <summary>
    /// Sums the widths of children that are neither elastic nor percent-sized; CalculateSize
    /// subtracts this from the parent width.
    /// </summary>
    public float CalculateFixedSizeSubColumn()
    {
      float width = 0;
      for (int columnIndex = 0; columnIndex < _subColumns.Count; columnIndex++)
      {
        AbstractTableColumn subColumn = _subColumns[columnIndex];
        if (!subColumn.IsElastic && !subColumn.IsPercentSize)
        {
          width += subColumn.Width;
        }
      }

      return width;
    }
    /// <summary>
    /// A column has no height of its own here; body height comes from CalculateHeight per page.
    /// </summary>
    public override float CalculateHeightForWidth(float width)
    {
      return -1f;
    }

    /// <summary>
    /// With FillHeight, page 0 uses TableFirstHeight and later pages use TableHeight; otherwise the
    /// per-page InnerTablesHeights entry is used. The distance from the table's top to the column's
    /// top, less the border, is then removed: height 500, table Y 100, column Y 120 and border 2
    /// give 500 - 18 = 482.
    /// </summary>
    public float CalculateHeight(int page)
    {
      float height = _table.FillHeight ? (page > 0 ? _table.TableHeight : _table.TableFirstHeight) : _table.InnerTablesHeights[page];
      return height - (Y - Border.Size - _table.Y);
    }

    /// <summary>
    /// Stacks headers: the column's own caption height, measured at its width with a fixed minimum,
    /// plus the tallest sub-column header, computed recursively.
    /// </summary>
    public float CalculateHeaderHeight()
    {
      float height = 0;
      foreach (AbstractTableColumn subColumn in _subColumns)
      {
        float hfc = subColumn.CalculateHeaderHeight();
        if (height < hfc)
        {
          height = hfc;
        }
      }

      return Math.Max(UnitConvert.HundredthsInc2Millimeter(24), _table.HeaderFontStyle.MeasureString(_caption, Width).Height) + height;
    }
    #endregion

    #region Column Adding/Inserting/SubColumn Getting Methods
    /// <summary>
    /// The created columns share this column's table and take it as their master.
    /// </summary>
    public AbstractTableColumn AppendColumn(string name, string caption)
    {
      AbstractTableColumn column = new AbstractTableColumn(name, caption, _table, this);
      _subColumns.Add(column);
      return column;
    }
    public AbstractTableColumn AppendColumn()
    {
      AbstractTableColumn column = new AbstractTableColumn(_table, this);
      _subColumns.Add(column);
      return column;
    }

    public AbstractTableColumn AppendColumn(string caption)
    {
      AbstractTableColumn column = new AbstractTableColumn(caption, _table, this);
      _subColumns.Add(column);
      return column;
    }

    /// <summary>
    /// The given column's table and master are overwritten; nothing here removes it from a former
    /// master's list.
    /// </summary>
    public void AppendColumn(AbstractTableColumn column)
    {
      column.Table = this.Table;
      column._masterColumn = this;
      _subColumns.Add(column);
    }

    /// <summary>
    /// Inserting at index 0 makes the new column the leftmost one in the next layout.
    /// </summary>
    public AbstractTableColumn PrependColumn()
    {
      AbstractTableColumn column = new AbstractTableColumn(_table, this);
      _subColumns.Insert(0, column);
      return column;
    }
    public AbstractTableColumn PrependColumn(string caption)
    {
      AbstractTableColumn column = new AbstractTableColumn(caption, _table, this);
      _subColumns.Insert(0, column);
      return column;
    }
    public void PrependColumn(AbstractTableColumn column)
    {
      column.Table = this.Table;
      column._masterColumn = this;
      _subColumns.Insert(0, column);
    }

    /// <summary>
    /// The index follows List.Insert rules, so it must be between 0 and Count.
    /// </summary>
    public AbstractTableColumn InsertColumn(int index)
    {
      AbstractTableColumn column = new AbstractTableColumn(_table, this);
      _subColumns.Insert(index, column);
      return column;
    }

    public AbstractTableColumn InsertColumn(int index, string caption)
    {
      AbstractTableColumn column = new AbstractTableColumn(caption, _table, this);
      _subColumns.Insert(index, column);
      return column;
    }
    public void InsertColumn(int index, AbstractTableColumn column)
    {
      column.Table = this.Table;
      column._masterColumn = this;
      _subColumns.Insert(index, column);
    }
    #endregion

    #region Adding/Inserting/ItemAt Member Methods
    public void Add(AbstractTableRow row, AbstractComponent component)
    {
      row.Add(this, component);
    }
    /// <summary>
    /// The index selects a table row, not a position; the component is added to that row under this
    /// column.
    /// </summary>
    public void Insert(int index, AbstractComponent component)
    {
      AbstractTableRow row = _table.Rows[index];
      row.Add(this, component);
    }
    /// <summary>
    /// Columns with sub-columns hold no cells, so they and row indexes at or past RowCount give
    /// NullItem.
    /// </summary>
    public AbstractLayoutItem ItemAt(int row)
    {
      if (_subColumns.Count > 0)
      {
        return AbstractLayoutItem.NullItem;
      }

      if (row < _table.RowCount)
      {
        return _table.Rows[row][this];
      }
      else
      {
        return AbstractLayoutItem.NullItem;
      }
    }
    #endregion

    #region Move
    /// <summary>
    /// Shifts this column and its whole subtree by the same offset, keeping their relative layout.
    /// </summary>
    public void Move(float xOffset, float yOffset)
    {
      Location = new PointF(X + xOffset, Y + yOffset);

      foreach (AbstractTableColumn subColumn in SubColumns)
      {
        subColumn.Move(xOffset, yOffset);
      }
    }
    #endregion
  }
}
