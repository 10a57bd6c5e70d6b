/*
 * Serializable report row for train time changes, typed as RPType.TrainTimeChange. It holds the
 * route, times, running days and time variation as strings read from same-named columns. Sort sets
 * the output order, and InitializePageInfo switches the header font to bold before rendering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velberel.TrainTable.Model.Attributes;
using Velberel.Utils.Fonts;
using ReportFramework;
using ReportFramework.Utils;
using Velberel.TrainTable.Model.Entities.CommercialServices;

namespace Velberel.TrainTable.Model
{
  [Serializable]
  public class RPTrainTimeChange : RPEntity
  {
    private string _od;
    private string _trainNumber;
    private string _symbol;
    private string _fontClass;
    private string _origin;
    private string _destination;
    private string _originTime;
    private string _destinationTime;
    private string _days;
    private string _timeVariation;

    /// <summary>
    /// Passes the fixed report type to the base class.
    /// </summary>
    public RPTrainTimeChange() : base(RPType.TrainTimeChange) { }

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
    /// The days text is mapped as it is stored; nothing here parses it into weekdays.
    /// </summary>
    [MappingProperty("DAYS")]
    public string Days
    {
      get
      {
        return _days;
      }
      set
      {
        _days = value;
      }
    }

    /// <summary>
    /// Also kept exactly as stored; nothing here turns it into a duration.
    /// </summary>
    [MappingProperty("TIMEVARIATION")]
    public string TimeVariation
    {
      get
      {
        return _timeVariation;
      }
      set
      {
        _timeVariation = value;
      }
    }

    /// <summary>
    /// Returns a new list ordered by train number with NaturalSortComparer, then by origin.
    /// Destination is not a sort key, so two rows with the same number and origin stay in input
    /// order because OrderBy is stable. The input list is not modified.
    /// </summary>
    public static List<RPTrainTimeChange> Sort(List<RPTrainTimeChange> list)
    {
      return list.OrderBy(r => r.TrainNumber, new NaturalSortComparer<string>())
                 .ThenBy(r => r.Origin)
                 .ToList();
    }

    public override void InitializePageInfo(RPPageInfo rpPageInfo)
    {
      // Swaps the header font for the bold variant that FontManager returns for it.
      rpPageInfo.HeaderFont = FontManager.Instance.GetFont(rpPageInfo.HeaderFont, System.Drawing.FontStyle.Bold);
    }

  }
}
