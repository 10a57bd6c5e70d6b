/*
 * Deletes the selected shapes of the list. Each deleted shape is remembered with its place in the
 * list and with the shapes placed relative to it; these lose the link and keep their position as
 * plain numbers, until undo puts the deleted shapes and the links back.
 */
using System.Collections;
using System.Collections.Generic;
using Velberel.Design.Drawer.Drawers;

namespace Velberel.Design.Drawer.Command
{
    internal class DeleteCommand : ICommand
    {
        private readonly IList _graphicsList;
        private readonly List<State> _deleted = new List<State>();

        public DeleteCommand(IList graphicsList)
        {
            _graphicsList = graphicsList;
            for (var i = 0; i < graphicsList.Count; i++)
            {
                var obj = (DrawObject)graphicsList[i];
                if (obj.Selected)
                {
                    _deleted.Add(new State { Obj = obj, Zorder = i, linkedObjs = new ArrayList() });
                }
            }
        }

        #region ICommand Members

        public void Execute()
        {
            foreach (var state in _deleted)
            {
                state.linkedObjs.Clear();
                foreach (DrawObject item in _graphicsList)
                {
                    if (item.RelativePositionParent == state.Obj)
                    {
                        state.linkedObjs.Add(new LinkedDrawObject { ObjId = item.Id.ToString(), position = item.CurrentRelativePosition });
                    }
                }
            }
            foreach (var state in _deleted)
            {
                _graphicsList.Remove(state.Obj);
            }
            foreach (var state in _deleted)
            {
                foreach (LinkedDrawObject link in state.linkedObjs)
                {
                    var child = Find(link.ObjId);
                    if (child != null)
                    {
                        child.RelativePositionParent = null;
                        child.CurrentRelativePosition = new RelativePosition();
                        child.CurrentRelativePosition.SetPositionUnit(link.position.CurrentPositionUnit.ToString());
                    }
                }
            }
        }

        public void UnExecute()
        {
            foreach (var state in _deleted)
            {
                _graphicsList.Insert(state.Zorder, state.Obj);
            }
            foreach (var state in _deleted)
            {
                foreach (LinkedDrawObject link in state.linkedObjs)
                {
                    var child = Find(link.ObjId);
                    if (child != null)
                    {
                        child.RelativePositionParent = state.Obj;
                        child.CurrentRelativePosition = link.position;
                    }
                }
            }
        }

        #endregion

        private DrawObject Find(string id)
        {
            foreach (DrawObject item in _graphicsList)
            {
                if (item.Id.ToString() == id)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
