/*
 * Loads fascicles and their tables through gateways that share one DataAccessManager, turning
 * gateway rows into Fascicolo, Quadro and QuadroGruppo entities. Fascicle lookups map each row and
 * then its parameters onto a new entity. Table loading first reads a table's parameters, train
 * notes and symbols, train times, and time notes and symbols as table-wide record lists. It then
 * hands those lists to EntityHelper, which attaches them to each train. LoadNextTable moves
 * through a fascicle's tables via the fascicle itself and fills each one, while CheckCompression
 * defers to FascicleUtil using the fascicle's own limits.
 */
using System.Collections.Generic;
using System.Linq;
using ReportFramework.Utils;
using Velberel.Data;
using Velberel.TrainTable.Data;
using Velberel.TrainTable.Model.Mapper;

namespace Velberel.TrainTable.Model.Loader
{

    public class FascicleLoader
    {
        /// <summary>
        /// Passed to every gateway created here, including the ones built inside each call, so all
        /// queries go through the same data access.
        /// </summary>
        private DataAccessManager _dam;
        private FascicleGateway _gateway;
        private TableGateway _tableGateway;

        public FascicleLoader(DataAccessManager dam)
        {
            _dam = dam;
            _gateway = new FascicleGateway(_dam);
            _tableGateway = new TableGateway(_dam);
        }

        /// <summary>
        /// Walks the gateway result row by row. For each fascicle row it queries that fascicle's
        /// parameters by PUUID and GRAPHIC_VERSION, maps the row and then the parameters onto a new
        /// Fascicolo, and calls Fill so it loads its own dependent data. An empty result gives an
        /// empty list, never null.
        /// </summary>
        protected List<Fascicolo> FillFascicles(GatewayResult result)
        {
            List<Fascicolo> fascList = new List<Fascicolo>();
            while (result.MoveNext())
            {
                ParametersGateway paramGate = new ParametersGateway(_dam);
                // GRAPHIC_VERSION is cast straight to decimal, so the row must carry it as a
                // decimal or the cast throws.
                GatewayResult resultPar = paramGate.GetParameters(result.GetData("PUUID"), (decimal)result.GetData("GRAPHIC_VERSION"));
                // A fresh mapper is created for each row, so no mapped state carries over from one
                // fascicle to the next.
                EntityMapper entityMap = new EntityMapper(typeof(Fascicolo));
                entityMap.PopolateEntity(result.Current);
                entityMap.PopolateEntityParams(resultPar);
                Fascicolo fasc = (Fascicolo)entityMap.GetEntity();
                fascList.Add(fasc);
                fasc.Fill(_dam);
            }
            return fascList;
        }


        public List<Fascicolo> GetAll()
        {
            GatewayResult result = _gateway.GetAll();
            return FillFascicles(result);
        }

        public List<Fascicolo> GetByName(string name)
        {
            GatewayResult result = _gateway.GetByName(name);
            return FillFascicles(result);
        }

        public List<DataRecord> HasEmptyTables(decimal fascicleId, decimal graphicVersion)
        {
            return _gateway.HasEmptyTables(fascicleId, graphicVersion);
        }

        /// <summary>
        /// Only the first row of the result is used; with no row the result is null.
        /// </summary>
        public Fascicolo GetById(decimal id, decimal graphicVersion)
        {
            Fascicolo fascicle = null;
            GatewayResult res = _gateway.GetById(id, graphicVersion);
            if (res.MoveNext())
            {
                fascicle = EntityHelper.FillSingleEntity<Fascicolo>(res, _dam, graphicVersion);
            }
            return fascicle;
        }

        public List<DataRecord> LoadAllTrainTimesOfTable(decimal idTable)
        {
            TrainTableGateway gat = new TrainTableGateway(_dam);
            return gat.GetTrainTimesByTable(idTable).GetRecords();
        }


        public List<DataRecord> LoadAllTrainTimesNoteOfTable(decimal idTable)
        {
            TrainTimeGateway gat = new TrainTimeGateway(_dam);
            // Distinct drops repeated records, as judged by DataRecord's equality, before the list
            // is returned.
            return gat.GetNotesByTable(idTable).GetRecords().Distinct().ToList();
        }


        public List<DataRecord> LoadAllTrainTimesSymbolOfTable(decimal idtable)
        {
            TrainTimeGateway gat = new TrainTimeGateway(_dam);
            return gat.GetSymbolsByTable(idtable).GetRecords().Distinct().ToList();
        }


        public List<DataRecord> LoadAllTrainTimeParametersOfTrain(decimal idTrain, decimal graphVersion)
        {
            ParametersGateway gat = new ParametersGateway(_dam);
            return gat.GetTrainTimeParameters(idTrain, graphVersion).GetRecords();
        }


        public List<DataRecord> LoadAllTrainNoteOfTable(decimal idTable)
        {
            TrainTableGateway gat = new TrainTableGateway(_dam);
            return gat.GetNotesByTable(idTable).GetRecords();
        }


        public List<DataRecord> LoadAllTrainSymbolOfTable(decimal idFascicle, decimal version, decimal graphicVersion, decimal idTable)
        {
            TrainTableGateway gat = new TrainTableGateway(_dam);
            return gat.GetSymbolsByTable(idFascicle, version, graphicVersion, idTable).GetRecords();
        }

        /// <summary>
        /// Kept as the raw GatewayResult, which is the form FillTable hands to the entities' Fill
        /// methods and to EntityHelper.
        /// </summary>
        public GatewayResult LoadAllParametersOfTable(decimal idTable, decimal graphVersion)
        {
            ParametersGateway gat = new ParametersGateway(_dam);
            return gat.GetTableParameters(idTable, graphVersion);
        } 

        #region table loader
        /// <summary>
        /// Loads each note, symbol, time and parameter list of the table once, then fills the
        /// table, its localities and every train from these shared lists. The per-train work
        /// therefore filters lists in memory instead of querying once per train. Localities and
        /// TrainTables are read only after table.Fill has run.
        /// </summary>
        public void FillTable(Quadro table, decimal graphicVersion, decimal version, decimal idFascicle)
        {
            List<DataRecord> trainNoteList = null;
            List<DataRecord> trainSymbolList = null;
            List<DataRecord> timeList = null;
            List<DataRecord> timeNoteList = null;
            List<DataRecord> timeSymbolList = null;
            GatewayResult parameters = null;
            parameters = LoadAllParametersOfTable(table.Id, graphicVersion);
            trainNoteList = LoadAllTrainNoteOfTable(table.Id);
            trainSymbolList = LoadAllTrainSymbolOfTable(idFascicle, version, graphicVersion, table.Id);
            timeList = LoadAllTrainTimesOfTable(table.Id);
            timeNoteList = LoadAllTrainTimesNoteOfTable(table.Id);
            timeSymbolList = LoadAllTrainTimesSymbolOfTable(table.Id);

            table.Fill(_dam, parameters);
            foreach (TrenoLocalita locality in table.Localities)
            {
                locality.Fill(_dam, parameters);
            }
            // Trains are processed in parallel; each worker gets one train and reads the same
            // table-wide lists and parameters captured above.
            Parallel<TrenoQuadro> parallel = new Parallel<TrenoQuadro>(true);
            parallel.Foreach(table.TrainTables, (train) => 
            {
                EntityHelper.FillNotesOfTrain(trainNoteList, train, parameters);
                EntityHelper.FillSymbolsOfTrain(trainSymbolList, train, parameters);
                // Times must be attached before the loop below, which walks train.TrainTimes to
                // add notes and symbols to each time.
                EntityHelper.FillTrainTimesOfTrain(timeList, train);

                foreach (Orario time in train.TrainTimes)
                {
                    EntityHelper.FillNotesOfTrainTime(timeNoteList, time, parameters);
                    EntityHelper.FillSymbolsOfTrainTime(timeSymbolList, time, parameters);
                }
            });
        }

        /// <summary>
        /// Restituisce il prossimo quadro da caricare all'interno di un fascicolo. 
        /// Ritorna null se non esiste un prossimo quadro o il fascicolo non &egrave; stato inizializzato.
        /// </summary>
        /// <returns></returns>
        public Quadro LoadNextTable(Fascicolo fascicle)
        {
            Quadro table = null;
            // GetNexTable sets table through its out parameter. The table is filled only when the
            // call returns true, but whatever it left in table is returned either way.
            if (fascicle.GetNexTable(_dam, out table, fascicle.GraphicVersion))
            {
                this.FillTable(table, fascicle.GraphicVersion, fascicle.Version, fascicle.Id);
            }
            return table;
        }
        public Quadro LoadNextTable(Fascicolo fascicle, out List<DataRecord> records)
        {
            Quadro table = null;
            // Same as the overload above, but also hands back, through records, the records
            // GetNexTable produced.
            if (fascicle.GetNexTable(_dam, out table, out records, fascicle.GraphicVersion))
            {
                this.FillTable(table, fascicle.GraphicVersion, fascicle.Version, fascicle.Id);
            }
            return table;
        }

        public Quadro LoadTable(decimal id, decimal graphicVersion)
        {
            Quadro table = null;
            GatewayResult result = _tableGateway.GetById(id);
            // Every row overwrites table, so with several rows the last one wins and with none the
            // result is null.
            while (result.MoveNext())
            {
                table = EntityHelper.FillSingleEntity<Quadro>(result, _dam,graphicVersion);
            }
            return table;
        }

        public Quadro LoadFullTable(decimal id, decimal graphicVersion, decimal version, decimal idFascicle)
        {
            Quadro table = null;
            GatewayResult result = _tableGateway.GetById(id);
            // Each row is mapped and fully filled, but only the last filled table is returned.
            while (result.MoveNext())
            {
                table = EntityHelper.FillSingleEntity<Quadro>(result, _dam, graphicVersion);
                FillTable(table, graphicVersion, version, idFascicle);
            }
            return table;
        }
        #endregion


        /// <summary>
        /// Maps each group row into res, then rewinds the same result and walks it again, pairing
        /// the n-th row with the n-th group to fill that group's Table. The pairing is correct only
        /// when FillList adds exactly one group per row, in row order.
        /// </summary>
        public List<QuadroGruppo> LoadAllTableGroups(Fascicolo fascicle)
        {
            List<QuadroGruppo> res = new List<QuadroGruppo>();          
            GatewayResult gatRes = _gateway.GetTablesByGroup(fascicle.Id, fascicle.Version, fascicle.GraphicVersion);
            EntityHelper.FillList<QuadroGruppo>(res, gatRes);
            gatRes.Reset();
            foreach(QuadroGruppo gr in res)
            {
                gatRes.MoveNext();
                EntityHelper.FillSingleEntity(gatRes, _dam, gr.Table, fascicle.GraphicVersion);
            }
            return res;
        }
        public bool CheckCompression(Fascicolo fascicle, Quadro table)
        {
            // Both limits come from the fascicle. CompressionMaxTrain caps the combined train
            // count of the two directions, and MergeLocalityNumber caps the difference in their
            // locality counts.
            return FascicleUtil.CheckForCompression(fascicle, table, _dam, fascicle.CompressionMaxTrain, fascicle.MergeLocalityNumber);
        }

        

    }
}
