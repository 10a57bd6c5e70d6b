/*
 * Generic one-argument callback returning nothing, shaped like System.Action<T>.
 */
namespace ReportFramework.Utils
{
	public delegate void Delegate<T>(T item);
}
