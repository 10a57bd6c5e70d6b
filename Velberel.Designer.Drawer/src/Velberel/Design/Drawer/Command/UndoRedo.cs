/*
 * Keeps the undo history as two stacks. Commands pushed by GraphicsList go on the undo stack, and
 * Undo and Redo move the latest command between the stacks while reversing or reapplying it.
 */
using System.Collections.Generic;

namespace Velberel.Design.Drawer.Command {
    public class UndoRedo {
        readonly Stack<ICommand> _undoCommands = new Stack<ICommand>();
        readonly Stack<ICommand> _redoCommands = new Stack<ICommand>();

        public int UndoCommandCount => _undoCommands.Count;

        public int RedoCommandCount => _redoCommands.Count;

        public void Clear() {
            _undoCommands.Clear();
            _redoCommands.Clear();
        }

        /// <summary>
        /// Does nothing when the stack is empty; an undone command waits on the redo stack until
        /// Redo runs it again.
        /// </summary>
        public void Undo() {
            if (_undoCommands.Count > 0) {
                ICommand cmd = _undoCommands.Pop();
                cmd.UnExecute();
                _redoCommands.Push(cmd);
            }
        }

        public void Redo() {
            if (_redoCommands.Count > 0) {
                ICommand cmd = _redoCommands.Pop();
                cmd.Execute();
                _undoCommands.Push(cmd);
            }
        }

        /// <summary>
        /// Pushes the command without executing it, so callers run it first when the change is not
        /// yet made; a new action leaves nothing to redo.
        /// </summary>
        public void AddCommand(ICommand cmd) {
            _undoCommands.Push(cmd);
            _redoCommands.Clear();
        }
    }
}
