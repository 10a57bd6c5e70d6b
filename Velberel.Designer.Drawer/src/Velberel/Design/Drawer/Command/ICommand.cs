/*
 * Contract for reversible actions: UndoRedo calls Execute to apply and UnExecute to reverse.
 */
namespace Velberel.Design.Drawer.Command
{
    public interface ICommand
    {
        void Execute();
        void UnExecute();
    }
}
