/*
 * A grid layout that stores cells column by column, where each column is its own list of rows and
 * columns may differ in length. Add pads missing columns with empty lists and missing rows with
 * NullItem placeholders, so each cell sits at its exact index. CalculateHeightForWidth works out
 * column widths and row heights, sizes every cell and moves it to its position, and returns the
 * total height. CalculateSize relies on that method, so sizing the grid also lays out its
 * children. Spacing is added only between cells, never at the outer edges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Styles;

namespace ReportFramework.Engine.Abstraction.Layouts
{
    [Serializable]
    public class AbstractGridLayout : AbstractLayout
    {

        #region Attributes

        /**
        * Informacion interna del grid
        *   Columnas tienen n rows, pueden tener mas row que otras columns
        *   Rows - Columnas
        *   3 - 4
        *   0 - 1
        *   8 - 2
        */
        private List<List<AbstractGridLayoutItem>> _items = new List<List<AbstractGridLayoutItem>>();

        /// <summary>
        /// When true, every row takes the height of the tallest row.
        /// </summary>
        private bool _uniformItemHeight;

        /// <summary>
        /// When true, the given width is split evenly among columns after spacing is taken out.
        /// </summary>
        private bool _uniformItemWidth;

        /// <summary>
        /// Gaps added only between adjacent columns (horizontal) and rows (vertical).
        /// </summary>
        private float _horizontalSpacing;
        private float _verticalSpacing;

        #endregion

        #region Constructor

        public AbstractGridLayout()
        {
        }

        #endregion


        #region Destructor

        ~AbstractGridLayout()
        {
            this._items = null;
        }
        #endregion

        #region Public methods

        /**
         * Agrego una celda al grid
         */
        public void Add(AbstractComponent component, int fromRow, int fromColumn, int rowSpan, int columnSpan, Alignment alignment)
        {
            // A span is recorded only on the item itself. The cells it covers are not reserved, so
            // another Add can still put a component there.
            var item = new AbstractGridLayoutItem(component, alignment, rowSpan, columnSpan);
             
            //Si me pide posicion mayor o igual a la cantidad de columnas
            if (fromColumn >= ColumnCount)
            {
                // Fills the gap up to fromColumn with empty columns, so the Insert below lands at
                // the end. For example, with one column and fromColumn 3, columns 1 and 2 are
                // added empty and the new column becomes index 3.
                for (int column = ColumnCount; column < fromColumn; column++)
                {
                    _items.Add(new List<AbstractGridLayoutItem>());
                }
                var itemsList = new List<AbstractGridLayoutItem>();
                // Rows before fromRow get NullItem, so the Insert at fromRow appends at index
                // fromRow.
                for (int row = 0; row < fromRow; row++)
                {
                    itemsList.Add(AbstractGridLayoutItem.NullItem);
                }
                itemsList.Insert(fromRow, item);
                _items.Insert(fromColumn, itemsList);
            }
            else
            {
                var itemsList = _items[fromColumn];
                //Si me pide posicion mayor a la cantidad de rows
                if (fromRow >= itemsList.Count)
                {
                    // The same padding for an existing column that is shorter than fromRow.
                    for (int row = itemsList.Count; row < fromRow; row++)
                    {
                        itemsList.Add(AbstractGridLayoutItem.NullItem);
                    }
                    itemsList.Insert(fromRow, item);
                }
                else
                {
                    // An occupied slot is overwritten, and its previous item is dropped.
                    itemsList[fromRow] = item;
                }
            }

        }

        /**
        * Agrego una celda al grid
        */
        public void Add(AbstractComponent component, int fromRow, int fromColumn, int rowSpan, int columnSpan, int alignFlags)
        {
            Add(component, fromRow, fromColumn, rowSpan, columnSpan, new Alignment(alignFlags));
        }
        /**
         * Agrego una celda al grid
         */
        public void Add(AbstractComponent component, int row, int column, Alignment alignment)
        {
            Add(component, row, column, 1, 1, alignment);
        }
        /**
        * Agrego una celda al grid
        */
        public void Add(AbstractComponent component, int row, int column, int alignFlags)
        {
            Add(component, row, column, 1, 1, new Alignment(alignFlags));
        }
        /**
        * Agrego una celda al grid
        */
        public void Add(AbstractComponent component, int row, int column)
        {
            Add(component, row, column, 1, 1, new Alignment(96));
        }

        /**
         * Obtengo una columna ordenada por filas
         */
        public List<AbstractGridLayoutItem> RowItems(int index)
        {
            // Takes the entry at position index from each column. The result has ColumnCount
            // entries, with NullItem where a column is too short.
            var row = new List<AbstractGridLayoutItem>();
            foreach (var itemsList in _items)
            {
                row.Add(itemsList.Count <= index ? AbstractGridLayoutItem.NullItem : itemsList[index]);
            }
            return row;
        }

        /**
         * Obtiene la celda en una posicion dada
         */
        public AbstractGridLayoutItem ItemAt(int row, int column)
        {
            // A column outside the grid throws from the List indexer. A row past the end of the
            // column returns NullItem.
            var itemsList = _items[column];
            if (itemsList.Count > row)
            {
                return itemsList[row];
            }
            return AbstractGridLayoutItem.NullItem;
        }

        /**
         * Calculate size for forced page size
         */
        public override void CalculateSize(System.Drawing.SizeF pageSize)
        {
            if (IsPercentSize)
            {
                //If is percentage size, recalculate based on percentage
                Width = (float)Math.Round((pageSize.Width / 100d) * PercentWidth);
            }
            //1. Obtengo el alto que debe tener a partir de su ancho
            var height = CalculateHeightForWidth(Width);

            //4. Setea el calculo del ancho y el alto
            Size = new System.Drawing.SizeF(Width, height); ;
        }

        /**
         * Copia la grilla con sus celdas
         */
        public override object Clone()
        {
            var clone = new AbstractGridLayout();
            clone._uniformItemHeight = _uniformItemHeight;
            clone._uniformItemWidth = _uniformItemWidth;
            clone._horizontalSpacing = _horizontalSpacing;
            clone._verticalSpacing = _verticalSpacing;
            // The grid is rebuilt through Add from the non-null cells only. Add recreates the
            // NullItem padding and any empty columns in between, and each component is cloned.
            for (int column = 0; column < ColumnCount; column++)
            {
                for (int row = 0; row < _items[column].Count; row++)
                {
                    var item = _items[column][row];
                    if (!item.IsNull)
                    {
                        clone.Add((AbstractComponent)item.Component.Clone(), row, column, item.RowSpan, item.ColumnSpan, item.Alignment);
                    }
                }
            }
            return Clone<AbstractGridLayout>(clone);
        }

        /**
         * Calcula el alto de la grilla para un ancho dado, y ubica cada celda
         */
        public override float CalculateHeightForWidth(float width)
        {
            int columns = ColumnCount;
            int rows = RowCount;
            // An empty grid reports height 0 and places nothing.
            if (columns == 0 || rows == 0)
            {
                return 0;
            }
            //1. Ancho de las columnas: iguales, o el de la celda mas ancha
            var columnWidths = new float[columns];
            for (int column = 0; column < columns; column++)
            {
                if (_uniformItemWidth)
                {
                    // For example, width 300, 3 columns and spacing 10 give (300 - 20) / 3 ≈ 93.33
                    // per column.
                    columnWidths[column] = (width - _horizontalSpacing * (columns - 1)) / columns;
                    continue;
                }
                // Without uniform width, the width argument is not used. A column is as wide as
                // its widest single-span component, so a column holding only spanning cells ends
                // up 0 wide.
                foreach (var item in _items[column])
                {
                    if (!item.IsNull && Math.Max(1, item.ColumnSpan) == 1)
                        columnWidths[column] = Math.Max(columnWidths[column], item.Component.Width);
                }
            }
            //2. Alto de las filas: el de la celda mas alta
            var rowHeights = new float[rows];
            for (int column = 0; column < columns; column++)
            {
                for (int row = 0; row < _items[column].Count; row++)
                {
                    var item = _items[column][row];
                    if (item.IsNull)
                        continue;
                    // A spanning cell gets the summed widths of its columns plus the gaps between
                    // them. Its resized height counts toward a row only when it spans one row.
                    item.ColumnWidth = SpanSize(columnWidths, column, item.ColumnSpan, _horizontalSpacing);
                    var height = item.ResizeByWidth(item.ColumnWidth);
                    if (Math.Max(1, item.RowSpan) == 1)
                        rowHeights[row] = Math.Max(rowHeights[row], height);
                }
            }
            if (_uniformItemHeight)
            {
                // Every row takes the height of the tallest row.
                var maxHeight = rowHeights.Max();
                for (int row = 0; row < rows; row++)
                    rowHeights[row] = maxHeight;
            }
            //3. Ubica cada celda en su posicion
            for (int column = 0; column < columns; column++)
            {
                for (int row = 0; row < _items[column].Count; row++)
                {
                    var item = _items[column][row];
                    if (item.IsNull)
                        continue;
                    // For example, with column widths [100, 50] and spacing 10, column 1 starts at
                    // X + 100 + 10 = X + 110.
                    var x = X + columnWidths.Take(column).Sum() + _horizontalSpacing * column;
                    var y = Y + rowHeights.Take(row).Sum() + _verticalSpacing * row;
                    // The cell's box covers its column and row spans, and CalculateLocation
                    // positions it inside that box.
                    item.Move(item.CalculateLocation(x, y, item.ColumnWidth, SpanSize(rowHeights, row, item.RowSpan, _verticalSpacing)));
                }
            }
            // For example, rows of 20 and 30 with vertical spacing 5 give 55.
            return rowHeights.Sum() + _verticalSpacing * (rows - 1);
        }

        /**
         * Tamaño de las celdas unidas por un span
         */
        private static float SpanSize(float[] sizes, int from, int span, float spacing)
        {
            // The span is clamped to between 1 and the number of entries left. For example, with
            // sizes [100, 50, 80], from 1 and span 5, the span becomes 2, giving 130 + spacing.
            span = Math.Max(1, Math.Min(span, sizes.Length - from));
            return sizes.Skip(from).Take(span).Sum() + spacing * (span - 1);
        }
        #endregion

        #region Getters & Setters

        public float HorizontalSpacing
        {
            get { return _horizontalSpacing; }
            set { _horizontalSpacing = value; }
        }
        public float VerticalSpacing
        {
            get { return _verticalSpacing; }
            set { _verticalSpacing = value; }
        }
        /**
         * Celdas de la grilla, columna por columna
         */
        public override List<AbstractLayoutItem> Items
        {
            get
            {
                // Flattens the grid column by column and drops the NullItem placeholders. A new
                // list is built on every call.
                return _items.SelectMany(column => column).Where(item => !item.IsNull).Cast<AbstractLayoutItem>().ToList();
            }
        }

        public int ColumnCount
        {
            get
            {
                return _items.Count;
            }
        }

        public int RowCount
        {
            get
            {
                // The row count is the length of the longest column.
                var rows = 0;
                foreach (var itemsList in _items)
                {
                    if (rows < itemsList.Count)
                        rows = itemsList.Count;
                }
                return rows;
            }
        }

        public bool UniformItemWidth
        {
            get
            {
                return _uniformItemWidth;
            }
            set
            {
                _uniformItemWidth = value;
            }
        }
        public bool UniformItemHeight
        {
            get
            {
                return _uniformItemHeight;
            }
            set
            {
                _uniformItemHeight = value;
            }
        }
        #endregion



    }
}
