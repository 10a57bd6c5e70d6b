/*
 * Serializable entity that pairs a locality name with its printed table number, mapped from the
 * NAME and PRINTNUMBER columns.
 */
using System;
using Velberel.TrainTable.Model.Attributes;

namespace Velberel.TrainTable.Model
{
  [Serializable]
  public class FascicleIndex : Entity
  {
    private string _locality;
    private string _tableNumber;

    /// <summary>
    /// Both values start empty rather than null, so fields that are never mapped read as "".
    /// </summary>
    public FascicleIndex()
    {
      _locality = string.Empty;
      _tableNumber = string.Empty;
    }

    [MappingProperty("NAME")]
    public string Locality
    {
      get
      {
        return _locality;
      }
      set
      {
        _locality = value;
      }
    }

    [MappingProperty("PRINTNUMBER")]
    public string TableNumber
    {
      get
      {
        return _tableNumber;
      }
      set
      {
        _tableNumber = value;
      }
    }

  }
}
