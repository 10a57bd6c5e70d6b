/*
 * A time cell of a timetable: its text value, a periodicity symbol, attached notes and symbols,
 * and the font, colour and alignment used to draw the time and its notes. Attributes map each
 * persisted property to a column; the note and symbol lists carry none. The Is... methods classify
 * the cell by the length or content of its text value alone. Clone copies this class's fields and
 * the base identity values into a new instance, sharing the lists and objects.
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
    [ActivatorClass(typeof(TrainTimeActivator))]
    public class Orario : Entity
    {
        /// <summary>
        /// Notes and symbols have no mapping attribute, unlike the scalar properties below.
        /// </summary>
        private List<Note> _noteList;
        public List<Note> Notes
        {
            get { return _noteList; }
            set { _noteList = value; }
        }

        private List<Simbolo> _simbolList;
        public List<Simbolo> Symbols
        {
            get { return _simbolList; }
            set { _simbolList = value; }
        }

        private string _value;

        private Simbolo _periodicity;
        private bool _intersection;
        private decimal _incremental;
        private bool _squareFormat;

        private Color _timeBackgroundColor;
        private Font _timeFont;
        private Color _timeFontColor;
        private Alignment _timeAlignment;

        private Font _noteFont;
        private Alignment _noteAlignment;

        public Orario()
        {
            _noteList = new List<Note>();
            _simbolList = new List<Simbolo>();
            // An empty value makes every Is... check false except IsTransit.
            _value = string.Empty;
            _periodicity = new Simbolo(FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular));
            _intersection = false;

            _timeBackgroundColor = Color.White;
            _timeFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
            _timeFontColor = Color.Black;
            _timeAlignment = Alignment.Right;

            _noteFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
            _noteAlignment = Alignment.Left;
        }

        [MappingProperty("IDTRAINTIME")]
        public override decimal Id
        {
            get { return base.Id; }
            set { base.Id = value; }
        }


        [MappingProperty("TIMEVALUE")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// The four-argument attribute form, so no incremental column is read for the periodicity
        /// symbol.
        /// </summary>
        [SymbolMappingProperty("PERIODFONTCLASS", "PeriodFontSize", "PeriodFontStyle", "PERIODSYMBOL")]
        public Simbolo Periodicity
        {
            get { return _periodicity; }
            set { _periodicity = value; }
        }

        /// <summary>
        /// Intersection and SquareFormat are table-level boolean mappings.
        /// </summary>
        [BoolMappingProperty("INTERSECTION", MappingLevel.Table)]
        public bool Intersection
        {
            get { return _intersection; }
            set { _intersection = value; }
        }

        [MappingProperty("PUUID")]
        public override byte[] PUUID
        {
            get { return base.PUUID; }
            set { base.PUUID = value; }
        }

        [MappingProperty("INCREMENTAL")]
        public decimal Incremental
        {
            get { return _incremental; }
            set { _incremental = value; }
        }

        [BoolMappingProperty("SQUAREFORMAT", MappingLevel.Table)]
        public bool SquareFormat
        {
            get { return _squareFormat; }
            set { _squareFormat = value; }
        }

        [ColorMappingProperty("BgColor")]
        public Color TimeBackgroundColor
        {
            get { return _timeBackgroundColor; }
            set { _timeBackgroundColor = value; }
        }

        [GraphicParameter()]
        [FontMappingProperty("FontType", "FontSize", "FontStyle")]
        public Font TimeFont
        {
            get { return _timeFont; }
            set { _timeFont = value; }
        }

        [ColorMappingProperty("FontColor")]
        [GraphicParameter()]
        public Color TimeFontColor
        {
            get { return _timeFontColor; }
            set { _timeFontColor = value; }
        }

        /// <summary>
        /// Mapped into Alignment at parameter level; the constructor defaults are right for the
        /// time and left for notes.
        /// </summary>
        [EnumMappingProperty("FontAlign", typeof(Alignment), MappingLevel.Parameter)]
        public Alignment TimeAlignment
        {
            get { return _timeAlignment; }
            set { _timeAlignment = value; }
        }

        [FontMappingProperty("NoteFontType", "NoteFontSize", "NoteFontStyle")]
        public Font NoteFont
        {
            get { return _noteFont; }
            set { _noteFont = value; }
        }

        [EnumMappingProperty("NoteFontAlign", typeof(Alignment), MappingLevel.Parameter)]
        public Alignment NoteAlignment
        {
            get { return _noteAlignment; }
            set { _noteAlignment = value; }
        }

        /// <summary>
        /// Length above one: "|" is not a time, "12" is.
        /// </summary>
        public bool IsTime()
        {
            return _value.Length > 1;
        }

        /// <summary>
        /// Length above three: "0815" passes, "815" does not.
        /// </summary>
        public bool IsValidTime()
        {
            return _value.Length > 3;
        }

        public bool IsLine()
        {
            return _value == "|";
        }

        /// <summary>
        /// Anything neither a valid time nor "|": "", "x", "12" and "815" all count as transit.
        /// </summary>
        public bool IsTransit()
        {
            return !IsValidTime() && !IsLine();
        }

        public bool IsIntersection()
        {
            return Intersection;
        }
        /// <summary>
        /// Shallow: the clone shares the note and symbol lists, the periodicity Simbolo and the
        /// fonts with the original, so adding a note to one shows in the other.
        /// </summary>
        public override object Clone()
        {
            return new Orario()
            {
                Id = this.Id,
                PUUID = this.PUUID,
                ModifiedDate = this.ModifiedDate,
                User = this.User,
                _incremental = this._incremental,
                _intersection = this._intersection,
                _noteAlignment = this._noteAlignment,
                _noteFont = this._noteFont,
                _noteList = this._noteList,
                _periodicity = this._periodicity,
                _simbolList = this._simbolList,
                _squareFormat = this._squareFormat,
                _timeAlignment = this._timeAlignment,
                _timeBackgroundColor = this._timeBackgroundColor,
                _timeFont = this._timeFont,
                _timeFontColor = this._timeFontColor,
                _value = this._value,
            };
        }
    }
}
