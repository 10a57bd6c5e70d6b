/*
 * Holds the content and graphic settings of an editorial page that belongs to a fascicle, and
 * writes them out through an EditorialInfoGateway. The parameterless constructor gives every
 * setting a default, with both texts set to an empty RTF document; the three-argument constructor
 * adds the keys. PagePosition, StartPageNumber and PageNumber together decide through
 * CalculatePagePosition whether the page falls on the left or the right. Insert and Update copy
 * the keys, title and texts onto the gateway, and Update also passes the parameter list that
 * EntityHelper.GetParameters builds from this object.
 */
using System;
using System.Drawing;
using Velberel.Utils;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Data.Serialization;
using Velberel.TrainTable.Model.Mapper;
using Velberel.TrainTable.Model.Attributes;
using Velberel.Utils.Fonts;
using System.Collections.Generic;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Types;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public abstract class EditorialPageInfo : Entity
    {
        /// <summary>
        /// Default for Text and OptionalText: an RTF document with one font entry and a single
        /// empty paragraph, so both texts hold RTF content from construction on.
        /// </summary>
        public const string EMPTY_RTF = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1040{\\fonttbl{\\f0\\fnil\\fcharset0 Century Gothic;}}\r\n" +
                     "\\viewkind4\\uc1\\pard\\fi-5\\li5\\f0\\fs17\\par\r\n}\r\n";

        protected Decimal _idFascicle;
        protected Decimal _version;
        protected Decimal _graphicVersion;
        protected Int32 _pageNumber;
        protected Int32 _startPageNumber;
        protected Boolean _showPageNumber;
        protected Boolean _showPageNumberSymbol;
        protected PageNumberType _pageNumberType;
        protected String _title;
        protected String _text;
        protected String _optionalText;
        protected Font _titleFont;
        protected Color _titleColor;
        protected Boolean _centerVertical;
        protected Boolean _centerHorizontal;
        protected PagePosition _pagePosition;
        protected Boolean _enableSpelling;
        protected Color _bandColor;
        protected Boolean _fadeBandColor;
        protected Image _pageImage;
        protected Boolean _borderBand;
        protected float _borderBandSize;

        /// <summary>
        /// PageNumber and StartPageNumber both start at 1, which gives an offset of 0, so a new
        /// page lies on the side named by PagePosition (Left by default).
        /// </summary>
        public EditorialPageInfo()
        {
            _pageNumber = 1;
            _startPageNumber = 1;
            _showPageNumber = true;
            _showPageNumberSymbol = false;
            _pageNumberType = PageNumberType.Arabic;
            _title = String.Empty;
            _titleFont = FontManager.Instance.GetFont("Arial", 3.5F, FontStyle.Regular);
            _titleColor = Color.Black;
            _centerVertical = false;
            _centerHorizontal = true;
            _text = EMPTY_RTF;
            _optionalText = EMPTY_RTF;
            _pagePosition = PagePosition.Left;
            _enableSpelling = false;
            _bandColor = Color.FromArgb(238, 238, 238);
            _borderBand = false;
            _borderBandSize = 0.1F;
        }

        /// <summary>
        /// The fascicle id is stored in the inherited Id, which the IdFascicle property reads and
        /// writes.
        /// </summary>
        public EditorialPageInfo(Decimal idFascicle, Decimal version, Decimal graphicVersion) : this()
        {
            Id = idFascicle;
            _version = version;
            _graphicVersion = graphicVersion;
        }

        #region Parameters
        /// <summary>
        /// Alias of the base Id: setting IdFascicle or Id changes the same value.
        /// </summary>
        [MappingProperty("IDFASCICLE")]
        public Decimal IdFascicle
        {
            get { return Id; }
            set { Id = value; }
        }

        [MappingProperty("VERSION")]
        public Decimal Version
        {
            get { return _version; }
            set { _version = value; }
        }

        [MappingProperty("GRAPHIC_VERSION")]
        public Decimal GraphicVersion
        {
            get { return _graphicVersion; }
            set { _graphicVersion = value; }
        }

        [MappingProperty("PUUID")]
        public override Byte[] PUUID
        {
            get { return base.PUUID; }
            set { base.PUUID = value; }
        }
        #endregion

        #region Graphic Parameters
        [MappingParameterProperty("PageNumber")]
        [GraphicParameter]
        public Int32 StartPageNumber
        {
            get { return _startPageNumber; }
            // Setting the start number also resets the current page to it, so the offset used by
            // CalculatePagePosition drops to 0. Assign PageNumber after StartPageNumber, not
            // before, or the page number is lost.
            set
            {
                _startPageNumber = value;
                _pageNumber = value;
            }
        }

        /// <summary>
        /// Carries no mapping attribute; only its distance from StartPageNumber matters to
        /// CalculatePagePosition.
        /// </summary>
        public Int32 PageNumber
        {
            get { return _pageNumber; }
            set { _pageNumber = value; }
        }

        [BoolMappingProperty("ShowPageNumber", MappingLevel.Parameter)]
        [GraphicParameter]
        public Boolean ShowPageNumber
        {
            get { return _showPageNumber; }
            set { _showPageNumber = value; }
        }

        [BoolMappingProperty("ShowPageNumberSymbol", MappingLevel.Parameter)]
        [GraphicParameter]
        public Boolean ShowPageNumberSymbol
        {
            get { return _showPageNumberSymbol; }
            set { _showPageNumberSymbol = value; }
        }

        [EnumMappingProperty("PageNumberType", typeof(PageNumberType), MappingLevel.Parameter)]
        [GraphicParameter]
        public PageNumberType PageNumberType
        {
            get { return _pageNumberType; }
            set { _pageNumberType = value; }
        }

        [FontMappingProperty("TitleFontType", "TitleFontSize", "TitleFontStyle")]
        [GraphicParameter]
        public Font TitleFont
        {
            get { return _titleFont; }
            set { _titleFont = value; }
        }

        [ColorMappingProperty("TitleColor")]
        [GraphicParameter]
        public Color TitleColor
        {
            get { return _titleColor; }
            set { _titleColor = value; }
        }

        [BoolMappingProperty("CenterVertical", MappingLevel.Parameter)]
        [GraphicParameter]
        public Boolean CenterVertical
        {
            get { return _centerVertical; }
            set { _centerVertical = value; }
        }

        [BoolMappingProperty("CenterHorizontal", MappingLevel.Parameter)]
        [GraphicParameter]
        public Boolean CenterHorizontal
        {
            get { return _centerHorizontal; }
            set { _centerHorizontal = value; }
        }

        [EnumMappingProperty("PagePosition", typeof(PagePosition), MappingLevel.Parameter)]
        [GraphicParameter]
        public PagePosition PagePosition
        {
            get { return _pagePosition; }
            set { _pagePosition = value; }
        }

        [BoolMappingProperty("EnableSpelling", MappingLevel.Parameter)]
        [GraphicParameter]
        public bool EnableSpelling
        {
            get { return _enableSpelling; }
            set { _enableSpelling = value; }
        }

        [ColorMappingProperty("BandColor")]
        [GraphicParameter]
        public Color BandColor
        {
            get { return _bandColor; }
            set { _bandColor = value; }
        }

        [BoolMappingProperty("BorderBand", MappingLevel.Parameter)]
        [GraphicParameter]
        public bool BorderBand
        {
            get { return _borderBand; }
            set { _borderBand = value; }
        }

        [MappingParameterProperty("BorderBandSize")]
        [GraphicParameter]
        public float BorderBandSize
        {
            get { return _borderBandSize; }
            set { _borderBandSize = value; }
        }

        /// <summary>
        /// Builds a new Border on every read: a border on all sides of width BorderBandSize when
        /// BorderBand is true, otherwise none. BorderBandSize is ignored when BorderBand is false.
        /// </summary>
        public Border BorderStyle
        {
            get
            {
                if (BorderBand)
                {
                    return new Border(BorderStyles.All, BorderBandSize);
                }
                return new Border(BorderStyles.None);
            }
        }

        [BoolMappingProperty("FadeBandColor", MappingLevel.Parameter)]
        [GraphicParameter]
        public Boolean FadeBandColor
        {
            get { return _fadeBandColor; }
            set { _fadeBandColor = value; }
        }

        [ImageMappingProperty("PARAM", "PageImage", "PARAMBLOB", MappingLevel.Parameter)]
        [GraphicParameter("IMAGE")]
        public Image PageImage
        {
            get
            {
                return _pageImage;
            }
            set { _pageImage = value; }
        }

        /// <summary>
        /// CalculatePagePosition returns only Left or Right, so exactly one of IsLeftPage and
        /// IsRightPage is true.
        /// </summary>
        public Boolean IsLeftPage
        {
            get { return CalculatePagePosition() == PagePosition.Left; }
        }

        public Boolean IsRightPage
        {
            get { return CalculatePagePosition() == PagePosition.Right; }
        }

        #endregion

        #region Table Properties

        /// <summary>
        /// Title, Text and OptionalText are virtual, and derived pages override them to attach
        /// their own mapping attributes, as FinalSummaryPageInfo does.
        /// </summary>
        public virtual String Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public virtual String Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public virtual String OptionalText
        {
            get { return _optionalText; }
            set { _optionalText = value; }
        }

        #endregion

        /// <summary>
        /// Swaps the configured side for every odd offset between StartPageNumber and PageNumber.
        /// With PagePosition Left and start 1: page 2 gives (1-2)%2 = -1, so Right; page 3 gives
        /// -2%2 = 0, so Left. The test is != 0 because C# % keeps the sign of the dividend and
        /// yields -1 for pages after the start. Any PagePosition other than Left is handled as
        /// Right.
        /// </summary>
        protected PagePosition CalculatePagePosition()
        {
            PagePosition pagePos;
            if (_pagePosition == PagePosition.Left)
            {
                if ((_startPageNumber - _pageNumber) % 2 != 0)
                    pagePos = PagePosition.Right;
                else
                    pagePos = PagePosition.Left;
            }
            else
            {
                if ((_startPageNumber - _pageNumber) % 2 != 0)
                    pagePos = PagePosition.Left;
                else
                    pagePos = PagePosition.Right;
            }
            return pagePos;
        }

        #region IPersistance Members
        /// <summary>
        /// The cast throws InvalidCastException for any gateway that is not an
        /// EditorialInfoGateway. The keys, title and both RTF texts are written onto the same
        /// instance, which is then returned.
        /// </summary>
        protected EditorialInfoGateway PrepareGatewayForInsert(ParameterBaseGateway gateway)
        {
            EditorialInfoGateway graficGateway = (EditorialInfoGateway)gateway;

            graficGateway.IdFascicle = IdFascicle;
            graficGateway.Version = Version;
            graficGateway.GraphicVersion = GraphicVersion;
            graficGateway.PageTitle = Title;
            graficGateway.RTFText = Text;
            graficGateway.OptionalRTFText = OptionalText;

            return graficGateway;
        }

        /// <summary>
        /// Writes the same fields as PrepareGatewayForInsert, with the same cast.
        /// </summary>
        protected EditorialInfoGateway PrepareGatewayForUpdate(ParameterBaseGateway gateway)
        {
            EditorialInfoGateway graficGateway = (EditorialInfoGateway)gateway;

            graficGateway.IdFascicle = IdFascicle;
            graficGateway.Version = Version;
            graficGateway.GraphicVersion = GraphicVersion;
            graficGateway.PageTitle = Title;
            graficGateway.RTFText = Text;
            graficGateway.OptionalRTFText = OptionalText;

            return graficGateway;
        }

        /// <summary>
        /// Fetches the row with this object's own IdFascicle, Version and GraphicVersion. The
        /// graphicVersion argument is only handed on to RefreshObjectInternal along with the
        /// result.
        /// </summary>
        public override void Refresh(ParameterBaseGateway gateway, Decimal graphicVersion)
        {
            GatewayResult dr = gateway.GetById(IdFascicle, Version, GraphicVersion);
            RefreshObjectInternal(gateway, dr, graphicVersion);
        }

        public override void Insert(ParameterBaseGateway gateway)
        {
            EditorialInfoGateway graficGateway = PrepareGatewayForInsert(gateway);

            graficGateway.Insert();
        }

        /// <summary>
        /// Fills the gateway's table fields first. It then calls Update with this object, the
        /// parameter list that EntityHelper.GetParameters builds from it, and graphVersion, and
        /// returns the gateway's int result unchanged.
        /// </summary>
        public override int Update(ParameterBaseGateway gateway, Decimal graphVersion)
        {
            EditorialInfoGateway graficGateway = PrepareGatewayForUpdate(gateway);

            List<Parameter> propParams = EntityHelper.GetParameters(this);

            return graficGateway.Update(this, propParams, graphVersion);
        }
        #endregion
    }
}
