/*
 * Describes one locality row of a train table: table-level values such as name, km, type and
 * flags, plus fonts, colors, alignments and indentation. Each property carries an attribute naming
 * the column or parameter it is read from, and these attributes drive how EntityMapper fills it.
 * The constructor sets defaults that stay in place whenever mapping yields nothing, because null
 * values are never assigned. The two Fill overloads load this locality's symbols through
 * LocalityTableGateway, keyed by Id, so Id must be set first. Update writes the entity back
 * through the gateway together with its parameter list for a graphic version.
 */
using System;
using System.Collections.Generic;
using Velberel.TrainTable.Model.Mapper;
using Velberel.Data;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Activators.Attributes;
using Velberel.TrainTable.Model.Activators;
using Velberel.TrainTable.Data;
using Velberel.Utils.Fonts;
using System.Drawing;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    [ActivatorClass(typeof(TableLocalityActivator))]
    public class TrenoLocalita : Entity
    {
        /// <summary>
        /// Symbols of this locality; both Fill overloads load into this field, so a list assigned
        /// through Symbols is the one that later gets filled.
        /// </summary>
        List<Simbolo> _symbolList;

        public List<Simbolo> Symbols
        {
            get { return _symbolList; } set { _symbolList = value; }
        }

        string _name;
        decimal _incremental;
        bool _separator;
        bool _isFirst;
        string _tableRef;
        string _km;
        bool _kmVisible;
        Simbolo _apSymbol;
        LocalityType _locType;
        string _odName;
        bool _traffic;

        Font _localityFont;
        Color _localityFontColor;
        Color _localityBgColor;
        int _indentation;
        Alignment _apSymbolAlign;
        Font _tableRefSymbol;
        Color _tableRefFontColor;
        Alignment _tableRefAlign;
        Alignment _otherSymbolAlign;
        Font _kmFont;
        Color _kmFontColor;
        Alignment _kmAlignment;
        Color _kmBackgoroundColor;

        /// <summary>
        /// These defaults survive any property the mapper leaves unassigned: a locality starts as
        /// LocalityType.Stop, with km visibility on, no traffic, no separator, zero indentation and
        /// left alignments everywhere.
        /// </summary>
        public TrenoLocalita()
		{
            _symbolList = new List<Simbolo>();
            _name = string.Empty;
            _incremental = 0;
            _separator = false;
            _isFirst = false;
            _tableRef = string.Empty;
            _km = string.Empty;
            _kmVisible = true;
            _locType = LocalityType.Stop;
            _odName = string.Empty;
            _traffic = false;
            // Every font defaults to Arial at size 1.8 from FontManager, regular except for the AP
            // symbol.
            _localityFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
            _localityFontColor = Color.Black;
            _localityBgColor = Color.White; 
            _indentation = 0;
            // The AP symbol starts as a Simbolo built with the italic font, so ApSymbol is never
            // null after construction.
            _apSymbol = new Simbolo(FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Italic));
            _apSymbolAlign = Alignment.Left;
            _tableRefSymbol = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
            _tableRefAlign = Alignment.Left;

            _otherSymbolAlign = Alignment.Left;
            _kmFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
            _kmAlignment = Alignment.Left;
            _kmBackgoroundColor = Color.White;
            _kmFontColor = Color.Black;
		}

        /// <summary>
        /// Overridden only to attach the IDTABLELOCALITY column; the value is kept by the base
        /// class and serves as the key for GetSymbols in Fill.
        /// </summary>
        [MappingProperty("IDTABLELOCALITY")]
        public override decimal Id
        {
            get
            {
                return base.Id;
            }
            set
            {
                base.Id = value;
            }
        }

        [MappingProperty("NAME")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [MappingProperty("INCREMENTAL")]
        public decimal Incremental
        {
			get { return _incremental; }
			set { _incremental = value; }
        }

        /// <summary>
        /// Boolean flags are read through BoolMappingProperty with MappingLevel.Table rather than
        /// plain MappingProperty, so the table pass sets them through the ISetter path when that
        /// attribute implements it.
        /// </summary>
        [BoolMappingProperty("SEPARATOR", MappingLevel.Table)]
        public bool Separator
        {
            get { return _separator; }
            set { _separator = value; }
        }

		[BoolMappingProperty("ISFIRST", MappingLevel.Table)]
		public bool IsFirst
		{
			get { return _isFirst; }
			set { _isFirst = value; }
		}

        
        [MappingProperty("TABLEREF")]
        public string TableRef
        {
            get { return _tableRef; }
            set { _tableRef = value; }
        }

        [MappingProperty("KM")]
        public string Km
        {
            get { 
               return _km; 
            }
            set { _km = value; }
        }

        [BoolMappingProperty("KMVISIBLE", MappingLevel.Table)]
        public bool KmVisible
        {
            // Visibility also needs km text: with _kmVisible true and _km empty this returns
            // false, and Update sends this derived value, not the raw flag.
            get { return _kmVisible && !string.IsNullOrEmpty(_km); }
            set { _kmVisible = value; }
        }
        
        /// <summary>
        /// The symbol is assembled from four named columns instead of one field.
        /// </summary>
        [SymbolMappingProperty("APFontType", "APFontSize", "APFontStyle", "APSYMBOL")]
        public Simbolo ApSymbol
        {
            get { return _apSymbol; }
            set { _apSymbol = value; }
        }

        /// <summary>
        /// EntityMapper compares this value byte by byte with each parameter row's PUUID; while it
        /// is null no parameters are applied to this locality.
        /// </summary>
        [MappingProperty("PUUID")]
        public override byte[] PUUID
        {
            get
            {
                return base.PUUID;
            }
            set
            {
                base.PUUID = value;
            }
        }

        /// <summary>
        /// Type comes from the TYPEACRONYM column, converted to LocalityType, and stays Stop if no
        /// value is mapped.
        /// </summary>
        [EnumMappingProperty("TYPEACRONYM", typeof(LocalityType), MappingLevel.Table)]
        public LocalityType Type
        {
            get { return _locType; }
            set { _locType = value; }
        }

        [MappingProperty("ODNAME")]
        public string ODName
        {
            get
            {
                return _odName;
            }
            set
            {
                _odName = value;
            }
        }

        [BoolMappingProperty("TRAFFIC", MappingLevel.Table)]
        public bool Traffic
        {
            get { return _traffic; }
            set { _traffic = value; }
        }

        /// <summary>
        /// Font is rebuilt from three columns for type, size and style.
        /// </summary>
        [GraphicParameter]
        [FontMappingProperty("FontType", "FontSize", "FontStyle")]
        public System.Drawing.Font LocalityFont
        {
            get { return _localityFont; }
            set { _localityFont = value; }
        }

        [GraphicParameter]
        [ColorMappingProperty("FontColor")]
        public System.Drawing.Color LocalityFontColor
        {
            get { return _localityFontColor; }
            set { _localityFontColor = value; }
        }

        [ColorMappingProperty("BgColor")]
        public System.Drawing.Color LocalityBgColor
        {
            get { return _localityBgColor; }
            set { _localityBgColor = value; }
        }

        /// <summary>
        /// Read in the parameter pass: the attribute's compare value selects the one PARAM row
        /// among this locality's parameters, and a duplicated name throws.
        /// </summary>
        [GraphicParameter]
        [MappingParameterProperty("Indentation")]
        public int Indentation
        {
            get { return _indentation; }
            set { _indentation = value; }
        }

        /// <summary>
        /// Alignments are read at parameter level through EnumMappingProperty and converted to
        /// Alignment.
        /// </summary>
        [GraphicParameter]
        [EnumMappingProperty("ApSymbolAlign", typeof(Alignment), MappingLevel.Parameter)]
        public Alignment ApSymbolAlign
        {
            get { return _apSymbolAlign; }
            set { _apSymbolAlign = value; }
        }

        [FontMappingProperty("TableRefFontType", "TableRefFontSize", "TableRefFontStyle")]
        [GraphicParameter]
        public System.Drawing.Font TableRefFont
        {
            get { return _tableRefSymbol; }
            set { _tableRefSymbol = value; }
        }

        [ColorMappingProperty("TableRefFontColor")]
        [GraphicParameter]
        public System.Drawing.Color TableRefFontColor
        {
            get { return _tableRefFontColor; }
            set { _tableRefFontColor = value; }
        }

        [GraphicParameter]
        [EnumMappingProperty("TableRefFontAlign", typeof(Alignment), MappingLevel.Parameter)]
        public Alignment TableRefAlign
        {
            get { return _tableRefAlign; }
            set { _tableRefAlign = value; }
        }

        [EnumMappingProperty("OtherSymbolAlign", typeof(Alignment), MappingLevel.Parameter)]
        public Alignment OtherSymbolAlign
        {
            get { return _otherSymbolAlign; }
            set { _otherSymbolAlign = value; }
        }

        [FontMappingProperty("KmFontType", "KmFontSize", "KmFontStyle")]
        [GraphicParameter]
        public System.Drawing.Font KmFont
        {
            get { return _kmFont; }
            set { _kmFont = value; }
        }

        [ColorMappingProperty("KmFontColor")]
        [GraphicParameter]
        public System.Drawing.Color KmFontColor
        {
            get { return _kmFontColor; }
            set { _kmFontColor = value; }
        }

        [GraphicParameter]
        [EnumMappingProperty("KmFontAlign", typeof(Alignment), MappingLevel.Parameter)]
        public Alignment KmAlignment
        {
            get { return _kmAlignment; }
            set { _kmAlignment = value; }
        }

        [ColorMappingProperty("KmBgColor")]
        public System.Drawing.Color KmBackgroundColor
        {
            get { return _kmBackgoroundColor; }
            set { _kmBackgoroundColor = value; }
        }

        /// <summary>
        /// Fetches the symbol rows for this Id, then hands the list, rows, access manager and
        /// graphic version to EntityHelper.FillListAndParams, which also gets the parameters.
        /// </summary>
        public void Fill(Velberel.Data.DataAccessManager dam, decimal graphicVersion)
        {
            LocalityTableGateway tg = new LocalityTableGateway(dam);

            GatewayResult symbols = tg.GetSymbols(this.Id);

            EntityHelper.FillListAndParams<Simbolo>(_symbolList, symbols, dam, graphicVersion);    
        }

        /// <summary>
        /// Variant for callers that already hold the parameters: it first fills the list from the
        /// symbol rows, then applies the given parameters, so the symbols exist before their
        /// parameters are set.
        /// </summary>
        public void Fill(DataAccessManager dam, GatewayResult parameters)
        {
            LocalityTableGateway tg = new LocalityTableGateway(dam);

            GatewayResult symbols = tg.GetSymbols(this.Id);

            EntityHelper.FillList<Simbolo>(_symbolList, symbols);
            EntityHelper.FillParams(_symbolList, parameters);

        }

        /// <summary>
        /// The gateway must be a LocalityTableGateway or the cast throws; KmVisible is set on it
        /// before Update so the gateway holds the derived value while updating.
        /// </summary>
        public override int Update(ParameterBaseGateway gateway, decimal graphVersion)
        {
            LocalityTableGateway tg = (LocalityTableGateway)gateway;

            tg.KmVisible = this.KmVisible;

            // The parameter list is built from this entity by EntityHelper.GetParameters and
            // passed with the graphic version; the gateway's result is returned unchanged.
            List<Parameter> parameters = EntityHelper.GetParameters(this);

            return ((ParameterBaseGateway)tg).Update(this, parameters, graphVersion);
        }
    }
}
