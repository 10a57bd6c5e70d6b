/*
 * A footnote with text, culture, order number, a reference symbol and its own font and colour,
 * each mapped to a column by attributes. The nested comparer puts notes that have a symbol first,
 * ordered by Incremental, and notes without one last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Velberel.Utils;
using Velberel.Utils.Fonts;
using Velberel.TrainTable.Model.Attributes;
using System.Web;
using Velberel.TrainTable.Model.Activators.Attributes;
using Velberel.TrainTable.Model.Activators;




namespace Velberel.TrainTable.Model
{
    [Serializable]
    [ActivatorClass(typeof(NoteActivator))]
	public class Note : Entity
    {
		public class NoteSortComparer : IComparer<Note>
		{
			#region IComparer<Note> Members
			public int Compare(Note a, Note b)
			{
                // Notes without a symbol sort after every note with one; two such notes compare as
                // 0, so their relative order is not fixed by this comparer.
                if (a.SymbolNote.IsNull() && b.SymbolNote.IsNull())
                    return 0;
                if (a.SymbolNote.IsNull())
                    return 1;
                if (b.SymbolNote.IsNull())
                    return -1;

			    // Uses the note's own Incremental, not the symbol's; notes with 1 and 3 give a
			    // negative result, so 1 comes first.
			    return a.Incremental.CompareTo(b.Incremental);
            }
			#endregion
		}

        private string _textNote;
        private string _cultureNote;
        private decimal _incremental;
        private Simbolo _symbolNote;
        private Font _noteFont;
        private Color _noteColor;
        private bool _hideInTrainHeader;

		public Note()
			: base()
        {
            _textNote = string.Empty;
            // Italian culture until CULTURE is loaded.
            _cultureNote = "it-IT";
            _incremental = 0;
            // A Simbolo with no text, so IsNull is true and the note sorts last until SYMBOL is
            // read.
            _symbolNote = new Simbolo(FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular));
            _noteFont = FontManager.Instance.GetFont("Arial", 1.8f, FontStyle.Regular);
            _noteColor = Color.Black;
        }

        [MappingProperty("IDNOTE")]
        public override decimal Id
        {
            get { return base.Id; }
            set { base.Id = value; }
        }

        [MappingProperty("TEXTNOTE")]
        public string TextNote
        {
            get { return _textNote; }
            set { _textNote = value; }
        }

        [MappingProperty("CULTURE")]
        public string CultureNote
        {
            get { return _cultureNote; }
            set { _cultureNote = value; }
        }

        [MappingProperty("INCREMENTAL")]
        public decimal Incremental
		{
			get { return _incremental; }
			set { _incremental = value; }
		}

        /// <summary>
        /// The symbol's font reads FontClass while the note font reads FontType; INCREMENTAL is
        /// also copied into the symbol.
        /// </summary>
        [SymbolMappingProperty("FontClass", "FontSize", "FontStyle", "SYMBOL", "INCREMENTAL")]
        public Simbolo SymbolNote
        {
            get { return _symbolNote; }
            set { _symbolNote = value; }
        }

        [MappingProperty("PUUID")]
        public override byte[] PUUID
        {
            get { return base.PUUID; }
            set { base.PUUID = value; }
        }

        [FontMappingProperty("FontType", "FontSize", "FontStyle")]
        [GraphicParameter()]
        public Font NoteFont
        {
            get { return _noteFont; }
            set { _noteFont = value; }
        }

        [ColorMappingProperty("FontColor")]
        [GraphicParameter()]
        public Color NoteColor
        {
            get { return _noteColor; }
            set { _noteColor = value; }
        }

        

        /// <summary>
        /// Carries no mapping attribute, unlike the other properties, and defaults to false.
        /// </summary>
        public bool HideInTrainHeader
        {
            get { return _hideInTrainHeader; }
            set { _hideInTrainHeader = value; }
        }
    }
}
