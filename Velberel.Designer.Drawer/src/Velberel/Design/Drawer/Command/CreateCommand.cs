/*
 * Records a shape that was added to the list: undo takes it out, redo puts it back where it was.
 */
using System;
using System.Collections;
using Velberel.Design.Drawer.Drawers;

namespace Velberel.Design.Drawer.Command
{
    internal class CreateCommand : ICommand
    {
        private readonly IList _graphicsList;
        private readonly DrawObject _createdObject;
        private readonly int _index;

        public CreateCommand(DrawObject createdObject, IList graphicsList)
        {
            _createdObject = createdObject;
            _graphicsList = graphicsList;
            _index = graphicsList.IndexOf(createdObject);
        }

        #region ICommand Members

        public void Execute()
        {
            _graphicsList.Insert(Math.Min(Math.Max(_index, 0), _graphicsList.Count), _createdObject);
        }

        public void UnExecute()
        {
            _graphicsList.Remove(_createdObject);
        }

        #endregion
    }
}
