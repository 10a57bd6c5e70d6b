/*
 * Serializable report row for guaranteed trains, typed as RPType.GuaranteedTrains. Its string
 * properties are filled from same-named database columns through mapping attributes, except Type,
 * which comes from GTYPE. The static Sort sets the output order, and InitializePageInfo makes the
 * page header font bold before rendering.
 */
using Velberel.TrainTable.Model.Attributes;
using Velberel.Utils.Fonts;
using ReportFramework;
using ReportFramework.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Velberel.TrainTable.Model.Entities.CommercialServices;

namespace Velberel.TrainTable.Model
{
  [Serializable]
  public class RPGuaranteedTrains : RPEntity
  {
    private string _od;
    private string _trainNumber;
    private string _symbol;
    private string _fontClass;
    private string _origin;
    private string _destination;
    private string _originTime;
    private string _destinationTime;
    private string _type;

    /// <summary>
    /// Passes the fixed report type to the base; the parameterless form is what the mapper can
    /// construct.
    /// </summary>
    public RPGuaranteedTrains() : base(RPType.GuaranteedTrains) { }

    [MappingProperty("OD")]
    public string OD
    {
      get
      {
        return _od;
      }
      set
      {
        _od = value;
      }
    }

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

    [MappingProperty("SYMBOL")]
    public string Symbol
    {
      get
      {
        return _symbol;
      }
      set
      {
        _symbol = value;
      }
    }

    [MappingProperty("FONTCLASS")]
    public string FontClass
    {
      get
      {
        return _fontClass;
      }
      set
      {
        _fontClass = value;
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

    [MappingProperty("DESTINATIONTIME")]
    public string DestinationTime
    {
      get
      {
        return _destinationTime;
      }
      set
      {
        _destinationTime = value;
      }
    }

    /// <summary>
    /// Mapped from GTYPE rather than from a column named TYPE.
    /// </summary>
    [MappingProperty("GTYPE")]
    public string Type
    {
      get
      {
        return _type;
      }
      set
      {
        _type = value;
      }
    }

    /// <summary>
    /// Returns a new list ordered first by train number with NaturalSortComparer, then by origin
    /// and destination with the default string comparer. The input list is not changed. Rows that
    /// are equal on all three keys keep their input order, because OrderBy is stable.
    /// </summary>
    public static List<RPGuaranteedTrains> Sort(List<RPGuaranteedTrains> list)
    {
      return list.OrderBy(r => r.TrainNumber, new NaturalSortComparer<string>())
                 .ThenBy(r => r.Origin)
                 .ThenBy(r => r.Destination)
                 .ToList();
    }

    public override void InitializePageInfo(RPPageInfo rpPageInfo)
    {
      // Replaces the header font with the bold variant that FontManager returns for it; other page
      // settings are left untouched.
      rpPageInfo.HeaderFont = FontManager.Instance.GetFont(rpPageInfo.HeaderFont, System.Drawing.FontStyle.Bold);
    }

  }
}
