/*
 * Rebuilds a timetable (Quadro) with its trains and their times from XML files in the folder held
 * by a FascicleSerializerContext. OpenDeSerializer loads shared lookup tables (notes, localities,
 * strings, table finder) into the context once. Each table then has its own "{name}_data.xml",
 * which a SerializerFactory splits into record lists by kind. DeSerializeTable groups the time
 * records by train into a dictionary of Orario arrays, maps the table and its trains, and then
 * gives each train its times by Id. The context is shared state: every read method uses it
 * directly, and CloseDeserializer sets it to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velberel.TrainTable.Data.Serialization;
using Velberel.TrainTable.Data.Serialization.DataRecordStructure;
using Velberel.TrainTable.Data.Serialization.Infos;

namespace Velberel.TrainTable.Model.Serialization
{
  public class TableDeserializer
  {
    public delegate void TableProgressEventHandler(Object source, EventArgs e);

    /// <summary>
    /// Pairs a train-time id with the note or symbol records that carry that id, and is used to
    /// build the per-time lookups.
    /// </summary>
    protected struct TimeRecord
    {
      public decimal Id;
      public List<Velberel.Data.DataRecord> Records;
    }

    /// <summary>
    /// Pairs a train-table id with that train's time records.
    /// </summary>
    protected struct TimeS
    {
      public decimal Id;
      public List<Velberel.Data.DataRecord> Times;
    }

    private FascicleSerializerContext _serilizerContext;

    /// <summary>
    /// Guards the parameterless OpenDeSerializer so that the lookup tables are read from disk only
    /// once per context.
    /// </summary>
    private bool _isOpen = false;

    public TableDeserializer()
    {
      _serilizerContext = new FascicleSerializerContext();
    }

    /// <summary>
    /// Sets the folder against which the context resolves the file names used below.
    /// </summary>
    public TableDeserializer(string dir)
      : this()
    {
      _serilizerContext.Folder = dir;
    }

    /// <summary>
    /// Reads noteTable.xml, localityTable.xml, stringTable.xml and tableFinder.xml into the
    /// context. After CloseDeserializer the context is null, so this overload would dereference
    /// null; reopening then needs the overload that takes a context.
    /// </summary>
    public void OpenDeSerializer()
    {
      if (!_isOpen)
      {
        _serilizerContext.NoteTable = Velberel.Utils.Serialization.SerializationHelper.XMLDeSerialize<List<NoteInfo>>(_serilizerContext.GetStreamForDeserialize("noteTable.xml"));
        _serilizerContext.LocalityTable = Velberel.Utils.Serialization.SerializationHelper.XMLDeSerialize<List<LocalityInfo>>(_serilizerContext.GetStreamForDeserialize("localityTable.xml"));
        _serilizerContext.StringTable = Velberel.Utils.Serialization.SerializationHelper.XMLDeSerialize<List<string>>(_serilizerContext.GetStreamForDeserialize("stringTable.xml"));
        _serilizerContext.TableFinderInfoTable = Velberel.Utils.Serialization.SerializationHelper.XMLDeSerialize<List<TableFinderInfo>>(_serilizerContext.GetStreamForDeserialize("tableFinder.xml"));
        _isOpen = true;
      }
    }

    /// <summary>
    /// Adopts a context whose tables are taken as already loaded, so nothing is read from disk
    /// here.
    /// </summary>
    public void OpenDeSerializer(FascicleSerializerContext serializerContext)
    {
      _serilizerContext = serializerContext;
      _isOpen = true;
    }

    public void CloseDeserializer()
    {
      _serilizerContext = null;
      _isOpen = false;
    }

    /// <summary>
    /// Loads only the table-data records of "{tableName}_data.xml", moves to the first row and maps
    /// that row to a Quadro. Returns PrintName unless it is null or empty, in which case it returns
    /// Name: PrintName "" with Name "A" gives "A".
    /// </summary>
    public string GetTableTitle(String tableName)
    {
      Data.Serialization.Factory.SerializerFactory factory = new Velberel.TrainTable.Data.Serialization.Factory.SerializerFactory(_serilizerContext);


      factory.LoadMasterXML(_serilizerContext.GetStreamForDeserialize(String.Format("{0}_data.xml", tableName)));
      List<Velberel.Data.DataRecord> titleRecs = factory.DeSerializeFromMasterXML(Data.Serialization.Factory.SerializerType.TableData);
      Data.GatewayResult titleData = new Velberel.TrainTable.Data.GatewayResult(titleRecs);

      titleData.MoveNext();
      Quadro t = Velberel.TrainTable.Model.Mapper.EntityHelper.FillSingleEntityWithoutParams<Quadro>(titleData);
      if (String.IsNullOrEmpty(t.PrintName))
        return t.Name;
      else
        return t.PrintName;
    }

    /// <summary>
    /// Returns the string array stored in "{tableName}_svg.xml".
    /// </summary>
    public string[] DeSerializeTableSVG(String tableName)
    {
      return Velberel.Utils.Serialization.SerializationHelper.XMLDeSerialize<string[]>(_serilizerContext.GetStreamForDeserialize(String.Format("{0}_svg.xml", tableName)));
    }

    /// <summary>
    /// Builds a complete Quadro for tableName from its "{name}_data.xml"; the factory pulls each
    /// record kind out of that one master file.
    /// </summary>
    public Quadro DeSerializeTable(String tableName)
    {
      Quadro table = null;

      Data.Serialization.Factory.SerializerFactory factory = new Velberel.TrainTable.Data.Serialization.Factory.SerializerFactory(_serilizerContext);
      factory.LoadMasterXML(_serilizerContext.GetStreamForDeserialize(String.Format("{0}_data.xml", tableName)));

      #region Recuperiamo le informazioni
      List<Velberel.Data.DataRecord> tableRecords = factory.DeSerializeFromMasterXML(Data.Serialization.Factory.SerializerType.TableData);
      List<Velberel.Data.DataRecord> timeRecords = factory.DeSerializeFromMasterXML(Data.Serialization.Factory.SerializerType.Time);
      List<Velberel.Data.DataRecord> timeNoteRecords = factory.DeSerializeFromMasterXML(Data.Serialization.Factory.SerializerType.TimeNote);
      List<Velberel.Data.DataRecord> timeSymbolRecords = factory.DeSerializeFromMasterXML(Data.Serialization.Factory.SerializerType.TimeSymbol);
      List<Velberel.Data.DataRecord> localityRecords = factory.DeSerializeFromMasterXML(Data.Serialization.Factory.SerializerType.Locality);
      List<Velberel.Data.DataRecord> noteRecords = new List<Velberel.Data.DataRecord>();
      List<Velberel.Data.DataRecord> notelanguageRecords = new List<Velberel.Data.DataRecord>();
      List<Velberel.Data.DataRecord> trainAttributeRecords = factory.DeSerializeFromMasterXML(Data.Serialization.Factory.SerializerType.TableTrain);
      #endregion

      // The locality records double as the parameter source that is passed to the entity mappers.
      Data.GatewayResult parameters = new Data.GatewayResult(localityRecords);

      // The times are built before the table so that they can be attached to the trains by Id
      // afterwards.
      Dictionary<decimal, Orario[]> tableTime = CreateTableTime(timeRecords, noteRecords, notelanguageRecords, parameters);

      table = Velberel.TrainTable.Model.Mapper.EntityHelper.FillSingleEntity<Quadro>(new Data.GatewayResult(tableRecords), parameters);
      // Fill populates the table's trains, localities and notes from their record sets. The trains
      // must exist before the loop below attaches their times.
      table.Fill(parameters, new Data.GatewayResult(trainAttributeRecords), new Data.GatewayResult(localityRecords), new Data.GatewayResult(noteRecords));

      #region Riempiamo gli orari
      ReportFramework.Utils.Parallel<TrenoQuadro> par = new ReportFramework.Utils.Parallel<TrenoQuadro>(true);
      par.Foreach(table.TrainTables,
                  (train) =>
                  {
                    // The indexer throws KeyNotFoundException for a train whose Id has no time
                    // records. ToList gives each train its own list, built from the array.
                    train.TrainTimes = tableTime[train.Id].ToList();
                  });
      #endregion

      return table;
    }

    /// <summary>
    /// Groups the time records by IDTRAINTABLE and maps each group to an Orario array keyed by that
    /// train id. For records with IDTRAINTABLE 5, 5 and 7, the result has key 5 with two times and
    /// key 7 with one time.
    /// </summary>
    private Dictionary<decimal, Orario[]> CreateTableTime(List<Velberel.Data.DataRecord> records, List<Velberel.Data.DataRecord> timeNoteRecords, List<Velberel.Data.DataRecord> timeSymbolRecords, Data.GatewayResult par)
    {
      #region TimesGroupByTrain
      // The cast (decimal)t.Key unboxes the grouped key, so each IDTRAINTABLE value must be boxed
      // as a decimal; any other numeric type throws InvalidCastException.
      IEnumerable<TimeS> trains = records
                                    .GroupBy((r) => { return r["IDTRAINTABLE"]; })
                                    .Select((t) =>
                                                  {
                                                    return new TimeS()
                                                           {
                                                             Id = (decimal)t.Key,
                                                             Times = t.ToList()
                                                           };
                                                  });
      #endregion

      Dictionary<decimal, Orario[]> tList = new Dictionary<decimal, Orario[]>();
      ReportFramework.Utils.Parallel<TimeS> parallel = new ReportFramework.Utils.Parallel<TimeS>(false);
      List<TimeS> list = trains.ToList();
      parallel.Foreach(list,
                  (group) =>
                  {
                    // The keys come from GroupBy, so each one is distinct and Add never meets a
                    // duplicate.
                    tList.Add(group.Id, Velberel.TrainTable.Model.Mapper.EntityHelper.FillTimesVeryBad(group.Times));
                  });

      return tList;
    }

    /// <summary>
    /// Turns each time record into an Orario and attaches the notes and symbols whose IDTRAINTIME
    /// matches that time's Id. The output order follows the input order, because each record writes
    /// only its own slot.
    /// </summary>
    protected Orario[] FillTimesVeryBad(List<Velberel.Data.DataRecord> records, List<Velberel.Data.DataRecord> timeNoteRecords, List<Velberel.Data.DataRecord> timeSymbolRecords, Data.GatewayResult par)
    {
      #region Notes
      // Indexes the notes by IDTRAINTIME once, so each time looks up its own notes instead of
      // scanning the whole list. Grouping makes the keys unique, so ToDictionary cannot meet a
      // duplicate.
      var resNote = timeNoteRecords
                      .GroupBy((r) => { return r["IDTRAINTIME"]; })
                      .Select((t) =>
                                    {
                                      return new TimeRecord()
                                             {
                                               Id = (decimal)t.Key,
                                               Records = t.ToList()
                                             };
                                    })
                      .ToDictionary(x => x.Id, x => x.Records);
      #endregion

      #region Symbols
      var resSymbols = timeSymbolRecords
                  .GroupBy((r) => { return r["IDTRAINTIME"]; })
                  .Select((t) =>
                                {
                                  return new TimeRecord()
                                         {
                                           Id = (decimal)t.Key,
                                           Records = t.ToList()
                                         };
                                })
                  .ToDictionary(x => x.Id, x => x.Records);
      #endregion

      // One template is created and then cloned per record, so every time starts from the same
      // defaults. These include the TimeFont whose size and style the periodicity font reuses.
      Orario timeTemplate = (Orario)Activators.ObjectActivator.CreateInstance(typeof(Orario));
      // Sized to the record count; the callback for record i fills slot i.
      Orario[] times = new Orario[records.Count];
      object mutex = new object();
      ReportFramework.Utils.Parallel<Velberel.Data.DataRecord> par2 = new ReportFramework.Utils.Parallel<Velberel.Data.DataRecord>(true);
      par2.ForeachWidthIndex(records,
                              (i, record) =>
                              {
                                Orario t = (Orario)timeTemplate.Clone();

                                t.Id = record.GetField<decimal>("IDTRAINTIME");
                                t.Value = record.GetField<String>("TIMEVALUE");
                                // The periodicity symbol is drawn in the font named by
                                // PERIODFONTCLASS, at the template's time-font size and style.
                                t.Periodicity = new Simbolo(record.GetField<String>("PERIODSYMBOL"), Velberel.Utils.Fonts.FontManager.Instance.GetFont(record.GetField<string>("PERIODFONTCLASS"), t.TimeFont.Size, t.TimeFont.Style));
                                // OriginSymbol keeps the symbol exactly as it was read from the
                                // record.
                                t.Periodicity.OriginSymbol = t.Periodicity.Symbol;
                                // Convert.ToBoolean treats a numeric 0 as false, any other number
                                // as true, and a null value as false.
                                t.Intersection = Convert.ToBoolean(record["INTERSECTION"]);
                                t.SquareFormat = Convert.ToBoolean(record["SQUAREFORMAT"]);
                                t.Incremental = record.GetField<decimal>("INCREMENTAL");

                                #region FillNotes
                                if (resNote.ContainsKey(t.Id))
                                {
                                  // The lock lets only one callback at a time run the mapper into
                                  // a list.
                                  lock (mutex)
                                  {
                                    Velberel.TrainTable.Model.Mapper.EntityHelper.FillList<Note>(t.Notes, new Data.GatewayResult(resNote[t.Id]));
                                  }
                                }
                                #endregion

                                #region FillSymbols
                                if (resSymbols.ContainsKey(t.Id))
                                {
                                  lock (mutex)
                                  {
                                    Velberel.TrainTable.Model.Mapper.EntityHelper.FillList<Simbolo>(t.Symbols, new Data.GatewayResult(resSymbols[t.Id]));
                                  }
                                }
                                #endregion

                                times[i] = t;
                              });
      return times;
    }

    /// <summary>
    /// Keeps the records whose IDTABLELOCALITY equals locality.Id, maps them into the locality's
    /// symbols, and then applies the parameters to those symbols. Each call scans the full record
    /// list.
    /// </summary>
    protected void FillSymbolLocalitiesOfTable(List<Velberel.Data.DataRecord> records, TrenoLocalita locality, Data.GatewayResult parameters)
    {
      // Unboxing to decimal throws if a record's IDTABLELOCALITY is null or is not a decimal.
      IEnumerable<Velberel.Data.DataRecord> query = records
                                            .Where(p => ((decimal)p["IDTABLELOCALITY"] == locality.Id));

      Data.GatewayResult filter = new Data.GatewayResult(new List<Velberel.Data.DataRecord>(query));

      Velberel.TrainTable.Model.Mapper.EntityHelper.FillList<Simbolo>(locality.Symbols, filter);
      Velberel.TrainTable.Model.Mapper.EntityHelper.FillParams(locality.Symbols, parameters);
    }

    /// <summary>
    /// Keeps the records whose IDTRAINTIME equals time.Id and maps them into the time's notes. Each
    /// call scans every record.
    /// </summary>
    protected void FillNotesOfTrainTime(List<Velberel.Data.DataRecord> records, Orario time, Data.GatewayResult parameters)
    {
      IEnumerable<Velberel.Data.DataRecord> query = records
                                            .Where(p => ((decimal)p["IDTRAINTIME"] == time.Id));

      Data.GatewayResult filter = new Data.GatewayResult(new List<Velberel.Data.DataRecord>(query));

      Velberel.TrainTable.Model.Mapper.EntityHelper.FillList<Note>(time.Notes, filter);
    }

    /// <summary>
    /// Works like FillNotesOfTrainTime, but fills the time's symbols from the matching records.
    /// </summary>
    protected void FillSymbolsOfTrainTime(List<Velberel.Data.DataRecord> records, Orario time, Data.GatewayResult parameters)
    {
      IEnumerable<Velberel.Data.DataRecord> query = records
                                            .Where(p => ((decimal)p["IDTRAINTIME"] == time.Id));

      Data.GatewayResult filter = new Data.GatewayResult(new List<Velberel.Data.DataRecord>(query));

      Velberel.TrainTable.Model.Mapper.EntityHelper.FillList<Simbolo>(time.Symbols, filter);
    }
  }
}
