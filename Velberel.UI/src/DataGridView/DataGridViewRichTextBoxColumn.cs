/*
 * Defines a grid column whose cells are DataGridViewRichTextBoxCell instances: it uses one as the
 * default template and refuses templates of any other type.
 */
using System;
using System.Windows.Forms;

namespace Velberel.UI.DataGridView
{
    public class DataGridViewRichTextBoxColumn : DataGridViewColumn
    {
        public DataGridViewRichTextBoxColumn()
            : base(new DataGridViewRichTextBoxCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            // A null value also fails the type test, so clearing the template throws
            // InvalidCastException as well.
            set
            {
                // Ensure that the cell used for the template is a RichTextBoxCell.
                if (!(value is DataGridViewRichTextBoxCell))
                {
                    throw new InvalidCastException(
                        "CellTemplate must be a RichTextBoxCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
