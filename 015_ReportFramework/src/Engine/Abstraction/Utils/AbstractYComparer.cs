using System.Collections.Generic;

namespace ReportFramework.Engine.Abstraction.Utils {
    public class AbstractYComparer : IComparer<AbstractComponent> {
        public int Compare(AbstractComponent c1, AbstractComponent c2) {
            return (int)(c1.Y - c2.Y);
        }
    }
}
