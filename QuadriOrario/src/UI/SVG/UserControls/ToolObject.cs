using System.Windows.Forms;

namespace Velberel.TrainTable.CD.UI.SVG.UserControls
{
    /// <summary>
    /// A tool of the draw area: it receives the area's mouse events. The cursor it sets on itself is
    /// the one the area shows once the mouse button is released.
    /// </summary>
    public abstract class ToolObject
    {
        public Cursor Cursor { get; set; }

        public virtual void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
        }
    }
}
