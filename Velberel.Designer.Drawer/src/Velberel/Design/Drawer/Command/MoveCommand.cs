#region

using System.Collections;
using System.Drawing;
using Velberel.Design.Drawer.Drawers;

#endregion

namespace Velberel.Design.Drawer.Command
{
    /// <summary>
    /// The MoveCommand class provides the oparetional concepts
    /// in creating undo/redo function for moving DrawObject.
    /// This class inherits from Icommand interface.
    /// </summary>
    internal class MoveCommand : ICommand
    {
        private readonly ArrayList _graphicListMoved;
        private PointF _deltaMoved = new PointF();

        /// <summary>
        /// To initialize the move operation.
        /// </summary>
        /// <param name="itemsMoved">Moved objects list int IList interface.</param>
        /// <param name="delta">Value in PointF structure.</param>
        public MoveCommand(IList itemsMoved, PointF delta)
        {
            _graphicListMoved = new ArrayList();
            _graphicListMoved.AddRange(itemsMoved);
            _deltaMoved = delta;
        }

        /// <summary>
        /// To define the default constructor is not used or called
        /// </summary>
        private MoveCommand()
        {
        }

        #region ICommand Members

        /// <summary>
        /// Condition when to execute move command
        /// </summary>
        public void Execute()
        {
            for (var i = 0; i < _graphicListMoved.Count; i++)
            {
                ((DrawObject) _graphicListMoved[i]).Move(_deltaMoved.X, _deltaMoved.Y);
            }
        }

        /// <summary>
        /// Condition when to un-execute move command(undo)
        /// </summary>
        public void UnExecute()
        {
            for (var i = 0; i < _graphicListMoved.Count; i++)
            {
                ((DrawObject) _graphicListMoved[i]).Move((-1) * _deltaMoved.X, (-1) * _deltaMoved.Y);
            }
        }

        #endregion
    }
}
