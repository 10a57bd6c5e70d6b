/*
 * Moves the given shapes to the front of the drawing (the start of the list), keeping their order
 * among themselves; undo puts the whole list back in its former order.
 */
using System.Collections;

namespace Velberel.Design.Drawer.Command
{
    internal class BringToFrontCommand : ICommand
    {
        private readonly IList _graphicsList;
        private readonly ArrayList _movedItems;
        private readonly ArrayList _oldOrder = new ArrayList();

        public BringToFrontCommand(IList graphicsList, ArrayList movedItems)
        {
            _graphicsList = graphicsList;
            _movedItems = movedItems;
        }

        #region ICommand Members

        public void Execute()
        {
            _oldOrder.Clear();
            _oldOrder.AddRange(_graphicsList);
            ZOrder.Reorder(_graphicsList, _oldOrder, _movedItems, true);
        }

        public void UnExecute()
        {
            ZOrder.Restore(_graphicsList, _oldOrder);
        }

        #endregion
    }

    /// <summary>
    /// Z-order changes shared by BringToFrontCommand and SendToBackCommand.
    /// </summary>
    internal static class ZOrder
    {
        /// <summary>
        /// Fills list with the moved items of order before (toFront) or after the others.
        /// </summary>
        internal static void Reorder(IList list, ArrayList order, ArrayList movedItems, bool toFront)
        {
            list.Clear();
            foreach (var item in order)
            {
                if (movedItems.Contains(item) == toFront)
                {
                    list.Add(item);
                }
            }
            foreach (var item in order)
            {
                if (movedItems.Contains(item) != toFront)
                {
                    list.Add(item);
                }
            }
        }

        internal static void Restore(IList list, ArrayList order)
        {
            list.Clear();
            foreach (var item in order)
            {
                list.Add(item);
            }
        }
    }
}
