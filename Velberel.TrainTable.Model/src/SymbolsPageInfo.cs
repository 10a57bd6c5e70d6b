/*
 * Serializable graphic settings for the symbols page of a fascicle. They cover the fonts and
 * colours of symbol descriptions, section headers and the closing all-trains description, plus
 * symbol size, column width, row padding bounds, column and page counts, and text alignment. Each
 * setting carries a mapping attribute that names the parameter it is stored under. Both
 * constructors set the same defaults; the second also passes the fascicle id, version and graphic
 * version to the base and sets the page title.
 */
using System;
using System.Drawing;
using Velberel.Utils.Fonts;
using Velberel.TrainTable.Model.Attributes;

namespace Velberel.TrainTable.Model
{
  [Serializable]
  public class SymbolsPageInfo : EditorialPageInfo
  {

    #region Internal Variables

    // Font e colori dei descrittivi dei simboli
    private System.Drawing.Font _symbolFont;
    private System.Drawing.Color _symbolFontColor;

    // Dimensione del simbolo grafico
    private float _symbolSize;

    // Font e colore delle intestazioni delle sezioni
    private System.Drawing.Font _sectionFont;
    private System.Drawing.Color _sectionFontColor;

    // Font e colore del descrittivo finale "Tutti i treni"
    private System.Drawing.Font _allDescriptionFont;
    private System.Drawing.Color _allDescriptionFontColor;

    private float _columnWidth;
    /// <summary>
    /// Upper and lower row padding bounds, in millimetres according to the constructor notes.
    /// </summary>
    private float _maxRowPadding;
    private float _minRowPadding;
    /// <summary>
    /// The default layout is two columns on a single page.
    /// </summary>
    private int _columnsForPage;
    private int _pages;
    private TextAlign _textAlign;

    #endregion

    public SymbolsPageInfo() : base()
    {
      // Fonts are requested from FontManager by family, size and style. Section headers get the
      // larger bold font, while symbol descriptions and the closing description share the same
      // regular size.
      _symbolFont = FontManager.Instance.GetFont("Century Gothic", 2.8f, System.Drawing.FontStyle.Regular);
      _symbolFontColor = Color.Black;
      _sectionFont = FontManager.Instance.GetFont("Century Gothic", 3f, System.Drawing.FontStyle.Bold);
      _sectionFontColor = Color.FromArgb(0, 106, 101);
      _allDescriptionFont = FontManager.Instance.GetFont("Century Gothic", 2.8f, System.Drawing.FontStyle.Regular);
      _allDescriptionFontColor = Color.Black;
      _symbolSize = 2.3f;
      _minRowPadding = 0.5f;    // In millimetri
      _maxRowPadding = 1.5f;    // In millimetri
      _columnWidth = 73.5f;     // In millimetri
      _pages = 1;
      _columnsForPage = 2;
      _textAlign = TextAlign.Auto;
    }

    /// <summary>
    /// Stores the title directly in the base field. The other defaults repeat those of the
    /// parameterless constructor, so a change to one must be copied to the other.
    /// </summary>
    public SymbolsPageInfo(decimal idFascicle, decimal version, decimal graphicVersion, string title) : base(idFascicle, version, graphicVersion)
    {

      _title = title;
      _symbolFont = FontManager.Instance.GetFont("Century Gothic", 2.8f, System.Drawing.FontStyle.Regular);
      _symbolFontColor = Color.Black;
      _sectionFont = FontManager.Instance.GetFont("Century Gothic", 3f, System.Drawing.FontStyle.Bold);
      _sectionFontColor = Color.FromArgb(0, 106, 101);
      _allDescriptionFont = FontManager.Instance.GetFont("Century Gothic", 2.8f, System.Drawing.FontStyle.Regular);
      _allDescriptionFontColor = Color.Black;
      _symbolSize = 2.3f;
      _minRowPadding = 0.5f;    // In millimetri
      _maxRowPadding = 1.5f;    // In millimetri
      _columnWidth = 73.5f;     // In millimetri
      _pages = 1;
      _columnsForPage = 2;
      _textAlign = TextAlign.Auto;

    }

    #region Properties

    /// <summary>
    /// Overrides Title only to attach the PAGE_SYMBOLS_TITLE mapping.
    /// </summary>
    [MappingProperty("PAGE_SYMBOLS_TITLE")]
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
    /// Stored as three parameters, for type, size and style, which are combined into one Font.
    /// </summary>
    [FontMappingProperty("SymbolFontType", "SymbolFontSize", "SymbolFontStyle"), GraphicParameter]
    public System.Drawing.Font SymbolFont
    {
      get
      {
        return _symbolFont;
      }
      set
      {
        _symbolFont = value;
      }
    }

    /// <summary>
    /// A colour is stored under a single parameter name.
    /// </summary>
    [ColorMappingProperty("SymbolFontColor"), GraphicParameter]
    public System.Drawing.Color SymbolFontColor
    {
      get
      {
        return _symbolFontColor;
      }
      set
      {
        _symbolFontColor = value;
      }
    }

    /// <summary>
    /// Read and written under the parameter name "SymboSize" as written; the key must match the
    /// stored name exactly.
    /// </summary>
    [MappingParameterProperty("SymboSize"), GraphicParameter]
    public float SymbolSize
    {
      get
      {
        return _symbolSize;
      }
      set
      {
        _symbolSize = value;
      }
    }

    [FontMappingProperty("SectionFontType", "SectionFontSize", "SectionFontStyle"), GraphicParameter]
    public System.Drawing.Font SectionFont
    {
      get
      {
        return _sectionFont;
      }
      set
      {
        _sectionFont = value;
      }
    }

    /// <summary>
    /// This colour is keyed as "SectionFont", the same text that prefixes the section font's three
    /// parameter names.
    /// </summary>
    [ColorMappingProperty("SectionFont"), GraphicParameter]
    public System.Drawing.Color SectionFontColor
    {
      get
      {
        return _sectionFontColor;
      }
      set
      {
        _sectionFontColor = value;
      }
    }

    [FontMappingProperty("AllDescriptionFontType", "AllDescriptionFontSize", "AllDescriptionFontStyle"), GraphicParameter]
    public System.Drawing.Font AllDescriptionFont
    {
      get
      {
        return _allDescriptionFont;
      }
      set
      {
        _allDescriptionFont = value;
      }
    }

    [ColorMappingProperty("AllDescriptionFontColor"), GraphicParameter]
    public System.Drawing.Color AllDescriptionFontColor
    {
      get
      {
        return _allDescriptionFontColor;
      }
      set
      {
        _allDescriptionFontColor = value;
      }
    }

    /// <summary>
    /// Width of one column in millimetres, 73.5 by default.
    /// </summary>
    [MappingParameterProperty("ColumnWidth"), GraphicParameter]
    public float ColumnWidth
    {
      get
      {
        return _columnWidth;
      }
      set
      {
        _columnWidth = value;
      }
    }

    [MappingParameterProperty("MaxRowPadding"), GraphicParameter]
    public float MaxRowPadding
    {
      get
      {
        return _maxRowPadding;
      }
      set
      {
        _maxRowPadding = value;
      }
    }

    [MappingParameterProperty("MinRowPadding"), GraphicParameter]
    public float MinRowPadding
    {
      get
      {
        return _minRowPadding;
      }
      set
      {
        _minRowPadding = value;
      }
    }

    [MappingParameterProperty("ColumnsForPage"), GraphicParameter]
    public int ColumnsForPage
    {
      get
      {
        return _columnsForPage;
      }
      set
      {
        _columnsForPage = value;
      }
    }

    [MappingParameterProperty("Pages"), GraphicParameter]
    public int Pages
    {
      get
      {
        return _pages;
      }
      set
      {
        _pages = value;
      }
    }

    /// <summary>
    /// Stored as the enum member name under the TextAlign parameter and parsed back by
    /// EnumMappingProperty at parameter level.
    /// </summary>
    [EnumMappingProperty("TextAlign", typeof(TextAlign), MappingLevel.Parameter), GraphicParameter]
    public TextAlign TextAlign
    {
      get
      {
        return _textAlign;
      }
      set
      {
        _textAlign = value;
      }
    }

    #endregion

  }
}
