/*
 * Holds a layout's margins, which start at zero on every side, and its list of layout items. It
 * answers two recursive questions about that list: how many items the nested components hold in
 * total, and whether the layout contains only empty nested layouts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Printing;

namespace ReportFramework.Engine.Abstraction.Layouts
{
    [Serializable]
    public partial class AbstractLayout : AbstractComponent, IAbstractLayoutContainer
    {
		private Margins _margins;

		public AbstractLayout()
		{
			_margins = new Margins(0, 0, 0, 0);
			items = new List<AbstractLayoutItem>();
		}

		~AbstractLayout()
		{
			_margins = null;
			items = null;
		}

        public override int NumberOfItems()
        {
        	var items = Items;
        	var count = 0;
        	// Each item adds its component's own count, so nested layouts contribute their totals.
        	// Items with a null Component add nothing, and an empty list gives 0.
        	items.ForEach(delegate(AbstractLayoutItem item)
			{
				if(item.Component != null)
				{
					count += item.Component.NumberOfItems();
				}
			});
            return count;
        }

		public bool IsEmpty()
		{
			var items = Items;
			if(items.Count == 0)
			{
				return true;
			}
			else
			{
				var layoutItems = items.Where(p => p.IsLayout);
				// The recursion decides only when every item is a layout; a single non-layout item
				// makes the result false. For example, two items that are both empty layouts give
				// true, but a layout plus any other item gives false.
				if(layoutItems.Count() == items.Count)
				{
					var emptyLayoutItems = layoutItems.Where(p => ((AbstractLayout)p.Component).IsEmpty());
					return emptyLayoutItems.Count() == layoutItems.Count();
				}	
			}
			return false;
		}

		#region [ --- Properties --- ]

		public Margins Margins
		{
			get { return _margins; }
			set { _margins = value; }
		}

		#endregion
	}
}
