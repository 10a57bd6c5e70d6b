/*
 * Maps an enum-typed property between database records and an entity by reflection, parsing the
 * stored text into the configured enum type. The records overload finds the first row that yields
 * a value, using a parameter lookup or a column named by the compare value depending on the level.
 * It then passes that value to the object overload. GetParameters writes the enum back as its
 * member name under the compare-value key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Velberel.Data;

namespace Velberel.TrainTable.Model.Attributes
{
  public class EnumMappingProperty : MappingParameterProperty, ISetter
  {

    private Type _enumType;
    private MappingLevel _level;

    public EnumMappingProperty(string dbField, Object dbCompareValue, string dbFieldValue, Type enumType) : base(dbField, dbCompareValue, dbFieldValue)
    {
      _enumType = enumType;
      // The four-argument form always uses the parameter-style lookup.
      _level = MappingLevel.Parameter;
    }

    public EnumMappingProperty(Object dbCompareValue, Type enumType, MappingLevel mapLevel) : base(dbCompareValue)
    {
      _enumType = enumType;
      _level = mapLevel;
    }

    public void SetValue(object entity, PropertyInfo propertyInfo, object dbValue)
    {
      // Enum.Parse is case-sensitive in this form and throws when the text names no member, so
      // "auto" would not match a member named Auto. The cast also requires the raw value to be a
      // string.
      object obj = Enum.Parse(_enumType, (string)dbValue);
      propertyInfo.SetValue(entity, obj, null);
    }

    public void SetValue(object entity, PropertyInfo propertyInfo, List<DataRecord> records)
    {
      object value = null;
      bool hasData = false;
      // The first row with data wins; with no match the property is left as it was.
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
      Enum value = (Enum)propertyInfo.GetValue(entity, null);
      // ToString yields the member name, which SetValue can parse back on the next load.
      parameters.Add((string)_dbCompareValue, value.ToString());
      return parameters;
    }

  }
}
