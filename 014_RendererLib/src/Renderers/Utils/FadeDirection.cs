using System;

namespace RendererLib.Renderers.Utils
{
	[CLSCompliant(false)]
	public enum FadeDirection
	{
		RightToLeft,
		LeftToRight,
		TopToBottom,
		BottomToTop
	}
}
