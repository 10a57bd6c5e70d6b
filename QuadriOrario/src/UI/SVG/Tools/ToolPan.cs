/*
 * Gives the draw area a hand cursor for panning: a closed hand on press, or while moving with the
 * left button held, and an open hand when moving without it.
 */
using System.Windows.Forms;
using Velberel.TrainTable.CD.UI.SVG.UserControls;
using Velberel.TrainTable.CD.Properties;
using System.IO;

namespace Velberel.TrainTable.CD.UI.SVG.Tools
{
    public class ToolPan : ToolObject
    {
        private readonly Cursor _closedHand;
        private readonly Cursor _openHand;
        public ToolPan()
        {
            // The Cursor constructor reads the cursor image from a stream, so each resource byte
            // array is wrapped in a MemoryStream.
            _openHand = new Cursor(
                new MemoryStream(Resources.pan));
            _closedHand = new Cursor(
                new MemoryStream(Resources.pan_close));
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = _closedHand;
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = e.Button == MouseButtons.Left ? _closedHand : _openHand;
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            Cursor = _openHand;
        }
    }
}
