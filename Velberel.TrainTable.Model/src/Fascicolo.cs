/*
 * Holds one fascicle's print and layout settings, and hands out its tables one at a time in a
 * fixed order. Fill loads the fascicle's table ids and locality symbols through gateways and
 * rewinds a shared cursor. GetNexTable and its overloads then read the table under that cursor,
 * and Reset rewinds it again. Some values come from configuration on every read instead of from
 * fields. Several getters zero or rewrite their own backing field depending on other flags, so the
 * order of sets and reads matters. Most properties carry mapping attributes whose strings name the
 * stored column or parameter each one is paired with.
 */
namespace Velberel.TrainTable.Model
{
    using Velberel.Data;
    using Velberel.TrainTable.Data;
    using Velberel.TrainTable.Data.Renderers;
    using Velberel.TrainTable.Model.Activators;
    using Velberel.TrainTable.Model.Activators.Attributes;
    using Velberel.TrainTable.Model.Attributes;
    using Velberel.TrainTable.Model.Mapper;
    using Velberel.Utils.Fonts;
    using ReportFramework.Utils;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    [Serializable, ActivatorClass(typeof(FascicleActivator))]
    public class Fascicolo : Entity
    {
        /// <summary>
        /// Placeholder for the table number in a PDF file name pattern. ISPDFTableNameFormatValid
        /// requires it, and the constructor's default pattern is built from this token and the
        /// direction token.
        /// </summary>
        public const string TABLE_NUM_PDF_FORMAT = "%TNUM%";
        public const string TABLE_DIR_PDF_FORMAT = "%TDIR%";
        /// <summary>
        /// Type values checked by IsType, which ignores case. IsAVType compares Type with this
        /// value exactly, so the two checks can disagree on case alone.
        /// </summary>
        public const string FASCICLE_TYPE_AV = "Alta Velocità";
        public const string FASCICLE_TYPE_TLN = "TLN";
        /// <summary>
        /// Position in _tableListId of the next table to read. Fill and Reset set it to zero, and
        /// both GetNexTable overloads advance it. GetNexTableWithoutIncrementCursor only reads it.
        /// </summary>
        private int _currentTableIndex;
        /// <summary>
        /// Table ids in the order Fill sorted them. This list is exposed by reference through
        /// TablesId.
        /// </summary>
        private List<decimal> _tableListId;
        /// <summary>
        /// Locality symbols loaded by Fill. LocalitySymbols returns this same list, and
        /// NormalizeFonts changes its elements in place.
        /// </summary>
        private List<Simbolo> _localitySymbols;
        private string _name;
        private DateTime _startDate;
        private DateTime _endDate;
        private decimal _version;
        private bool _showOrigin;
        private bool _showDestination;
        private string _type;
        private decimal _graphVersion;
        private bool _archive;
        private bool _printTrainName;
        private Margins _margins;
        /// <summary>
        /// Read back as zero while PrintCrossHair is false. The getter also overwrites this field
        /// with zero, so a value set earlier is lost once it has been read.
        /// </summary>
        private float _abundance;
        private float _abundanceHorizontal;
        private bool _printCrossHair;
        private bool _showCrossHair;
        /// <summary>
        /// These eight offsets are zeroed by their getters whenever PrintCrocini is false, and the
        /// field itself is overwritten each time.
        /// </summary>
        private float _xSup;
        private float _ySup;
        private float _xInf;
        private float _yInf;
        private float _xUteSup;
        private float _yUteSup;
        private float _xUteInf;
        private float _yUteInf;
        private bool _printCrocini;
        /// <summary>
        /// Defaults to "N" in the constructor. No code here interprets it.
        /// </summary>
        private string _spazioTipo;
        private decimal _spazioGriglie;
        private decimal _spazioQuadri;
        private List<SimboliTemplate> _listaSimboliTemplate;
        private float _height;
        private float _width;
        private float _originHeight;
        private float _originWidth;
        private Orientation _orientation;
        private int _binding;
        private BindingPosition _bindingPosition;
        private bool _showPageNumber;
        private int _firstPageNumber;
        private PageNumberAlignment _pageNumberAlignment;
        private Color _pageNumberColor;
        private Font _pageNumberFont;
        private PageNumberType _pageNumberType;
        private bool _enableCompressFormat;
        private bool _showDirection;
        private float _tableDirectionSize;
        private bool _printTitleBand;
        private bool _loadGroups;
        private bool _showKm;
        private bool _showLocSymbols;
        private string _pdfTableNameFormat;
        private bool _showCompany;
        private Font _allTableFont;
        private Color _allTableFontColor;
        private float _noteFontSize;
        private float _noteTimeFontSize;
        private bool _boldTime;
        private int _mergeLocalityNumber;
        private int _compressionMaxTrain;
        private float _columnMinimumWidth;
        private float _columnMaximumWidth;
        private LocalityColumnSizeMode _localitySizeMode;
        private float _localitySize;
        private float _localityCompressedSize;
        private Image _pageLeftLogo;
        private Image _pageRightLogo;
        private bool _fadeBandColor;
        /// <summary>
        /// Holds whatever list SetTables was given last. Fill and the cursor methods never touch
        /// it.
        /// </summary>
        private List<Quadro> _tables = new List<Quadro>();
        private Font _tableNumberFont;
        private Color _tableNumberColor;
        private Font _tableTitleFont;
        private Color _tableTitleColor;
        private Color _tableEvenRowColor;
        private Color _tableOddRowColor;
        /// <summary>
        /// Null means no library name has been loaded or set yet. GetRendererLibrary treats null as
        /// the cue to query the database.
        /// </summary>
        private string _rendererLibrary;

        /// <summary>
        /// Sets defaults: a validity window from now to six months ahead, zero margins, a 193 by
        /// 144 size, Arial fonts from FontManager, and crop offsets and crosshair printing turned
        /// off. Column width limits, the horizontal abundance and the merge and compression counts
        /// are not assigned here and start at zero.
        /// </summary>
        public Fascicolo()
        {
            this._currentTableIndex = 0;
            this._tableListId = new List<decimal>();
            this._localitySymbols = new List<Simbolo>();
            this._name = string.Empty;
            this._startDate = DateTime.Now;
            this._endDate = DateTime.Now.AddMonths(6);
            this._version = 0M;
            this._showOrigin = true;
            this._showDestination = true;
            this._type = string.Empty;
            this._margins = new Margins(0, 0, 0, 0);
            this._height = 144f;
            this._width = 193f;
            this._orientation = Orientation.Horizontal;
            this._binding = 0;
            this._bindingPosition = BindingPosition.Left;
            this._showPageNumber = true;
            this._firstPageNumber = 1;
            this._pageNumberAlignment = PageNumberAlignment.BottomLeft;
            this._pageNumberColor = Color.Black;
            this._pageNumberFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
            this._pageNumberType = PageNumberType.Arabic;
            this._enableCompressFormat = true;
            this._showDirection = true;
            this._loadGroups = false;
            this._printTitleBand = true;
            this._showKm = true;
            this._showLocSymbols = true;
            this._tableDirectionSize = 5f;
            this._abundance = 10f;
            this._printCrossHair = false;
            // The PDF name pattern comes from configuration. When that setting is absent it falls
            // back to "%TNUM%_%TDIR%", which passes ISPDFTableNameFormatValid.
            this._pdfTableNameFormat = this.GetConfigurationSetting("PDFTableNameFormat", string.Format("{0}_{1}", TABLE_NUM_PDF_FORMAT, TABLE_DIR_PDF_FORMAT));
            this._allTableFont = FontManager.Instance.GetFont("Arial", 1.9f, FontStyle.Regular);
            this._allTableFontColor = Color.Black;
            this._localitySizeMode = LocalityColumnSizeMode.Auto;
            this._localitySize = 31f;
            this._localityCompressedSize = 36f;
            this._noteFontSize = 1.9f;
            this._noteTimeFontSize = 1.9f;
            this._boldTime = false;
            this._fadeBandColor = true;
            this._showCompany = true;
            this._tableNumberFont = FontManager.Instance.GetFont("Arial", 4.5f, FontStyle.Bold);
            this._tableNumberColor = Color.Black;
            this._tableTitleFont = FontManager.Instance.GetFont("Arial", 3.1f, FontStyle.Bold);
            this._tableTitleColor = Color.Black;
            this._tableEvenRowColor = Color.White;
            this._tableOddRowColor = Color.LightGray;
            this._printCrocini = false;
            this._xSup = 0f;
            this._ySup = 0f;
            this._xInf = 0f;
            this._yInf = 0f;
            this._xUteSup = 0f;
            this._yUteSup = 0f;
            this._xUteInf = 0f;
            this._yUteInf = 0f;
            this._showCrossHair = false;
            this._spazioTipo = "N";
            this._spazioGriglie = 0M;
            this._spazioQuadri = 0M;
            this._listaSimboliTemplate = new List<SimboliTemplate>();
            this._printTrainName = false;
        }

        /// <summary>
        /// Loads the ids of the tables to print for this fascicle's Id, Version and GraphicVersion.
        /// LoadTableGroups must be set before this call because it is passed to the query. The
        /// cursor is rewound, so any walk already in progress starts over.
        /// </summary>
        public void Fill(DataAccessManager dam)
        {
            this._currentTableIndex = 0;
            this._tableListId.Clear();
            GatewayResult tablesListId = new FascicleGateway(dam).GetTablesListId(base.Id, this._version, this._graphVersion, this._loadGroups);
            // Sorting happens in memory: first by TABLENUMBER with NaturalSortComparer, then by
            // DIRDESCRIPTION. Records with the same number keep their direction order. The sorted
            // records are wrapped in a new GatewayResult so that FillList reads them in this
            // order.
            List<DataRecord> list = tablesListId.GetRecords()
                .OrderBy(x => (string)x["TABLENUMBER"], new NaturalSortComparer<string>())
                .ThenBy(x => (string)x["DIRDESCRIPTION"])
                .ToList<DataRecord>();
            EntityHelper.FillList<decimal>(this._tableListId, new GatewayResult(list), "IDTABLE");
            // The same variable is reused for the symbol query. The symbol list is cleared first,
            // so calling Fill again replaces the symbols instead of appending to them.
            tablesListId = new SymbolSectionFasicleGateway(dam).GetLocalitySymbolsToPrint(base.Id, this._version, this._graphVersion);
            this._localitySymbols.Clear();
            EntityHelper.FillList<Simbolo>(this._localitySymbols, tablesListId);
        }

        /// <summary>
        /// The data access manager is not used. Values come only from the given parameter result
        /// through EntityHelper.FillParams.
        /// </summary>
        public void Fill(DataAccessManager dam, GatewayResult parameters)
        {
            EntityHelper.FillParams(this, parameters);
        }

        /// <summary>
        /// Copies the fascicle's table number, title and row styles onto a table, but only when
        /// Type matches neither AV nor TLN, ignoring case. Tables of those two types keep the
        /// styles they were loaded with.
        /// </summary>
        private void FillTableExceptions(Quadro table)
        {
            if (!this.IsType(FASCICLE_TYPE_AV) && !this.IsType(FASCICLE_TYPE_TLN))
            {
                table.NumberColor = this.TableNumberColor;
                table.NumberFont = this.TableNumberFont;
                table.OddRowColor = this.TableOddRowColor;
                table.EvenRowColor = this.TableEvenRowColor;
                table.TitleColor = this.TableTitleColor;
                table.TitleFont = this.TableTitleFont;
            }
        }

        /// <summary>
        /// The config value is parsed with the current culture. The extra space methods below use
        /// the invariant culture, so a value with a decimal point can parse differently here. The
        /// ColumnMaximumWidth property is a separate field and is not read.
        /// </summary>
        public float GetColumnMaximumWidth()
        {
            return float.Parse(this.GetConfigurationSetting("ColumnMaximumWidth", 12f));
        }

        public float GetColumnMinimumWidth()
        {
            return float.Parse(this.GetConfigurationSetting("ColumnMinimumWidth", 9f));
        }

        /// <summary>
        /// Returns the AV setting, 50 by default, when IsAVType is true. Any other type gets the
        /// default setting, 60 by default.
        /// </summary>
        public float GetColumnsExtraSpace()
        {
            if (this.IsAVType)
            {
                return float.Parse(this.GetConfigurationSetting("ColumnsExtraSpaceAV", 50f), System.Globalization.CultureInfo.InvariantCulture);
            }
            return float.Parse(this.GetConfigurationSetting("ColumnsExtraSpaceDefault", 60f), System.Globalization.CultureInfo.InvariantCulture);
        }

        public float GetExtraSpace()
        {
            if (this.IsAVType)
            {
                return float.Parse(this.GetConfigurationSetting("ExtraSpaceAV", 15f), System.Globalization.CultureInfo.InvariantCulture);
            }
            return float.Parse(this.GetConfigurationSetting("ExtraSpaceDefault", 10f), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the table whose id sits under the cursor and applies the fascicle style overrides.
        /// The cursor moves before the lookup, so an id with no record makes this return false, yet
        /// the next call goes on to the following id. False also means every id has been read.
        /// </summary>
        public bool GetNexTable(DataAccessManager dam, out Quadro table, decimal graphicVersion)
        {
            table = null;
            if (this._currentTableIndex < this._tableListId.Count)
            {
                GatewayResult records = new TableGateway(dam).GetById(new decimal[] { this._tableListId[this._currentTableIndex++] });
                if (records.MoveNext())
                {
                    table = EntityHelper.FillSingleEntity<Quadro>(records, dam, graphicVersion);
                    this.FillTableExceptions(table);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Like the overload above, but also returns the raw records of the lookup. Those records
        /// are read before MoveNext, so records can be non-null even when the method returns false.
        /// </summary>
        public bool GetNexTable(DataAccessManager dam, out Quadro table, out List<DataRecord> records, decimal graphicVersion)
        {
            table = null;
            records = null;
            if (this._currentTableIndex < this._tableListId.Count)
            {
                GatewayResult result = new TableGateway(dam).GetById(new decimal[] { this._tableListId[this._currentTableIndex++] });
                records = result.GetRecords();
                if (result.MoveNext())
                {
                    table = EntityHelper.FillSingleEntity<Quadro>(result, dam, graphicVersion);
                    this.FillTableExceptions(table);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the table under the cursor without moving it, so the next GetNexTable returns the
        /// same table. It fills the table without parameters or a graphic version and skips the
        /// style overrides.
        /// </summary>
        public bool GetNexTableWithoutIncrementCursor(DataAccessManager dam, out Quadro table)
        {
            table = null;
            if (this._currentTableIndex < this._tableListId.Count)
            {
                GatewayResult result = new TableGateway(dam).GetById(new decimal[] { this._tableListId[this._currentTableIndex] });
                if (result.MoveNext())
                {
                    table = EntityHelper.FillSingleEntityWithoutParams<Quadro>(result);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With UseManualRenderer, the library name is read from the database once and then cached
        /// in _rendererLibrary. Otherwise it comes from the config key "FascicleLayout-" plus Type,
        /// so a TLN fascicle reads "FascicleLayout-TLN", falling back to "FascicleRenderer.dll".
        /// The config branch never uses dam, which is why the RendererLibrary getter can pass null
        /// here.
        /// </summary>
        public string GetRendererLibrary(DataAccessManager dam)
        {
            if (this.UseManualRenderer)
            {
                if (this._rendererLibrary == null)
                {
                    this.RefreshRendererLibrary(dam);
                }
                return this._rendererLibrary;
            }
            string name = string.Format("FascicleLayout-{0}", this.Type);
            return this.GetConfigurationSetting(name, "FascicleRenderer.dll");
        }

        /// <summary>
        /// Returns the stored list itself, so changes made by a caller are seen by this object.
        /// </summary>
        public List<Quadro> GetTables()
        {
            return this._tables;
        }

        public bool IsAVType
        {
            get
            {
                return (this.Type == FASCICLE_TYPE_AV);
            }
        }

        /// <summary>
        /// Checks each invalid file name character in turn and reports the first one found. It then
        /// requires both placeholders. For example, "%TNUM%-%TDIR%" passes, while "%TNUM%" alone
        /// fails with the placeholder message. format must not be null, because Contains is called
        /// on it.
        /// </summary>
        public bool ISPDFTableNameFormatValid(string format, out string error)
        {
            error = string.Empty;
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            for (int i = 0; i < invalidFileNameChars.Length; i++)
            {
                if (format.Contains(invalidFileNameChars[i].ToString()))
                {
                    error = string.Format("Un nome di file non può contenere il seguente carattere {0}", invalidFileNameChars[i]);
                    return false;
                }
            }
            if (!format.Contains(TABLE_NUM_PDF_FORMAT) || !format.Contains(TABLE_DIR_PDF_FORMAT))
            {
                error = string.Format("Il formato deve contenere le seguenti stringhe: \n\n{0}: Numero Quadro \n\n{1}: Direzione Quadro", TABLE_NUM_PDF_FORMAT, TABLE_DIR_PDF_FORMAT);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares after ToLower on both sides. Type must not be null; the constructor starts it
        /// as an empty string.
        /// </summary>
        public bool IsType(string type)
        {
            return this.Type.ToLower().Equals(type.ToLower());
        }

        /// <summary>
        /// Walks the public properties of the runtime type, so properties declared in subclasses
        /// are included. Each Font value is replaced by FontManager's font of the same style. Each
        /// Simbolo property gets its Font replaced and is then written back. Symbols in
        /// List&lt;Simbolo&gt; properties such as LocalitySymbols are changed in place, since that
        /// property has no setter. Any Font or symbol font met on the way must be non-null.
        /// </summary>
        public void NormalizeFonts()
        {
            Font font = new Font("Arial", 1f);
            Simbolo simbolo = new Simbolo();
            Type type = base.GetType();
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo info in properties)
            {
                if (info.PropertyType.Equals(typeof(Font)))
                {
                    font = (Font)info.GetValue(this, null);
                    font = FontManager.Instance.GetFont(font, font.Style);
                    info.SetValue(this, font, null);
                }
                else if (info.PropertyType.Equals(typeof(Simbolo)))
                {
                    simbolo = (Simbolo)info.GetValue(this, null);
                    simbolo.Font = FontManager.Instance.GetFont(simbolo.Font, simbolo.Font.Style);
                    info.SetValue(this, simbolo, null);
                }
                else if (info.PropertyType.Equals(typeof(List<Simbolo>)))
                {
                    List<Simbolo> list = (List<Simbolo>)info.GetValue(this, null);
                    foreach (Simbolo simbolo2 in list)
                    {
                        simbolo2.Font = FontManager.Instance.GetFont(simbolo2.Font, simbolo2.Font.Style);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the renderer row for Id, Version and GraphicVersion and caches its LIBRARY
        /// value. When no row exists it caches "FascicleRenderer.dll", so later calls to
        /// GetRendererLibrary stop querying.
        /// </summary>
        public void RefreshRendererLibrary(DataAccessManager dam)
        {
            GatewayResult num = new RendererGateway(dam).GetById(base.Id, this.Version, this.GraphicVersion);
            if (num.MoveNext())
            {
                this._rendererLibrary = (string)num.GetData("LIBRARY");
            }
            else
            {
                this._rendererLibrary = "FascicleRenderer.dll";
            }
        }

        /// <summary>
        /// Rewinds the cursor without reloading ids. The same ordered list can then be walked
        /// again, for example after a first pass that only measured tables.
        /// </summary>
        public void Reset()
        {
            this._currentTableIndex = 0;
        }

        public void SetTables(List<Quadro> tables)
        {
            this._tables = tables;
        }

        /// <summary>
        /// The gateway must be a FascicleGateway, or the cast throws InvalidCastException.
        /// </summary>
        public override void Refresh(ParameterBaseGateway gateway, decimal graphicVersion)
        {
            GatewayResult result = ((FascicleGateway)gateway).GetById(base.Id, graphicVersion);
            this.RefreshObjectInternal(gateway, result, graphicVersion);
        }

        /// <summary>
        /// Shows Name, the start and end months with two-digit years in the current culture, and
        /// both version numbers.
        /// </summary>
        public override string ToString()
        {
            return this.Name + " (" + string.Format("{0:MMMM yy}", this.StartDate) + " - " + string.Format("{0:MMMM yy}", this.EndDate) + "), vers. " + this.Version.ToString() + ", graph vers. " + this.GraphicVersion.ToString();
        }

        public bool ShowCrossHair
        {
            get
            {
                return this._showCrossHair;
            }
            set
            {
                this._showCrossHair = value;
            }
        }

        [GraphicParameter, BoolMappingProperty("SHOWLOCSYMBOLS", MappingLevel.Parameter)]
        public bool ShowLocalitySymbols
        {
            get
            {
                return this._showLocSymbols;
            }
            set
            {
                this._showLocSymbols = value;
            }
        }

        /// <summary>
        /// In manual mode this getter never queries the database. It returns the cached name or
        /// "FascicleRenderer.dll", and a name loaded later through GetRendererLibrary is cached in
        /// the same field. Outside manual mode it returns the config-based name and ignores the
        /// stored field.
        /// </summary>
        [MappingProperty("LIBRARY")]
        public string RendererLibrary
        {
            get
            {
                if (this.UseManualRenderer)
                {
                    if (this._rendererLibrary == null)
                    {
                        return "FascicleRenderer.dll";
                    }
                    return this._rendererLibrary;
                }
                return this.GetRendererLibrary(null);
            }
            set
            {
                this._rendererLibrary = value;
            }
        }

        /// <summary>
        /// Read from configuration on every access. bool.Parse throws if the setting is anything
        /// other than true or false, ignoring case.
        /// </summary>
        public bool UseManualRenderer
        {
            get
            {
                return bool.Parse(this.GetConfigurationSetting("UseManualRenderer", "false"));
            }
        }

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

        [GraphicParameter, MappingParameterProperty("ShowOrigin")]
        public bool ShowOrigin
        {
            get
            {
                return this._showOrigin;
            }
            set
            {
                this._showOrigin = value;
            }
        }

        [GraphicParameter("TableStyle"), ColorMappingProperty("AllTableFontColor")]
        public Color AllTableFontColor
        {
            get
            {
                // A fully transparent stored colour is turned opaque with the same RGB and written
                // back. For example, stored ARGB (0, 10, 20, 30) reads as (255, 10, 20, 30).
                if (this._allTableFontColor.A == 0)
                {
                    this._allTableFontColor = Color.FromArgb(0xff, this._allTableFontColor.R, this._allTableFontColor.G, this._allTableFontColor.B);
                }
                return this._allTableFontColor;
            }
            set
            {
                this._allTableFontColor = value;
            }
        }

        [GraphicParameter("TableStyle"), FontMappingProperty("AllTableFontType", "AllTableFontSize", "AllTableFontStyle")]
        public Font AllTableFont
        {
            get
            {
                return this._allTableFont;
            }
            set
            {
                this._allTableFont = value;
            }
        }

        /// <summary>
        /// Built from Width and Height each time it is read, so it has no backing field to keep in
        /// step.
        /// </summary>
        public SizeF Size
        {
            get
            {
                return new SizeF(this.Width, this.Height);
            }
        }

        public float Height
        {
            get
            {
                return this._height;
            }
            set
            {
                this._height = value;
            }
        }

        [MappingParameterProperty("TableDirectionSize"), GraphicParameter]
        public float TableDirectionSize
        {
            get
            {
                return this._tableDirectionSize;
            }
            set
            {
                this._tableDirectionSize = value;
            }
        }

        [GraphicParameter, BoolMappingProperty("ShowCompany", MappingLevel.Parameter)]
        public bool ShowCompany
        {
            get
            {
                return this._showCompany;
            }
            set
            {
                this._showCompany = value;
            }
        }

        /// <summary>
        /// Whenever PrintCrocini is false this reads as zero and overwrites the stored value. Set
        /// PrintCrocini to true before setting the offsets if they must survive a read.
        /// </summary>
        public float XSup
        {
            get
            {
                if (!this.PrintCrocini)
                {
                    this._xSup = 0f;
                }
                return this._xSup;
            }
            set
            {
                this._xSup = value;
            }
        }

        public float XInf
        {
            get
            {
                if (!this.PrintCrocini)
                {
                    this._xInf = 0f;
                }
                return this._xInf;
            }
            set
            {
                this._xInf = value;
            }
        }

        public float YUteSup
        {
            get
            {
                if (!this.PrintCrocini)
                {
                    this._yUteSup = 0f;
                }
                return this._yUteSup;
            }
            set
            {
                this._yUteSup = value;
            }
        }

        public float XUteSup
        {
            get
            {
                if (!this.PrintCrocini)
                {
                    this._xUteSup = 0f;
                }
                return this._xUteSup;
            }
            set
            {
                this._xUteSup = value;
            }
        }

        [GraphicParameter("TableStyle"), MappingParameterProperty("MergeLocalityNumber")]
        public int MergeLocalityNumber
        {
            get
            {
                return this._mergeLocalityNumber;
            }
            set
            {
                this._mergeLocalityNumber = value;
            }
        }

        [MappingParameterProperty("CompressionMaxTrain"), GraphicParameter("TableStyle")]
        public int CompressionMaxTrain
        {
            get
            {
                return this._compressionMaxTrain;
            }
            set
            {
                this._compressionMaxTrain = value;
            }
        }

        public float YUteInf
        {
            get
            {
                if (!this.PrintCrocini)
                {
                    this._yUteInf = 0f;
                }
                return this._yUteInf;
            }
            set
            {
                this._yUteInf = value;
            }
        }

        /// <summary>
        /// Used with Id and Version as a key in Fill, RefreshRendererLibrary and UniqueID. Changing
        /// it changes which tables, symbols and renderer row are loaded.
        /// </summary>
        [MappingProperty("GRAPHIC_VERSION")]
        public decimal GraphicVersion
        {
            get
            {
                return this._graphVersion;
            }
            set
            {
                this._graphVersion = value;
            }
        }

        /// <summary>
        /// Only read by Fill, where it is passed to the table id query.
        /// </summary>
        public bool LoadTableGroups
        {
            get
            {
                return this._loadGroups;
            }
            set
            {
                this._loadGroups = value;
            }
        }

        [MappingProperty("IDFASCICLE")]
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

        [GraphicParameter, MappingParameterProperty("UseCompression")]
        public bool EnableCompressFormat
        {
            get
            {
                return this._enableCompressFormat;
            }
            set
            {
                this._enableCompressFormat = value;
            }
        }

        [GraphicParameter, MappingParameterProperty("ShowDirectionArrow")]
        public bool ShowDirection
        {
            get
            {
                return this._showDirection;
            }
            set
            {
                this._showDirection = value;
            }
        }

        [GraphicParameter, MappingParameterProperty("NoteFontSize")]
        public float NoteFontSize
        {
            get
            {
                return this._noteFontSize;
            }
            set
            {
                this._noteFontSize = value;
            }
        }

        /// <summary>
        /// Stored separately from GetColumnMinimumWidth, which reads configuration instead, and
        /// defaults to zero.
        /// </summary>
        [MappingParameterProperty("ColumnMinimumWidth"), GraphicParameter("TableStyle")]
        public float ColumnMinimumWidth
        {
            get
            {
                return this._columnMinimumWidth;
            }
            set
            {
                this._columnMinimumWidth = value;
            }
        }

        [MappingParameterProperty("ColumnMaximumWidth"), GraphicParameter("TableStyle")]
        public float ColumnMaximumWidth
        {
            get
            {
                return this._columnMaximumWidth;
            }
            set
            {
                this._columnMaximumWidth = value;
            }
        }

        [MappingParameterProperty("LocalityColumnSize"), GraphicParameter]
        public float LocalityColumnSize
        {
            get
            {
                return this._localitySize;
            }
            set
            {
                this._localitySize = value;
            }
        }

        [MappingParameterProperty("LocalityCompressedColumnSize"), GraphicParameter]
        public float LocalityCompressedColumnSize
        {
            get
            {
                return this._localityCompressedSize;
            }
            set
            {
                this._localityCompressedSize = value;
            }
        }

        [ImageMappingProperty("PARAM", "PageLeftLogo", "PARAMBLOB", MappingLevel.Parameter), GraphicParameter("IMAGE")]
        public Image PageLeftLogo
        {
            get
            {
                return this._pageLeftLogo;
            }
            set
            {
                this._pageLeftLogo = value;
            }
        }

        [MappingParameterProperty("BoldTime"), GraphicParameter]
        public bool BoldTime
        {
            get
            {
                return this._boldTime;
            }
            set
            {
                this._boldTime = value;
            }
        }

        [EnumMappingProperty("LocalityColumnSizeMode", typeof(LocalityColumnSizeMode), MappingLevel.Parameter), GraphicParameter]
        public LocalityColumnSizeMode LocalityColumnSizeMode
        {
            get
            {
                return this._localitySizeMode;
            }
            set
            {
                this._localitySizeMode = value;
            }
        }

        /// <summary>
        /// Defaults to 10 in the constructor. PrintCrossHair starts false, so the first read
        /// returns 0 and wipes that default unless PrintCrossHair was set to true first.
        /// </summary>
        public float Abundance
        {
            get
            {
                if (!this.PrintCrossHair)
                {
                    this._abundance = 0f;
                }
                return this._abundance;
            }
            set
            {
                this._abundance = value;
            }
        }

        /// <summary>
        /// Follows the same rule as Abundance: it reads as zero and is cleared while PrintCrossHair
        /// is false.
        /// </summary>
        public float AbundanceHorizontal
        {
            get
            {
                if (!this.PrintCrossHair)
                {
                    this._abundanceHorizontal = 0f;
                }
                return this._abundanceHorizontal;
            }
            set
            {
                this._abundanceHorizontal = value;
            }
        }

        /// <summary>
        /// Has no setter. Fill refills this same list instance, so references held by callers stay
        /// current.
        /// </summary>
        public List<Simbolo> LocalitySymbols
        {
            get
            {
                return this._localitySymbols;
            }
        }

        public System.Drawing.Printing.Margins FascicleMargins
        {
            get
            {
                return this._margins;
            }
            set
            {
                this._margins = value;
            }
        }

        public float Width
        {
            get
            {
                return this._width;
            }
            set
            {
                this._width = value;
            }
        }

        [GraphicParameter, BoolMappingProperty("PRINTTRAINNAME", MappingLevel.Parameter)]
        public bool PrintTrainName
        {
            get
            {
                return this._printTrainName;
            }
            set
            {
                this._printTrainName = value;
            }
        }

        [GraphicParameter, BoolMappingProperty("FadeBandColor", MappingLevel.Parameter)]
        public bool FadeBandColor
        {
            get
            {
                return this._fadeBandColor;
            }
            set
            {
                this._fadeBandColor = value;
            }
        }

        [GraphicParameter("IMAGE"), ImageMappingProperty("PARAM", "PageRightLogo", "PARAMBLOB", MappingLevel.Parameter)]
        public Image PageRightLogo
        {
            get
            {
                return this._pageRightLogo;
            }
            set
            {
                this._pageRightLogo = value;
            }
        }

        [GraphicParameter, FontMappingProperty("TableNumberFontType", "TableNumberFontSize", "TableNumberFontStyle")]
        public Font TableNumberFont
        {
            get
            {
                return this._tableNumberFont;
            }
            set
            {
                this._tableNumberFont = value;
            }
        }

        [GraphicParameter, ColorMappingProperty("TableNumberColor")]
        public Color TableNumberColor
        {
            get
            {
                return this._tableNumberColor;
            }
            set
            {
                this._tableNumberColor = value;
            }
        }

        [FontMappingProperty("TableTitleFontType", "TableTitleFontSize", "TableTitleFontStyle"), GraphicParameter]
        public Font TableTitleFont
        {
            get
            {
                return this._tableTitleFont;
            }
            set
            {
                this._tableTitleFont = value;
            }
        }

        [GraphicParameter, ColorMappingProperty("TableTitleColor")]
        public Color TableTitleColor
        {
            get
            {
                return this._tableTitleColor;
            }
            set
            {
                this._tableTitleColor = value;
            }
        }

        [GraphicParameter, ColorMappingProperty("TableEvenRowColor")]
        public Color TableEvenRowColor
        {
            get
            {
                return this._tableEvenRowColor;
            }
            set
            {
                this._tableEvenRowColor = value;
            }
        }

        [ColorMappingProperty("TableOddRowColor"), GraphicParameter]
        public Color TableOddRowColor
        {
            get
            {
                return this._tableOddRowColor;
            }
            set
            {
                this._tableOddRowColor = value;
            }
        }

        /// <summary>
        /// Part of the key passed to the gateways and part of the UniqueID hash.
        /// </summary>
        [MappingProperty("VERSION")]
        public decimal Version
        {
            get
            {
                return this._version;
            }
            set
            {
                this._version = value;
            }
        }

        [MappingParameterProperty("NoteTimeFontSize"), GraphicParameter]
        public float NoteTimeFontSize
        {
            get
            {
                return this._noteTimeFontSize;
            }
            set
            {
                this._noteTimeFontSize = value;
            }
        }

        [MappingParameterProperty("Binding")]
        public int BindingDimension
        {
            get
            {
                return this._binding;
            }
            set
            {
                this._binding = value;
            }
        }

        public List<SimboliTemplate> ListaSimboliTemplate
        {
            get
            {
                return this._listaSimboliTemplate;
            }
            set
            {
                this._listaSimboliTemplate = value;
            }
        }

        [MappingProperty("STARTDATE")]
        public DateTime StartDate
        {
            get
            {
                return this._startDate;
            }
            set
            {
                this._startDate = value;
            }
        }

        /// <summary>
        /// Day without a leading zero, full month name in the current culture, and four-digit year.
        /// </summary>
        public string StartDateExtended
        {
            get
            {
                return string.Format("{0} {1} {2}", this.StartDate.Day, this.StartDate.ToString("MMMM"), this.StartDate.Year);
            }
        }

        public float XUteInf
        {
            get
            {
                if (!this.PrintCrocini)
                {
                    this._xUteInf = 0f;
                }
                return this._xUteInf;
            }
            set
            {
                this._xUteInf = value;
            }
        }

        /// <summary>
        /// Defaults to zero. It has no mapping attribute, so it is not among the attribute-mapped
        /// values.
        /// </summary>
        public decimal SpazioGriglie
        {
            get
            {
                return this._spazioGriglie;
            }
            set
            {
                this._spazioGriglie = value;
            }
        }

        public decimal SpazioQuadri
        {
            get
            {
                return this._spazioQuadri;
            }
            set
            {
                this._spazioQuadri = value;
            }
        }

        public string SpazioTipo
        {
            get
            {
                return this._spazioTipo;
            }
            set
            {
                this._spazioTipo = value;
            }
        }

        [MappingParameterProperty("FirstPageNumber"), GraphicParameter]
        public int FirstPageNumber
        {
            get
            {
                return this._firstPageNumber;
            }
            set
            {
                this._firstPageNumber = value;
            }
        }

        [GraphicParameter, EnumMappingProperty("PageNumberType", typeof(PageNumberType), MappingLevel.Parameter)]
        public PageNumberType PageNumberType
        {
            get
            {
                return this._pageNumberType;
            }
            set
            {
                this._pageNumberType = value;
            }
        }

        [EnumMappingProperty("PageNumberAlign", typeof(PageNumberAlignment), MappingLevel.Parameter)]
        public PageNumberAlignment PageNumberAlignment
        {
            get
            {
                return this._pageNumberAlignment;
            }
            set
            {
                this._pageNumberAlignment = value;
            }
        }

        [ColorMappingProperty("PageNumberFontColor"), GraphicParameter]
        public Color PageNumberColor
        {
            get
            {
                return this._pageNumberColor;
            }
            set
            {
                this._pageNumberColor = value;
            }
        }

        [GraphicParameter, FontMappingProperty("PageNumberFontType", "PageNumberFontSize", "PageNumberFontStyle")]
        public Font PageNumberFont
        {
            get
            {
                return this._pageNumberFont;
            }
            set
            {
                this._pageNumberFont = value;
            }
        }

        [BoolMappingProperty("ARCHIVE", MappingLevel.Table)]
        public bool Archive
        {
            get
            {
                return this._archive;
            }
            set
            {
                this._archive = value;
            }
        }

        /// <summary>
        /// True for every type except AV, whatever was set. Only an AV fascicle reads the stored
        /// flag.
        /// </summary>
        [GraphicParameter, BoolMappingProperty("PrintTitleBand", MappingLevel.Parameter)]
        public bool PrintTitleBand
        {
            get
            {
                return (this._printTitleBand || !this.IsAVType);
            }
            set
            {
                this._printTitleBand = value;
            }
        }

        public Orientation Orientation
        {
            get
            {
                return this._orientation;
            }
            set
            {
                this._orientation = value;
            }
        }

        public bool PrintCrossHair
        {
            get
            {
                return this._printCrossHair;
            }
            set
            {
                this._printCrossHair = value;
            }
        }

        [GraphicParameter, MappingParameterProperty("HasPageNumbers")]
        public bool ShowPageNumber
        {
            get
            {
                return this._showPageNumber;
            }
            set
            {
                this._showPageNumber = value;
            }
        }

        [MappingParameterProperty("BindingPosition")]
        public BindingPosition BindingPosition
        {
            get
            {
                return this._bindingPosition;
            }
            set
            {
                this._bindingPosition = value;
            }
        }

        public bool PrintCrocini
        {
            get
            {
                return this._printCrocini;
            }
            set
            {
                this._printCrocini = value;
            }
        }

        /// <summary>
        /// Drives IsType, IsAVType, FillTableExceptions, the extra space choices, the renderer
        /// config key and PrintTitleBand, so changing it changes all of them.
        /// </summary>
        [MappingProperty("TYPEDESCR")]
        public string Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        [MappingProperty("ENDDATE")]
        public DateTime EndDate
        {
            get
            {
                return this._endDate;
            }
            set
            {
                this._endDate = value;
            }
        }

        public string EndDateExtended
        {
            get
            {
                return string.Format("{0} {1} {2}", this.EndDate.Day, this.EndDate.ToString("MMMM"), this.EndDate.Year);
            }
        }

        public float OriginWidth
        {
            get
            {
                return this._originWidth;
            }
            set
            {
                this._originWidth = value;
            }
        }

        [GraphicParameter, BoolMappingProperty("SHOWKM", MappingLevel.Parameter)]
        public bool ShowKm
        {
            get
            {
                return this._showKm;
            }
            set
            {
                this._showKm = value;
            }
        }

        public float OriginHeight
        {
            get
            {
                return this._originHeight;
            }
            set
            {
                this._originHeight = value;
            }
        }

        [GraphicParameter, MappingParameterProperty("ShowDestination")]
        public bool ShowDestination
        {
            get
            {
                return this._showDestination;
            }
            set
            {
                this._showDestination = value;
            }
        }

        [MappingParameterProperty("PDFTABLENAMEFORMAT"), GraphicParameter]
        public string PDFTableNameFormat
        {
            get
            {
                return this._pdfTableNameFormat;
            }
            set
            {
                this._pdfTableNameFormat = value;
            }
        }

        [MappingProperty("NAME")]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Returns the live id list that the cursor walks. Changing it while a walk is in progress
        /// shifts what later GetNexTable calls return.
        /// </summary>
        public List<decimal> TablesId
        {
            get
            {
                return this._tableListId;
            }
        }

        public float YInf
        {
            get
            {
                if (!this.PrintCrocini)
                {
                    this._yInf = 0f;
                }
                return this._yInf;
            }
            set
            {
                this._yInf = value;
            }
        }

        public float YSup
        {
            get
            {
                if (!this.PrintCrocini)
                {
                    this._ySup = 0f;
                }
                return this._ySup;
            }
            set
            {
                this._ySup = value;
            }
        }

        /// <summary>
        /// Month names and two-digit years in the current culture. This text also goes into
        /// UniqueID.
        /// </summary>
        public string ValidityPeriod
        {
            get
            {
                return (this.StartDate.ToString("MMMM yy") + " - " + this.EndDate.ToString("MMMM yy"));
            }
        }

        /// <summary>
        /// MD5 of Name, ValidityPeriod, Version and GraphicVersion joined with no separator. The
        /// joined text follows the current culture's month names and number format, so the hash
        /// does too.
        /// </summary>
        public string UniqueID
        {
            get
            {
                return Entity.MD5GenerateHash(string.Concat(new object[] { this.Name, this.ValidityPeriod, this.Version, this.GraphicVersion }));
            }
        }
    }
}
