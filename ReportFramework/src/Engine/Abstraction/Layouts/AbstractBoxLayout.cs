/*
 * Base for box layouts that hold an ordered list of layout items, each one a component with its
 * alignment. It handles adding and inserting items, fixed and stretch spacers, and index lookup
 * that counts negative indexes from the end. Subclasses supply CalculateHeightForWidth, which
 * CalculateSize calls after resolving any percentage width.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;

namespace ReportFramework.Engine.Abstraction.Layouts
{
	/// <summary>
	/// 矩形盒输出布局。
	/// </summary>
	[Serializable]
	public abstract class AbstractBoxLayout : AbstractLayout
	{
		private List<AbstractLayoutItem> _itemList;
		private Border _border;
		private float _spacing;
		
		public AbstractBoxLayout()
		{
			_border = Border.No;
			_itemList = new List<AbstractLayoutItem>();
			
			// Box layouts default to the full available width and no border.
			PercentWidth = 100;
		}

		~AbstractBoxLayout()
		{
			_itemList = null;
			_border = null;
		}
		
		protected override T Clone<T>(AbstractComponent clone)
		{
			var newClone = (object)base.Clone<T>(clone) as AbstractBoxLayout;

			newClone._border = _border;
			// The clone gets its own list, but the list holds the same item objects as the source.
			newClone._itemList = new List<AbstractLayoutItem>(_itemList);
			newClone._spacing = _spacing;
			
			return (T)(object)clone;
		}
		
		public void Add(AbstractComponent component)
		{
			Add(component, new Alignment(34));
		}
		
		public virtual void Add(AbstractComponent component, Alignment alignment)
		{
			_itemList.Add(new AbstractLayoutItem(component, alignment));
		}
		
		public virtual void Add(AbstractComponent component, int alignmentFlags)
		{
			Add(component, new Alignment(alignmentFlags));
		}
		
		public void Insert(int index, AbstractComponent component)
		{
			Insert(index, component, new Alignment(34));
		}
		
		public virtual void Insert(int index, AbstractComponent component, Alignment alignment)
		{
			// A negative index counts from the end, so -1 with three items inserts at 2, before
			// the last item.
			if(index < 0)
			{
				index = _itemList.Count + index;
			}
			_itemList.Insert(index, new AbstractLayoutItem(component, alignment));
		}
		
		public virtual void Insert(int index, AbstractComponent component, int alignmentFlags)
		{
			Insert(index, component, new Alignment(alignmentFlags));
		}
		
		/// <summary>
		/// Adds a spacer with a fixed size; AddStretch adds a spacer with no size given.
		/// </summary>
		public virtual void AddSpacing(float size)
		{
			Add(new AbstractSpacer(size));
		}
		
		public virtual void InsertSpacing(int index, float size)
		{
			Insert(index, new AbstractSpacer(size));
		}
		
		public virtual void AddStretch()
		{
			Add(new AbstractSpacer());
		}
		
		public virtual void InsertStretch(int index)
		{
			Insert(index, new AbstractSpacer());
		}
		
		public virtual AbstractLayoutItem ItemAt(int index)
		{
			// Indexes past the end return NullItem instead of throwing. Negative indexes count
			// from the end, so -1 is the last item.
			if(index >= _itemList.Count)
			{
				return AbstractLayoutItem.NullItem;
			}
			if(index < 0)
			{
				index = _itemList.Count + index;
			}
			return _itemList[index];
		}

		public override void CalculateSize(SizeF pageSize)
		{
			if (IsPercentSize)
			{
				// The percentage width is rounded to a whole number before the height is computed
				// for it.
				Width = (int)Math.Round(pageSize.Width / 100d * PercentWidth);
			}
			float height = CalculateHeightForWidth(Width);
			Size = new SizeF(Width, height);
		}
		
		public Border Border
		{
			get{ return _border; }
			set{ _border = value; }
		}
		
		public float Spacing
		{
			get{ return _spacing; }
			set{ _spacing = value; }
		}
		
		public int Count
		{
			get{ return _itemList.Count; }
		}

		public override List<AbstractLayoutItem> Items {
			get {
				return _itemList;
			}
		}
	}
}
