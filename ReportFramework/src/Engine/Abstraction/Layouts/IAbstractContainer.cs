/*
 * Gives a container's child components as a List callers can edit directly.
 */
using System.Collections.Generic;

namespace ReportFramework.Engine.Abstraction.Layouts
{
	public interface IAbstractContainer
	{
		List<AbstractComponent> Items { get; }
	}
}
