/*
 * Serializable report row for regional trains, typed as RPType.RegionalTrains, with string fields
 * taken from same-named columns through mapping attributes. The note is never returned as null.
 * InitializePageInfo makes the header font bold before the page is laid out.
 */
using Velberel.TrainTable.Model.Attributes;
using Velberel.Utils.Fonts;
using System;
using Velberel.TrainTable.Model.Entities.CommercialServices;

namespace Velberel.TrainTable.Model
{
  [Serializable]
  public class RPRegionalTrains : RPEntity
  {
    private string _trainNumber;
    private string _region;
    private string _line;
    private string _origin;
    private string _destination;
    private string _originTime;
    private string _note;

    /// <summary>
    /// Passes the fixed report type to the base class.
    /// </summary>
    public RPRegionalTrains() : base(RPType.RegionalTrains) { }

    [MappingProperty("TRAINNUMBER")]
    public string TrainNumber
    {
      get
      {
        return _trainNumber;
      }
      set
      {
        _trainNumber = value;
      }
    }

    [MappingProperty("REGION")]
    public string Region
    {
      get
      {
        return _region;
      }
      set
      {
        _region = value;
      }
    }

    [MappingProperty("LINE")]
    public string Line
    {
      get
      {
        return _line;
      }
      set
      {
        _line = value;
      }
    }

    [MappingProperty("ORIGIN")]
    public string Origin
    {
      get
      {
        return _origin;
      }
      set
      {
        _origin = value;
      }
    }

    [MappingProperty("DESTINATION")]
    public string Destination
    {
      get
      {
        return _destination;
      }
      set
      {
        _destination = value;
      }
    }

    [MappingProperty("ORIGINTIME")]
    public string OriginTime
    {
      get
      {
        return _originTime;
      }
      set
      {
        _originTime = value;
      }
    }

    [MappingProperty("NOTE")]
    public string Note
    {
      get
      {
        // A null note and an empty note both come back as "", so callers can print or measure the
        // note without checking for null.
        if (string.IsNullOrEmpty(_note))
        {
          return string.Empty;
        }
        else
        {
          return _note;
        }
      }
      set
      {
        _note = value;
      }
    }

    public override void InitializePageInfo(RPPageInfo rpPageInfo)
    {
      // The current header font is swapped for its bold variant from FontManager.
      rpPageInfo.HeaderFont = FontManager.Instance.GetFont(rpPageInfo.HeaderFont, System.Drawing.FontStyle.Bold);
    }
  }
}
