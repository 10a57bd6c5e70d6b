/*
 * Undoable cut of drawing objects. The constructor records every object of the graphics list that
 * also appears in the given items, together with its index. Execute removes those objects from the
 * list, and UnExecute puts them back at their recorded indexes.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using Velberel.Design.Drawer.Drawers;

#endregion

namespace Velberel.Design.Drawer.Command
{
    internal class CutCommand : ICommand
    {
        private readonly IList _graphicsList;
        private readonly ArrayList _itemsToBeCut;
        private readonly List<State> _cut = new List<State>();

        public CutCommand(IList graphicsList, IList inMemory)
        {
            _graphicsList = graphicsList;
            _itemsToBeCut = new ArrayList();

            //Fill
            _itemsToBeCut.AddRange(inMemory);
            for (int i = 0; i < graphicsList.Count; i++)
            {
                if (_itemsToBeCut.Contains(graphicsList[i]))
                    _cut.Add(new State { Obj = (DrawObject)graphicsList[i], Zorder = i });
            }
        }

        private CutCommand()
        {
        }

        #region ICommand Members

        public void Execute()
        {
            // Walks backwards so each removal leaves the indexes still to visit unchanged.
            for (int i = _graphicsList.Count - 1; i >= 0; i--)
            {
                if (_itemsToBeCut.Contains(_graphicsList[i]))
                    _graphicsList.RemoveAt(i);
            }
        }

        public void UnExecute()
        {
            // Entries were recorded in ascending index order, so reinserting them in that order
            // restores the positions: items cut from indexes 1 and 3 of A,B,C,D go back as A,B,C
            // and then A,B,C,D.
            foreach (State state in _cut)
                _graphicsList.Insert(state.Zorder, state.Obj);
        }

        #endregion
    }
}
