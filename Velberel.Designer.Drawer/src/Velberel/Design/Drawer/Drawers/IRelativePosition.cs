/*
 * Contract for formula-based positions: editable X and Y formula lists alongside read-only
 * originals, with a unit setter, string getters for X and Y, and a setter that takes a combined
 * formula and its unit.
 */
using System.Collections.Generic;

namespace Velberel.Design.Drawer.Drawers {
    internal interface IRelativePosition {
        System.Collections.Generic.List<string> FormulaX { get; set; }
        System.Collections.Generic.List<string> FormulaY { get; set; }

        System.Collections.Generic.List<string> OriginalFormulaX { get; }
        System.Collections.Generic.List<string> OriginalFormulaY { get; }

        void SetPositionUnit(string unit);
        string GetX();
        string GetY();
        void SetXY(string formulaXY, string formulaUnit);
    }  
}
