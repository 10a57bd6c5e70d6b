/*
 * A grid cell whose value is RTF text, drawn with its formatting: a RichTextBox shared by all the
 * cells lays the value out at the size of the cell and is drawn into a bitmap that the cell paints.
 * A value that is not RTF is shown as plain text. The cell is not edited in place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velberel.UI.DataGridView
{
    public class DataGridViewRichTextBoxCell : DataGridViewTextBoxCell
    {
        private static readonly RichTextBox renderer = new RichTextBox { BorderStyle = BorderStyle.None, ScrollBars = RichTextBoxScrollBars.None };

        public override Type EditType
        {
            get { return null; }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The base cell paints background, border and selection, but not the raw RTF.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, null, errorText, cellStyle, advancedBorderStyle, paintParts);

            string text = value as string;
            Rectangle bounds = new Rectangle(cellBounds.X + 2, cellBounds.Y + 2, cellBounds.Width - 4, cellBounds.Height - 4);
            if (String.IsNullOrEmpty(text) || bounds.Width <= 0 || bounds.Height <= 0 || (paintParts & DataGridViewPaintParts.ContentForeground) == 0)
                return;

            bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
            renderer.Font = cellStyle.Font;
            renderer.BackColor = selected ? cellStyle.SelectionBackColor : cellStyle.BackColor;
            renderer.Size = bounds.Size;
            // Under Mono a RichTextBox lays out its runs only once it has a window handle.
            renderer.CreateControl();
            if (text.StartsWith(@"{\rtf", StringComparison.Ordinal))
                renderer.Rtf = text;
            else
                renderer.Text = text;

            using (Bitmap image = new Bitmap(bounds.Width, bounds.Height))
            {
                renderer.DrawToBitmap(image, new Rectangle(Point.Empty, bounds.Size));
                graphics.DrawImage(image, bounds.Location);
            }
        }
    }
}
