/*
 * Holds one result row as column name to value, as filled by DataAccessManager.Execute, and reads
 * fields back as a requested type. A missing column and DBNull both read as null. Conversion tries
 * the target type's TypeDescriptor converter first, then Convert.ChangeType on the type under any
 * Nullable.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;

namespace Velberel.Data
{
    public class DataRecord : Dictionary<string, object>
    {
        public DataRecord()
        {
        }

        /// <summary>
        /// Scans the entries with ordinal string equality and yields the first match, or null when
        /// the column is absent, so a missing key never throws.
        /// </summary>
        private object GetValueFromKey(string key)
        {
            IEnumerable<object> valueQuery = from p in this
                                             where p.Key == key
                                             select p.Value;

            foreach (var value in valueQuery)
                return value;

            return null;
        }

        private object CheckAndReturnData(object returnValue, Type returnType)
        {
            if (returnValue == DBNull.Value || returnValue == null)
                return null;

            if (!returnValue.GetType().Equals(returnType))
            {
                var cv = TypeDescriptor.GetConverter(returnType);
                // For example, the string "42" requested as int is parsed by the converter. Values
                // the converter cannot take go to Convert.ChangeType, which targets int for int?,
                // so the boxed result still unboxes to int?.
                if (cv.CanConvertFrom(returnValue.GetType()))
                    returnValue = cv.ConvertFrom(returnValue);
                else
                    returnValue = Convert.ChangeType(returnValue, Nullable.GetUnderlyingType(returnType) ?? returnType);
            }
            return returnValue;
        }

        public T GetField<T>(string dbField)
        {
            object data = GetData(dbField, typeof (T));
            // A null from CheckAndReturnData becomes default(T), e.g. 0 for int.
            return data == null ? default(T) : (T) data;
        }

        /// <summary>
        /// Retrieves a the value from a given field.
        /// </summary>
        /// <param name="dbField">Database field to retrieve value from.</param>
        /// <param name="returnType">The expected return type.</param>
        /// <returns>The value of the field.</returns>
        public object GetData(string dbField, Type returnType)
        {
            object returnValue = GetValueFromKey(dbField);
            return CheckAndReturnData(returnValue, returnType);
        }

        public object GetDataAndCompare(string dbField, object compareValue, string dbFieldValue, Type returnType)
        {
            object returnValue = GetValueFromKey(dbField);
            // Equals on boxed values needs matching types: a stored decimal 1 does not equal an
            // int 1, so the second field is not read and null is returned.
            if (returnValue != null && returnValue.Equals(compareValue))
            {
                returnValue = GetValueFromKey(dbFieldValue);
                return CheckAndReturnData(returnValue, returnType);
            }
            return null;
        }
    }
}
