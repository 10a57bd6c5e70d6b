/*
 * Maps a string property to a binary database value and back. On load, the first record that
 * GetData matches supplies bytes, which are decoded as UTF-16 text and set on the property. On
 * save, the property's text is returned under the key held in the compare value. The mapping level
 * chosen at construction decides which GetData overload searches the records.
 */
using System;
using System.Collections.Generic;

using System.Text;
using System.Data;
using System.Reflection;
using Velberel.Data;

namespace Velberel.TrainTable.Model.Attributes
{
    public class BlobMappingProperty : MappingParameterProperty, ISetter
    {
        /// <summary>
        /// Selects the lookup used by the records overload: Parameter passes field, compare value
        /// and value field to GetData, while Table passes only the compare value, cast to a string.
        /// </summary>
        private MappingLevel _level;

        public BlobMappingProperty(String dbField, Object dbCompareValue, String dbFieldValue, MappingLevel mapLevel) :
            base(dbField, dbCompareValue, dbFieldValue) 
        {
            this._level = mapLevel;
        }

        public BlobMappingProperty(String dbField, Object dbCompareValue, String dbFieldValue) :
            base(dbField, dbCompareValue, dbFieldValue) { }

        public BlobMappingProperty(Object dbCompareValue, MappingLevel mapLevel) :
            base(dbCompareValue) 
        {
            this._level = mapLevel;
        }

        #region ISetter Membri di

        public void SetValue(object entity, PropertyInfo propertyInfo, object dbValue)
        {
            if (dbValue != null)
            {
                // A non-null value must be a byte array or the cast throws; the bytes are read as
                // UTF-16 little-endian, two bytes per character.
                Byte[] vValue = (Byte[])dbValue;
                System.Text.UnicodeEncoding vEncoding = new System.Text.UnicodeEncoding();
                propertyInfo.SetValue(entity, vEncoding.GetString(vValue), null);
            }
            else
            {
                propertyInfo.SetValue(entity, null, null);
            }
        }

        public void SetValue(object entity, PropertyInfo propertyInfo, List<DataRecord> records)
        {
            object dbValue = null;
            bool exist = false;
            // Records are scanned in order and the first one GetData reports as found wins; if
            // none matches, the property keeps its current value.
            for (int i = 0; i < records.Count; i++)
            {
                switch (_level)
                {
                    case MappingLevel.Parameter:
                        exist = GetData(records[i], _dbField, _dbCompareValue, _dbFieldValue, out dbValue);
                        break;
                    case MappingLevel.Table:
                        exist =  GetData(records[i], (String)_dbCompareValue, out dbValue);
                        break;
                }

                if (exist)
                {
                    SetValue(entity, propertyInfo, dbValue);
                    break;
                }
            }
        }

        public override Dictionary<String, Object> GetParameters(object entity, PropertyInfo propertyInfo)
        {

            Dictionary<String, Object> vParameters = new Dictionary<String, Object>();
            String vValueS = (String)propertyInfo.GetValue(entity, null);
            // The compare value must be a string to serve as the key; the property text is passed
            // as is, null included, with no conversion back to bytes.
            vParameters.Add((string)_dbCompareValue, vValueS);
            
            return vParameters;
        }

        #endregion
    }
}
