/*
 * Moves the given shapes to the back of the drawing (the end of the list), keeping their order
 * among themselves; undo puts the whole list back in its former order.
 */
using System.Collections;

namespace Velberel.Design.Drawer.Command
{
    internal class SendToBackCommand : ICommand
    {
        private readonly IList _graphicsList;
        private readonly ArrayList _movedItems;
        private readonly ArrayList _oldOrder = new ArrayList();

        public SendToBackCommand(IList graphicsList, ArrayList movedItems)
        {
            _graphicsList = graphicsList;
            _movedItems = movedItems;
        }

        #region ICommand Members

        public void Execute()
        {
            _oldOrder.Clear();
            _oldOrder.AddRange(_graphicsList);
            ZOrder.Reorder(_graphicsList, _oldOrder, _movedItems, false);
        }

        public void UnExecute()
        {
            ZOrder.Restore(_graphicsList, _oldOrder);
        }

        #endregion
    }
}
