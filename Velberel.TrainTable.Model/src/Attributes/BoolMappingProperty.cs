/*
 * Maps a boolean entity property to and from database records by reflection. The records overload
 * walks the rows and takes the first one that yields a value. It uses either a parameter-style
 * lookup or a column named by the compare value, depending on the level, and passes the raw value
 * to the object overload, which turns it into true or false. GetParameters goes the other way and
 * emits the current property value under the compare-value key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Velberel.Data;

namespace Velberel.TrainTable.Model.Attributes
{
  public class BoolMappingProperty : MappingParameterProperty, ISetter
  {

    /// <summary>
    /// Chooses the lookup style used by the records overload; only the constructor that takes a
    /// level sets it.
    /// </summary>
    private MappingLevel _level;

    public BoolMappingProperty(string dbField, Object dbCompareValue, string dbFieldValue) : base(dbField, dbCompareValue, dbFieldValue) { }

    public BoolMappingProperty(Object dbCompareValue, MappingLevel mapLevel) : base(dbCompareValue)
    {
      _level = mapLevel;
    }

    public void SetValue(object entity, PropertyInfo propertyInfo, object dbValue)
    {
      object value;
      string str = Convert.ToString(dbValue);
      // Convert.ToString turns null into an empty string, so null reads as false. "1" or "true" in
      // any letter case gives true, and any other text, such as "0" or "yes", gives false.
      if (str == "1" || str.ToUpper() == "TRUE")
      {
        value = true;
      }
      else
      {
        value = false;
      }
      propertyInfo.SetValue(entity, value, null);
    }

    public void SetValue(object entity, PropertyInfo propertyInfo, List<DataRecord> records)
    {
      object value = null;
      bool hasData = false;
      // Rows are checked in order and the first one with data wins; if none has data, the property
      // keeps its current value.
      for (int i = 0; i < records.Count; i++)
      {
        switch (_level)
        {
          case MappingLevel.Parameter:
            hasData = this.GetData(records[i], _dbField, _dbCompareValue, _dbFieldValue, out value);
            break;
          case MappingLevel.Table:
            hasData = GetData(records[i], (string)_dbCompareValue, out value);
            break;
        }
        if (hasData)
        {
          SetValue(entity, propertyInfo, value);
          break;
        }
      }
    }

    public override Dictionary<string, Object> GetParameters(Object entity, PropertyInfo propertyInfo)
    {
      Dictionary<string, Object> parameters = new Dictionary<string, Object>();
      bool value = (bool)propertyInfo.GetValue(entity, null);
      // The compare value doubles as the parameter name, so it must be a string here.
      parameters.Add((string)_dbCompareValue, value);
      return parameters;
    }
  }
}
