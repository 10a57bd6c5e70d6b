/*
 * Maps database record columns onto a Simbolo property and back, as an attribute whose constructor
 * arguments are column names: font family, size, style, symbol text and an incremental value.
 * SetValue with a record list reads the Simbolo already in the property, lets each record override
 * font parts, symbol and incremental, then builds one Font from the final values and writes the
 * Simbolo back. GetParameters goes the other way, returning the font's family, style and size
 * keyed by the same column names. The single-value SetValue instead takes the value as a font
 * family name and stores a Font in the property.
 */
using System;
using System.Collections.Generic;
using Velberel.Utils.Fonts;
using System.Drawing;
using System.Reflection;
using System.Globalization;
using Velberel.Data;

namespace Velberel.TrainTable.Model.Attributes
{
    public class SymbolMappingProperty : MappingParameterProperty, ISetter
    {
        /// <summary>
        /// These hold column names, not values; each is looked up in a record through GetData.
        /// </summary>
        private string _fontType;
        private string _fontSize;
        private string _fontStyle;
        private string _symbol;

        private string _originSymbol;
        /// <summary>
        /// Column name for the symbol's order value; the four-argument constructor sets it to an
        /// empty string.
        /// </summary>
        private string _incremental;

        /// <summary>
        /// The first three arguments go to the base class and come back as _dbField and
        /// _dbFieldValue in the style and size lookups of SetValue.
        /// </summary>
        public SymbolMappingProperty(string dbField, object dbCompareValue,
                                     string dbFieldValue, string fontType, string fontSize, string fontStyle, string symbol,
                                     string incremental) :
            base(dbField, dbCompareValue, dbFieldValue)
        {
            _fontSize = fontSize;
            _fontStyle = fontStyle;
            _fontType = fontType;
            _symbol = symbol;

            _originSymbol = symbol;
            _incremental = incremental;
        }

        public SymbolMappingProperty(string fontType, string fontSize, string fontStyle, string symbol,
            string incremental)
        {
            _fontSize = fontSize;
            _fontStyle = fontStyle;
            _fontType = fontType;
            _symbol = symbol;

            _originSymbol = symbol;
            _incremental = incremental;
        }

        public SymbolMappingProperty(string fontType, string fontSize, string fontStyle, string symbol)
        {
            _fontSize = fontSize;
            _fontStyle = fontStyle;
            _fontType = fontType;
            _symbol = symbol;

            _originSymbol = symbol;
            _incremental = string.Empty;
        }

        public void SetValue(object entity, PropertyInfo propertyInfo, object dbValue)
        {
            // The value must be a string; size 1.7 and regular style are fixed, so only the family
            // comes from the record.
            Font f = FontManager.Instance.GetFont((string)dbValue, 1.7f, FontStyle.Regular);
            propertyInfo.SetValue(entity, f, null);
        }

        public void SetValue(object entity, PropertyInfo propertyInfo, List<DataRecord> records)
        {
            // The property must already hold a Simbolo: its current font supplies the family, size
            // and style for any part that no record provides.
            Simbolo s = (Simbolo)propertyInfo.GetValue(entity, null);
            string fontType = s.Font.FontFamily.Name;
            float fontSize = s.Font.Size;
            FontStyle style = s.Font.Style;

            // Records are read in order and each hit overwrites the last, so when several records
            // supply the same column the last one wins.
            for (int i = 0; i < records.Count; i++)
            {
                object newValue = null;
                
                if (GetData(records[i],
                        _dbField,
                        _fontStyle,
                        _dbFieldValue,
                        out newValue))
                {
                    // The text must name a FontStyle member, such as "Bold"; Enum.Parse throws
                    // otherwise.
                    style =
                        (FontStyle) Enum.Parse(typeof(FontStyle), (string) newValue);
                }

                if (GetData(records[i],
                            _dbField,
                            _fontSize,
                            _dbFieldValue,
                            out newValue))
                {
                    // Invariant culture, so "1.8" parses as 1.8 whatever the machine's locale.
                    fontSize =
                        Convert.ToSingle(newValue, CultureInfo.InvariantCulture);
                }
                
                if (GetData(records[i],
                            _fontType,
                            out newValue))
                {
                    fontType = (string)newValue;
                }
                
                if (GetData(records[i],
                            _symbol,
                            out newValue))
                {
                    // Symbol and OriginSymbol both take the record's value, so after loading they
                    // start equal.
                    s.Symbol = Convert.ToString(newValue);
                    s.OriginSymbol = Convert.ToString(newValue);
                }
                
                if (GetData(records[i],
                            _incremental,
                            out newValue))
                {
                    s.Incremental = Convert.ToDecimal(newValue);
                }
                
            }

            // The font is built once, after all records, from the merged family, size and style.
            Font f = FontManager.Instance.GetFont(fontType, fontSize, style);

            s.Font = f;
            propertyInfo.SetValue(entity, s, null);
            
        }

        public override Dictionary<string, object> GetParameters(object entity, PropertyInfo propertyInfo)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            Simbolo s = (Simbolo)propertyInfo.GetValue(entity, null);
            if (s != null)
            {
                // Keys are the column names, so Add throws if two of them are equal; a null
                // Simbolo gives an empty dictionary.
                param.Add(_fontType, s.Font.FontFamily.Name);
                param.Add(_fontStyle, s.Font.Style.ToString());
                // Format "g" with invariant culture writes 1.8 as "1.8", which the invariant parse
                // in SetValue reads back.
                param.Add(_fontSize, s.Font.Size.ToString("g", CultureInfo.InvariantCulture));
            }
            return param;
        }
    }
}
