/*
 * Fills one entity's public properties from data rows by reading each property's mapping
 * attributes through reflection. PopolateEntity runs the table pass: it keeps the given row as the
 * only record, lets ISetter attributes set values from that record list, and has MappingProperty
 * and MappingParameterProperty attributes read columns straight from the row. PopolateEntityParams
 * runs the parameter pass: it keeps only rows whose PUUID bytes equal the entity's, then picks,
 * for each parameter-mapped property, the single row whose PARAM column equals the attribute's
 * compare value. A missing row or a null value leaves the property unchanged, so defaults and
 * earlier passes survive. GetEntity returns the instance all passes wrote into.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velberel.Data;
using Velberel.TrainTable.Model.Attributes;
using System.Reflection;
using Velberel.TrainTable.Model.Activators;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Model.Context;

namespace Velberel.TrainTable.Model.Mapper
{
    /// <summary>
    /// One mapper wraps one entity instance, and every populate call writes into that same object,
    /// so a table pass followed by a parameter pass layers their values.
    /// </summary>
    public class EntityMapper
    {
        /// <summary>
        /// Record list handed to ISetter attributes in the table pass; PopolateEntity resets it to
        /// hold just the current row.
        /// </summary>
        List<DataRecord> _records;
        object _entity;
        
        public EntityMapper(object entity)
        {
            _entity = entity;
            _records = new List<DataRecord>();
        }

        /// <summary>
        /// Builds a new entity from the type through ObjectActivator instead of taking an existing
        /// instance.
        /// </summary>
        public EntityMapper(Type enityType)
        {
            _entity = ObjectActivator.CreateInstance(enityType);
            _records = new List<DataRecord>();
        }

 
        /// <summary>
        /// ISetter is tested first; the other two checks compare attribute types exactly, so a
        /// class derived from MappingProperty or MappingParameterProperty is skipped here unless it
        /// implements ISetter.
        /// </summary>
        private void PopulateEntityImpl(DataRecord record)
        {
            Type objType = _entity.GetType();
            PropertyInfo[] properties = objType.GetProperties();

            foreach (PropertyInfo p in properties)
            {
                // Any failure is rethrown with the entity type and property name, keeping the
                // original exception as the inner one.
                try
                {
                    object[] attributes = p.GetCustomAttributes(true);

                    for (int i = 0; i < attributes.Length; i++)
                    {
                        if (attributes[i] is ISetter)
                        {
                            ISetter mp = (ISetter)attributes[i];
                            mp.SetValue(_entity, p, _records);
                        }
                        else if (typeof(MappingParameterProperty).Equals(attributes[i].GetType()))
                        {
                            MappingParameterProperty mp = (MappingParameterProperty)attributes[i];
                            SetProperty(p, mp.DBField, mp.DBCompareValue, mp.DBFieldValue, record);
                        }
                        else if (typeof(MappingProperty).Equals(attributes[i].GetType()))
                        {
                            MappingProperty mp = (MappingProperty)attributes[i];
                            SetProperty(p, mp.DBField, record);
                        }
                    }
                }
                catch (Exception exc)
                {
                    throw new Exception(string.Format("Populate Entity {0} error for property {1} caused by: {2}" , objType.Name, p.Name,exc.Message), exc);
                }
 
            }
        }

        /// <summary>
        /// Parameter pass: ISetter attributes get the filtered parameter rows, and exact
        /// MappingParameterProperty attributes read their own PARAM row; plain MappingProperty
        /// attributes are not handled here.
        /// </summary>
        private void PopulateEntityParamsImpl(List<DataRecord> parameters)
        {
            Type objType = _entity.GetType();

            PropertyInfo[] properties = objType.GetProperties();

            DataRecord record;

            foreach (PropertyInfo p in properties)
            {

                object[] attributes = p.GetCustomAttributes(true);

                for (int i = 0; i < attributes.Length; i++)
                {
                    if (attributes[i] is ISetter)
                    {
                        ISetter mp = (ISetter)attributes[i];
                        mp.SetValue(_entity, p, parameters);
                    }

                    if (typeof(MappingParameterProperty).Equals(attributes[i].GetType()))
                    {
                        MappingParameterProperty mp = (MappingParameterProperty)attributes[i];
                        
                        // The compare value must be a string or null, or this cast throws; it
                        // names the PARAM row, and a missing row gives null, which SetProperty
                        // skips.
                        record = GetParameterFromName(parameters, (string)mp.DBCompareValue);
                        
                        SetProperty(p, mp.DBField, mp.DBCompareValue, mp.DBFieldValue, record);
                    }
                }

            }

            
        }

        /// <summary>
        /// Example: for rows whose PARAM values are A, B and B, asking for A returns that row,
        /// asking for C returns null, and asking for B throws.
        /// </summary>
        private DataRecord GetParameterFromName(List<DataRecord>records, string paramName)
        {
            List<DataRecord> temp = records.Where(r => (string)r["PARAM"] == paramName).ToList();
            if (temp.Count == 1)
            {
                return temp[0];
            }
            else if (temp.Count == 0)
            {
                return null;
            }
            else
            {
                throw new Exception(string.Format("Unable Mapping property: parameter {0} duplicated", paramName));
            }
        }
        
        private List<DataRecord> GetParametersOfEntity(List<DataRecord> records, Entity entity)
        {
            // An entity without a PUUID has no parameters, so an empty list comes back and nothing
            // is matched.
            if (entity.PUUID == null)
            {
                return new List<DataRecord>();
            }
            // Keeps rows whose PUUID column bytes equal the entity's and copies them into a new
            // list.
            var result = records.Where(p => ComparePUUID((byte[])p["PUUID"], entity.PUUID));
            return new List<DataRecord>(result);
        }

        /// <summary>
        /// Byte-wise equality: {1,2} against {1,2,3} fails on length, and {1,2} against {1,3} fails
        /// at index 1.
        /// </summary>
        private bool ComparePUUID(byte[] puuid1, byte[] puuid2)
        {
            if (puuid1.Length != puuid2.Length)
            {
                return false;
            }

            for (int i = 0; i < puuid1.Length; i++)
            {
                if (puuid1[i] != puuid2[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Passes the field, compare value and value field with the property's type to
        /// record.GetDataAndCompare; a null record or a null result leaves the property as it was,
        /// and any error is rethrown with the property name.
        /// </summary>
        private void SetProperty(PropertyInfo objProperty, string dbField, object compareValue, string dbFieldValue, DataRecord record)
        {
            try
            {
                if (record != null)
                {
                    object propertyValue = record.GetDataAndCompare(dbField, compareValue, dbFieldValue, objProperty.PropertyType);
                    
                    if (propertyValue != null)
                    {
                        objProperty.SetValue(_entity, propertyValue, null);
                    }
                    
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Unable set property " +  objProperty.Name + " : " + exc.Message);
            }
        }

        /// <summary>
        /// Same rules as the overload above, but the value is read directly through record.GetData.
        /// </summary>
        private void SetProperty(PropertyInfo objProperty, string dbField, DataRecord record)
        {
            try
            {
                if (record != null)
                {
 
                    object propertyValue = record.GetData(dbField, objProperty.PropertyType);
                    if (propertyValue != null)
                    {
                        objProperty.SetValue(_entity, propertyValue, null);
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Unable set property " + objProperty.Name + " : " + exc.Message);
            }
        }

        public void PopolateEntity(DataRecord record)
        {
            // Clearing first makes this row the only record that ISetter attributes see.
            _records.Clear();
            _records.Add(record);
            PopulateEntityImpl(record);
        }

        public void PopolateEntityParams(GatewayResult result)
        {

            // An empty result leaves the entity untouched; the entity must derive from Entity,
            // otherwise the cast below throws.
            if (result.Length > 0)
            { 
                List<DataRecord> parameters = GetParametersOfEntity(result.GetRecords(), (Entity)_entity);
        
                PopulateEntityParamsImpl(parameters);
            }
        }

        public object GetEntity()
        {
            return _entity;
        }
    }
}
