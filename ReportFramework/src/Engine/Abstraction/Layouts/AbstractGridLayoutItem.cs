/*
 * Places a component in a grid cell by adding row and column spans, which are set only at
 * construction, to the component and alignment passed to the base item.
 */
using System;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Styles;

namespace ReportFramework.Engine.Abstraction.Layouts
{
	[Serializable()]
	public class AbstractGridLayoutItem : AbstractLayoutItem
	{
		public AbstractGridLayoutItem()
		{
		}

		/// <summary>
		/// Leaves both spans at zero, as the parameterless constructor does.
		/// </summary>
		public AbstractGridLayoutItem(AbstractComponent component, Alignment alignment) : base(component, alignment)
		{
		}

		public AbstractGridLayoutItem(AbstractComponent component, Alignment alignment, int rowSpan, int columnSpan) : base(component, alignment)
		{
			_rowSpan = rowSpan;
			_columnSpan = columnSpan;
		}

		~AbstractGridLayoutItem()
		{
		}

		#region " Singleton "

		public static AbstractGridLayoutItem NullItem {
			// Each access builds a new item with no component and zero spans.
			get { return new AbstractGridLayoutItem(); }
		}

		#endregion

		private int _columnSpan;

		public int ColumnSpan {
			get { return _columnSpan; }
		}

		private int _rowSpan;

		public int RowSpan {
			get { return _rowSpan; }
		}
	}
}
