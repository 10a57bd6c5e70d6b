/*
 * Maps a Font property to and from three parameter records that hold its family name, size and
 * style. When loading from a list of records, SetValue starts from the property's current font (or
 * Arial, 1.8, Regular when it has none), lets each record override whichever parts it carries, and
 * then asks FontManager for the resulting font. The single-value SetValue treats the value as a
 * family name only. GetParameters goes the other way and writes the font's style, family name and
 * invariant-culture size under the same three keys, so saved values can be read back by SetValue.
 */
using System;
using System.Drawing;
using Velberel.TrainTable.Data;
using System.Collections.Generic;
using System.Reflection;
using Velberel.Utils.Fonts;
using Velberel.TrainTable.Model.Activators;
using Velberel.Data;

namespace Velberel.TrainTable.Model.Attributes
{
    /// <summary>
    /// Maps a <see cref="Font"/> property to its name, size and style parameters
    /// </summary>
    public class FontMappingProperty : MappingParameterProperty, ISetter
    {
        /// <summary>
        /// Keys of the parameter records for the family name, size and style. SetValue uses them to
        /// look values up, and GetParameters uses them as dictionary keys.
        /// </summary>
        string _fontType;
        string _fontSize;
        string _fontStyle;
        public FontMappingProperty(string dbField, object dbCompareValue, string dbFieldValue, string fontType, string fontSize, string fontStyle)
            : base(dbField, dbCompareValue, dbFieldValue)
        {
            _fontSize = fontSize;
            _fontStyle = fontStyle;
            _fontType = fontType;
        }

        /// <summary>
        /// Has no database field filter. InfoTrainPageInfo uses this form, as
        /// FontMappingProperty("FontName", "FontSize", "FontStyle").
        /// </summary>
        public FontMappingProperty(string fontType, string fontSize, string fontStyle)
        {
            _fontSize = fontSize;
            _fontStyle = fontStyle;
            _fontType = fontType;
        }

        #region ISetter Membri di

        public void SetValue(object entity, PropertyInfo propertyInfo, object dbValue)
        {
            // Only the family comes from the value, and dbValue must be a string. The size is
            // fixed at 1.8 and the style at Regular.
            Font font = FontManager.Instance.GetFont((string)dbValue, 1.8f, FontStyle.Regular);
            propertyInfo.SetValue(entity, font, null);
        }

        public void SetValue(object entity, PropertyInfo propertyInfo, List<DataRecord> records)
        {
            string fontType;
            float fontSize;
            FontStyle fontStyle;
            // Seeding from the existing font means any part missing from every record keeps its
            // current value.
            InitializeFontParams(entity, propertyInfo, out fontType, out fontSize, out fontStyle);

            // Later records win. If two records both carry a size, the one later in the list is
            // applied.
            for (int i = 0; i < records.Count; i++)
            {
                object val = null;
                if (GetData(records[i], _dbField, _fontStyle, _dbFieldValue, out val))
                    fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), (string)val);
                if (GetData(records[i], _dbField, _fontSize, _dbFieldValue, out val))
                    fontSize = Convert.ToSingle(val, System.Globalization.CultureInfo.InvariantCulture);
                if (GetData(records[i], _dbField, _fontType, _dbFieldValue, out val))
                    fontType = (string)val;
                else if (GetData(records[i], _fontType, out val))
                    fontType = (string)val;
            }
            
            Font font = FontManager.Instance.GetFont(fontType, fontSize, fontStyle);
            propertyInfo.SetValue(entity, font, null);
        }

        private void InitializeFontParams(object entity, PropertyInfo propertyInfo, out string type, out float size, out FontStyle style)
        {
            type = "Arial";
            size = 1.8f;
            style = FontStyle.Regular;

            Font fnt = (Font)propertyInfo.GetValue(entity, null);
            if (fnt != null)
            {
                type = fnt.FontFamily.Name;
                size = fnt.Size;
                style = fnt.Style;
            }
        }

        #endregion
        public override Dictionary<string, object> GetParameters(object entity, PropertyInfo propertyInfo)
        {
            Font fnt = (Font)propertyInfo.GetValue(entity, null);

            // The size is written with "g" and the invariant culture, so 2.4f becomes "2.4", which
            // SetValue converts back to 2.4f.
            return new Dictionary<string, object>()
            {
                {_fontStyle, fnt.Style.ToString()},
                {_fontType, fnt.FontFamily.Name},
                {_fontSize, fnt.Size.ToString("g", System.Globalization.CultureInfo.InvariantCulture)}
            };
        }
    }
}
