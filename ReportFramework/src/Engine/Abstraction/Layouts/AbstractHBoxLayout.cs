/*
 * Lays out a box's items side by side in one row and returns the height of the tallest item. In
 * uniform mode, which is the default, the width is split equally among all items, each item is
 * resized to that share, and items are placed left to right at equal steps. Otherwise each
 * component sizes itself and is placed after the previous one at its own width. Null items are
 * skipped and take no horizontal space.
 */
using System;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;

namespace ReportFramework.Engine.Abstraction.Layouts
{
	/// <summary>
	/// 水平矩形盒输出布局。
	/// </summary>
	[Serializable]
	public class AbstractHBoxLayout : AbstractBoxLayout
	{
		private bool _uniformItemWidth = true;
		
		public AbstractHBoxLayout()
		{
		}

		public override object Clone()
		{
			AbstractHBoxLayout item = new AbstractHBoxLayout();

			// The flag is copied before the base clone copies the border, spacing and item list.
			item._uniformItemWidth = _uniformItemWidth;
			return Clone<AbstractHBoxLayout>(item);
		}
		
		public override float CalculateHeightForWidth(float width)
		{
			if(_uniformItemWidth)
				return CalculateUniformHeightForWidth(width);

			float maxHeight = 0;
			float maxWidth = 0;
			int i;
			AbstractLayoutItem layoutItem;
			for(i = 0; i < Count; i++)
			{
				layoutItem = ItemAt(i);
				if(!layoutItem.IsNull)
				{
					// Passing -1 as the height lets each component choose its own height for the
					// given width.
					layoutItem.Component.CalculateSize(new System.Drawing.SizeF(width, -1));
					if(maxWidth < layoutItem.Component.Width)
						maxWidth = layoutItem.Component.Width;
					if(maxHeight < layoutItem.Component.Height)
						maxHeight = layoutItem.Component.Height;
				}
			}
			float itemX, itemWidth;
			itemX = Location.X;
			// This branch only runs when the flag is false, so the width passed is -1 and each
			// item advances by its own component width.
			itemWidth = _uniformItemWidth ? maxWidth : -1;
			for(i = 0; i < Count; i++)
			{
				layoutItem = ItemAt(i);
				if(!layoutItem.IsNull)
				{
					layoutItem.Move(layoutItem.CalculateLocation(itemX, Location.Y, itemWidth, maxHeight));
					float currentItemWidth = _uniformItemWidth ? maxWidth : layoutItem.Component.Width;
					itemX += currentItemWidth;
				}
			}
			return maxHeight;
		}
		
		public bool UniformItemWidth
		{
			get{ return _uniformItemWidth; }
			set{ _uniformItemWidth = value; }
		}
		
		private float CalculateUniformHeightForWidth(float width)
		{
			// Null items still count toward the divisor, so width 300 with four items gives 75
			// each, and width 100 with three gives 33. With no items the loops do not run and the
			// height is 0.
			float itemWidth = (float)Math.Round(width / Count);
			float maxHeight = 0;
			int i;
			AbstractLayoutItem layoutItem;
			for (i = 0; i < Count; i++)
			{
				layoutItem = ItemAt(i);
				if(!layoutItem.IsNull)
				{
					var h = layoutItem.ResizeByWidth(itemWidth);
					if(maxHeight < h)
						maxHeight = h;
				}
			}
			float itemX = X;
			for(i = 0; i < Count; i++)
			{
				AbstractLayoutItem item = ItemAt(i);
				if(!item.IsNull)
				{
					// Every item gets the row's full height, so alignment can position it
					// vertically within the tallest item's height.
					item.Move(item.CalculateLocation(itemX, Y, itemWidth, maxHeight));
					itemX += itemWidth;
				}
			}
			return maxHeight;
		}
	}
}
