/*
 * Maps a Color property to a stored colour value. Loading converts the first matching record's
 * value through the standard Color type converter. Saving writes the colour back as an HTML-style
 * hex string keyed by the compare value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using Velberel.Data;

namespace Velberel.TrainTable.Model.Attributes
{
    public class ColorMappingProperty : MappingParameterProperty, ISetter
    {
        public ColorMappingProperty(String dbField, Object dbCompareValue, String dbFieldValue) :
            base(dbField, dbCompareValue, dbFieldValue) { }

        public ColorMappingProperty(Object dbCompareValue) :
            base(dbCompareValue) { }

        #region ISetter Membri di

        public void SetValue(object entity, PropertyInfo propertyInfo, object dbValue)
        {
            TypeConverter colorConverter = TypeDescriptor.GetConverter(typeof(Color));

            // The converter turns the database value into a Color; a value it cannot convert makes
            // this line throw.
            Color vColor = (Color)colorConverter.ConvertFrom(dbValue);
            propertyInfo.SetValue(entity, vColor, null);
        }

        public void SetValue(object entity, PropertyInfo propertyInfo, List<DataRecord> records)
        {
            // Only the field and compare-value lookup is used here, and the first matching record
            // ends the scan, so later matches are ignored.
            for (int i = 0; i < records.Count; i++)
            {
                object dbValue = null;
                if (GetData(records[i], _dbField, _dbCompareValue, _dbFieldValue, out dbValue))
                {
                    SetValue(entity, propertyInfo, dbValue);
                    break;
                }
            }
        }

        public override Dictionary<String, Object> GetParameters(object entity, PropertyInfo propertyInfo)
        {
            Dictionary<String, Object> vParameters = new Dictionary<String, Object>();
            Color vColor = (Color)propertyInfo.GetValue(entity, null);
            vParameters.Add((string)_dbCompareValue, ConvertToHtml(vColor));
            
            
            return vParameters;
        }

        private string ConvertToHtml(Color color)
        {
            // Alpha is dropped and each channel becomes two uppercase hex digits, so R 10, G 200,
            // B 0 with any alpha gives "#0AC800".
            return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }

        #endregion
    }
}
