/*
 * Lays items out in a single column at the container's width, stacking each non-null item below
 * the previous one, with an option to give every item the tallest item's height.
 */
using System;
using System.Drawing;

namespace ReportFramework.Engine.Abstraction.Layouts
{
	[Serializable]
	public class AbstractVBoxLayout : AbstractBoxLayout
	{
		#region Private Fields

		private bool _uniformItemHeight;

		#endregion Private Fields

		#region Constructors

		public AbstractVBoxLayout()
		{
		}

		#endregion Constructors

		#region Public Properties

		public bool UniformItemHeight
		{
			get { return _uniformItemHeight; }
			set { _uniformItemHeight = value; }
		}

		#endregion Public Properties

		#region Explicit Interface Methods

		public override object Clone()
		{
			AbstractVBoxLayout abstractVBoxLayout = new AbstractVBoxLayout();
			abstractVBoxLayout._uniformItemHeight = this._uniformItemHeight;
			return base.Clone<AbstractVBoxLayout>(abstractVBoxLayout);
		}

		public override float CalculateHeightForWidth(float width)
		{
			// The first pass sizes each item at the given width with height -1, recording the
			// tallest result.
			float maxHeight = 0f;
			for (int i = 0; i < Count; i++)
			{
				AbstractLayoutItem item = this.ItemAt(i);
				if (!item.IsNull)
				{
					item.Component.CalculateSize(new SizeF(width, -1f));
					item.ResizeByWidth(width);
					if (maxHeight < item.Component.Height)
						maxHeight = item.Component.Height;
				}
			}

			float top = this.Location.Y;
			float userHeight = (_uniformItemHeight ? maxHeight : -1f);

			for (int i = 0; i < Count; i++)
			{
				AbstractLayoutItem item = this.ItemAt(i);
				if (!item.IsNull)
				{
					item.Component.Location = item.CalculateLocation(this.Location.X, top, width, userHeight);
					// E.g. heights 20 and 35 at Y 10 give tops 10 and 30 and a result of 55;
					// uniform gives tops 10 and 45 and a result of 70.
					float inc = (this._uniformItemHeight ? maxHeight : item.Component.Height);
					top += inc;
				}
			}

			// No items, or only null ones, returns 0.
			return top - this.Location.Y;
		}

		#endregion Explicit Interface Methods
	}
}
