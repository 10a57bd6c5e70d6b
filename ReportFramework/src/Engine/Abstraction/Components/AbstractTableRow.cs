/*
 * Represents one table row as a map from each table column to the layout item that fills that
 * cell. The row's height comes from resizing and placing every cell at its column's X and width,
 * then taking the tallest cell. The Add overloads keep at most one cell per column. In fill mode a
 * cell stretches to the next column on its right. For page splitting, the row takes its split
 * points from the cell whose split heights add up to the most. Split then returns one resized
 * clone per split point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;

namespace ReportFramework.Engine.Abstraction.Components
{
	/// <summary>
	/// 抽象表格行组件。
	/// </summary>
	[Serializable]
	public class AbstractTableRow : AbstractComponent, IAbstractLayoutContainer
	{
		/// <summary>
		/// Set when the row is added through AddExpanded; it switches every cell to fill width.
		/// </summary>
		private bool _breakPage = false;
		private Dictionary<AbstractTableColumn, AbstractLayoutItem> _columnItem;
		private bool _fillTable = false;
		private AbstractTable _table;
		/// <summary>
		/// Columns added through ForceRenderColumn; the paged height pass uses them to widen cells,
		/// and Move shifts them with the row.
		/// </summary>
		private List<AbstractTableColumn> _toDrawColumnList;
		private int _type;
		private bool _appendTableHeader = false;

		public bool IsCloned { get; set; }

		private Color _backColor = Color.Transparent;

		private bool _showColumnLine = true;

		private bool _useAlternateRowColor = true;

		public AbstractTableRow(AbstractTable table)
		{
			_table = table;
			_toDrawColumnList = new List<AbstractTableColumn>();
			_columnItem = new Dictionary<AbstractTableColumn, AbstractLayoutItem>();
		}

		/// <summary>
		/// Components in non-null cells are cloned, while the column keys and the table reference
		/// stay shared with the source row.
		/// </summary>
		public override Object Clone()
		{
			AbstractTableRow item = new AbstractTableRow(_table);

			item = base.Clone<AbstractTableRow>(item);

			item._backColor = _backColor;
			item._breakPage = _breakPage;
			item._fillTable = _fillTable;
			item._maxSplitHeight = _maxSplitHeight;
			item._showColumnLine = _showColumnLine;
			item._appendTableHeader = _appendTableHeader;
			item._type = _type;
			item.IsCloned = true;
			item._useAlternateRowColor = _useAlternateRowColor;

			foreach (var item2 in _columnItem)
			{
				item._columnItem.Add(item2.Key, item2.Value.IsNull ? item2.Value
					: new AbstractLayoutItem((AbstractComponent)item2.Value.Component.Clone(), item2.Value.Alignment));
			}

			foreach (AbstractTableColumn column in _toDrawColumnList)
			{
				var c = (AbstractTableColumn) column.Clone();
				item.ToDrawColumnList.Add(c);
			}

			return item;
		}

		public AbstractLayoutItem this[AbstractTableColumn column]
		{
			get
			{
				// Returns null instead of throwing when this row has no cell for the column.
				if (!_columnItem.ContainsKey(column)) return null;
				return _columnItem[column];
			}
		}

		public AbstractLayoutItem this[string name]
		{
			get
			{
				AbstractTableColumn column = FindColumnByName(name);
				if (column != null)
				{
					// FindColumnByName searches only this row's own columns, so the key is known
					// to be present here.
					return _columnItem[column];
				}
				return null;
			}
		}

		public List<AbstractTableColumn> ToDrawColumnList
		{
			get
			{
				return _toDrawColumnList;
			}
		}

		public bool HasKeepTogether
		{
			get
			{
				return false;
			}
		}
		
		public bool FillTable
		{
			get{ return _fillTable; }
			set{ _fillTable = value; }
		}
		
		public AbstractTable Table
		{
			get{ return _table; }
			set{ _table = value; }
		}

		public bool UseAlternateRowColor
		{
			get{ return _useAlternateRowColor; }
			set { _useAlternateRowColor = value; }
		}

		public Color BackColor
		{
			get{ return _backColor; }
			set{ _backColor = value; }
		}

		public bool BreakPage
		{
			get{ return _breakPage; }
			set{ _breakPage = value; }
		}

		public int Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public bool ShowColumnLine
		{
			get { return _showColumnLine; }
			set { _showColumnLine = value; }
		}

		public bool AppendTableHeader
		{
			get { return _appendTableHeader; }
			set { _appendTableHeader = value; }
		}

		public List<AbstractLayoutItem> Items {
			get {
				return _columnItem.Values.ToList();
			}
		}

		~AbstractTableRow()
		{
			_toDrawColumnList = null;
			_columnItem = null;
			_table = null;
		}

		/// <summary>
		/// Returns 0 only when the row's Y exactly equals y, and 1 otherwise, never a negative
		/// value.
		/// </summary>
		public static int CompareRowY(AbstractTableRow row, float y)
		{
			if (row.Y == y)
			{
				return 0;
			}
			return 1;
		}

		public bool ContainsColumn(AbstractTableColumn column)
		{
			return _columnItem.ContainsKey(column);
		}

		public void ForceRenderColumn(AbstractTableColumn column)
		{
			_toDrawColumnList.Add(column);
		}

		/// <summary>
		/// A row with no cells is empty. A row whose cells are all layouts is empty only when every
		/// one of those layouts is empty. Any cell that is not a layout makes it non-empty.
		/// </summary>
		public bool IsEmpty()
		{
			AbstractLayoutItem[] items = _columnItem.Values.ToArray();
			if (items.Length == 0) return true;
			var layouts = items.Where(p => p.IsLayout);
			if (layouts.Count() == items.Length)
			{
				var empties = layouts.Where(p => ((AbstractLayout)p.Component).IsEmpty());
				return empties.Count() == layouts.Count();
			}
			return false;
		}

		public override Boolean CanBeSplit()
		{
			foreach (var column in _columnItem.Values)
			{
				if (column != null)
				{
					if (column.Component.CanBeSplit())
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The row counts as one item, and each cell's component count is added on top, so two
		/// cells that each report 1 give 3.
		/// </summary>
		public override int NumberOfItems()
		{
			int result = 1;
			foreach (var column in _columnItem.Values)
			{
				if (column.Component != null)
				{
					result += column.Component.NumberOfItems();
				}
			}
			return result;
		}

		/// <summary>
		/// Assigning to a column that already has a cell replaces that cell, which keeps one cell
		/// per column.
		/// </summary>
		protected void Add(AbstractTableColumn column, AbstractLayoutItem layoutItem)
		{
			if (_columnItem.ContainsKey(column))
			{
				_columnItem[column] = layoutItem;
			}
			else
			{
				_columnItem.Add(column, layoutItem);
			}
		}

		protected AbstractTableColumn FindColumnByName(String name)
		{
			var cols = _columnItem.Where(x => x.Key.Name == name);
			
			if (cols.Count() > 0)
			{
				return cols.ToList()[0].Key;
			}
			return null;
		}

		/// <summary>
		/// Measures from this column to the nearest column to its right among this row's own
		/// columns. The last column instead reaches the table's right edge. With the table at X=10
		/// and width 200, and columns at 10, 60 and 150, the column at 60 gets 90 and the column at
		/// 150 gets 200-(150-10)=60.
		/// </summary>
		private float CalculateFillWidth(AbstractTableColumn column)
		{
			var cols = _columnItem.Keys.ToList().Where(p => p.X > column.X).OrderBy(p => p.X);
			var tbl = column.Table;

			if (cols != null && cols.Count() > 0)
			{
				return cols.First().X - column.X;
			}
			else
			{
				return tbl.Width - (column.X - tbl.X);
			}
		}

		public void Add(AbstractTableColumn column, AbstractComponent component)
		{
			Add(column, component, new Alignment(34));
		}

		public void Add(AbstractTableColumn column, AbstractComponent component, Alignment alignment)
		{
			Add(column, new AbstractLayoutItem(component, alignment));
		}

		public void Add(AbstractTableColumn column, AbstractComponent component, int  alignmentFlags)
		{
			Add(column, component, new Alignment(alignmentFlags));
		}

		public void Add(string columnName, AbstractComponent component,int alignmentFlags)
		{
			// Looks the name up in this row's columns first, then in the table's. If neither has
			// it, the dictionary call in Add throws on the null key.
			AbstractTableColumn column = FindColumnByName(columnName) ?? _table.FindColumnByName(columnName);
			Add(column, component, new Alignment(alignmentFlags));
		}


		public void AddExpanded(AbstractTableColumn column, AbstractComponent component)
		{
			AddExpanded(column, component, new Alignment(34));
		}

		/// <summary>
		/// Turns on fill mode for the whole row, not just this cell, so every cell's width is then
		/// measured by CalculateFillWidth.
		/// </summary>
		public void AddExpanded(AbstractTableColumn column, AbstractComponent component, Alignment alignment)
		{
			_fillTable = true;
			Add(column, new AbstractLayoutItem(component, alignment));
		}

		public void AddExpanded(AbstractTableColumn column, AbstractComponent component, int alignmentFlags)
		{
			AddExpanded(column, component, new Alignment(alignmentFlags));
		}

		/// <summary>
		/// Does not set Size itself; CalculateSize does that with the result.
		/// </summary>
		public override float CalculateHeightForWidth(float width)
		{
			float maxHeight = 0;
			foreach (KeyValuePair<AbstractTableColumn, AbstractLayoutItem> pair in _columnItem)
			{
				AbstractTableColumn column = pair.Key;
				AbstractLayoutItem item = pair.Value;

				var colPadding = column.Border.Size;
				var tblPadding = column.Table.Border.Size;

				// With a column width of 100 and a border of 1, the cell is 98 wide and starts at
				// column X+1. Fill mode subtracts the border only once.
				float columnWidth = _fillTable ? CalculateFillWidth(column) - colPadding : column.Width - (colPadding * 2);
				float columnX = column.X + colPadding;

				item.ResizeByWidth(columnWidth);
				item.Move(item.CalculateLocation(columnX, Y, columnWidth));
				float columnHeight = item.Component.Height;
				if (maxHeight < columnHeight)
					maxHeight = columnHeight;
			}

			if (AppendTableHeader)
			{
				maxHeight += Table.CalculateHeaderHeight();
			}

			return maxHeight;
		}

		/// <summary>
		/// Paged variant: cells are laid out with no border inset, and cells with a null component
		/// are skipped.
		/// </summary>
		public override float CalculateHeightForWidth(float startY, float firstMargin, float topMargin,
			float width, float boxHeight, float pageHeight)
		{
			var maxHeight = 0f;

			foreach (KeyValuePair<AbstractTableColumn, AbstractLayoutItem> pair in _columnItem)
			{
				AbstractTableColumn column = pair.Key;
				AbstractLayoutItem item = pair.Value;

				if (item.Component == null) continue;

				var colPadding = 0f;

				var columnX = column.X + colPadding;
				var columnWidth = column.Width - (colPadding);
				
				if (_fillTable)
				{
					columnWidth = CalculateFillWidth(column) - colPadding;
				}
				else if (_toDrawColumnList.Count > 0)
				{
					var cols = _toDrawColumnList.Where(p => p.X > column.X).OrderBy(p => p.X);
					if (cols != null && cols.Count() > 0)
					{
						columnWidth = cols.First().X - columnX;
					}
				}

				if (item.Component is AbstractRtf)
				{
					columnWidth -= colPadding;
				}

				item.MaxSplitHeight = _maxSplitHeight;

				item.ResizeByWidth(startY, firstMargin, topMargin, columnWidth, boxHeight, pageHeight);

				// A component that cannot split, in a row still at Y=0, is placed at the page's
				// startY instead of the row's Y.
				if (!item.Component.CanBeSplit() && Y == 0)
				{
					item.Move(item.CalculateLocation(columnX, startY, columnWidth)); // 设置行的起始位头
				}
				else
				{
					item.Move(item.CalculateLocation(columnX, Y, columnWidth));
				}

				var columnHeight = item.Component.Height;
				if (maxHeight < columnHeight)
					maxHeight = columnHeight;
			}

			// Size records only the cell height; the header height added below appears only in the
			// returned value.
			Size = new SizeF(width, maxHeight);

			if (AppendTableHeader)
			{
				maxHeight += Table.CalculateHeaderHeight();
			}

			return maxHeight;
		}

		public override void CalculateSize(SizeF pageSize)
		{
			if (IsPercentSize)
			{
				// For example, a page 500 wide at 40 percent gives a width of 200.
				Width = (float)Math.Round(pageSize.Width / 100 * PercentWidth);
			}

			float width = IsPercentSize ? Width : pageSize.Width;
			float height = CalculateHeightForWidth(width);
			Size = new SizeF(width, height);
		}


		/// <summary>
		/// Returns [minimum, maximum], each the cell component paired with the total of its split
		/// heights. Both indexes start at 0, so when no total exceeds 0 the first cell is reported
		/// as the maximum. A row with no cells throws when the list is indexed.
		/// </summary>
		private List<KeyValuePair<AbstractComponent, float>> GetMaxAndMinSplitHeightComponents()
		{
			float maxSplitHeight = 0;
			float minSplitHeight = float.MaxValue;
			int maxIndex = 0, minIndex = 0;
			var l = _columnItem.Values.ToList();
			for (int i = 0; i < l.Count; i++)
			{
				var item = l[i]; 

				if (item != null)
				{
					var splitHeights = item.Component.GetSplitHeights();
					float totalHeight = splitHeights.Sum(x => x.Value);
					if (totalHeight > maxSplitHeight)
					{
						maxSplitHeight = totalHeight;
						maxIndex = i;
					}
					if (totalHeight < minSplitHeight)
					{
						minSplitHeight = totalHeight;
						minIndex = i;
					}
				}
			}

			return new List<KeyValuePair<AbstractComponent, float>>()
			{
				new KeyValuePair<AbstractComponent, float>(l[minIndex].Component, minSplitHeight),
				new KeyValuePair<AbstractComponent, float>(l[maxIndex].Component, maxSplitHeight)
			};
		}

		public float GetMaxSplitHeightComponent()
		{
			var maxAndMin = GetMaxAndMinSplitHeightComponents();
			return maxAndMin[1].Value;
		}

		public float GetMinSplitHeightComponent()
		{
			var maxAndMin = GetMaxAndMinSplitHeightComponents();
			return maxAndMin[0].Value;
		}

		public override Dictionary<int, float> GetSplitHeights()
		{
			var maxAndMin = GetMaxAndMinSplitHeightComponents();
			// The row follows the split points of the cell with the largest total split height.
			return maxAndMin[1].Key.GetSplitHeights();
		}

		public List<AbstractTableRow> Split()
		{
			List<AbstractTableRow> result = new List<AbstractTableRow>();
			var splitHeights = GetSplitHeights();
			foreach (var pair in splitHeights)
			{
				// Entries with key 0 produce no row. Each clone carries the full cell content and
				// takes that split's height.
				if (pair.Key > 0)
				{
					AbstractTableRow row = (AbstractTableRow)this.Clone();
					row.Size = new SizeF(this.Width, pair.Value);
					result.Add(row);
				}
			}
			return result;
		}

		/// <summary>
		/// Shifts the row, its forced draw columns and every non-null cell component by the same
		/// offset, without recomputing the layout.
		/// </summary>
		public void Move(float xOffset, float yOffset)
		{
			Location = new PointF(X + xOffset, Y + yOffset);

			foreach(var tc in ToDrawColumnList)
			{
				tc.Location = new PointF(tc.X + xOffset, tc.Y + yOffset);
			}

			foreach(var li in Items)
			{
				if(!li.IsNull)
				{
					li.Component.Location = new PointF(li.Component.X + xOffset, li.Component.Y + yOffset);
				}
			}

		}
	}
}
