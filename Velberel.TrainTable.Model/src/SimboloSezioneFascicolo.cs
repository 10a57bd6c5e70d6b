/*
 * Holds a display symbol with its font class, a plain and an RTF description, an incremental
 * value, and the id, description and incremental value of its section, each property tied to a
 * column name by its attribute. CreateRTFDescription builds the RTF text from the plain
 * description only when none is set, and the nested comparer treats two instances as the same when
 * font and symbol match.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using Velberel.TrainTable.Model.Entities;
using Velberel.TrainTable.Model.Attributes;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public class SimboloSezioneFascicolo : Entity
    {
        #region Private Variables

        private string _font;
        private string _symbol;
        private string _description;
        private string _rtfDescription;
        private decimal _symbolIncremental;
        #region Section

        private decimal _idSection;
        private string _sectionDescription;
        private decimal _sectionIncremental;
        #endregion

        #endregion

        public SimboloSezioneFascicolo()
        {
        }
        /// <summary>
        /// Chains to the parameterless constructor, and the three-argument one chains here, so
        /// every constructor leaves the fields it does not set at their defaults.
        /// </summary>
        public SimboloSezioneFascicolo(string symbol, string fontClass) 
            : this()
        {
            this._symbol = symbol;
            this._font = fontClass;
        }
        public SimboloSezioneFascicolo(string symbol, string fontClass, string description)
            : this(symbol, fontClass)
        {
            this._description = description;
        }

        #region Properties

        #region SimboloSezioneFascicolo

        [MappingProperty("FONTCLASS")]
        public string Font
        {
            get { return this._font; }
            set { this._font = value; }
        }

        [MappingProperty("SYMBOL")]
        public string Symbol
        {
            get { return this._symbol; }
            set { this._symbol = value; }
        }

        [MappingProperty("SYMBOLDESCR")]
        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }

        /// <summary>
        /// Unlike its neighbours, this text is mapped through BlobMappingProperty at table level.
        /// </summary>
        [BlobMappingProperty("RTFSYMBOLDESCR", MappingLevel.Table)]
        public string RTFDescription
        {
            get { return this._rtfDescription; }
            set { this._rtfDescription = value; }
        }

        [MappingProperty("SYMBOL_INCREMENTAL")]
        public decimal SymbolIncremental
        {
            get { return this._symbolIncremental; }
            set { this._symbolIncremental = value; }
        }

        #endregion

        #region Section

        [MappingProperty("IDSECTION")]
        public decimal IdSection
        {
            get { return this._idSection; }
            set { this._idSection = value; }
        }

        [MappingProperty("SECTIONDESCR")]
        public string SectionDescription
        {
            get 
            {
                // Replaces a null value with an empty string and stores it, so this getter never
                // returns null even after the setter was given null.
                if (string.IsNullOrEmpty(this._sectionDescription))
                    this._sectionDescription = string.Empty;

                return this._sectionDescription; 
            }
            set { this._sectionDescription = value; }
        }

        [MappingProperty("INCREMENTAL")]
        public decimal SectionIncremental
        {
            get { return this._sectionIncremental; }
            set { this._sectionIncremental = value; }
        }
        #endregion

        #endregion

        /// <summary>
        /// Leaves an existing RTF text untouched, so calling this more than once, or on an instance
        /// whose RTF text is already set, keeps the first value; only an empty or null RTF text is
        /// built from Description with the given font.
        /// </summary>
        public void CreateRTFDescription(Font font)
        {
            if (string.IsNullOrEmpty(RTFDescription))
                RTFDescription = ReportFramework.Utils.RTFUtils.CreateRTFText(Description, font);
        }

        public class SimboloSezioneFascicoloComparer : IEqualityComparer<SimboloSezioneFascicolo>
        {
            #region IEqualityComparer<SimboloSezioneFascicolo> Members

            public bool Equals(SimboloSezioneFascicolo x, SimboloSezioneFascicolo y)
            {
                // Only Font and Symbol are compared, with ordinal string equality; descriptions
                // and section data are ignored.
                return (x.Font == y.Font) && (x.Symbol == y.Symbol);
            }

            public int GetHashCode(SimboloSezioneFascicolo obj)
            {
                // A null Font or Symbol counts as 0, so equal pairs always hash alike; swapped
                // values, such as font "A" with symbol "B" and font "B" with symbol "A", also give
                // the same sum without being equal.
                return ((obj.Font == null ? 0 : obj.Font.GetHashCode()) + (obj.Symbol == null ? 0 : obj.Symbol.GetHashCode()));
            }

            #endregion
        }
    }
}
