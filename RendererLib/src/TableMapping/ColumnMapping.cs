/*
 * Binds one named column of an AbstractTable to the way a cell is built for an entity of type T. A
 * mapping holds either one property name or a list of them, plus a delegate that produces the cell
 * component. BindData finds the column by name and adds that component to a row at the column's
 * width.
 */
using System.Collections.Generic;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using Velberel.TrainTable.Model;
using RendererLib.Renderers;

namespace RendererLib.TableMapping{
    public class ColumnMapping<T> where T : Entity {

        /// <summary>
        /// The delegate receives the mapping itself, so it can read PropertyName or
        /// MultiPopertyName, and the column width for laying out the cell.
        /// </summary>
        public delegate AbstractComponent CellRendererDelegate(ColumnMapping<T> mapping,T entity,float cellWidth);
        List<string> _properties = new List<string>();
        string _columnName;
        string _propertyName;
        AbstractTable _table;
        CellRendererDelegate _cellRenderer;

        public ColumnMapping(AbstractTable table,string columnName) {
            _table = table;
            _columnName = columnName;
        }

        public ColumnMapping(AbstractTable table,string columnName,CellRendererDelegate cellRenderer):
            this(table,columnName){
            _cellRenderer = cellRenderer;
        }

        public ColumnMapping(AbstractTable table, string columnName, string[] properties, CellRendererDelegate cellRenderer) :
            this(table, columnName, cellRenderer) {
            _properties = new List<string>(properties);
        }
        
        public ColumnMapping(AbstractTable table, string columnName, string propertyName):this(table,columnName) {
            _propertyName = propertyName;
        }

        public ColumnMapping(AbstractTable table, string columnName, string propertyName,CellRendererDelegate cellRenderer)
            : this(table, columnName, propertyName) {
            _cellRenderer = cellRenderer;
        }

        public bool IsSinglePropertyType {
            get { return !string.IsNullOrEmpty(_propertyName); }
        }

        public bool IsMultiPropertyType {
            // A single property name wins: a mapping with both a property name and a list reports
            // itself as single-property only.
            get { return _properties.Count > 0 && !IsSinglePropertyType; }
        }

        public List<string> MultiPopertyName {
            get { return _properties; }
        }

        public string PropertyName {
            get { return _propertyName; }
            set { _propertyName = value; }
        }

        public string ColumnName {
            get {return _columnName;}
            set {_columnName = value;}
        }

        public AbstractTable Table {
            get {return _table;}
            set {_table = value;}
        }

        public CellRendererDelegate CellRenderer {
            get { return _cellRenderer; }
            set { _cellRenderer = value; }
        }

        public void BindData(AbstractTableRow row, T entity) {
            AbstractTableColumn column = _table.FindColumnByName(ColumnName);
            if (column != null) {
                // CellRenderer is invoked without a null check, so mappings passed to BindData
                // need one; a column name missing from the table leaves the row unchanged.
                row.AddExpanded(column, _cellRenderer.Invoke(this, entity, column.Width));
                row.ForceRenderColumn(column);
            }
        }

    }
}
