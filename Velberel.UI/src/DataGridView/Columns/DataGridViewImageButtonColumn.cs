/*
 * Supplies a grid column whose cells are DataGridViewImageButtonCell instances and exposes the
 * cells' hot, normal and disabled images as column properties. Each property reads or writes the
 * column's cell template, which new rows copy. Only the normal image is also pushed into rows
 * already in the grid, after which the column is repainted. The hot and disabled setters change
 * only the template.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Velberel.UI.DataGridView.Cells;

namespace Velberel.UI.DataGridView.Columns
{
    /// <summary>
    /// DataGridView column that displays image buttons
    /// </summary>
    public class DataGridViewImageButtonColumn : DataGridViewColumn
    {
        /// <summary>
        /// Every row added to the grid gets its cell for this column by copying the template passed
        /// here.
        /// </summary>
        public DataGridViewImageButtonColumn() : base(new DataGridViewImageButtonCell())
        {
        }

        [Category("Appearance")]
        [Bindable(true)]
        public Image ButtonImageHot
        {
            get
            {
                // Returns null instead of failing when the base class reports no template.
                if (this.CellTemplate == null)
                {
                    return null;
                }
                return ((DataGridViewImageButtonCell)this.CellTemplate).ButtonImageHot;
            }
            set
            {
                if (this.CellTemplate != null)
                {
                    ((DataGridViewImageButtonCell)this.CellTemplate).ButtonImageHot = value;
                }
            }
        }

        [Category("Appearance")]
        [Bindable(true)]
        public Image ButtonImageNormal
        {
            get
            {
                if (this.CellTemplate == null)
                {
                    return null;
                }
                return ((DataGridViewImageButtonCell)this.CellTemplate).ButtonImageNormal;
            }
            set
            {
                if (this.CellTemplate != null)
                {
                    ((DataGridViewImageButtonCell)this.CellTemplate).ButtonImageNormal = value;

                    // Automatically update rows that are sharing state
                    if (this.DataGridView != null)
                    {
                        // Existing rows hold their own cell copies, so changing only the template
                        // would leave their images unchanged.
                        DataGridViewRowCollection rows = this.DataGridView.Rows;

                        int rowCount = rows.Count;
                        for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                        {
                            // SharedRow reads a row without unsharing it, so one write updates
                            // every row that shares that cell. Cells of another type in this
                            // column are skipped.
                            DataGridViewImageButtonCell cell = rows.SharedRow(rowIndex).Cells[this.Index] as DataGridViewImageButtonCell;
                            if (cell != null)
                            {
                                cell.ButtonImageNormal = value;
                            }
                        }

                        // Invalidate this column
                        this.DataGridView.InvalidateColumn(this.Index);
                    }
                }
            }
        }

        [Category("Appearance")]
        [Bindable(true)]
        public Image ButtonImageDisabled
        {
            get
            {
                if (this.CellTemplate == null)
                {
                    return null;
                }
                return ((DataGridViewImageButtonCell)this.CellTemplate).ButtonImageDisabled;
            }
            set
            {
                if (this.CellTemplate != null)
                {
                    ((DataGridViewImageButtonCell)this.CellTemplate).ButtonImageDisabled = value;
                }
            }
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // This rejects null and any other cell type with InvalidCastException. The image
                // properties cast the template without checking it, so they depend on this rule.
                if (!(value is DataGridViewImageButtonCell))
                {
                    throw new System.InvalidCastException("CellTemplate must be a DataGridViewImageButtonCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
