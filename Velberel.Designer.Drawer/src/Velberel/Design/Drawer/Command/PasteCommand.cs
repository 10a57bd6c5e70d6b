/*
 * Inserts a prepared set of shapes on top of the drawing as one reversible action. Execute walks
 * the items from last to first, selects each and inserts it at 0, and
 * UnExecute removes those same instances from the list.
 */
using System.Collections;
using Velberel.Design.Drawer.Drawers;

namespace Velberel.Design.Drawer.Command
{
    internal class PasteCommand : ICommand
    {
        private readonly IList _graphicsList;
        private readonly IList _toBePasted;

        // Prevent instantiation without parameters
        private PasteCommand() { }

        public PasteCommand(IList graphicsList, IList toBePasted)
        {
            _graphicsList = graphicsList;
            _toBePasted = toBePasted;
        }

        public void Execute()
        {
            var n = _toBePasted.Count;
            for (var i = n - 1; i >= 0; i--)
            {
                var o = (DrawObject)_toBePasted[i];
                o.Selected = true;
                // Walking backwards while inserting at 0 keeps item 0 of the paste list topmost.
                _graphicsList.Insert(0, o);
            }
        }

        public void UnExecute()
        {
            var n = _toBePasted.Count;
            for (var i = n - 1; i >= 0; i--)
            {
                _graphicsList.Remove(_toBePasted[i]);
            }
        }
    }
}
