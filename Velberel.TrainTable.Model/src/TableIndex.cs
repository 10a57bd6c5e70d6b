/*
 * Maps a table's printed name and printed number from the PRINTNAME and PRINTNUMBER columns into
 * an index entry. Both start as empty strings rather than null, so an unfilled entry reads as
 * blank text.
 */
using System;

using Velberel.TrainTable.Model.Attributes;

namespace Velberel.TrainTable.Model
{
  [Serializable]
  public class TableIndex : Entity
  {
    private string _tableName;
    [MappingProperty("PRINTNAME")]
    public string TableName
    {
      get { return _tableName; }
      set { _tableName = value; }
    }

    private string _tableNumber;
    [MappingProperty("PRINTNUMBER")]
    public string TableNumber
    {
      get { return _tableNumber; }
      set { _tableNumber = value; }
    }

    public TableIndex()
      : base()
    {
      _tableName = string.Empty;
      _tableNumber = string.Empty;
    }
  }
}
