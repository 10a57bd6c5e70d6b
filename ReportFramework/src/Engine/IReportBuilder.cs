using System.Collections.Generic;
using ReportFramework.Engine.Abstraction;

namespace ReportFramework.Engine
{
	public interface IReportBuilder
	{
		/// <summary>
		/// Implements this method to translate a list of abstract components
		/// into physical components in a report engine's document object
		/// </summary>
		/// <param name="componentList">List of abstract components</param>
		void BuildReport(List<AbstractComponent> componentList);
	}
}
