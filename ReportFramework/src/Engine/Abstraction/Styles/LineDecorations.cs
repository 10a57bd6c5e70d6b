using System;

namespace ReportFramework.Engine.Abstraction.Styles
{
	[Serializable]
	[Flags]
	public enum LineDecorations
	{
		TopSingleLine = 0x2,
		BottomSingleLine = 0x4,
		TopDoubleLeLine = 0x8,
		BottomDoubleLine = 0x10,
		DashedLine = 0x20,
		DottedLine = 0x40,
		None = 0x80,

		//another way to represent the Top and Bottom Single Lines
		TopSingleLineBottomDoubleLine = 0x12, //This is important since the number is TopSingleLine+BottomDoubleLine
		TopSingleLineBottomSingleLine = 0x6,  //This is important since the number is TopSingleLine+BottomSingleLine

		Custom = 0x100,

		//the names the renderers use
		LineBelow = BottomSingleLine,
		Underline = BottomSingleLine,
		LineDoubleUnder = BottomDoubleLine,
		Top = TopSingleLine,
		Top_Bottom = TopSingleLineBottomSingleLine,
		Dotted = DottedLine,
		STANDARD = None,
		Infinity = None,
		WordWrap = None,
		ShortGap = None,
		Left_Right = 0x200,
	}
}
