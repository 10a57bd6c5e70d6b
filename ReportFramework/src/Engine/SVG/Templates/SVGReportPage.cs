/*
 * Collects SVG markup fragments for one page. When the source is read or saved, it wraps them in
 * an XML declaration, an SVG 1.1 doctype and a root svg element sized from the page size.
 * SvgPageUnit writes each number with the invariant culture and at most two decimals, then adds a
 * unit suffix.
 */
namespace ReportFramework.Engine.SVG.Templates {
    using System.Text;
    using System.IO;
    using System.Drawing.Printing;
    using System.Drawing;
    using System.Drawing.Text;
    using ReportFramework;
    using SysDraw = System.Drawing;
    
    
    public class SvgPageUnit {
        
        /// <summary>
        /// The constructor always replaces this default.
        /// </summary>
        private SvgPageUnitType _type = SvgPageUnitType.Millimeter;
        public SvgPageUnit(SvgPageUnitType type) {
            _type = type;
        }
        
        public string GetValue(float value) {
            // "0.##" rounds to two decimals and drops trailing zeros, and the invariant culture
            // keeps '.' as the separator. With Inch, 210.456 gives "210.46in" and 12.5 gives
            // "12.5in".
            return string.Format("{0}{1}", value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture), this.ToString());
        }
        
        public override string ToString() {
            switch (_type) {
                case SvgPageUnitType.None:
                    return "none";
                case SvgPageUnitType.Pixel:
                    return "px";
                case SvgPageUnitType.Em:
                    return "em";
                case SvgPageUnitType.Percentage:
                    return "%";
                case SvgPageUnitType.User:
                    return "";
                case SvgPageUnitType.Inch:
                    return "in";
                case SvgPageUnitType.Centimeter:
                    return "cm";
                // Millimeter, like User, writes no suffix, so the number is left bare. Pica writes
                // "px".
                case SvgPageUnitType.Millimeter:
                    return "";
                case SvgPageUnitType.Pica:
                    return "px";
                case SvgPageUnitType.Point:
                    return "pt";
            }
            // Any value not listed above also gets an empty suffix.
            return "";
        }
    }

	public class SVGReportPage {
		private StringBuilder _svgSource;
		private Margins _margins;
		private SizeF _pageSize = SizeF.Empty;
		private SvgPageUnit _svgPageUnit;
		
		public SVGReportPage(SizeF pageSize, Margins pageMargins) {
			_pageSize = pageSize;
			_margins = pageMargins;
			_svgSource = new StringBuilder();
			_svgPageUnit = new SvgPageUnit(SvgPageUnitType.Millimeter);
		}

		public SVGReportPage(SizeF pageSize, Margins pageMargins, System.Drawing.Color backColor) : this(pageSize, pageMargins) {
		}
		
		~SVGReportPage() {
			_svgSource = null;
		}

		private string GetPageSource() {
			StringBuilder source = new StringBuilder();
			source.Append(@"<?xml version=""1.0"" encoding=""utf-8""?>");
			source.Append(@"<!DOCTYPE svg PUBLIC ""-//W3C//DTD SVG 1.1//EN"" ""http://www.w3.org/Graphics/SVG/1.1/DTD/svg11.dtd"">");
			// The width and height come from the page size alone; the margins are not applied
			// here.
			source.AppendFormat(@"<svg width=""{0}"" height=""{1}"" version=""1.1""  xmlns=""http://www.w3.org/2000/svg"" xmlns:xlink=""http://www.w3.org/1999/xlink"">", 
			                      GetSvgUnitValue(_pageSize.Width), GetSvgUnitValue(_pageSize.Height));
			// The fragments are inserted as given, with no escaping or validation.
			source.Append(_svgSource.ToString());
			source.Append(@"</svg>");
			return source.ToString();
		}

		/// <summary>
		/// Each fragment is followed by a line break. The lock on the builder stops concurrent
		/// drawers from interleaving their text.
		/// </summary>
		public void AppendSvg(StringBuilder svgSource) {
			lock(_svgSource) {
				_svgSource.Append(svgSource);
				_svgSource.AppendLine();
			}
		}

		public void AppendSvg(string svgSource) {
			lock(_svgSource) {
				_svgSource.AppendLine(svgSource);
			}
		}
		
		public void Save(string fileName) {
			// File.Create overwrites an existing file. The StreamWriter's default UTF-8 encoding
			// agrees with the declared encoding.
			FileStream fileStream = File.Create(fileName);
			StreamWriter writer = new StreamWriter(fileStream);
			writer.Write(GetPageSource());
			writer.Flush();
			fileStream.Close();
		}

		public string GetSvgUnitValue(float value) {
			return _svgPageUnit.GetValue(value);
		}
		
		public string SVGSource {
			get {
				// The whole document is rebuilt on every read.
				return GetPageSource();
			}
		}
		
		public Margins Margins {
			get {
				return _margins;
			}
		}
	}
}
