/*
 * Value types for command state: a linked object's id and RelativePosition, and a shape with its
 * linked objects and Zorder.
 */
using System.Collections;
using Velberel.Design.Drawer.Drawers;

namespace Velberel.Design.Drawer.Command {
#pragma warning disable 659
    public struct LinkedDrawObject {
        public string ObjId;
        public RelativePosition position;
    }

    public struct State {
        public System.Collections.ArrayList linkedObjs;
        public DrawObject Obj;
        public int Zorder;
    }
#pragma warning restore 659
}
