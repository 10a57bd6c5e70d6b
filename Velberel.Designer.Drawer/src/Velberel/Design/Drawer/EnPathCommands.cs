/*
 * Declares two path command values, M and L, numbered 0 and 1.
 */
namespace Velberel.Design.Drawer {
    public enum EnPathCommands {
        M,
        L
    }
}
