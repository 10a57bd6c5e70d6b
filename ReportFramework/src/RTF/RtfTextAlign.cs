/*
 * Lists text alignment values; Centered aliases Center, so both equal 1.
 */
namespace ReportFramework.RTF
{
	public enum RtfTextAlign
	{
		Left = 0,
		Center = 1,
		Right = 2,
		Justify = 3,
		Auto = 4,
		Distribute = 5,
		Centered = Center,
		Space = 6,
	}
}
