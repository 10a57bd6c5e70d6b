/*
 * Units for SVG page measurements; None, at zero, is the default value.
 */
namespace ReportFramework.Engine.SVG.Templates
{
	public enum SvgPageUnitType
	{
		None = 0,
		Pixel = 1,
		Em = 2,
		Percentage = 3,
		User = 4,
		Inch = 5,
		Centimeter = 6,
		Millimeter = 7,
		Pica = 8,
		Point = 9,
	}
}
