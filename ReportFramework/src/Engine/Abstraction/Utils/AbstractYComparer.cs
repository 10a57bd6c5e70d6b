/*
 * Orders report components by ascending Y, so a sort puts them top to bottom.
 */
using System.Collections.Generic;

namespace ReportFramework.Engine.Abstraction.Utils {
    public class AbstractYComparer : IComparer<AbstractComponent> {
        public int Compare(AbstractComponent c1, AbstractComponent c2) {
            return c1.Y.CompareTo(c2.Y);
        }
    }
}
