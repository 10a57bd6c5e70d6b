/*
 * Swaps the drawing area's previous highlight for a new one. It undoes the commands listed in
 * actionGuids, gathers every drawn element whose component code appears in any action's
 * parameters, and highlights them all with one command. That command's id is stored back into
 * actionGuids for the next call, and the method returns true only when a highlight was added.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Velberel.Svg.Drawer;
using Velberel.TrainTable.CD.UI.SVG.UserControls;

namespace Velberel.TrainTable.CD.UI.SVG.ActionRunner
{
    public class HighlightNoteSvgActionRunner : ISvgActionRunner
    {
        public bool Execute(List<Svg.SvgAction> actions, List<string> actionGuids, DrawArea area, List<Svg.SvgElement> items)
        {
            // Undo must run before Clear, or the ids of the earlier highlight would be lost and it
            // could no longer be removed.
            area.Undo(actionGuids);
            actionGuids.Clear();

            var guidsToAdd = new List<string>();
            var itemsToToggle = new List<Svg.SvgElement>();

            foreach (var item in actions)
            {
                // An element matching several actions is added once per matching action.
                itemsToToggle
                    .AddRange(
                        area.GraphicsList.Items
                            .Where(x => x.SVGElement != null && x.SVGElement.ComponentCode != null && item.ActionParameters.Contains(x.SVGElement.ComponentCode))
                            .Select(x => x.SVGElement)
                            .ToList());
            }

            if (itemsToToggle.Count > 0)
            {
                guidsToAdd.Add(area.HighlightTextCommand(itemsToToggle, Color.Black, FontStyle.Regular, true));
                if (guidsToAdd.Count > 0)
                {
                    actionGuids.AddRange(guidsToAdd);
                }
            }

            return guidsToAdd.Count > 0;
        }
    }
}
