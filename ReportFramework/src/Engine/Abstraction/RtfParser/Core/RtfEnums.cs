namespace ReportFramework.Engine.Abstraction.RtfParser.Core
{
	public enum RtfNodeType
	{
		/// <summary>RTF Document Root Node</summary>
		Root,
		/// <summary>Word Keyword</summary>
		Keyword,
		/// <summary>Word Control Symbol</summary>
		Control,
		/// <summary>Plain Text</summary>
		Text,
		/// <summary>Bracket Group {...}</summary>
		Group,
		/// <summary>Unknown</summary>
		None,
	}

	public enum RtfTokenType
	{
		/// <summary>None</summary>
		None,
		/// <summary>RTF Keyword</summary>
		Keyword,
		/// <summary>RTF Control</summary>
		Control,
		/// <summary>RTF Text</summary>
		Text,
		/// <summary>No More Tokens Found</summary>
		Eof,
		/// <summary>Group Start character {</summary>
		GroupStart,
		/// <summary>Group End character }</summary>
		GroupEnd,
	}

	public enum TextJustify
	{
		RightAligned,
		LeftAligned,
		Centered,
		Justified,
	}
}
