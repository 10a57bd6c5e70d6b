/*
 * Describes one timetable table: its trains, localities and notes, plus the flags, fonts, colours
 * and logos used to print it, each tied to a database column or parameter by an attribute on its
 * property. A new instance starts with fixed defaults. One of the Fill overloads then loads the
 * three lists, either by querying TableGateway with this table's Id or by taking results already
 * fetched, and Update writes the table flags and the parameter list back through that gateway.
 * Several members read Session.Instance.CurrentFascicle, so a current fascicle must be set before
 * some fonts are assigned, PDF names are built or data is loaded. The nested comparer orders
 * tables by number, comparing digit runs as integers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using Velberel.Utils.Fonts;
using Velberel.Data;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Data.Serialization;
using Velberel.TrainTable.Model.Context;
using Velberel.TrainTable.Model.Mapper;
using Velberel.TrainTable.Model.Activators;
using Velberel.TrainTable.Model.Activators.Attributes;
using Velberel.TrainTable.Model.Attributes;

namespace Velberel.TrainTable.Model
{
    /// <summary>
    /// Rappresenta un quadro orario. E' la tabella dove vengono disposti 
    /// in verticale i treni e, in orizzontale, le stazioni di origine, 
    /// intermedie e di arrivo.
    /// E' presente in file Fascicolo.Tavola e vine stampato anche in file MultiTavola.
    /// </summary>
    [Serializable]
    [ActivatorClass(typeof(TableActivator))]
    public class Quadro : Entity
    {
        #region Indici per MultiTavola
        /// <summary>
        /// Utilizzato per ordinare le tavole nella multitavola
        /// </summary>
        public class NaturalTableComparer<T>: IComparer<Quadro>, IDisposable
        {
            /// <summary>
            /// Cache from each number string, keyed as given before spaces are removed, to its
            /// split parts, so a sort splits each distinct number only once per comparer instance;
            /// entries are never removed before Dispose.
            /// </summary>
            private Dictionary<string, string[]> table = new Dictionary<string, string[]>();

            /// <summary>
            /// Natural order on Number: "2" splits into "", "2", "" and "10" into "", "10", ""; the
            /// first parts match, then 2 and 10 compare as integers, so "2" sorts before "10" where
            /// a plain string compare would put "10" first. The method is implemented explicitly,
            /// so it is reached only through an IComparer&lt;Quadro&gt; reference such as
            /// List.Sort. A null Number on one side only throws, since Replace and the dictionary
            /// lookup need a string.
            /// </summary>
            int IComparer<Quadro>.Compare(Quadro tx, Quadro ty)
            {
                string x = tx.Number;
                string y = ty.Number;

                // With the same number, tables are told apart by direction string, "A" for Going
                // and "R" for anything else, so the going table sorts before its return.
                if (x == y)
                    return string.Compare(tx.TableDirectionString, ty.TableDirectionString); ;
                
                string[] x1, y1;

                if (!table.TryGetValue(x, out x1))
                {
                    // Regex.Split with a capturing group keeps the digit runs in the output, so
                    // text and numbers alternate: "12B" gives "", "12", "B". Spaces are dropped
                    // first, so "1 2" and "12" give the same parts and compare as 0 even though
                    // the strings differ, and their direction is never checked.
                    x1 = System.Text.RegularExpressions.Regex.Split(x.Replace(" ", ""), "([0-9]+)");
                    table.Add(x, x1);
                }

                if (!table.TryGetValue(y, out y1))
                {
                    y1 = System.Text.RegularExpressions.Regex.Split(y.Replace(" ", ""), "([0-9]+)");
                    table.Add(y, y1);
                }

                // Walks the parts up to the shorter array; the first differing pair decides the
                // order.
                for (int i = 0; i < x1.Length && i < y1.Length; i++)
                {
                    if (x1[i] != y1[i])
                        return PartCompare(x1[i], y1[i]);
                }
                // When all shared parts are equal, the number with more parts sorts first: "A"
                // gives one part and "A1" gives three, so "A1" comes before "A".
                if (y1.Length > x1.Length)
                    return 1;
                else if (x1.Length > y1.Length)
                    return -1;
                else
                    return 0;
            }
            /// <summary>
            /// Compares two parts as integers only when both parse; otherwise it falls back to the
            /// culture-sensitive string.CompareTo. A digit run too long for int fails TryParse and
            /// is compared as text, so "100000000000" sorts before "2" because '1' precedes '2'.
            /// </summary>
            private static int PartCompare(string left, string right)
            {
                int x, y;
                if (!int.TryParse(left, out x))
                    return left.CompareTo(right);

                if (!int.TryParse(right, out y))
                    return left.CompareTo(right);

                return x.CompareTo(y);
            }

            /// <summary>
            /// Clears and releases the cache; any Compare call after this throws
            /// NullReferenceException, so dispose only once sorting is finished.
            /// </summary>
            public void Dispose()
            {
                table.Clear();
                table = null;
            }
        }
        #endregion
        // Treni che circolano in questo quadro (servono per le tacche)
        private List<TrenoQuadro> _trainTableList;
        // Località che circolano in questo quadro (servono per le linee)
        private List<TrenoLocalita> _localityList;
        // Note inserite in questo quadro
        private List<Note> _noteList;

        // Indica il nome del quadro nel fascicolo (es Quadro 1)
        private string _name;

        // Indica il nome col cui è stampato il quadro (es 1)
        private string _printName;

        // Indica il numero del quadro (es Quadro A)
        private string _number;

        // Indica il numero col cui è stampato il quadro (es A)
        private string _printTableNumber;

        // Chilometro di progressiva. Serve per ordinare le tabelle e arrotondare
        // a 5 o 10 dopo la virgola il valore.
        private decimal _incremental;

        // Indica se il quadro è da sinistra a destra, o da destra a sinistra
        private TableDirection _tableDirection;
        

        // Descrivono i parametri grafici che si riferiscono al titolo del quadro
        private Simbolo _tableDirectionSymbol;
        private Simbolo _tableSymbol;

        // Visualizza il chilometraggio delle località nella parte alta del quadro
        private bool _showKm;

        // Visualizza le stazioni di partenza
        private bool _showOrigin;

        // Visualizza le stazioni di destinazione
        private bool _showDestination;

        // Visualizza i simboli des localita'
        private bool _showLocalitySymbols;

        // Nota sopra, sotto o su entrambi i lati del driagramma.
        private Alignment _notePosition;

        // Data di esportazione - viene sempre riportata
        private DateTime? _exportDate;

        // Parametri grafici
        private Font _titleFont;
        /// <summary>
        /// Colours and fonts from here to the destination group back the print properties below;
        /// each is read and written under the column or parameter name on its property's mapping
        /// attribute.
        /// </summary>
        private Color _titleColor;
        private Color _titleBgColor;
        private Font _numberFont;
        private Color _numberColor;
        private Color _backgroundColor;
        private Color _backColor;
        private Color _trainHeaderBackground;
        private Color _trainColumnBackground;
        private bool _showCompany;
        private Color _companyFontColor;
        private Font _companyFont;
        private Color _kmFontColor;
        private Font _kmFont;

        private Color _originBackground;
        private Color _originFontColor;
        private Font _originFont;
        private Alignment _originAlignment;

        private Color _destinationBackground;
        private Color _destinationFontColor;
        private Font _destinationFont;
        private Alignment _destinationAlignment;
        /// <summary>
        /// Saved as the AllowMultiTables parameter; the constructor sets it to true.
        /// </summary>
        private bool _enableMultiTablePage;

        // Indica che la tavola e' di rottura
        private bool _isBreakPage;

        // Codice utente indicato a quadro (come da p2000)
        private string _tableUserCode;

        // Indica se le linee nella tavola vengono gestite in maniera automatica e indicata nel terzo campo del p2000
        private bool _manualTrainSymbolLines;

        // Numero massimo di linee per treno gestite
        private int _maxTrainSymbolLines;

        // Immagine sinistra della tavola
        private Image _pageLeftLogo;

        // Immagine destra della tavola
        private Image _pageRightLogo;

        // Indica se la tavole sono circondate da un banda colorata
        private bool _borderBand;
        /// <summary>
        /// Band width; the constructor sets it to 0.1 even though BorderBand starts false, so
        /// turning the band on later has a width ready.
        /// </summary>
        private float _borderBandSize;

        /// <summary>
        /// Its property carries no mapping attribute, unlike most fields here, and the constructor
        /// does not set it, so it starts false.
        /// </summary>
        private bool _isToPrint;

        // Utilizza o meno della righe colorate al posto delle linee tratteggiate
        private bool _useAlternateRow;

        // Colore di sfondo se utilizza le righe colorate
        private Color _evenRowColor;
        /// <summary>
        /// Used together with _evenRowColor when _useAlternateRow is true; the defaults alternate
        /// white and light gray.
        /// </summary>
        private Color _oddRowColor;

        /// <summary>
        /// The three lists start empty, never null, so a Fill overload can add to them at once. All
        /// fonts come from FontManager in Arial at fixed sizes. Fields not assigned here keep their
        /// type defaults: _showLocalitySymbols and _isToPrint are false, and _exportDate and both
        /// logos are null.
        /// </summary>
        public Quadro()
            : base()
        {
            _trainTableList = new List<TrenoQuadro>();
            _localityList = new List<TrenoLocalita>();
            _noteList = new List<Note>();

            _name = string.Empty;
            _number = string.Empty;

            _incremental = 0;
            _tableDirection = TableDirection.Going;
            _tableDirectionSymbol = new Simbolo(FontManager.Instance.GetFont("Arial", 5, FontStyle.Bold));
            _tableSymbol = new Simbolo(FontManager.Instance.GetFont("Arial", 4.1f, FontStyle.Regular));
            _showKm = true;
            _showOrigin = true;
            _showDestination = true;
            _notePosition = Alignment.Left;

            _titleFont = FontManager.Instance.GetFont("Arial", 3.1f, FontStyle.Bold);
            _titleColor = Color.Black;
            _titleBgColor = Color.LightBlue;

            _numberFont = FontManager.Instance.GetFont("Arial", 4.5f, FontStyle.Bold);            
            _backgroundColor = Color.White;
            _backColor = Color.White;

            _trainHeaderBackground = Color.White;
            _trainColumnBackground = Color.White;

            _showCompany = true;
            _companyFontColor = Color.Black;
            _companyFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);

            _originBackground = Color.White;
            _originFontColor = Color.Black;
            _originFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
            _originAlignment = Alignment.Center;

            _destinationBackground = Color.White;
            _destinationFontColor = Color.Black;
            _destinationFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
            _destinationAlignment = Alignment.Center;

            _enableMultiTablePage = true;

            _useAlternateRow = true;
            _evenRowColor = Color.White;
            _oddRowColor = Color.LightGray;
            _kmFontColor = Color.Black;
            _kmFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
            _numberColor = Color.Black;

            // Default user code; ToString always prints it in brackets, while GetFullDescription
            // leaves it out only when it is null or empty.
            _tableUserCode = "000";

            _printName = string.Empty;
            _printTableNumber = string.Empty;

            _isBreakPage = false;

            _manualTrainSymbolLines = false;
            // Three symbol lines per train unless a MaxTrainSymbolLines parameter is loaded.
            _maxTrainSymbolLines = 3;

            // Non gestito dal client grafico
            _borderBand = false;
            _borderBandSize = 0.1f;
        }

      
        /// <summary>
        /// Mapped to IDTABLE. Every Fill overload that queries the gateway passes this Id, so it
        /// must already hold the table's key before Fill is called.
        /// </summary>
        [MappingProperty("IDTABLE")]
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

        [MappingProperty("TABLENAME")]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        [MappingProperty("PRINTNAME")]
        public string PrintName
        {
            get
            {
                return _printName;
            }
            set
            {
                _printName = value;
            }
        }
       

        [MappingProperty("TABLENUMBER")]
        public string Number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
            }
        }

        [MappingProperty("PRINTNUMBER")]
        public string PrintTableNumber
        {
            get
            {
                return _printTableNumber;
            }
            set
            {
                _printTableNumber = value;
            }
        }

        [MappingProperty("INCREMENTAL")]
        public decimal Incremental
        {
            get
            {
                return _incremental;
            }
            set
            {
                _incremental = value;
            }
        }


        /// <summary>
        /// Read from DIRDESCRIPTION as a TableDirection value; the string helpers below treat only
        /// Going as "A" and every other value as "R".
        /// </summary>
        [EnumMappingProperty("DIRDESCRIPTION", typeof(TableDirection), MappingLevel.Table)]
        public TableDirection TableDirection
        {
            get
            {
                return _tableDirection;
            }
            set
            {
                _tableDirection = value;
            }
        }

        [SymbolMappingProperty("DIRFONTCLASS", "DirectionFontSize", "DirectionFontStyle", "DIRSYMBOL")]
        public Simbolo TableDirectionSymbol
        {
            get
            {
                return _tableDirectionSymbol;
            }
            set
            {
                _tableDirectionSymbol = value;
            }
        }

        /// <summary>
        /// Together with TableDirectionSymbol, this symbol is built from four named columns: a font
        /// class, size, style and symbol column.
        /// </summary>
        [SymbolMappingProperty("FONTCLASS", "TitleFontSize", "TitleFontStyle", "SYMBOL")]
        public Simbolo TableSymbol
        {
            get { return _tableSymbol; }
            set { _tableSymbol = value; }
        }

        /// <summary>
        /// ShowKm, ShowOrigin, ShowDestination, ShowLocalitySymbols and NotePosition are
        /// table-level columns; Update copies each of them onto the gateway by hand before saving.
        /// </summary>
        [BoolMappingProperty("KM", MappingLevel.Table)]
        public bool ShowKm
        {
            get { return _showKm; }
            set { _showKm = value; }
        }

        [BoolMappingProperty("SHOWORIGIN", MappingLevel.Table)]
        public bool ShowOrigin
        {
            get { return _showOrigin; }
            set { _showOrigin = value; }
        }

        [BoolMappingProperty("SHOWDESTINATION", MappingLevel.Table)]
        public bool ShowDestination
        {
            get { return _showDestination; }
            set { _showDestination = value; }
        }

        [BoolMappingProperty("SHOWLOCSYMBOLS", MappingLevel.Table)]
        public bool ShowLocalitySymbols
        {
            get { return _showLocalitySymbols; }
            set { _showLocalitySymbols = value; }
        }

        [EnumMappingProperty("NOTEPOSITION", typeof(Alignment), MappingLevel.Table)]
        public Alignment NotePosition
        {
            get { return _notePosition; }
            set { _notePosition = value; }
        }

        /// <summary>
        /// Mapped to PUUID and stored in the base entity, like Id.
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

        [MappingProperty("EXPORTDATE")]
        public DateTime? ExportDate
        {
            get
            {
                // The getter never returns null even though the type is nullable: with no stored
                // value it parses the ExportDateDefault setting, or the literal fallback, with
                // DateTime.Parse under the current culture. A setting that does not parse throws
                // FormatException on every read.
                string defaultDate = GetConfigurationSetting("ExportDateDefault", "01/01/2010");
                return _exportDate.GetValueOrDefault(DateTime.Parse(defaultDate));
            }
            set
            {
                _exportDate = value;
            }
        }

        /// <summary>
        /// Stored as given, unlike KmFont, OriginFont and DestinationFont, whose setters replace
        /// the size.
        /// </summary>
        [GraphicParameter]
        [FontMappingProperty("TitleFontType", "TitleFontSize", "TitleFontStyle")]
        public Font TitleFont
        {
            get { return _titleFont; }
            set { _titleFont = value; }
        }

        [GraphicParameter]
        [ColorMappingProperty("TitleFontColor")]
        public Color TitleColor
        {
            get { return _titleColor; }
            set { _titleColor = value; }
        }

        [GraphicParameter]
        [ColorMappingProperty("TitleBgColor")]
        public Color TitleBgColor
        {
            get { return _titleBgColor; }
            set { _titleBgColor = value; }
        }

        [GraphicParameter]
        [FontMappingProperty("NumberFontType", "NumberFontSize", "NumberFontStyle")]
        public Font NumberFont
        {
            get { return _numberFont; }
            set { _numberFont = value; }
        }

        [GraphicParameter]
        [ColorMappingProperty("NumberFontColor")]
        public Color NumberColor
        {
            get { return _numberColor; }
            set { _numberColor = value; }
        }

        /// <summary>
        /// BackgroundColor and BackColor are separate settings saved under TableBgColor and
        /// SpalBgColor; both default to white.
        /// </summary>
        [ColorMappingProperty("TableBgColor")]
        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; }
        }

        [ColorMappingProperty("SpalBgColor")]
        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        [ColorMappingProperty("HeaderBgColor")]
        public Color TrainHeaderBackGround
        {
            get { return _trainHeaderBackground; }
            set { _trainHeaderBackground = value; }
        }

        [ColorMappingProperty("TrainBgColor")]
        public Color TrainColumnBackground
        {
            get { return _trainColumnBackground; }
            set { _trainColumnBackground = value; }
        }

        /// <summary>
        /// Saved as a parameter rather than a table column, as the MappingLevel argument shows; the
        /// constructor turns it on.
        /// </summary>
        [GraphicParameter]
        [BoolMappingProperty("ShowCompany", MappingLevel.Parameter)]
        public bool ShowCompany
        {
            get { return _showCompany; }
            set { _showCompany = value; }
        }

        [ColorMappingProperty("CompanyFontColor")]
        [GraphicParameter]
        public Color CompanyFontColor
        {
            get { return _companyFontColor; }
            set { _companyFontColor = value; }
        }

        [GraphicParameter]
        [FontMappingProperty("CompanyFontType", "CompanyFontSize", "CompanyFontStyle")]
        public Font CompanyFont
        {
            get { return _companyFont; }
            set { _companyFont = value; }
        }

        [ColorMappingProperty("KmFontColor")]
        [GraphicParameter]
        public Color KmFontColor
        {
            get { return _kmFontColor; }
            set { _kmFontColor = value; }
        }

        [GraphicParameter]
        [FontMappingProperty("KmFontType", "KmFontSize", "KmFontStyle")]
        public Font KmFont
        {
            get 
            { 
                return _kmFont;
            }
            set 
            {
                // Keeps only the name and style of the given font; the size always comes from the
                // current fascicle's AllTableFont. For example, Arial 9 bold under an AllTableFont
                // of size 1.8 is stored as Arial 1.8 bold. A null value, or no current fascicle,
                // throws NullReferenceException.
                _kmFont = FontManager.Instance.GetFont(value.Name,
                    Session.Instance.CurrentFascicle.AllTableFont.Size, value.Style);
            }
        }



        [ColorMappingProperty("OriginBgColor")]
        public Color OriginBackground
        {
            get { return _originBackground; }
            set { _originBackground = value; }
        }

        [GraphicParameter]
        [ColorMappingProperty("OriginFontColor")]
        public Color OriginFontColor
        {
            get { return _originFontColor; }
            set { _originFontColor = value; }
        }

        [GraphicParameter]
        [FontMappingProperty("OriginFontType", "OriginFontSize", "OriginFontStyle")]
        public Font OriginFont
        {
            get { return _originFont; }
            set 
            {
                // Same rule as KmFont: the size comes from the fascicle's AllTableFont, so a size
                // chosen by the caller is lost.
                _originFont = FontManager.Instance.GetFont(value.Name,
                    Session.Instance.CurrentFascicle.AllTableFont.Size, value.Style);
                
            }
        }

        [EnumMappingProperty("OriginFontAlign", typeof(Alignment), MappingLevel.Parameter)]
        public Alignment OriginAlignment
        {
            get { return _originAlignment; }
            set { _originAlignment = value; }
        }

        [ColorMappingProperty("DestinationBgColor")]
        public Color DestinationBackground
        {
            get { return _destinationBackground; }
            set { _destinationBackground = value; }
        }

        [GraphicParameter]
        [ColorMappingProperty("DestinationFontColor")]
        public Color DestinationFontColor
        {
            get { return _destinationFontColor; }
            set { _destinationFontColor = value; }
        }

        [GraphicParameter]
        [FontMappingProperty("DestinationFontType", "DestinationFontSize", "DestinationFontStyle")]
        public Font DestinationFont
        {
            get { return _destinationFont; }
            set 
            { 
                // Same rule as KmFont and OriginFont: name and style come from the value, size
                // from the current fascicle.
                _destinationFont = FontManager.Instance.GetFont(value.Name,
                    Session.Instance.CurrentFascicle.AllTableFont.Size, value.Style);
                
            }
        }

        [EnumMappingProperty("DestinationFontAlign", typeof(Alignment), MappingLevel.Parameter)]
        public Alignment DestinationAlignment
        {
            get { return _destinationAlignment; }
            set { _destinationAlignment = value; }
        }

        [MappingParameterProperty("AllowMultiTables")]
        [GraphicParameter]
        public bool EnableMultiTablePage
        {
            get { return _enableMultiTablePage; }
            set { _enableMultiTablePage = value; }
        }

        [MappingParameterProperty("IsBreakPage")]
        [GraphicParameter]
        public bool IsBreakPage
        {
            get { return _isBreakPage; }
            set { _isBreakPage = value; }
        }

        [MappingParameterProperty("TableUserCode")]
        [GraphicParameter]
        public string TableUserCode
        {
            get { return _tableUserCode; }
            set { _tableUserCode = value; }
        }

        /// <summary>
        /// Indica se si mostrano le frecce di direzione (impostazione del fascicolo corrente).
        /// </summary>
        public bool ShowDirection
        {
            get { return Session.Instance.CurrentFascicle.ShowDirection; }
        }

        /// <summary>
        /// Font delle località del quadro (quello della prima località).
        /// </summary>
        public Font LocalityFont
        {
            get { return _localityList[0].LocalityFont; }
        }

        public string TableDirectionString
        {
            get
            {
                // Any direction other than Going gives "R". The comparer, PDFTableName and
                // GetFullNumber all rely on this single letter.
                return TableDirection == TableDirection.Going ? "A" : "R"; 
            }
        }

        public string PDFTableName
        {
            get
            {
                // The fascicle's name format uses %TNUM% and %TDIR% as placeholders, turned into
                // string.Format slots. For example, the format "Tav_%TNUM%%TDIR%" with
                // PrintTableNumber "12" and a Going table gives "Tav_12A". A format holding a
                // literal brace makes string.Format throw FormatException.
                string fullname = Session.Instance.CurrentFascicle.PDFTableNameFormat.Replace("%TNUM%", "{0}")
                                                                                      .Replace("%TDIR%", "{1}");
                return string.Format(fullname, PrintTableNumber, TableDirectionString);
            }
        }

        [BoolMappingProperty("ManualTrainSymbolLines", MappingLevel.Parameter)]
        [GraphicParameter]
        public bool ManualTrainSymbolLines
        {
            get { return _manualTrainSymbolLines; }
            set { _manualTrainSymbolLines = value; }
        }

        [GraphicParameter]
        [MappingParameterProperty("MaxTrainSymbolLines")]
        public int MaxTrainSymbolLines
        {
            get { return _maxTrainSymbolLines; }
            set { _maxTrainSymbolLines = value; }
        }

        /// <summary>
        /// Both logos are read from and written to the PARAMBLOB column of a parameter row; they
        /// stay null when no such parameter is loaded.
        /// </summary>
        [GraphicParameter("IMAGE")]
        [ImageMappingProperty("PARAM", "PageLeftLogo", "PARAMBLOB", MappingLevel.Parameter)]
        public Image PageLeftLogo
        {
            get { return _pageLeftLogo; }
            set { _pageLeftLogo = value; }
        }

        [GraphicParameter("IMAGE")]
        [ImageMappingProperty("PARAM", "PageRightLogo", "PARAMBLOB", MappingLevel.Parameter)]
        public Image PageRightLogo
        {
            get { return _pageRightLogo; }
            set { _pageRightLogo = value; }
        }

        [GraphicParameter]
        [BoolMappingProperty("BorderBand", MappingLevel.Parameter)]
        public bool BorderBand
        {
            get { return _borderBand; }
            set { _borderBand = value; }
        }

        [GraphicParameter]
        [MappingParameterProperty("BorderBandSize")]
        public float BorderBandSize
        {
            get { return _borderBandSize; }
            set { _borderBandSize = value; }
        }

        /// <summary>
        /// Not mapped, so its value lives only in memory and is not saved by Update.
        /// </summary>
        public bool IsToPrint
        {
            get { return _isToPrint; }
            set { _isToPrint = value; }
        }

        /// <summary>
        /// Saved as a parameter; when true, printed rows use EvenRowColor and OddRowColor as their
        /// backgrounds.
        /// </summary>
        [MappingParameterProperty("UseAlternateRow")]
        public bool UseAlternateRow
        {
            get { return _useAlternateRow; }
            set { _useAlternateRow = value; }
        }

        [ColorMappingProperty("EvenRowColor")]
        [GraphicParameter]
        public Color EvenRowColor
        {
            get { return _evenRowColor; }
            set { _evenRowColor = value; }
        }

        [ColorMappingProperty("OddRowColor")]
        [GraphicParameter]
        public Color OddRowColor
        {
            get { return _oddRowColor; }
            set { _oddRowColor = value; }
        }

        /// <summary>
        /// Treni che circolano in questo quadro
        /// </summary>
        public List<TrenoQuadro> TrainTables
        {
            // The setter replaces the list outright, and later Fill calls write into whatever list
            // is held at that moment.
            get { return _trainTableList; }
            set { _trainTableList = value; }
        }

        /// <summary>
        /// Località che circolano in questo quadro
        /// </summary>
        public List<TrenoLocalita> Localities
        {
            get { return _localityList; }
            set { _localityList = value; }
        }

        /// <summary>
        /// Note che sono in questo quadro
        /// </summary>
        public List<Note> Notes
        {
            get { return _noteList; }
            set { _noteList = value; }
        }


        /// <summary>
        /// Il primo numero rappresenta la graphicVersion del quadro
        /// </summary>
        public void Fill(DataAccessManager dam, decimal graphicVersion)
        {
            // Queries trains, localities and notes for this Id in that order, loading each list
            // together with its parameters for the given graphic version. The train query also
            // passes the current fascicle's Id, Version, GraphicVersion and PrintTrainName, so a
            // fascicle must be current.
            GatewayResult result = null;
            TableGateway gateway = new TableGateway(dam);

            result = gateway.GetTrains(Session.Instance.CurrentFascicle.Id,
                Session.Instance.CurrentFascicle.Version, Session.Instance.CurrentFascicle.GraphicVersion, this.Id, Session.Instance.CurrentFascicle.PrintTrainName);
            
            // Qui carichiamo i treni del quadro
            EntityHelper.FillListAndParams<TrenoQuadro>(_trainTableList, result, dam, graphicVersion);

            // Qui carichiamo le località del quadro
            result = gateway.GetLocalities(this.Id);
            // Localities load in the order the gateway returns them; ExistValidTrainTime relies on
            // that order lining up with the times list it is given.
            EntityHelper.FillListAndParams<TrenoLocalita>(_localityList, result, dam, graphicVersion);

            // Qui carichiamo le note del quadro
            result = gateway.GetNotes(Id);
            EntityHelper.FillListAndParams<Note>(_noteList, result, dam, graphicVersion);
        }

        /// <summary>
        /// Same queries as the overload above, but each list's parameters come from one result
        /// already fetched by the caller, applied right after that list is filled.
        /// </summary>
        public void Fill(DataAccessManager dam, GatewayResult parameters)
        {
            GatewayResult result = null;
            TableGateway gateway = new TableGateway(dam);

            // Qui carichiamo i treni del quadro
            result = gateway.GetTrains(Session.Instance.CurrentFascicle.Id,
                Session.Instance.CurrentFascicle.Version, Session.Instance.CurrentFascicle.GraphicVersion, this.Id, Session.Instance.CurrentFascicle.PrintTrainName);
            
            EntityHelper.FillList<TrenoQuadro>(_trainTableList, result);
            // Parameters are applied only after FillList, so they reach the entities just created
            // from the query.
            EntityHelper.FillParams(_trainTableList, parameters);

            // Qui carichiamo le località del quadro
            result = gateway.GetLocalities(this.Id);
            EntityHelper.FillList<TrenoLocalita>(_localityList, result);
            EntityHelper.FillParams(_localityList, parameters);

            // Qui carichiamo le note del quadro
            result = gateway.GetNotes(Id);
            EntityHelper.FillList<Note>(_noteList, result);
            EntityHelper.FillParams(_noteList, parameters);

        }

        /// <summary>
        /// Touches no database: all four results are supplied by the caller, and each list is
        /// filled and then given its parameters, in the same order as the other overloads.
        /// </summary>
        public void Fill(GatewayResult parameters, GatewayResult trains, GatewayResult localities, GatewayResult notes)
        {
            // Treni del quadro
            EntityHelper.FillList<TrenoQuadro>(_trainTableList, trains);
            EntityHelper.FillParams(_trainTableList, parameters);

            // Località del quadro
            EntityHelper.FillList<TrenoLocalita>(_localityList, localities);
            EntityHelper.FillParams(_localityList, parameters);

            // Note del quadro
            EntityHelper.FillList<Note>(_noteList, notes);
            EntityHelper.FillParams(_noteList, parameters);
        }

        #region Update
        public override int Update(ParameterBaseGateway gateway, decimal graphVersion)
        {
            // The gateway must be a TableGateway; any other ParameterBaseGateway makes this cast
            // throw InvalidCastException.
            TableGateway gw = (TableGateway)gateway;
            gw.ShowDestination = ShowDestination;
            gw.ShowOrigin = ShowOrigin;
            gw.Km = ShowKm;
            // NotePosition is sent as the enum member's name, the form its EnumMappingProperty
            // reads back.
            gw.NotePosition = NotePosition.ToString();
            gw.ShowLocalitySymbols = ShowLocalitySymbols;

            // Parameter-level settings are gathered from this entity by EntityHelper and saved in
            // the same gateway call as the table columns; that call's result is returned.
            List<Parameter> parameters = EntityHelper.GetParameters(this);

            return gw.Update(this, parameters, graphVersion);
        }
        #endregion

        public override string ToString()
        {
            // Always prints the user code in brackets, even when it is empty. For example, Number
            // "12", TableUserCode "000", Name "X" and a return table give "12 [ 000 ] - X -
            // (Rit.)".
            return (Number + " [ " + TableUserCode + " ] - " + Name + " - " + (TableDirection == TableDirection.Going ? "(And.)" : "(Rit.)"));
        }

        /// <summary>
        /// Treats times as parallel to Localities, so times[i] belongs to Localities[i]. It returns
        /// true as soon as one locality with the given name has a time that is not an intersection
        /// and is either a valid time or a line. For example, Localities A, B, A with times for
        /// index 0 an intersection and index 2 valid gives true at index 2.
        /// </summary>
        public bool ExistValidTrainTime(string localityName, List<Orario> times)
        {
            int idx = 0;

            bool result = false;

            // Stops at the first match, when FindIndex finds no further name (-1), or when the
            // index reaches the end. An empty Localities list skips the loop and returns false.
            while (!result && (idx != Localities.Count && idx != -1))
            {
                idx = Localities.FindIndex(idx, locality => locality.Name == localityName);

                if (idx != -1)
                {
                    // A match whose index lies beyond times is skipped rather than indexed; an
                    // intersection is skipped too, and the search moves on to the next locality
                    // with the same name.
                    if (idx < times.Count && !times[idx].IsIntersection())
                        result = times[idx].IsValidTime() || times[idx].IsLine();

                    // Moving past the match lets the next FindIndex find later repeats of the same
                    // locality name.
                    idx++;
                }
            }

            return result;
        }

        public string GetFullDescription()
        {
            // Unlike ToString, this leaves out the user code and its separator when the code is
            // null or empty, so "12 - X - (And.)" is produced for a going table named X without a
            // code.
            string fullDescription = Number + " - ";

            if (!string.IsNullOrEmpty(TableUserCode))
                fullDescription += TableUserCode + " - ";

            fullDescription += Name + " - " + (TableDirection == TableDirection.Going ? "(And.)" : "(Rit.)");
            return fullDescription;
        }


        public string GetFullNumber()
        {
            // Uses PrintTableNumber rather than Number, so "B" with a return direction gives
            // "B-R"; it follows the same Going rule as TableDirectionString.
            return (PrintTableNumber + "-" + (TableDirection == TableDirection.Going ? "A" : "R"));
        }

    }
}
