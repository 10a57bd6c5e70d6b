/*
 * A printable symbol: its text, the font and colour to draw it with, a second copy of the text,
 * and an ordering number. Symbol and OriginSymbol map to the same SYMBOL column. IsNull treats
 * whitespace as no symbol, and the nested comparer counts two symbols equal when font name and
 * text match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Velberel.TrainTable.Model.Attributes;
using Velberel.Utils.Fonts;
using System.Web;
using Velberel.TrainTable.Model.Activators.Attributes;
using Velberel.TrainTable.Model.Activators;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    [ActivatorClass(typeof(SymbolActivator))]
    public class Simbolo : Entity
    {
        private Font _font;
        private Color _color;
        private string _symbol;

        private string _originSymbol;
        private decimal _incremental;

        public Simbolo()
            : base()
        {
        }
        public Simbolo(Font font)
            : this(null, font)
        {
        }
        /// <summary>
        /// OriginSymbol gets the same text, so both start equal; incremental starts at 0.
        /// </summary>
        public Simbolo(string symbol, Font font)
            : this()
        {
            _symbol = symbol;
            _originSymbol = symbol;
            _font = font;
            _incremental = 0;
        }

        public Simbolo(Font font, decimal incremental)
            : this(null, font, incremental)
        {
        }
        /// <summary>
        /// Incremental is given explicitly here; the other constructors leave it at 0.
        /// </summary>
        public Simbolo(string symbol, Font font, decimal incremental)
        {
            _symbol = symbol;
            _originSymbol = symbol;
            _font = font;
            _incremental = incremental;
        }

        [FontMappingProperty("FONTCLASS", "FontSize", "FontStyle")]
        public Font Font
        {
            get
            {
                return _font;
            }
            set
            {
                _font = value;
            }
        }

        [ColorMappingProperty("FontColor")]
        public Color FontColor
        {
            get { return _color; }
            set { _color = value; }
        }
        
        [MappingProperty("SYMBOL")]
        public string Symbol
        {
            get
            {
                return _symbol;
            }
            set
            {
                _symbol = value;
            }
        }

        /// <summary>
        /// Same column as Symbol, so loading sets both to the same text; Symbol can then be changed
        /// while OriginSymbol keeps the loaded one.
        /// </summary>
        [MappingProperty("SYMBOL")]
        public string OriginSymbol
        {
            get { return _originSymbol; }
            set { _originSymbol = value; }
        }

        public bool IsNull()
        {
            // null, "" and "  " all count as null; "*" does not.
            return (_symbol == null || string.IsNullOrEmpty(_symbol.Trim()));
        }

        public decimal Incremental
        {
            get { return _incremental; }
            set { _incremental = value; }
        }

        public override string ToString()
        {
            return _symbol;
        }

        public class SimboloComparer : IEqualityComparer<Simbolo>
        {
            #region IEqualityComparer<Simbolo> Members

            public bool Equals(Simbolo x, Simbolo y)
            {
                // Both font names and symbol texts must match; colour and incremental are ignored,
                // and Font must be set on both.
                return (x.Font.Name == y.Font.Name && x.Symbol == y.Symbol);
            }

            public int GetHashCode(Simbolo obj)
            {
                // Sum of the two hash codes with a null symbol counting as 0; symbols equal under
                // Equals give equal sums.
                return obj.Font.Name.GetHashCode() + (obj.Symbol == null ? 0 : obj.Symbol.GetHashCode());
            }

            #endregion
        }
    }
}
