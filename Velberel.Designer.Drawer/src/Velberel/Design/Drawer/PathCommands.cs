/*
 * Pairs a point with a one-character path command code, both held as public fields.
 */
#region

using System.Drawing;

#endregion

namespace Velberel.Design.Drawer
{
    public class PathCommands
    {
        public char Pc;
        public PointF P;

        public PathCommands(PointF p, char pc)
        {
            this.P = p;
            this.Pc = pc;
        }
    }
}
