/*
 * Page settings for an RP page: the table and header fonts and colors, row coloring, row height,
 * and an RP type and group that key the stored record. Mapping attributes tie each property to a
 * stored column or parameter. The constructors set fixed defaults first, then InitializeByType
 * picks an RPEntity subclass for the type and lets it adjust this object. Refresh, Insert and
 * Update pass fascicle id, version, graphic version, type and group to an RPPageInfoGateway.
 */
using System;
using System.Collections.Generic;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Mapper;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Data.CommercialServices;
using System.Drawing;
using Velberel.Utils.Fonts;

namespace Velberel.TrainTable.Model.Entities.CommercialServices
{
    /// <summary>
    /// Classe che contiene le informazioni della pagina di un RP
    /// </summary>
    [Serializable]
    public class RPPageInfo : EditorialPageInfo
    {
        /// <summary>
        /// Type code held as decimal; InitializeByType casts it to int and then to the RPType enum.
        /// </summary>
        private decimal _rpType;
        /// <summary>
        /// Group code; Refresh, Insert and Update send it with the type.
        /// </summary>
        private decimal _rpGroup;
        private Font _tableFont;
        private Color _tableFontColor;
        private Color _tableBackColor;
        private Color _headerBackColor;
        private Font _headerFont;
        private Color _headerFontColor;
        /// <summary>
        /// Persisted as a parameter together with the even and odd row colors, which both default
        /// to white.
        /// </summary>
        private bool _alternateRowColor;
        private Color _evenRowColor;
        private Color _oddRowColor;
        /// <summary>
        /// Flag paired with _fixedRowHeight; the height defaults to 5 and the flag to false.
        /// </summary>
        private bool _useFixedRowHeight;
        private float _fixedRowHeight;

        /// <summary>
        /// Parameterless constructor: sets defaults with type and group 0 and does not call
        /// InitializeByType, so no type-specific adjustment happens.
        /// </summary>
        public RPPageInfo()
        {
            // Both table and header fonts come from FontManager with the same family, size 2.4 and
            // regular style.
            _tableFont = FontManager.Instance.GetFont("HelveticaNeue LT 55 Roman", 2.4f, FontStyle.Regular);
            _tableFontColor = Color.Black;
            _tableBackColor = Color.White;
            _headerBackColor = Color.White;
            _headerFont = FontManager.Instance.GetFont("HelveticaNeue LT 55 Roman", 2.4f, FontStyle.Regular);
            _headerFontColor = Color.Black;
            _alternateRowColor = false;
            _evenRowColor = Color.White;
            _oddRowColor = Color.White;
            _useFixedRowHeight = false;
            _fixedRowHeight = 5f;
            _rpType = 0;
            _rpGroup = 0;
        }

        /// <summary>
        /// Chains to this() so the defaults are set first; InitializeByType runs last so the
        /// RPEntity's changes are not overwritten by the defaults.
        /// </summary>
        public RPPageInfo(decimal rpType, decimal rpGroup)
            : this()
        {
            _rpType = rpType;
            _rpGroup = rpGroup;
            InitializeByType(rpType);
        }

        /// <summary>
        /// Chains to the base keyed constructor rather than this(), so the defaults are repeated
        /// here. _rpGroup is not assigned, so it keeps decimal's default 0 until RPGroup is set.
        /// </summary>
        public RPPageInfo(decimal idFascile, decimal version, decimal graphicVersion, decimal rpType)
            : base(idFascile, version, graphicVersion)
        {
            _tableFont = FontManager.Instance.GetFont("HelveticaNeue LT 55 Roman", 2.4f, FontStyle.Regular);
            _tableFontColor = Color.Black;
            _tableBackColor = Color.White;
            _headerBackColor = Color.White;
            _headerFont = FontManager.Instance.GetFont("HelveticaNeue LT 55 Roman", 2.4f, FontStyle.Regular);
            _headerFontColor = Color.Black;
            _alternateRowColor = false;
            _evenRowColor = Color.White;
            _oddRowColor = Color.White;

            _rpType = rpType;
            _useFixedRowHeight = false;
            _fixedRowHeight = 5f;

            InitializeByType(rpType);
        }


        /// <summary>
        /// The decimal is cast to int first, which truncates a fraction (3.7 becomes 3) and throws
        /// OverflowException outside the int range. The resulting number is matched against seven
        /// enum members; any other value leaves rp null and the page info unchanged.
        /// </summary>
        protected void InitializeByType(decimal rpType)
        {
            RPEntity rp = null;
            switch ((Velberel.TrainTable.Model.RPType)(int)rpType)
            {
                case Velberel.TrainTable.Model.RPType.BringOnCars:
                    rp = new RPBringOnCars();
                    break;
                case Velberel.TrainTable.Model.RPType.Couchette:
                    rp = new RPCouchette();
                    break;
                case Velberel.TrainTable.Model.RPType.GuaranteedTrains:
                    rp = new RPGuaranteedTrains();
                    break;
                case Velberel.TrainTable.Model.RPType.InfoTrain:
                    rp = new RPInfoTrain();
                    break;
                case Velberel.TrainTable.Model.RPType.Links:
                    rp = new RPLinks();
                    break;
                case Velberel.TrainTable.Model.RPType.RegionalTrains:
                    rp = new RPRegionalTrains();
                    break;
                case Velberel.TrainTable.Model.RPType.TrainTimeChange:
                    rp = new RPTrainTimeChange();
                    break;
            }
            // The RPEntity is created only to initialize this object and is not kept.
            if (rp != null)
                rp.InitializePageInfo(this);
        }

        /// <summary>
        /// Il titolo del servizio
        /// </summary>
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
        /// Tipologia rp
        /// </summary>
        [MappingProperty("RPTYPE")]
        public decimal RPType
        {
            get
            {
                return _rpType;
            }
            set
            {
                _rpType = value;
            }
        }

        [MappingProperty("RPGROUP")]
        public decimal RPGroup
        {
            get
            {
                return _rpGroup;
            }
            set
            {
                _rpGroup = value;
            }
        }

        /// <summary>
        /// A font is stored as three mapped values: type, size and style.
        /// </summary>
        [GraphicParameter()]
        [FontMappingProperty("TableFontType", "TableFontSize", "TableFontStyle")]
        public Font TableFont
        {
            get
            {
                return _tableFont;
            }
            set
            {
                _tableFont = value;
            }
        }

        [GraphicParameter()]
        [ColorMappingProperty("TableFontColor")]
        public Color TableFontColor
        {
            get
            {
                return _tableFontColor;
            }
            set
            {
                _tableFontColor = value;
            }
        }

        [GraphicParameter()]
        [ColorMappingProperty("TableBackColor")]
        public Color TableBackColor
        {
            get
            {
                return _tableBackColor;
            }
            set
            {
                _tableBackColor = value;
            }
        }

        [GraphicParameter()]
        [ColorMappingProperty("HeaderBackColor")]
        public Color HeaderBackColor
        {
            get
            {
                return _headerBackColor;
            }
            set
            {
                _headerBackColor = value;
            }
        }

        [GraphicParameter()]
        [FontMappingProperty("HeaderFontType", "HeaderFontSize", "HeaderFontStyle")]
        public Font HeaderFont
        {
            get
            {
                return _headerFont;
            }
            set
            {
                _headerFont = value;
            }
        }

        [GraphicParameter()]
        [ColorMappingProperty("HeaderFontColor")]
        public Color HeaderFontColor
        {
            get
            {
                return _headerFontColor;
            }
            set
            {
                _headerFontColor = value;
            }
        }

        [GraphicParameter()]
        [BoolMappingProperty("AlternateRowColor", MappingLevel.Parameter)]
        public bool AlternateRowColor
        {
            get
            {
                return _alternateRowColor;
            }
            set
            {
                _alternateRowColor = value;
            }
        }

        [GraphicParameter()]
        [ColorMappingProperty("EvenRowColor")]
        public Color EvenRowColor
        {
            get
            {
                return _evenRowColor;
            }
            set
            {
                _evenRowColor = value;
            }
        }

        [GraphicParameter()]
        [ColorMappingProperty("OddRowColor")]
        public Color OddRowColor
        {
            get
            {
                return _oddRowColor;
            }
            set
            {
                _oddRowColor = value;
            }
        }

        [GraphicParameter()]
        [BoolMappingProperty("UseFixedRowHeight", MappingLevel.Parameter)]
        public bool UseFixedRowHeight
        {
            get
            {
                return _useFixedRowHeight;
            }
            set
            {
                _useFixedRowHeight = value;
            }
        }

        /// <summary>
        /// The height is stored as a mapping parameter under FixedRowHeight.
        /// </summary>
        [GraphicParameter()]
        [MappingParameterProperty("FixedRowHeight")]
        public float FixedRowHeight
        {
            get
            {
                return _fixedRowHeight;
            }
            set
            {
                _fixedRowHeight = value;
            }
        }

        /// <summary>
        /// The lookup uses the object's current GraphicVersion property, while the graphicVersion
        /// argument is passed on to RefreshObjectInternal.
        /// </summary>
        public override void Refresh(ParameterBaseGateway gateway, decimal graphicVersion)
        {
            GatewayResult res = gateway.GetById(this.IdFascicle, this.Version, GraphicVersion, RPType, RPGroup);

            RefreshObjectInternal(gateway, res, graphicVersion);
        }

        /// <summary>
        /// The gateway must be an RPPageInfoGateway, otherwise the cast throws
        /// InvalidCastException. The key fields are copied onto it before Insert is called.
        /// </summary>
        public override void Insert(ParameterBaseGateway gateway)
        {
            RPPageInfoGateway pageInfoGw = (RPPageInfoGateway)PrepareGatewayForInsert(gateway);

            pageInfoGw.IdFascicle = IdFascicle;
            pageInfoGw.Version = Version;
            pageInfoGw.GraphicVersion = GraphicVersion;
            pageInfoGw.RPType = RPType;
            pageInfoGw.RPGroup = RPGroup;

            pageInfoGw.Insert();
        }

        /// <summary>
        /// Type and group are copied onto the gateway, then this object's parameters from
        /// EntityHelper are passed with graphVersion; the gateway's integer result is returned as
        /// is.
        /// </summary>
        public override int Update(ParameterBaseGateway gateway, decimal graphVersion)
        {
            RPPageInfoGateway pageInfoGw = (RPPageInfoGateway)PrepareGatewayForUpdate(gateway);

            pageInfoGw.RPType = RPType;
            pageInfoGw.RPGroup = RPGroup;

            List<Parameter> parameters = EntityHelper.GetParameters(this);
            return pageInfoGw.Update(this, parameters, graphVersion);
        }
    }
}
