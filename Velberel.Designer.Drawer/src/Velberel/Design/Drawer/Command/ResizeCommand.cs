/*
 * Records a handle of a shape dragged from one point to another: undo moves it back, redo moves it
 * there again.
 */
using System.Drawing;
using Velberel.Design.Drawer.Drawers;

namespace Velberel.Design.Drawer.Command
{
    internal class ResizeCommand : ICommand
    {
        private readonly DrawObject _resizedObject;
        private readonly PointF _oldPoint;
        private readonly PointF _newPoint;
        private readonly int _handleNumber;

        public ResizeCommand(DrawObject resizedObject, PointF oldPoint, PointF newPoint, int handleNumber)
        {
            _resizedObject = resizedObject;
            _oldPoint = oldPoint;
            _newPoint = newPoint;
            _handleNumber = handleNumber;
        }

        #region ICommand Members

        public void Execute()
        {
            _resizedObject.MoveHandleTo(_newPoint, _handleNumber);
        }

        public void UnExecute()
        {
            _resizedObject.MoveHandleTo(_oldPoint, _handleNumber);
        }

        #endregion
    }
}
