/*
 * Holds the drawing's shapes in one bindable list, where index 0 is the topmost shape, and records
 * editing actions as commands on a shared UndoRedo history. Most edits collect the selected items
 * by scanning from the last index down, build a command over the live list, run it and then push
 * it. Move, PropertyChanged and ResizeCommand only push a command for a change the caller has
 * already made. Cut and copy fill a second in-memory list that PasteSelection clones from, and the
 * cut flag decides whether that list survives a paste.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Velberel.Design.Drawer.Command;

namespace Velberel.Design.Drawer.Drawers
{
    [Serializable]
    public class GraphicsList
    {
        #region Variables

        /// <summary>
        /// Live shape list; commands get this same instance and change it in place, and ObjectsList
        /// hands it out for binding.
        /// </summary>
        private BindingList<object> _graphicsList;
        /// <summary>
        /// Items held by the last cut or copy; PasteSelection always pastes clones, never these
        /// instances.
        /// </summary>
        private BindingList<object> _inMemoryList;
        private readonly UndoRedo _undoRedo;
        /// <summary>
        /// True after CutSelection and false once a copy finds a selected item; when true, a paste
        /// empties the in-memory list so a cut is pasted only once.
        /// </summary>
        private bool _isCut;

        #endregion

        #region Constructors

        public GraphicsList()
        {
            _graphicsList = new BindingList<object>();
            _inMemoryList = new BindingList<object>();
            _undoRedo = new UndoRedo();
        }

        #endregion

        #region Properties

        public int Count => _graphicsList.Count;
        public string Description { get; set; }

        /// <summary>
        /// Walks the whole list on every read, so the cost grows with the number of shapes.
        /// </summary>
        public int SelectionCount
        {
            get
            {
                var c = 0;
                foreach (DrawObject item in _graphicsList)
                {
                    if (item.Selected)
                    {
                        c++;
                    }
                }
                return c;
            }
        }

        public int UndoCommandCount => _undoRedo.UndoCommandCount;

        public int RedoCommandCount => _undoRedo.RedoCommandCount;

        public BindingList<object> ObjectsList => _graphicsList;

        #endregion

        /// <summary>
        /// Out-of-range reads return null instead of throwing, and out-of-range writes are ignored;
        /// a write replaces the item without recording history.
        /// </summary>
        public DrawObject this[int index]
        {
            get
            {
                if ((index < 0) || (index >= _graphicsList.Count))
                {
                    return null;
                }

                return (DrawObject)_graphicsList[index];
            }
            set
            {
                if ((index >= 0) && (index < _graphicsList.Count))
                {
                    _graphicsList[index] = value;
                }
            }
        }

        /// <summary>
        /// Returns false when parent is found among the descendants of child, by following
        /// RelativePositionParent links downward from child. Example: with B's parent set to A,
        /// CanLink(B, A) searches A's children, finds B and returns false, because the link would
        /// make a loop.
        /// </summary>
        public bool CanLink(DrawObject parent, DrawObject child)
        {
            var result = true;
            result = !ExistParentOnChildrenList(child, new List<DrawObject>(), parent);
            return result;
        }

        /// <summary>
        /// Depth-first search; the same children list is passed to every call and gathers each
        /// descendant visited, and a match on parent stops the current loop.
        /// </summary>
        private bool ExistParentOnChildrenList(DrawObject current, List<DrawObject> children, DrawObject parent)
        {
            var retVal = false;
            // A fresh snapshot is taken on every recursive call, so each level rescans the whole
            // list.
            var all = _graphicsList.Cast<DrawObject>().ToList();
            foreach (var item in all.Where(x => x.RelativePositionParent == current).ToList())
            {
                children.Add(item);
                if (children.Contains(parent))
                {
                    retVal = true;
                    break;
                }
                retVal = this.ExistParentOnChildrenList(item, children, parent);
            }
            all = null;
            return retVal;
        }

        /// <summary>
        /// Inserting at 0 puts the new shape on top, because Draw paints from the last index to the
        /// first.
        /// </summary>
        public void Add(DrawObject obj)
        {
            _graphicsList.Insert(0, obj);
            var cmd = new CreateCommand(obj, _graphicsList);
            _undoRedo.AddCommand(cmd);
        }

        /// <summary>
        /// Same top insertion as Add, but the undo history is left unchanged.
        /// </summary>
        public void Add_NoHistory(DrawObject obj)
        {
            _graphicsList.Insert(0, obj);
        }

        /// <summary>
        /// Each item gets its own CreateCommand and lands at index 0, so the last item in objList
        /// ends up on top and undoing takes one step per item.
        /// </summary>
        public void AddRange(List<DrawObject> objList)
        {
            foreach (var item in objList)
            {
                this.Add(item);
            }
        }

        /// <summary>
        /// Puts the shape at the bottom of the stack and records it the same way as Add.
        /// </summary>
        public void InsertAtEnd(DrawObject obj)
        {
            _graphicsList.Insert(_graphicsList.Count, obj);
            var cmd = new CreateCommand(obj, _graphicsList);
            _undoRedo.AddCommand(cmd);
        }

        public bool AreItemsInMemory() => _inMemoryList.Count > 0;

        /// <summary>
        /// Returns whether anything was removed; no command is recorded and the in-memory list is
        /// kept.
        /// </summary>
        public bool Clear()
        {
            var retValue = (_graphicsList.Count > 0);
            _graphicsList.Clear();
            return retValue;
        }

        public void CutSelection()
        {
            // The scan runs bottom-up from the last index, so the in-memory list holds the
            // selected items in that order.
            var n = _graphicsList.Count;
            _inMemoryList.Clear();

            for (var i = n - 1; i >= 0; i--)
            {
                if (((DrawObject)_graphicsList[i]).Selected)
                {
                    _inMemoryList.Add(_graphicsList[i]);
                }
            }

            _isCut = true;
            // The command gets both lists and is run before it is recorded, so Undo can reverse
            // it.
            var cmd = new CutCommand(_graphicsList, _inMemoryList);
            cmd.Execute();
            _undoRedo.AddCommand(cmd);
        }

        /// <summary>
        /// Returns true when at least one selected item exists, and marks the memory as copied so
        /// later pastes keep it.
        /// </summary>
        public bool CopySelection()
        {
            var Found = false;
            var n = _graphicsList.Count;

            for (var i = n - 1; i >= 0; i--)
            {
                if (((DrawObject)_graphicsList[i]).Selected)
                {
                    if (!Found)
                    {
                        _inMemoryList.Clear();
                    }
                    _inMemoryList.Add(_graphicsList[i]);
                    Found = true;
                    _isCut = false;
                }
            }
            return Found;
        }

        /// <summary>
        /// Pastes clones of the in-memory items as one undoable step, selected and shifted by
        /// 10,10. Example: memory [a, b] from a bottom-up scan gives clones [b', a']; PasteCommand
        /// inserts a' and then b' at 0, so b' sits above a' just as b sat above a.
        /// </summary>
        public void PasteSelection()
        {
            var n = _inMemoryList.Count;
            // Clearing the selection first leaves only the pasted clones selected once the command
            // runs.
            UnselectAll();
            if (n > 0)
            {
                var objectsToBePasted = new System.Collections.ArrayList();
                for (var i = n - 1; i >= 0; i--)
                {
                    var copy = (DrawObject)((DrawObject)_inMemoryList[i]).Clone();
                    copy.Move(10, 10);
                    objectsToBePasted.Add(copy);
                }
                if (_inMemoryList.Count > 0)
                {
                    var cmd = new PasteCommand(_graphicsList, objectsToBePasted);
                    cmd.Execute();
                    _undoRedo.AddCommand(cmd);
                    // Copied items stay available for repeated pastes.
                    if (_isCut)
                    {
                        _inMemoryList.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// The command is given the whole list rather than a selection, and both delete methods
        /// always return true.
        /// </summary>
        public bool DeleteSelection()
        {
            var cmd = new DeleteCommand(_graphicsList);
            cmd.Execute();
            _undoRedo.AddCommand(cmd);

            return true;
        }

        /// <summary>
        /// Runs the same command but records nothing, so it cannot be undone.
        /// </summary>
        public bool DeleteSelection_NoHistory()
        {
            var cmd = new DeleteCommand(_graphicsList);
            cmd.Execute();

            return true;
        }

        /// <summary>
        /// Collects the selected items bottom-up and hands them to SendToBackCommand; always
        /// returns true.
        /// </summary>
        public bool MoveSelectionToBack()
        {
            var n = this._graphicsList.Count;
            var movedItemsList = new System.Collections.ArrayList();
            for (var i = n - 1; i >= 0; i--)
            {
                if (((DrawObject)this._graphicsList[i]).Selected)
                {
                    movedItemsList.Add(this._graphicsList[i]);
                }
            }
            var cmd = new SendToBackCommand(this._graphicsList, movedItemsList);
            cmd.Execute();
            _undoRedo.AddCommand(cmd);

            return true;
        }

        /// <summary>
        /// Same collection as MoveSelectionToBack, handed to BringToFrontCommand; always returns
        /// true.
        /// </summary>
        public bool MoveSelectionToFront()
        {
            var n = this._graphicsList.Count;
            var movedItemsList = new System.Collections.ArrayList();
            for (int i = n - 1; i >= 0; i--)
            {
                if (((DrawObject)this._graphicsList[i]).Selected)
                {
                    movedItemsList.Add(this._graphicsList[i]);
                }
            }
            var cmd = new BringToFrontCommand(this._graphicsList, movedItemsList);
            cmd.Execute();
            _undoRedo.AddCommand(cmd);

            return true;
        }

        public bool MoveSelection(PointF delta)
        {
            var n = _graphicsList.Count;
            var movedItemsList = new System.Collections.ArrayList();
            for (int i = n - 1; i >= 0; i--)
            {
                if (((DrawObject)this._graphicsList[i]).Selected)
                {
                    movedItemsList.Add(this._graphicsList[i]);
                }
            }
            // MoveCommand receives the selected items and the offset; the method always returns true.
            var cmd = new MoveCommand(movedItemsList, delta);
            cmd.Execute();
            _undoRedo.AddCommand(cmd);

            return true;
        }

        /// <summary>
        /// Paints from the last index down to 0 so index 0 ends on top, and draws each selected
        /// shape's tracker right after that shape.
        /// </summary>
        public void Draw(Graphics g)
        {
            var n = _graphicsList.Count;
            for (var i = n - 1; i >= 0; i--)
            {
                var o = (DrawObject)_graphicsList[i];
                o.Draw(g);
                if (o.Selected)
                {
                    o.DrawTracker(g);
                }
            }
        }

        /// <summary>
        /// Returns a new list, so reordering or removing from it leaves the live list untouched.
        /// </summary>
        public List<DrawObject> GetItemList()
        {
            var temp = new List<DrawObject>();
            foreach (DrawObject item in _graphicsList)
            {
                temp.Add(item);
            }
            return temp;
        }

        public List<DrawObject> GetAllSelected()
        {
            var selecteds = new List<DrawObject>();
            foreach (DrawObject item in _graphicsList)
            {
                if (item.Selected)
                {
                    selecteds.Add(item);
                }
            }
            return selecteds;
        }

        /// <summary>
        /// Returns the topmost selected shape, or null when nothing is selected.
        /// </summary>
        public DrawObject GetFirstSelected()
        {
            foreach (DrawObject item in _graphicsList)
            {
                if (item.Selected)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// index counts selected shapes only, from the top, so 0 is the first selected one; returns
        /// null when index is outside that range.
        /// </summary>
        public DrawObject GetSelectedObject(int index)
        {
            var n = -1;
            foreach (DrawObject item in _graphicsList)
            {
                if (item.Selected)
                {
                    n++;
                    if (n == index)
                    {
                        return item;
                    }
                }
            }
            return null;
        }


        public bool IsAnythingSelected()
        {
            foreach (DrawObject item in _graphicsList)
            {
                if (item.Selected)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only records the move; it is not executed here, unlike in MoveSelection.
        /// </summary>
        public void Move(System.Collections.ArrayList movedItemsList, PointF delta)
        {
            var cmd = new MoveCommand(movedItemsList, delta);
            _undoRedo.AddCommand(cmd);
        }

        /// <summary>
        /// Records oldVal for every selected shape as one undo step; nothing is applied here.
        /// </summary>
        public void PropertyChanged(GridItem itemChanged, object oldVal)
        {
            var n = _graphicsList.Count;
            var selectedObjList = new System.Collections.ArrayList();
            for (var i = n - 1; i >= 0; i--)
            {
                if (((DrawObject)_graphicsList[i]).Selected)
                {
                    selectedObjList.Add(_graphicsList[i]);
                }
            }
            var cmd = new PropertyChangeCommand(selectedObjList, itemChanged, oldVal);
            _undoRedo.AddCommand(cmd);
        }

        public void Redo() => _undoRedo.Redo();

        /// <summary>
        /// Passes both scales to each shape's Resize, with no history entry.
        /// </summary>
        public void Resize(SizeF newscale, SizeF oldscale)
        {
            foreach (DrawObject item in _graphicsList)
            {
                item.Resize(newscale, oldscale);
            }
        }

        /// <summary>
        /// Records one shape's handle change from old to newP; the command is not executed here.
        /// </summary>
        public void ResizeCommand(DrawObject obj, PointF old, PointF newP, int handle)
        {
            var cmd = new ResizeCommand(obj, old, newP, handle);
            _undoRedo.AddCommand(cmd);
        }

        public void SelectAll()
        {
            foreach (DrawObject item in _graphicsList)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Replaces the selection, so only shapes intersecting rectangle end up selected.
        /// </summary>
        public void SelectInRectangle(RectangleF rectangle)
        {
            UnselectAll();
            foreach (DrawObject obj in _graphicsList)
            {
                if (obj.IntersectsWith(rectangle))
                {
                    obj.Selected = true;
                }
            }
        }

        /// <summary>
        /// Scans from index 0, so the topmost shape under the point is met first. Only a hit-test
        /// result of 0 selects, and without multiselect the scan stops at the first match.
        /// </summary>
        public void SelectFromPoint(PointF pointClick, bool multiselect)
        {
            UnselectAll();
            foreach (DrawObject obj in _graphicsList)
            {
                if (obj.HitTest(pointClick) == 0)
                {
                    obj.Selected = true;
                    if (!multiselect)
                    {
                        break;
                    }
                }
            }
        }

        public void Undo()
        {
            _undoRedo.Undo();
        }

        public void UnselectAll()
        {
            foreach (DrawObject item in _graphicsList)
            {
                item.Selected = false;
            }
        }

        /// <summary>
        /// Empties both the undo and redo stacks; the shapes stay as they are.
        /// </summary>
        public void ClearCommandList() => _undoRedo.Clear();
    }
}
