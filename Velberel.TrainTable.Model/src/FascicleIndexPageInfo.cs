/*
 * Fonts and colors for fascicle index pages, in three groups: locality, section index and title
 * index entries. Each property carries a graphic-parameter mapping attribute, fonts as type, size
 * and style names and colors as one name. Title and Text are overridden only to attach their page
 * mappings.
 */
using System.Drawing;
using Velberel.Utils.Fonts;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Data;
namespace Velberel.TrainTable.Model
{
	/// <summary>
	/// Class derived from EditorialPageInfo
	/// contains database fields used for the fascicle index pages 
	/// </summary>
	public class FascicleIndexPageInfo: EditorialPageInfo
	{
		private Font _localityFont;
		private Color _localityFontColor;
		private Font _sectionIndexFont;
		private Color _sectionIndexFontColor;
		private Font _titleIndexFont;
		private Color _titleIndexFontColor;

		/// <summary>
		/// Defaults: Arial 2.5 for locality and title index, Arial Black 3.5 for section index. The
		/// title index color is opaque (alpha 255) with RGB 94, 175, 3.
		/// </summary>
		public FascicleIndexPageInfo() 
		{
			_localityFont = FontManager.Instance.GetFont("Arial", 2.5f, FontStyle.Regular);
			_localityFontColor = Color.Black;

			_sectionIndexFont = FontManager.Instance.GetFont("Arial Black", 3.5f, FontStyle.Regular);
			_sectionIndexFontColor = Color.Black;

			_titleIndexFont = FontManager.Instance.GetFont("Arial", 2.5f, FontStyle.Regular);
			_titleIndexFontColor = Color.FromArgb(255, 94, 175, 3);
		}

		/// <summary>
		/// Sets the base _title field directly. Uses the same defaults as the parameterless
		/// constructor except the locality font, which is size 2 here and 2.5 there.
		/// </summary>
		public FascicleIndexPageInfo(decimal idFascicle, decimal version, decimal graphicVersion, string title): base(idFascicle, version, graphicVersion)
		{
			_title = title;
			_localityFont = FontManager.Instance.GetFont("Arial", 2f, FontStyle.Regular);
			_localityFontColor = Color.Black;

			_sectionIndexFont = FontManager.Instance.GetFont("Arial Black", 3.5f, FontStyle.Regular);
			_sectionIndexFontColor = Color.Black;

			_titleIndexFont = FontManager.Instance.GetFont("Arial", 2.5f, FontStyle.Regular);
			_titleIndexFontColor = Color.FromArgb(255, 94, 175, 3);
		}

		[MappingProperty("PAGE_TITLE")]
		public override string Title
		{
			get
			{
				return base.Title;
			}
			set
			{
				base.Title = value;
			}
		}

		/// <summary>
		/// Text is stored as a blob in PAGE_TEXT at table level.
		/// </summary>
		[BlobMappingProperty("PAGE_TEXT", MappingLevel.Table)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		/// <summary>
		/// The locality font maps to three parameters: IndexLocalityFontType, IndexLocalityFontSize
		/// and IndexLocalityFontStyle.
		/// </summary>
		[GraphicParameter()]
		[FontMappingProperty("IndexLocalityFontType", "IndexLocalityFontSize", "IndexLocalityFontStyle")]
		public Font LocalityFont
		{
			get
			{
				return _localityFont;
			}
			set
			{
				_localityFont = value;
			}
		}

		[GraphicParameter()]
		[ColorMappingProperty("IndexLocalityFontColor")]
		public Color LocalityFontColor
		{
			get
			{
				return _localityFontColor;
			}
			set
			{
				_localityFontColor = value;
			}
		}

		[GraphicParameter()]
		[FontMappingProperty("SectionIndexFontType", "SectionIndexFontSize", "SectionIndexFontStyle")]
		public Font SectionIndexFont
		{
			get
			{
				return _sectionIndexFont;
			}
			set
			{
				_sectionIndexFont = value;
			}
		}

		[GraphicParameter()]
		[ColorMappingProperty("SectionIndexFontColor")]
		public Color SectionIndexFontColor
		{
			get
			{
				return _sectionIndexFontColor;
			}
			set
			{
				_sectionIndexFontColor = value;
			}
		}

		[GraphicParameter()]
		[FontMappingProperty("TitleIndexFontType", "TitleIndexFontSize", "TitleIndexFontStyle")]
		public Font TitleIndexFont
		{
			get
			{
				return _titleIndexFont;
			}
			set
			{
				_titleIndexFont = value;
			}
		}

		/// <summary>
		/// The color maps to a single parameter, TitleIndexFontColor.
		/// </summary>
		[GraphicParameter()]
		[ColorMappingProperty("TitleIndexFontColor")]
		public Color TitleIndexFontColor
		{
			get
			{
				return _titleIndexFontColor;
			}
			set
			{
				_titleIndexFontColor = value;
			}
		}
	}
}
