/*
 * Translates System.Drawing style values into their PdfSharp counterparts, so styles defined with
 * GDI+ types can be used when drawing PDFs: dash style, gradient direction, paragraph alignment
 * and font style.
 */
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using ReportFramework.Engine.Abstraction.Styles;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace ReportFramework.Engine.PDF.Utils
{
	public static class FlagsConverter
	{
		public static XDashStyle DashStyle(DashStyle style)
		{
			switch (style)
			{
				case System.Drawing.Drawing2D.DashStyle.Solid:
					return XDashStyle.Solid;

				case System.Drawing.Drawing2D.DashStyle.Dash:
					return XDashStyle.Dash;

				case System.Drawing.Drawing2D.DashStyle.Dot:
					return XDashStyle.Dot;

				case System.Drawing.Drawing2D.DashStyle.DashDot:
					return XDashStyle.DashDot;

				case System.Drawing.Drawing2D.DashStyle.DashDotDot:
					return XDashStyle.DashDotDot;

				case System.Drawing.Drawing2D.DashStyle.Custom:
					return XDashStyle.Custom;
			}
			// Any value outside the listed cases falls back to a solid line.
			return XDashStyle.Solid;
		}

		public static XLinearGradientMode GradientMode(LinearGradientMode gradientMode)
		{
			switch (gradientMode)
			{
				case System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal:
					return XLinearGradientMode.BackwardDiagonal;

				case System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal:
					return XLinearGradientMode.ForwardDiagonal;

				case System.Drawing.Drawing2D.LinearGradientMode.Horizontal:
					return XLinearGradientMode.Horizontal;

				case System.Drawing.Drawing2D.LinearGradientMode.Vertical:
					return XLinearGradientMode.Vertical;
			}
			// Unlisted values fall back to a horizontal gradient.
			return XLinearGradientMode.Horizontal;
		}

		/// <summary>
		/// The checks run in a fixed order and the first true one wins, so an alignment that
		/// reports both centered and justified maps to Center, and one that reports none of them
		/// maps to Left.
		/// </summary>
		public static XParagraphAlignment ParagraphAlignment(Alignment align)
		{			
			if(align.IsHCenter)
			{
				return XParagraphAlignment.Center;
			}
			else if(align.IsLeft)
			{
				return XParagraphAlignment.Left;
			}
			else if(align.IsRight)
			{
				return XParagraphAlignment.Right;
			}
			else if(align.IsJustify)
			{
				return XParagraphAlignment.Justify;
			}
			return XParagraphAlignment.Left;
		}

		/// <summary>
		/// Each GDI+ flag present is ORed into the result on its own; for example, Bold | Underline
		/// gives XFontStyle.Bold | XFontStyle.Underline, and Regular alone stays Regular.
		/// </summary>
		public static XFontStyle TextStyle(FontStyle fontStyle)
		{
			var style = XFontStyle.Regular;

			if((fontStyle & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
			{
				style = style | XFontStyle.Bold;
			}
			if ((fontStyle & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
			{
				style = style | XFontStyle.Italic;
			}
			if ((fontStyle & System.Drawing.FontStyle.Strikeout) == System.Drawing.FontStyle.Strikeout)
			{
				style = style | XFontStyle.Strikeout;
			}
			if ((fontStyle & System.Drawing.FontStyle.Underline) == System.Drawing.FontStyle.Underline)
			{
				style = style | XFontStyle.Underline;
			}

			return style;
		}
	}
}
