/*
 * Fade directions: five distinct values, with every other name an alias of one of them.
 */
using System;

namespace RendererLib.Renderers.Utils
{
	[CLSCompliant(false)]
	public enum FadeDirection
	{
		RightToLeft,
		LeftToRight,
		TopToBottom,
		BottomToTop,
		None,
		/// <summary>
		/// Each alias equals its target value, so a switch cannot list both.
		/// </summary>
		NONE = None,
		Horizontal = LeftToRight,
		Orizzontale = LeftToRight,
		Vertical = TopToBottom,
		Verticale = TopToBottom,
		ToDown = TopToBottom,
		ColorToWhiteTopDown = TopToBottom
	}
}
