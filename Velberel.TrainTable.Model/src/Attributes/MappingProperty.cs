/*
 * Maps database rows onto entity properties through attributes, so that code reading the
 * attributes can find which column fills each property and which query parameters to send.
 * MappingProperty names a single column and offers two lookups: by column name, or by a parameter
 * row whose key column equals a compare value. MappingParameterProperty adds that compare value
 * and value column, defaulting to PARAM and PARAMVALUE, and turns a property's current value into
 * a query parameter. ImageMappingProperty uses those lookups to turn a byte column into an Image,
 * choosing the lookup from its MappingLevel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Velberel.Data;
using System.Linq;
using System.IO;

namespace Velberel.TrainTable.Model.Attributes
{
    /// <summary>
    /// AllowMultiple lets one property carry several column mappings, and Inherited lets a derived
    /// entity keep the mappings of overridden properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class MappingProperty : Attribute
    {
        /// <summary>
        /// Column name read for the property; left as an empty string by the parameterless
        /// constructor.
        /// </summary>
        protected string _dbField;

        public MappingProperty(String dbField)
        {
            this._dbField = dbField; 
        }

        public MappingProperty()
        {
            _dbField = String.Empty; 
        }

        /// <summary>
        /// Parameter-row lookup: the record matches only when its dbField column equals
        /// compareValue, and the value then comes from the dbFieldValue column. For example, a row
        /// {PARAM: "LOGO", PARAMVALUE: bytes} with compareValue "LOGO" yields the bytes. Equals
        /// compares the boxed value, so a boxed int 1 does not match a decimal 1. A matched DBNull
        /// still returns false.
        /// </summary>
        protected bool GetData(DataRecord record, string dbField, object compareValue, string dbFieldValue, out object dbValue)
        {
            if (record.Keys.Contains(dbField) && record[dbField].Equals(compareValue))
            {
                dbValue = record[dbFieldValue];
                return dbValue != DBNull.Value; 
            }
            else
            {
                dbValue = null;
                return false;
            }
        }

        /// <summary>
        /// Column lookup: the name is upper-cased before the key check, so "logo" finds a LOGO
        /// column. Both DBNull and null count as no data.
        /// </summary>
        protected bool GetData(DataRecord record, string dbField, out object dbValue)
        {
            if (record.Keys.Contains(dbField.ToUpper()))
            {
                dbValue = record[dbField.ToUpper()];
                return dbValue != DBNull.Value && dbValue != null;
            }
            else
            {
                dbValue = null;
                return false;
            }
        }

        public string DBField
        {
            get { return _dbField;}
            set { _dbField = value;}
        }
    }

    /// <summary>
    /// Unlike the base attribute, this one is not inherited by overriding properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class MappingParameterProperty : MappingProperty
    {
        //Value to retrieve from the database
        protected object _dbCompareValue;

        //The field we use in dbField to compare        
        protected string _dbFieldValue;

        public MappingParameterProperty(string dbField, object dbCompareValue, string dbFieldValue)
            : base (dbField)
        {
            this._dbCompareValue = dbCompareValue;
            this._dbFieldValue = dbFieldValue; 
        }

        /// <summary>
        /// Only the compare value is given; the row layout falls back to a PARAM key column and a
        /// PARAMVALUE value column.
        /// </summary>
        public MappingParameterProperty(object dbCompareValue)
        {
            this._dbCompareValue = dbCompareValue;
            this._dbFieldValue = "PARAMVALUE";
            this._dbField = "PARAM"; 
        }

        public MappingParameterProperty()
        {
            // With no compare value given, the empty string becomes the parameter name used by
            // GetParameters.
            _dbCompareValue = String.Empty;
            this._dbFieldValue = "PARAMVALUE";
            this._dbField = "PARAM"; 
        }

        public object DBCompareValue
        {
            get { return _dbCompareValue; }
            set { _dbCompareValue = value; }
        }

        public string DBFieldValue
        {
            get { return _dbFieldValue; }
            set { _dbFieldValue = value; }
        }
        
        /// <summary>
        /// Returns the parameters needed to retrieve the data 
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="propertyInfo"></param>
        /// <returns></returns>
        public virtual Dictionary<string, object> GetParameters(object entity, PropertyInfo propertyInfo)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // The compare value doubles as the parameter name and is cast to string, so a
            // non-string compare value throws here. A null property value adds nothing, which
            // leaves an empty dictionary.
            object value = propertyInfo.GetValue(entity, null);
            if (value != null)
            {
                parameters.Add((string) _dbCompareValue, value);
            }

            return parameters;
        }
    }

    public class ImageMappingProperty : MappingParameterProperty, ISetter
    {
        /// <summary>
        /// Chooses which GetData overload SetValue uses; the constructor without a level does not
        /// assign it.
        /// </summary>
        private MappingLevel _level; 

        public ImageMappingProperty(string dbField, object dbCompareValue, string dbFieldValue, MappingLevel mapLevel)
            :base (dbField, dbCompareValue, dbFieldValue)
        {
            _level = mapLevel;          
        }

        public ImageMappingProperty(string dbField, object dbCompareValue, string dbFieldValue)
            : base(dbField, dbCompareValue, dbFieldValue)
        {           
        }

        public ImageMappingProperty(object dbCompareValue, MappingLevel mapLevel)
            : base(dbCompareValue)
        {
            _level = mapLevel; 
        }

        #region ISetter Members

        /// <summary>
        /// The value must be a byte array; any other non-null type makes the cast throw. The bytes
        /// are decoded by Image.FromStream, and null clears the property.
        /// </summary>
        public void SetValue(object entity, PropertyInfo propertyInfo, object dbValue)
        {
            if (dbValue != null)
            {
                byte[] byteArray = (byte[])dbValue;
                MemoryStream stream = new MemoryStream(byteArray);
                propertyInfo.SetValue(entity, Image.FromStream(stream), null);
            }
            else
            {
                propertyInfo.SetValue(entity, null, null);
            }
        }

        public void SetValue(object entity, PropertyInfo propertyInfo, List<DataRecord> records)
        {
            object dbValue = null;
            bool resFlag = false; 
            // Records are tried in order and the first that yields data sets the property. If none
            // does, the property keeps its current value. A level other than Parameter or Table
            // leaves resFlag false for every record.
            for (int i = 0; i < records.Count; i++)
            {
                switch(this._level)
                {
                    case MappingLevel.Parameter:
                        resFlag = GetData(records[i], this._dbField, this._dbCompareValue, this._dbFieldValue, out dbValue);
                        break; 
                    case MappingLevel.Table:
                        // At Table level the compare value is treated as the column name, and the
                        // configured DBField is not used.
                        resFlag = GetData(records[i], (string) this._dbCompareValue, out dbValue);
                        break; 
                }

                if (resFlag)
                {
                    SetValue(entity, propertyInfo, dbValue);
                    break; 
                }
            }
        }

        public override Dictionary<string, object> GetParameters(object entity, PropertyInfo propertyInfo)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            Image img = (Image)propertyInfo.GetValue(entity, null);
            // Unlike the base, the image is added even when it is null, keyed by the compare
            // value.
            parameters.Add((string) this._dbCompareValue, img);
            return parameters; 
        }
        #endregion
    }
}
