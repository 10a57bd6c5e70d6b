/*
 * Carries the elements, actions and drawing area of an SVG action event. The constructor stores
 * the references it receives, and the read-only properties return them unchanged.
 */
using System.Collections.Generic;
using Velberel.TrainTable.CD.UI.SVG.UserControls;
using Velberel.Svg;

namespace Velberel.TrainTable.CD.UI.SVG.Events
{
    public class SvgActionListEventArgs : System.EventArgs
    {
        private List<SvgAction> _actions;
        private DrawArea _area;
        private List<SvgElement> _items;

        /// <summary>
        /// The parameter order is items, actions, area, which differs from the order of the fields.
        /// </summary>
        public SvgActionListEventArgs(List<SvgElement> items, List<SvgAction> actions, DrawArea area)
        {
            _actions = actions;
            _area = area;
            _items = items;
        }

        public List<SvgElement> Items
        {
            get
            {
                return _items;
            }
        }

        public List<SvgAction> Actions
        {
            get
            {
                return _actions;
            }
        }

        public DrawArea Area
        {
            get
            {
                return _area;
            }
        }
    }
}
