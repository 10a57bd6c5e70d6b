/*
 * Gives a layout's items as a List callers can edit directly.
 */
using System.Collections.Generic;

namespace ReportFramework.Engine.Abstraction.Layouts
{
	public interface IAbstractLayoutContainer
	{
		List<AbstractLayoutItem> Items { get; }
	}
}
