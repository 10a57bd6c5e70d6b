/*
 * Represents one symbol within a section of a symbol template: its text, its Simbolo, and the
 * fonts and colours used to draw it. ActivatorClass ties it to SymbolActivator. Font settings
 * exist in two forms: whole Font objects, and separate type, size, style and colour properties.
 * Nothing here keeps the two forms in step. Several properties share mapping names with others.
 */
using System;
using System.Drawing;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Data.Serialization; 
using Velberel.TrainTable.Model.Mapper;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Activators;
using Velberel.TrainTable.Model.Activators.Attributes;
using Velberel.Utils;
using Velberel.Utils.Fonts;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    [ActivatorClass(typeof(SymbolActivator))]
    public class SimboliTemplate : Entity
    {
        private Decimal _sectionIncremental;
        private String _sectionDesc;
        private Decimal _symbolIncremental;
        private String _symbol;
        private Simbolo _symbolSimbolo;
        private String _symbolDesc;
        private String _symbolTitle;
        private String _symbolFileFont;
        private Font _symbolFont;
        private Color _symbolColor;
        private Color _symbolTitleColor;
        private float _symbolTitleFontSize;
        private FontStyle _symbolTitleFontStyle;
        private String _symbolTitleFontType;
        private Color _symbolSectionFont;
        private float _symbolSectionFontSize;
        private FontStyle _symbolSectionFontStyle;
        private String _symbolSectionFontType;
        private float _symbolSize;
        private Color _symbolFontColor;
        private float _symbolFontSize;
        private FontStyle _symbolFontStyle;
        private String _symbolFontType;

        private Font _symbolTitleFont;
        private Font _symbolSubTitleFont;
        private Font _symbolDescrFont;

        private Boolean _hideInTrainHeader;

        /// <summary>
        /// Sets every member except HideInTrainHeader; the incrementals start at 0 and the strings
        /// start empty.
        /// </summary>
        public SimboliTemplate()
        {
            _sectionDesc = String.Empty;
            _sectionIncremental = 0;
            _symbolIncremental = 0;
            _symbol = "";
            // The Simbolo and each Font field get their own GetFont call for Arial 1.8 regular.
            _symbolSimbolo = new Simbolo(FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular));
            _symbolFileFont = "";

            _symbolFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
            _symbolDesc = String.Empty;
            _symbolColor = Color.Black;
            _symbolTitle = "";
            _symbolTitleColor = Color.Black;
            _symbolTitleFontSize = 1.8f;
            _symbolTitleFontStyle = FontStyle.Bold;
            // The separate title, section and symbol font types start as Century Gothic, while the
            // Font objects above are Arial, so the two forms differ from the start.
            _symbolTitleFontType = "Century Gothic";
            _symbolSectionFont = Color.Black;
            _symbolSectionFontSize = 1.8f;
            _symbolSectionFontStyle = FontStyle.Regular;
            _symbolSectionFontType = "Century Gothic";
            _symbolSize = 1.8f;
            _symbolFontColor = Color.Black;
            _symbolFontSize = 1.8f;
            _symbolFontStyle = FontStyle.Regular;
            _symbolFontType = "Century Gothic";

            _symbolTitleFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
            _symbolSubTitleFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
            _symbolDescrFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);


        }
        [MappingProperty("SECTION_INCREMENTAL")]
        public Decimal SectionIncremental
        {
            get { return _sectionIncremental; }
            set { _sectionIncremental = value; }
        }

        [MappingProperty("SECTION_DESC")]
        public String SectionDesc
        {
            get { return _sectionDesc; }
            set { _sectionDesc = value; }
        }

        [MappingProperty("SYMBOL_INCREMENTAL")]
        public Decimal SymbolIncremental
        {
            get { return _symbolIncremental; }
            set { _symbolIncremental = value; }
        }

        [MappingProperty("SYMBOL")]
        public String Symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }

        /// <summary>
        /// Maps from FONTCLASS, FontSize, FontStyle, SYMBOL and SYMBOL_INCREMENTAL. These are names
        /// also used by SymbolFileFont, SymbolFont, Symbol and SymbolIncremental, yet setting any
        /// one of these properties does not update the others.
        /// </summary>
        [SymbolMappingProperty("FONTCLASS", "FontSize", "FontStyle", "SYMBOL", "SYMBOL_INCREMENTAL")]
        public Simbolo SymbolSimbolo
        {
            get { return _symbolSimbolo; }
            set { _symbolSimbolo = value; }
        }

        [MappingProperty("SYMBOL_DESC")]
        public String SymbolDesc
        {
            get { return _symbolDesc; }
            set { _symbolDesc = value; }
        }

        [MappingProperty("SYMBOL_TITLE")]
        public String SymbolTitle
        {
            get { return _symbolTitle; }
            set { _symbolTitle = value; }
        }

        [MappingProperty("PUUID")]
        public override byte[] PUUID
        {
            get { return base.PUUID; }
            set { base.PUUID = value; }
        }



        /// <summary>
        /// String property under the same FONTCLASS name that SymbolSimbolo lists first.
        /// </summary>
        [MappingProperty("FONTCLASS")]
        public String SymbolFileFont
        {
            get { return _symbolFileFont; }
            set { _symbolFileFont=value; }
        }

        /// <summary>
        /// SymbolFont, SymbolTitleFont, SymbolSubTitleFont and SymbolDescrFont all map the same
        /// FontType, FontSize and FontStyle names. The separate title, section and symbol
        /// properties below use names of their own.
        /// </summary>
        [FontMappingProperty("FontType", "FontSize", "FontStyle")]
        [GraphicParameter]
        public Font SymbolFont
        {
            get { return _symbolFont; }
            set { _symbolFont = value; }
        }

        [ColorMappingProperty("FontColor")]
        [GraphicParameter]
        public Color SymbolColor
        {
            get { return _symbolColor; }
            set { _symbolColor = value; }
        }

        /// <summary>
        /// Title colour, size, style and type are plain values; nothing here combines them into
        /// SymbolTitleFont.
        /// </summary>
        [MappingProperty("TitleColor")]
        public Color SymbolTitleColor
        {
            get { return _symbolTitleColor; }
            set { _symbolTitleColor = value; }
        }

        [MappingProperty("TitleFontSize")]
        public float SymbolTitleFontSize
        {
            get { return _symbolTitleFontSize; }
            set { _symbolTitleFontSize = value; }
        }

        [MappingProperty("TitleFontStyle")]
        public FontStyle SymbolTitleFontStyle
        {
            get { return _symbolTitleFontStyle; }
            set { _symbolTitleFontStyle = value; }
        }

        [MappingProperty("TitleFontType")]
        public String SymbolTitleFontType
        {
            get { return _symbolTitleFontType; }
            set { _symbolTitleFontType = value; }
        }

        /// <summary>
        /// Holds a Color, mapped under SectionFont.
        /// </summary>
        [MappingProperty("SectionFont")]
        public Color SymbolSectionFont
        {
            get { return _symbolSectionFont; }
            set { _symbolSectionFont = value; }
        }

        /// <summary>
        /// Section size, style and type, like the title values, are stored separately and are not
        /// turned into a Font here.
        /// </summary>
        [MappingProperty("SectionFontSize")]
        public float SymbolSectionFontSize
        {
            get { return _symbolSectionFontSize; }
            set { _symbolSectionFontSize = value; }
        }

        [MappingProperty("SectionFontStyle")]
        public FontStyle SymbolSectionFontStyle
        {
            get { return _symbolSectionFontStyle; }
            set { _symbolSectionFontStyle = value; }
        }

        [MappingProperty("SectionFontType")]
        public String SymbolSectionFontType
        {
            get { return _symbolSectionFontType; }
            set { _symbolSectionFontType = value; }
        }

        [MappingProperty("SymboSize")]
        public float SymbolSize
        {
            get { return _symbolSize; }
            set { _symbolSize = value; }
        }

        [MappingProperty("SymbolFontColor")]
        public Color SymbolFontColor
        {
            get { return _symbolFontColor; }
            set { _symbolFontColor = value; }
        }

        /// <summary>
        /// Changing SymbolFontSize, SymbolFontStyle or SymbolFontType leaves SymbolFont as it was.
        /// Assign a new Font as well if both must agree.
        /// </summary>
        [MappingProperty("SymbolFontSize")]
        public float SymbolFontSize
        {
            get { return _symbolFontSize; }
            set { _symbolFontSize = value; }
        }

        [MappingProperty("SymbolFontStyle")]
        public FontStyle SymbolFontStyle
        {
            get { return _symbolFontStyle; }
            set { _symbolFontStyle = value; }
        }

        [MappingProperty("SymbolFontType")]
        public String SymbolFontType
        {
            get { return _symbolFontType; }
            set { _symbolFontType = value; }
        }


        /// <summary>
        /// Symbol title font.
        /// </summary>
        [FontMappingProperty("FontType", "FontSize", "FontStyle")]
        [GraphicParameter]
        public Font SymbolTitleFont
        {
            get { return _symbolTitleFont; }
            set { _symbolTitleFont = value; }
        }


        /// <summary>
        /// Symbol subtitle font.
        /// </summary>
        [GraphicParameter]
        [FontMappingProperty("FontType", "FontSize", "FontStyle")]
        public Font SymbolSubTitleFont
        {
            get { return _symbolSubTitleFont; }
            set { _symbolSubTitleFont = value; }
        }

        /// <summary>
        /// Symbol description font.
        /// </summary>
        [FontMappingProperty("FontType", "FontSize", "FontStyle")]
        [GraphicParameter]
        public Font SymbolDescrFont
        {
            get { return _symbolDescrFont; }
            set { _symbolDescrFont = value; }
        }

        /// <summary>
        /// Has no mapping attribute and is not set by the constructor, so it starts false.
        /// </summary>
        public bool HideInTrainHeader
        {
            get { return _hideInTrainHeader; }
            set { _hideInTrainHeader = value; }
        }

    }
}
