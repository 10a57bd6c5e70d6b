using Velberel.TrainTable.CD.UI.SVG.UserControls;
using Velberel.Svg;
using System.Collections.Generic;

namespace Velberel.TrainTable.CD.UI.SVG.ActionRunner
{
    /// <summary>
    /// Executes a collection of Svg actions
    /// </summary>
    public interface ISvgActionRunner
    {
    /// <summary>
    /// Executes the actions
    /// </summary>
    /// <param name="actions">The actions to be prefromrd</param>
    /// <param name="area">The draw area to be updated</param>
    /// <param name="items">If specifed only the elments in this list will be worked on.If null all document elments are processes</param>
        bool Execute ( List<SvgAction>        actions,
                       List<string>           guids,
                       DrawArea               area,
                       List<SvgElement>       items);
        
    }
}
