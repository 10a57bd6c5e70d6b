/*
 * Renders one label component onto a PDF page with PdfSharp. Draw gets the target page, position
 * and size from the base drawer and builds an XFont whose embedding the PDFFontEmbedded app
 * setting can switch off. It then fills the background, draws any line decorations and finally
 * draws the wrapped, possibly rotated text inside padded bounds. The decoration helpers all end in
 * DrawLine or DrawSideLines, which take pen color and width from the label's Border.
 */
namespace ReportFramework.Engine.PDF.Drawers {
    using System;
    using System.Configuration;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Linq;
    using PdfSharp.Drawing;
    using PdfSharp.Drawing.Layout;
    using PdfSharp.Pdf;
    using ReportFramework;
    using SysDraw = System.Drawing;
    using ReportFramework.Engine.PDF.Templates;
    using ReportFramework.Engine.Abstraction.Styles;
    using ReportFramework.Engine.PDF.Utils;
    using ReportFramework.Engine.Abstraction.Components;
    
    
    
    public class LabelDrawer : PDFReportDrawer {
        
        /// <summary>
        /// Replaces the text of an underlined label whose text is exactly one space.
        /// </summary>
        private static readonly char UNICODE_UNDERLINE = '⎁';
        private static readonly string WORD_SPACE = " ";
        private AbstractLabel _labelInfo;
        public LabelDrawer(AbstractLabel labelInfo, IReportInfo reportInfo) : 
                base(reportInfo) {
            _labelInfo = labelInfo;
        }
        
        public LabelDrawer(AbstractLabel labelInfo, IReportInfo reportInfo, PDFReportPage page) : 
                base(reportInfo, page) {
            _labelInfo = labelInfo;
        }

		~LabelDrawer() {
			_labelInfo = null;
		}
		
		public override void Draw() {
			PDFReportPage page = GetPage(_labelInfo.Location, _labelInfo.Height);
			XPoint pgLocation = GetPageLocation(_labelInfo.Location);
			XSize size = GetObjectSize(_labelInfo.Size);
			PdfFontEmbedding embeddingMode = PdfFontEmbedding.Default;
			// A missing key leaves embedding at Default; "true" keeps Default and "false" gives
			// None. Convert.ToBoolean throws FormatException for any other non-empty string.
			if (System.Linq.Enumerable.Contains(ConfigurationManager.AppSettings.AllKeys,"PDFFontEmbedded"))
			{
				 bool fontEmbedding = Convert.ToBoolean(ConfigurationManager.AppSettings["PDFFontEmbedded"]);
				 embeddingMode = fontEmbedding ?  PdfFontEmbedding.Default : PdfFontEmbedding.None;
			}
			
			XFont font = new XFont(_labelInfo.Font.FontFamily.Name,
			                      _labelInfo.Font.Size,
			                      FlagsConverter.TextStyle(_labelInfo.Font.Style),
								  new XPdfFontOptions(embeddingMode)
								 );
			font = GetPageFont(font);

			// This rewrites _labelInfo.Text on the label object itself, so any later reader of
			// Text sees the substituted character instead of the space.
			if (_labelInfo.Text == " " && font.Underline) {
				_labelInfo.Text = new String (UNICODE_UNDERLINE,1);
			}

			// Labels flagged IsNewLine produce no output at all.
			if (_labelInfo.IsNewLine == false) {
				// Unless UseExactWidth is set, the bounds get 4 extra units scaled by zoom, e.g.
				// ZoomFactor 1.5 gives 6.
				float widthCorrection = (_labelInfo.UseExactWidth) ? 0f : 4*ZoomFactor;
				// A zero or negative width falls back to the measured width of the text times
				// ZoomFactor; a negative height becomes 0.1, while zero stays zero.
				size.Width = size.Width > 0 ? size.Width : ReportFramework.Engine.Abstraction.Utils.TextUtils.MeasureWord(_labelInfo.Font, _labelInfo.Text).Width * ZoomFactor;
				size.Height = size.Height < 0 ? 0.1f : size.Height;
				XRect textBounds = new XRect(pgLocation.X, pgLocation.Y, size.Width + widthCorrection, size.Height);
				textBounds = AddPadding(textBounds);
				// Both brushes use the padded bounds, so GetBrush picks gradient or solid from the
				// size left after padding.
				XBrush backBrush = GetBrush(textBounds, _labelInfo.FontStyle.BackgroundColor.ToXColor());
				XBrush foreBrush = GetBrush(textBounds, _labelInfo.FontStyle.ForegroundColor.ToXColor());
				XGraphics graphics = page.Graphics;
				XTextFormatter tf = new XTextFormatter(graphics);
			    tf.Alignment = FlagsConverter.ParagraphAlignment(_labelInfo.TextAlignment);
				if (_labelInfo.FontStyle.BackgroundColor != Color.Transparent) {
					graphics.DrawRectangle(backBrush, textBounds);
				}
				// Decorations are drawn before the text and from the unpadded page location, so
				// lines sit on the label's outer edges and under the text.
				if ((_labelInfo.LineDecorations != LineDecorations.None)) {
					DrawDecorations(pgLocation, page);
				}
				// Restoring the saved state in finally undoes the rotation even when wrapping or
				// drawing throws.
				XGraphicsState graphicsState = graphics.Save();
				try {
					// Wrapping uses the padded width, which includes the width correction.
					string wrapText = _labelInfo.GetWrapText((float)textBounds.Width);
					
					// Rotation pivots on the top-left corner of the padded bounds.
					graphics.RotateAtTransform(_labelInfo.RotationAngle, textBounds.Location); 
					
					tf.DrawString(wrapText, font, foreBrush, textBounds, XStringFormats.TopLeft);
					
					graphics.RotateAtTransform(-_labelInfo.RotationAngle, textBounds.Location); 
					
				} catch (Exception) {
					throw;
				} finally {
					graphics.Restore(graphicsState);
				}
			}
		}
		
		/// <summary>
		/// With equal start and end colors the linear gradient paints one uniform color. A
		/// rectangle with zero or negative width or height gets a solid brush instead.
		/// </summary>
		protected XBrush GetBrush(XRect rect, XColor color) {
			if ((rect.Height > 0) && (rect.Width > 0)) {
				return new XLinearGradientBrush(rect, color, color, XLinearGradientMode.Horizontal);
			} else {
				return new XSolidBrush(color);
			}
		}
		
		/// <summary>
		/// Each padding side is scaled by ZoomFactor, then shrinks the size and shifts the origin.
		/// Example: a 100x20 rect at (10,5) with left 2, right 3, top 1, bottom 1 and zoom 2
		/// becomes 90x16 at (14,7).
		/// </summary>
		protected XRect AddPadding(XRect rect) {
			float rightPadding = _labelInfo.PaddingF.Right * ZoomFactor;
			float leftPadding = _labelInfo.PaddingF.Left * ZoomFactor;
			float bottomPadding = _labelInfo.PaddingF.Bottom * ZoomFactor;
			float topPadding = _labelInfo.PaddingF.Top * ZoomFactor;
			rect.Size = new XSize(rect.Size.Width - (rightPadding + leftPadding), (rect.Size.Height - (bottomPadding + topPadding)));
			rect.Location = new XPoint(rect.Location.X + leftPadding, rect.Location.Y + topPadding);
			return rect;
		}
		
		/// <summary>
		/// Dashed, dotted and custom styles are drawn at the top edge only.
		/// TopSingleLineBottomDoubleLine pairs a bottom double line with a top single line.
		/// Left_Right draws vertical side lines instead, and None or any unlisted value draws
		/// nothing.
		/// </summary>
		private void DrawDecorations(XPoint pgLocation, PDFReportPage page) {
			LineDecorations decorations = _labelInfo.LineDecorations;
			switch(decorations) {
				case LineDecorations.TopSingleLine :
					DrawSingleLine(false, SysDraw.Drawing2D.DashStyle.Solid, pgLocation, page);
					break;
				case LineDecorations.BottomSingleLine :
					DrawSingleLine(true, SysDraw.Drawing2D.DashStyle.Solid, pgLocation, page);
					break;
				case LineDecorations.TopDoubleLeLine :
					DrawDoubleLine(false, SysDraw.Drawing2D.DashStyle.Solid, pgLocation, page);
					break;
				case LineDecorations.BottomDoubleLine :
					DrawDoubleLine(true, SysDraw.Drawing2D.DashStyle.Solid, pgLocation, page);
					break;
				case LineDecorations.TopSingleLineBottomDoubleLine :
					DrawDoubleLine(true, SysDraw.Drawing2D.DashStyle.Solid, pgLocation, page);
					DrawSingleLine(false, SysDraw.Drawing2D.DashStyle.Solid, pgLocation, page);
					break;
				case LineDecorations.TopSingleLineBottomSingleLine :
					DrawSingleLine(true, SysDraw.Drawing2D.DashStyle.Solid, pgLocation, page);
					DrawSingleLine(false, SysDraw.Drawing2D.DashStyle.Solid, pgLocation, page);
					break;
				case LineDecorations.DashedLine :
					DrawSingleLine(false, SysDraw.Drawing2D.DashStyle.Dash, pgLocation, page);
					break;
				case LineDecorations.DottedLine :
					DrawSingleLine(false, SysDraw.Drawing2D.DashStyle.Dot, pgLocation, page);
					break;
				case LineDecorations.Custom :
					DrawSingleLine(false, SysDraw.Drawing2D.DashStyle.Custom, pgLocation, page);
					break;
				case LineDecorations.Left_Right :
					DrawSideLines(pgLocation, page);
					break;
			}
		}
		
		/// <summary>
		/// Both verticals run from the label top down by the unscaled Size.Height: one at the left
		/// edge and one at left plus Size.Width.
		/// </summary>
		private void DrawSideLines(XPoint pgLocation, PDFReportPage page) {
			XPen pen = new XPen(_labelInfo.Border.Color.ToXColor(), _labelInfo.Border.Size);
			double bottom = pgLocation.Y + _labelInfo.Size.Height;
			page.Graphics.DrawLine(pen, pgLocation.X, pgLocation.Y, pgLocation.X, bottom);
			page.Graphics.DrawLine(pen, pgLocation.X + _labelInfo.Size.Width, pgLocation.Y, pgLocation.X + _labelInfo.Size.Width, bottom);
		}
		
		/// <summary>
		/// The second line is offset 0.1 below the first, with the same pen settings.
		/// </summary>
		private void DrawDoubleLine(bool bottom, SysDraw.Drawing2D.DashStyle style, XPoint pgLocation, PDFReportPage page) {
			double y = pgLocation.Y + (bottom ? _labelInfo.Size.Height : 0);
			DrawLine(y, style, pgLocation, page);
			DrawLine(y + 0.1f, style, pgLocation, page);
		}
		
		private void DrawSingleLine(bool bottom, SysDraw.Drawing2D.DashStyle style, XPoint pgLocation, PDFReportPage page) {
			DrawLine(pgLocation.Y + (bottom ? _labelInfo.Size.Height : 0), style, pgLocation, page);
		}
		
		/// <summary>
		/// Any non-null LineDecorationsPattern replaces the dash pattern chosen from the style. The
		/// line spans the unscaled label width at the given y.
		/// </summary>
		private void DrawLine(double y, SysDraw.Drawing2D.DashStyle style, XPoint pgLocation, PDFReportPage page) {
			XPen pen = new XPen(_labelInfo.Border.Color.ToXColor(), _labelInfo.Border.Size);
			pen.DashStyle = FlagsConverter.DashStyle(style);
			if (_labelInfo.LineDecorationsPattern != null) {
				pen.DashPattern = _labelInfo.LineDecorationsPattern;
			}
			XPoint p1 = new XPoint(pgLocation.X, y);
            XPoint p2 = new XPoint(pgLocation.X + _labelInfo.Size.Width, y);
			page.Graphics.DrawLine(pen, p1, p2);
		}
	}
}
