/*
 * Entity for one train in a timetable. It holds the train's number, name, category symbol,
 * periodicity, origin and destination, format flags and company, plus lists of times, notes and
 * services. It also holds fonts, colors and alignments for drawing each header part. Mapping
 * attributes tie properties either to table columns or to named parameters. The ActivatorClass
 * attribute points at TrainTableActivator.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Velberel.Utils.Fonts;
using Velberel.TrainTable.Model.Attributes;
using Velberel.TrainTable.Model.Activators.Attributes;
using Velberel.TrainTable.Model.Activators;

namespace Velberel.TrainTable.Model
{
	[Serializable]
	[ActivatorClass(typeof(Velberel.TrainTable.Model.Activators.TrainTableActivator))]
	public class TrenoQuadro: Entity
	{
		/// <summary>
		/// The three lists are created empty by the constructor; their setters accept any list,
		/// including null.
		/// </summary>
		private List<Orario> _trainTimeList;
		private List<Note> _noteList;
		private List<Simbolo> _serviceList;
		
		private string _numTrain;
		private string _nameTrain;
		private Simbolo _symbolTrain;
		private string _periodicity;
		private string _origin;
		/// <summary>
		/// _odOrigin and _odDestination are not set by the constructor and stay null, unlike
		/// _origin and _destination, which start empty.
		/// </summary>
		private string _odOrigin;
		private string _destination;
		private string _odDestination;
		private string _type;
		private bool _boldFormat;
		private bool _squareFormat;
		/// <summary>
		/// _starFormat is not set by the constructor, so it starts false like the other format
		/// flags.
		/// </summary>
		private bool _starFormat;
		private string _company;
		private Alignment _alignCategoryTrain;

		private Font _trainNumberFont;
		private Color _trainNumberFontColor;

		/// <summary>
		/// Services keep only a size, not a full Font; it defaults to 1.8 and maps to the
		/// ServiceSize parameter.
		/// </summary>
		private float _sizeCaracterServices;
		private Alignment _alignServices;

		private Font _noteFont;
		private Color _noteFontColor;
		private Alignment _alignNote;

		private Color _headerTrainbackgroundColor;
		/// <summary>
		/// Null means no header background image; this is the constructor default.
		/// </summary>
		private Image _headerBackgroundImage;

		private Color _originFontColor;
		private Font _originFont;
		private Alignment _alignOrigin;

		private Color _destinationFontColor;
		private Font _destinationFont;
		private Alignment _alignDestination;

		private bool _showTrainName;
		/// <summary>
		/// _nameFont is not set by the constructor and stays null until assigned, while the number,
		/// note, origin and destination fonts get Arial defaults.
		/// </summary>
		private Font _nameFont;
		private Orientation _trainNameDirection;
		/// <summary>
		/// Has no mapping attribute, so it is held only in memory and starts null.
		/// </summary>
		private Note _nameTrainNote;

		public List<Orario> TrainTimes
		{
			get
			{
				return _trainTimeList;
			}
			set
			{
				_trainTimeList = value;
			}
		}
        
		public List<Note> Notes
		{
			get
			{
				return _noteList;
			}
			set
			{
				_noteList = value;
			}
		}

		public List<Simbolo> Services
		{
			get
			{
				return _serviceList;
			}
			set
			{
				_serviceList = value;
			}
		}

		public TrenoQuadro()
		{
			_trainTimeList = new List<Orario>();
			_noteList = new List<Note>();
			_serviceList = new List<Simbolo>();

			_numTrain = string.Empty;
			_nameTrain = string.Empty;
			// The category symbol starts with an Arial 1.8 regular font.
			_symbolTrain = new Simbolo(FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular));
			_periodicity = string.Empty;
			_company = string.Empty;
			_origin = string.Empty;
			_destination = string.Empty;
			_type = string.Empty;
			_boldFormat = false;
			_squareFormat = false;
			_alignCategoryTrain = Alignment.Left;
			
			_trainNumberFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
			_trainNumberFontColor= Color.Black;
			
			_sizeCaracterServices = 1.8f;
			_alignServices = Alignment.Left;

			// The note font defaults to size 1.81, while the other Arial defaults use 1.8.
			_noteFont = FontManager.Instance.GetFont("Arial", 1.81f, FontStyle.Regular);
			_noteFontColor = Color.Black;
			_alignNote = Alignment.Left;

			_headerTrainbackgroundColor = Color.White;
			_headerBackgroundImage = null;

			_originFontColor= Color.Black;
			_originFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
			_alignOrigin = Alignment.Center;

			_destinationFontColor = Color.Black;
			_destinationFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
			_alignDestination = Alignment.Center;

			// The name is shown by default and drawn vertically.
			_showTrainName = true;
			_trainNameDirection = Orientation.Vertical;
		}

		/// <summary>
		/// Overridden only to map the base Id to the IDTRAINTABLE column.
		/// </summary>
		[MappingProperty("IDTRAINTABLE")]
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

		[MappingProperty("TRAINNUMBER")]
		public string NumTrain
		{
			get
			{
				return _numTrain;
			}
			set
			{
				_numTrain = value;
			}
		}

		[MappingProperty("TRAINNAME")]
		public string NameTrain
		{
			get
			{
				return _nameTrain;
			}
			set
			{
				_nameTrain = value;
			}
		}

		/// <summary>
		/// The symbol maps to four values: font class, size, style and the symbol itself.
		/// </summary>
		[SymbolMappingProperty("FONTCLASS", "CategoryFontSize", "CategoryFontStyle", "SYMBOL")]
		public Simbolo SymbolTrain
		{
			get
			{
				return _symbolTrain;
			}
			set
			{
				_symbolTrain = value;
			}
		}

		[MappingProperty("PERIODICITY")]
		public string Periodicity
		{
			get
			{
				return _periodicity;
			}
			set
			{
				_periodicity = value;
			}
		}

		[MappingProperty("ORIGIN")]
		public string Origin
		{
			get
			{
				return _origin;
			}
			set
			{
				_origin = value;
			}
		}

		[MappingProperty("ODORIGIN")]
		public string ODOrigin
		{
			get
			{
				return _odOrigin;
			}
			set
			{
				_odOrigin = value;
			}
		}

		[MappingProperty("DESTINATION")]
		public string Destination
		{
			get
			{
				return _destination;
			}
			set
			{
				_destination = value;
			}
		}

		[MappingProperty("ODDESTINATION")]
		public string ODDestination
		{
			get
			{
				return _odDestination;
			}
			set
			{
				_odDestination = value;
			}
		}

		[MappingProperty("TYPEDESCR")]
		public string Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		/// <summary>
		/// The three format flags are mapped at table level, unlike the alignment enums, which are
		/// mapped as parameters.
		/// </summary>
		[BoolMappingProperty("BOLDFORMAT", MappingLevel.Table)]
		public bool BoldFormat
		{
			get
			{
				return _boldFormat;
			}
			set
			{
				_boldFormat = value;
			}
		}

		[BoolMappingProperty("SQUAREFORMAT", MappingLevel.Table)]
		public bool SquareFormat
		{
			get
			{
				return _squareFormat;
			}
			set
			{
				_squareFormat = value;
			}
		}

		[BoolMappingProperty("STARFORMAT", MappingLevel.Table)]
		public bool StarFormat
		{
			get
			{
				return _starFormat;
			}
			set
			{
				_starFormat = value;
			}
		}

		/// <summary>
		/// Overridden only to map the base byte array to the PUUID column.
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

		[MappingProperty("COMPANY")]
		public string Company
		{
			get
			{
				return _company;
			}
			set
			{
				_company = value;
			}
		}

		/// <summary>
		/// The alignment is stored as an Alignment enum value under the CategoryFontAlign parameter
		/// and defaults to Left.
		/// </summary>
		[EnumMappingProperty("CategoryFontAlign", typeof(Alignment), MappingLevel.Parameter)]
		public Alignment AlignCategoryTrain
		{
			get
			{
				return _alignCategoryTrain;
			}
			set
			{
				_alignCategoryTrain = value;
			}
		}

		[FontMappingProperty("NumberFontType", "NumberFontSize", "NumberFontStyle")]
		public Font TrainNumberFont
		{
			get
			{
				return _trainNumberFont;
			}
			set
			{
				_trainNumberFont = value;
			}
		}

		[ColorMappingProperty("NumberFontColor")]
		public Color TrainNumberFontColor
		{
			get
			{
				return _trainNumberFontColor;
			}
			set
			{
				_trainNumberFontColor = value;
			}
		}

		[MappingParameterProperty("ServiceSize")]
		public float ServicesFontSize
		{
			get
			{
				return _sizeCaracterServices;
			}
			set
			{
				_sizeCaracterServices = value;
			}
		}

		[EnumMappingProperty("ServiceFontAlign",typeof(Alignment), MappingLevel.Parameter)]
		public Alignment ServicesAlignment
		{
			get
			{
				return _alignServices;
			}
			set
			{
				_alignServices = value;
			}
		}

		[FontMappingProperty("NoteType", "NoteSize", "NoteStyle")]
		public Font NoteFont
		{
			get
			{
				return _noteFont;
			}
			set
			{
				_noteFont = value;
			}
		}

		[ColorMappingProperty("NoteFontColor")]
		public Color NoteFontColor
		{
			get
			{
				return _noteFontColor;
			}
			set
			{
				_noteFontColor = value;
			}
		}

		/// <summary>
		/// Unlike the other alignment properties, this one is internal, so it is visible only
		/// inside this assembly.
		/// </summary>
		[EnumMappingProperty("NoteFontAlign",typeof(Alignment), MappingLevel.Parameter)]
		internal Alignment NoteAlignment
		{
			get
			{
				return _alignNote;
			}
			set
			{
				_alignNote = value;
			}
		}

		[ColorMappingProperty("HeaderBgColor")]
		public Color HeaderTrainBgColor
		{
			get
			{
				return _headerTrainbackgroundColor;
			}
			set
			{
				_headerTrainbackgroundColor = value;
			}
		}

		/// <summary>
		/// The image is mapped as the BgImage parameter; the constructor leaves it null.
		/// </summary>
		[MappingParameterProperty("BgImage")]
		public Image HeaderBackgroundImage
		{
			get
			{
				return _headerBackgroundImage;
			}
			set
			{
				_headerBackgroundImage = value;
			}
		}

		[ColorMappingProperty("OriginFontColor")]
		public Color OriginFontColor
		{
			get
			{
				return _originFontColor;
			}
			set
			{
				_originFontColor = value;
			}
		}

		[FontMappingProperty("OriginFontType", "OriginFontSize", "OriginFontStyle")]
		public Font OriginFont
		{
			get
			{
				return _originFont;
			}
			set
			{
				_originFont = value;
			}
		}

		[EnumMappingProperty("OriginFontAlign",typeof(Alignment), MappingLevel.Parameter)]
		public Alignment OriginAlignment
		{
			get
			{
				return _alignOrigin;
			}
			set
			{
				_alignOrigin = value;
			}
		}

		[ColorMappingProperty("DestinationFontColor")]
		public Color DestinationFontColor
		{
			get
			{
				return _destinationFontColor;
			}
			set
			{
				_destinationFontColor = value;
			}
		}

		[FontMappingProperty("DestinationFontType", "DestinationFontSize", "DestinationFontStyle")]
		public Font DestinationFont
		{
			get
			{
				return _destinationFont;
			}
			set
			{
				_destinationFont = value;
			}
		}

		[EnumMappingProperty("DestinationFontAlign", typeof(Alignment), MappingLevel.Parameter)]
		public Alignment DestinationAlignment
		{
			get
			{
				return _alignDestination;
			}
			set
			{
				_alignDestination = value;
			}
		}

		/// <summary>
		/// Mapped as the ShowTrainName parameter; the constructor sets it to true.
		/// </summary>
		[MappingParameterProperty("ShowTrainName")]
		public bool ShowTrainName
		{
			get
			{
				return _showTrainName;
			}
			set
			{
				_showTrainName = value;
			}
		}

		[FontMappingProperty("NameFontType", "NameFontSize", "NameFontStyle")]
		public Font NameFont
		{
			get
			{
				return _nameFont;
			}
			set
			{
				_nameFont = value;
			}
		}

		/// <summary>
		/// Stores an Orientation enum value under the DirectionTrainName parameter; the default is
		/// Vertical.
		/// </summary>
		[EnumMappingProperty("DirectionTrainName", typeof(Orientation), MappingLevel.Parameter)]
		public Orientation DirectionTrainName
		{
			get
			{
				return _trainNameDirection;
			}
			set
			{
				_trainNameDirection = value;
			}
		}

		/// <summary>
		/// Has no mapping attribute, so it is not persisted through the mapper and is null until
		/// set.
		/// </summary>
		public Note NameTrainNote
		{
			get
			{
				return _nameTrainNote;
			}
			set
			{
				_nameTrainNote = value;
			}
		}
	}
}
