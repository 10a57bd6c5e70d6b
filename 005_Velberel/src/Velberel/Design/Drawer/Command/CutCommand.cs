#region

using System;
using System.Collections;

#endregion

namespace Velberel.Design.Drawer.Command
{
    internal class CutCommand : ICommand
    {
        private readonly IList _graphicsList;
        private readonly ArrayList _itemsToBeCut;

        public CutCommand(IList graphicsList, IList inMemory)
        {
            _graphicsList = graphicsList;
            _itemsToBeCut = new ArrayList();

            //Fill
            _itemsToBeCut.AddRange(inMemory);
        }

        private CutCommand()
        {
        }

        #region ICommand Members

        public void Execute()
        {
            for (int i = _graphicsList.Count - 1; i >= 0; i--)
            {
                if (_itemsToBeCut.Contains(_graphicsList[i]))
                    _graphicsList.RemoveAt(i);
            }
        }

        public void UnExecute()
        {
            for (int i = 0; i < _itemsToBeCut.Count; i++)
                _graphicsList.Add(_itemsToBeCut[i]);
        }

        #endregion
    }
}
