/*
 * Holds the content and layout settings of an editorial page with five RTF ticket texts, and
 * copies them to a WhereBuyTicketPageInfoGateway for storage. Both constructors set the same
 * defaults from the private constants: every text starts as EMPTY_RTF, band heights are 26 and 15,
 * paddings are 2 and 0.8, image size is 12, there is one page, and vertical spreading is on. The
 * texts map to blob columns, while the properties marked GraphicParameter map to named parameters.
 * Insert sends identity, title and texts, and Update also sends a parameter list that EntityHelper
 * builds from this object.
 */
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Mapper;
using System;
using System.Collections.Generic;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public class WhereBuyTicketPageInfo : EditorialPageInfo
    {
        /// <summary>
        /// Length of the array GetParameters returns; indexes 0 to 4 are written there, so adding a
        /// ticket text means raising this value too.
        /// </summary>
        private const int TICKECT_ROW_NUMBER = 5;
        /// <summary>
        /// Defaults copied into the instance fields by both constructors; the properties expose and
        /// persist the fields, not these constants.
        /// </summary>
        private const float MAX_BAND_HEIGHT = 26f;
        private const float MIN_BAND_HEIGHT = 15f;
        private const float HORIZONTAL_IMAGE_PADDING = 2f;
        private const float HORIZONTAL_TEXT_PADDING = 2f;
        private const float VERTICAL_PADDING = 0.8f;
        private const float IMAGE_SIZE = 12f;
        private const int PAGES = 1;
        private string _textTicket1;
        private string _textTicket2;
        private string _textTicket3;
        private string _textTicket4;
        private string _textTicket5;
        private float _maxBandHeight;
        private float _minBandHeight;
        private float _horizontalImagePadding;
        private float _horizontalTextPadding;
        private float _verticalPadding;
        private float _imageSize;
        private int _pages;
        private bool _verticalSpreading;

        /// <summary>
        /// Used without identifiers; its defaults repeat those of the other constructor, so a
        /// change to one belongs in both.
        /// </summary>
        public WhereBuyTicketPageInfo()
        {
            _textTicket1 = EMPTY_RTF;
            _textTicket2 = EMPTY_RTF;
            _textTicket3 = EMPTY_RTF;
            _textTicket4 = EMPTY_RTF;
            _textTicket5 = EMPTY_RTF;
            _maxBandHeight = MAX_BAND_HEIGHT;
            _minBandHeight = MIN_BAND_HEIGHT;
            _horizontalImagePadding = HORIZONTAL_IMAGE_PADDING;
            _horizontalTextPadding = HORIZONTAL_TEXT_PADDING;
            _verticalPadding = VERTICAL_PADDING;
            _imageSize = IMAGE_SIZE;
            _pages = PAGES;
            _verticalSpreading = true;
        }

        /// <summary>
        /// Sets the same defaults, then assigns text to the inherited Text property after the base
        /// constructor has stored the identifiers.
        /// </summary>
        public WhereBuyTicketPageInfo(decimal idFascicle, decimal version, decimal graphicVersion, string text) : base(idFascicle, version, graphicVersion)
        {
            _textTicket1 = EMPTY_RTF;
            _textTicket2 = EMPTY_RTF;
            _textTicket3 = EMPTY_RTF;
            _textTicket4 = EMPTY_RTF;
            _textTicket5 = EMPTY_RTF;
            _maxBandHeight = MAX_BAND_HEIGHT;
            _minBandHeight = MIN_BAND_HEIGHT;
            _horizontalImagePadding = HORIZONTAL_IMAGE_PADDING;
            _horizontalTextPadding = HORIZONTAL_TEXT_PADDING;
            _verticalPadding = VERTICAL_PADDING;
            _imageSize = IMAGE_SIZE;
            _pages = PAGES;
            _verticalSpreading = true;
            this.Text = text;
        }

        /// <summary>
        /// Overridden only to attach the PAGE_TITLE mapping; the value is still kept by the base
        /// class.
        /// </summary>
        [MappingProperty("PAGE_TITLE")]
        public override string Title
        {
            get { return base.Title; }
            set { base.Title = value; }
        }

        /// <summary>
        /// Each ticket text is stored as RTF in its own blob column at table level.
        /// </summary>
        [BlobMappingProperty("TEXT_TICKET1", MappingLevel.Table)]
        public string TextTicket1
        {
            get { return _textTicket1; }
            set { _textTicket1 = value; }
        }

        [BlobMappingProperty("TEXT_TICKET2", MappingLevel.Table)]
        public string TextTicket2
        {
            get { return _textTicket2; }
            set { _textTicket2 = value; }
        }

        [BlobMappingProperty("TEXT_TICKET3", MappingLevel.Table)]
        public string TextTicket3
        {
            get { return _textTicket3; }
            set { _textTicket3 = value; }
        }

        [BlobMappingProperty("TEXT_TICKET4", MappingLevel.Table)]
        public string TextTicket4
        {
            get { return _textTicket4; }
            set { _textTicket4 = value; }
        }

        [BlobMappingProperty("TEXT_TICKET5", MappingLevel.Table)]
        public string TextTicket5
        {
            get { return _textTicket5; }
            set { _textTicket5 = value; }
        }

        /// <summary>
        /// Layout values are mapped by parameter name rather than to a blob column like the texts.
        /// </summary>
        [GraphicParameter]
        [MappingParameterProperty("MAXBANDHEIGHT")]
        public float MaxBandHeight
        {
            get { return _maxBandHeight; }
            set { _maxBandHeight = value; }
        }

        [GraphicParameter]
        [MappingParameterProperty("MINBANDHEIGHT")]
        public float MinBandHeight
        {
            get { return _minBandHeight; }
            set { _minBandHeight = value; }
        }

        [GraphicParameter]
        [MappingParameterProperty("HORIZONTAL_IMAGE_PADDING")]
        public float HorizontalImagePadding
        {
            get { return _horizontalImagePadding; }
            set { _horizontalImagePadding = value; }
        }

        [GraphicParameter]
        [MappingParameterProperty("HORIZONTAL_TEXT_PADDING")]
        public float HorizontalTextPadding
        {
            get { return _horizontalTextPadding; }
            set { _horizontalTextPadding = value; }
        }

        [GraphicParameter]
        [MappingParameterProperty("VERTICALPADDING")]
        public float VerticalPadding
        {
            get { return _verticalPadding; }
            set { _verticalPadding = value; }
        }

        [GraphicParameter]
        [MappingParameterProperty("IMAGESIZE")]
        public float ImageSize
        {
            get { return _imageSize; }
            set { _imageSize = value; }
        }

        /// <summary>
        /// Starts at 1 through the PAGES default.
        /// </summary>
        [GraphicParameter]
        [MappingParameterProperty("PAGES")]
        public int Pages
        {
            get { return _pages; }
            set { _pages = value; }
        }

        [GraphicParameter]
        [MappingParameterProperty("VERTICALSPREADING")]
        public bool VerticalSpreading
        {
            get { return _verticalSpreading; }
            set { _verticalSpreading = value; }
        }

        /// <summary>
        /// Returns the five ticket texts in order, each passed through EmptyString; slot i holds
        /// TextTicket(i+1).
        /// </summary>
        public string[] GetParameters()
        {
            string[] result = new string[TICKECT_ROW_NUMBER];
            result[0] = EmptyString(TextTicket1);
            result[1] = EmptyString(TextTicket2);
            result[2] = EmptyString(TextTicket3);
            result[3] = EmptyString(TextTicket4);
            result[4] = EmptyString(TextTicket5);
            return result;
        }

        #region Public methods

        /// <summary>
        /// The cast throws InvalidCastException if any other gateway type is passed. Only the
        /// identifiers, the title and the five texts are set before gw.Insert, and no parameter
        /// list is passed, unlike Update.
        /// </summary>
        public override void Insert(ParameterBaseGateway gateway)
        {
            WhereBuyTicketPageInfoGateway gw = (WhereBuyTicketPageInfoGateway)gateway;

            // Fill entity info
            gw.IdFascicle = IdFascicle;
            gw.Version = Version;
            gw.GraphicVersion = GraphicVersion;

            gw.PageTitle = Title;

            gw.TextTicket1 = TextTicket1;
            gw.TextTicket2 = TextTicket2;
            gw.TextTicket3 = TextTicket3;
            gw.TextTicket4 = TextTicket4;
            gw.TextTicket5 = TextTicket5;

            gw.Insert();
        }

        /// <summary>
        /// Fills the gateway the same way as Insert, then hands gw.Update this object, the
        /// EntityHelper parameter list and graphVersion, which is passed apart from the
        /// GraphicVersion already set; the int result is returned unchanged.
        /// </summary>
        public override int Update(ParameterBaseGateway gateway, decimal graphVersion)
        {
            WhereBuyTicketPageInfoGateway gw = (WhereBuyTicketPageInfoGateway)gateway;

            // Fill entity infos
            gw.IdFascicle = IdFascicle;
            gw.Version = Version;
            gw.GraphicVersion = GraphicVersion;

            gw.PageTitle = Title;

            gw.TextTicket1 = TextTicket1;
            gw.TextTicket2 = TextTicket2;
            gw.TextTicket3 = TextTicket3;
            gw.TextTicket4 = TextTicket4;
            gw.TextTicket5 = TextTicket5;

            List<Parameter> parameters = EntityHelper.GetParameters(this);
            return gw.Update(this, parameters, graphVersion);
        }

        #endregion
    }
}
