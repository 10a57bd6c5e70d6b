/*
 * Holds the settings of the train-information editorial page: its rich text, print switches,
 * column layout, text font and color, and a background image. Each property carries a mapping
 * attribute that says where it is stored. Title and Text are table columns. Everything else is a
 * named parameter. FontMappingProperty splits the font into FontName, FontSize and FontStyle, and
 * the image is kept as a blob parameter. Both constructors set the same layout defaults, and
 * stored values loaded later replace them.
 */
using System;
using System.Drawing;
using Velberel.TrainTable.Data;
using Velberel.Utils.Fonts;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Mapper;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public class InfoTrainPageInfo : EditorialPageInfo
    {
        bool _printPageNumberOnFirstPage;
        bool _printInfoPage;
        bool _printTrainList;
        bool _printData;
        bool _printOnlyDirectServices;
        bool _manualColWidth;
        int _cols;
        float _colWidth;
        float _padding;
        /// <summary>
        /// The two column percentages default to 35 and 65, which add up to 100. Nothing in this
        /// class keeps them in step when one changes.
        /// </summary>
        float _leftWidthPercentage;
        float _rightWidthPercentage;
        Font _textFont;
        Color _textFontColor;
        Image _bckImg;

        /// <summary>
        /// Defaults are two columns, padding 10, a 35/65 split, column width 85, bold Helvetica at
        /// 2.4 in black, and manual width off. The info page, train list and data are printed.
        /// Only-direct-services and the page number on the first page are off.
        /// </summary>
        public InfoTrainPageInfo()
        {
            Text = EMPTY_RTF;
            _cols = 2;
            _padding = 10;
            _leftWidthPercentage = 35;
            _rightWidthPercentage = 65;
            _colWidth = 85;
            // Obtained from the same FontManager that FontMappingProperty uses when it rebuilds
            // the font from stored parameters.
            _textFont = FontManager.Instance.GetFont("Helvetica", 2.4f, FontStyle.Bold);
            _textFontColor = Color.Black;
            _manualColWidth = false;
            _printTrainList = true;
            _printData = true;
            _printOnlyDirectServices = false;
            _printInfoPage = true;
            _printPageNumberOnFirstPage = false;
            _printPageNumberOnFirstPage = false;
        }

        /// <summary>
        /// The switches not assigned here keep the bool default of false, which is the same value
        /// the parameterless constructor sets for them explicitly.
        /// </summary>
        public InfoTrainPageInfo(decimal idFascicle, decimal version, decimal graphicVersion, string text)
            : base(idFascicle, version, graphicVersion)
        {
            Text = text;
            _cols = 2;
            _padding = 10;
            _leftWidthPercentage = 35;
            _rightWidthPercentage = 65;
            _colWidth = 85;
            _textFont = FontManager.Instance.GetFont("Helvetica", 2.4f, FontStyle.Bold);
            _textFontColor = Color.Black;
            _printTrainList = true;
            _printData = true;
            _printInfoPage = true;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the <see cref="Title"/> property.
        /// </summary>
        [MappingProperty("PAGE_TITLE")]
        public override string Title
        {
            // Overridden only to attach the PAGE_TITLE mapping; storage stays in the base class.
            get { return base.Title; }
            set { base.Title = value; }
        }

        [BlobMappingProperty("TEXT", MappingLevel.Table)]
        public override string Text
        {
            // Overridden only to map the page text to the TEXT blob column of the page table.
            get { return base.Text; }
            set { base.Text = value; }
        }

        #region Parameter

        /// <summary>
        /// Each print switch is stored as a boolean parameter under the name given in its
        /// attribute.
        /// </summary>
        [BoolMappingProperty("PrintPageNumberOnFirstPage", MappingLevel.Parameter)]
        [GraphicParameter]
        public bool PrintPageNumberOnFirstPage
        {
            get { return _printPageNumberOnFirstPage; }
            set { _printPageNumberOnFirstPage = value; }
        }

        [BoolMappingProperty("PrintInfoPage", MappingLevel.Parameter)]
        [GraphicParameter]
        public bool PrintInfoPage
        {
            get { return _printInfoPage; }
            set { _printInfoPage = value; }
        }

        [BoolMappingProperty("PrintTrainList", MappingLevel.Parameter)]
        [GraphicParameter]
        public bool PrintTrainList
        {
            get { return _printTrainList; }
            set { _printTrainList = value; }
        }

        [BoolMappingProperty("PrintData", MappingLevel.Parameter)]
        [GraphicParameter]
        public bool PrintData
        {
            get { return _printData; }
            set { _printData = value; }
        }

        [BoolMappingProperty("PrintOnlyDirectServices", MappingLevel.Parameter)]
        [GraphicParameter]
        public bool PrintOnlyDirectServices
        {
            get { return _printOnlyDirectServices; }
            set { _printOnlyDirectServices = value; }
        }

        [BoolMappingProperty("ManualColumnWidth", MappingLevel.Parameter)]
        [GraphicParameter]
        public bool ManualColumnWidth
        {
            get { return _manualColWidth; }
            set { _manualColWidth = value; }
        }

        [MappingParameterProperty("Columns")]
        [GraphicParameter]
        public int Columns
        {
            // Numeric layout values are plain named parameters, and the constructor values are
            // their fallbacks when no record is stored.
            get { return _cols; }
            set { _cols = value; }
        }

        [MappingParameterProperty("ColumnWidth")]
        [GraphicParameter]
        public float ColumnWidth
        {
            get { return _colWidth; }
            set { _colWidth = value; }
        }

        [MappingParameterProperty("ColumnPadding")]
        [GraphicParameter]
        public float ColumnPadding
        {
            get { return _padding; }
            set { _padding = value; }
        }

        [MappingParameterProperty("LeftColPercWidth")]
        [GraphicParameter]
        public float LeftColPercWidth
        {
            get { return _leftWidthPercentage; }
            set { _leftWidthPercentage = value; }
        }

        [MappingParameterProperty("RightColPercWidth")]
        [GraphicParameter]
        public float RightColPercWidth
        {
            get { return _rightWidthPercentage; }
            set { _rightWidthPercentage = value; }
        }

        /// <summary>
        /// Stored as three parameters. FontMappingProperty starts from this property's current font
        /// when loading. For example, records with FontName "Arial" and FontStyle "Regular" but no
        /// FontSize give Arial at 2.4, Regular.
        /// </summary>
        [FontMappingProperty("FontName", "FontSize", "FontStyle")]
        [GraphicParameter]
        public Font TextFont
        {
            get { return _textFont; }
            set { _textFont = value; }
        }

        /// <summary>
        /// The color is kept in the single parameter FontColor.
        /// </summary>
        [ColorMappingProperty("FontColor")]
        [GraphicParameter]
        public Color TextFontColor
        {
            get { return _textFontColor; }
            set { _textFontColor = value; }
        }

        /// <summary>
        /// Stored as a blob parameter under BckImg. No constructor sets it, so it is null until a
        /// value is loaded or assigned.
        /// </summary>
        [GraphicParameter("IMAGE")]
        [ImageMappingProperty("PARAM", "BckImg", "PARAMBLOB", MappingLevel.Parameter)]
        public Image BckImg
        {
            get { return _bckImg; }
            set { _bckImg = value; }
        }
        #endregion

        #endregion
    }
}
