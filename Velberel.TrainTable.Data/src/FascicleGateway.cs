/*
 * Reads and writes fascicles and their related tables, symbols and graphic versions in an Oracle
 * database. The instance fields hold one fascicle; Insert, Delete, DeleteLink and PrepareDelete
 * send those fields, so callers set the properties before calling them. The other query methods
 * take ids and versions as arguments. Most methods create a named stored procedure through the
 * DataAccessManager given to the constructor and bind parameters with the base class helpers. They
 * then run it either with ExecuteNonQuery, which returns an affected-row count, or with
 * ExecuteCursor, which returns a GatewayResult that is read with MoveNext and GetData.
 */
using System;
using System.Data;
using System.Globalization;
using Velberel.Data;
using System.Collections.Generic;
using System.Data.OracleClient;

namespace Velberel.TrainTable.Data
{
    /// <summary>
    /// Gateway for one fascicle row. The properties below are plain pass-throughs to the fields,
    /// and most query methods ignore them in favour of their own arguments.
    /// </summary>
    public class FascicleGateway : ParameterBaseGateway
    {
        /// <summary>
        /// Row key. Delete, DeleteLink and PrepareDelete bind it as p_ID or p_IDFASCICLE, but
        /// Insert never sends it.
        /// </summary>
        private decimal? _id;
        private string _name;
        private DateTime? _startDate;
        private DateTime? _endDate;

        /// <summary>
        /// Fascicle version, sent alongside _id as the second key in Delete, DeleteLink and
        /// PrepareDelete, and as p_VERSION in Insert.
        /// </summary>
        private decimal? _version;
        private decimal? _fascicleType;             // identifica el tipo de fascículo

        /// <summary>
        /// Bound as p_LASTCHANGEDUSER on Insert and exposed as ChangedUser.
        /// </summary>
        private string _user;

        #region Properties

        public decimal? Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        public DateTime? StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                _startDate = value;
            }
        }
        public DateTime? EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                _endDate = value;
            }
        }
        public decimal? Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        public decimal? FascicleType
        {
            get { return _fascicleType; }
            set { _fascicleType = value; }
        }

        public string ChangedUser
        {
            get
            {
                return _user;
            }
            set
            {
                _user = value;
            }
        }
        #endregion

        /// <summary>
        /// Every field starts as null, so Id, Version and the other properties must be assigned
        /// before Insert, Delete, DeleteLink or PrepareDelete send them.
        /// </summary>
        public FascicleGateway(DataAccessManager dam):
            base(dam)
        {
            _id = null;
            _startDate = null;
            _endDate = null;
            _version = null;
            _fascicleType = null;
            _name = null;
            _user = null;
        }

        /// <summary>
        /// Creates a fascicle from the current field values and returns the affected-row count
        /// reported by the procedure.
        /// </summary>
        public override int Insert()
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_FASCICLE_INSERT");
            AddStoredParameter(proc, "p_NAME", _name);
            AddStoredParameterDate(proc, "p_STARTDATE", _startDate);
            AddStoredParameterDate(proc, "p_ENDDATE", _endDate);
            AddStoredParameter(proc, "p_VERSION", _version);
            AddStoredParameter(proc, "p_IDFASCICLETYPE", _fascicleType);
            AddStoredParameter(proc, "p_LASTCHANGEDUSER", _user);
            // The last-changed date comes from the local clock at the moment of the call, not from
            // any property.
            AddStoredParameterDate(proc, "p_LASTCHANGEDDATE", DateTime.Now);

            return proc.ExecuteNonQuery();
        }

        /// <summary>
        /// Both keys are bound with an explicit Number type, so a null Id or Version still goes out
        /// as a numeric parameter.
        /// </summary>
        public override int Delete()
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_FASCICLE_DELETE");
            AddStoredParameter(proc, "p_ID", OracleType.Number, _id);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, _version);

            return proc.ExecuteNonQuery();
        }

        /// <summary>
        /// Binds the same two keys as Delete but runs a separate procedure, so the two methods can
        /// be called independently.
        /// </summary>
        public int DeleteLink()
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_FASCICLE_DELETE_LINK");
            AddStoredParameter(proc, "p_ID", OracleType.Number, _id);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, _version);

            return proc.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the CURVERS value from the first row of the cursor, or -1 when the cursor has no
        /// rows. Callers therefore need to test for -1 before using the result as a graphic
        /// version.
        /// </summary>
        public decimal CreateGraphicVersion(decimal id, decimal version)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_FASCICLEEXT_INSERT");
            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, id);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, version);

            GatewayResult result = ExecuteCursor(proc);
            if (result.MoveNext())
            {
                return (decimal)result.GetData("CURVERS");
            }

            return -1;
        }

        /// <summary>
        /// Same read pattern as CreateGraphicVersion. CURVERS from the first row is returned, and
        /// an empty cursor yields -1.
        /// </summary>
        public decimal CopyGraphicVersion(decimal id, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_FASCICLEEXT_COPY");
            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, id);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);

            GatewayResult result = ExecuteCursor(proc);
            if (result.MoveNext())
            {
                return (decimal)result.GetData("CURVERS");
            }

            return -1;
        }

        /// <summary>
        /// Both procedures receive the same six origin and destination keys and are created before
        /// either one runs.
        /// </summary>
        public decimal CopyTableParameters(decimal originIdFascicle, decimal originVersion, decimal originGraphVersion, 
                                              decimal destIdFascicle, decimal destVersion, decimal destGraphVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_TABLES_COPY");
            AddStoredParameter(proc, "p_ORIGIN_IDFASCICLE", originIdFascicle);
            AddStoredParameter(proc, "p_ORIGIN_VERSION", originVersion);
            AddStoredParameter(proc, "p_ORIGIN_GRAPHICVERSION", originGraphVersion);
            AddStoredParameter(proc, "p_DEST_IDFASCICLE", destIdFascicle);
            AddStoredParameter(proc, "p_DEST_VERSION", destVersion);
            AddStoredParameter(proc, "p_DEST_GRAPHICVERSION", destGraphVersion);

            IStoredProcedure proc2 = _dam.CreateStoredProcedure("PRV_SP_FASCICLE_COPY");
            AddStoredParameter(proc2, "p_ORIGIN_IDFASCICLE", originIdFascicle);
            AddStoredParameter(proc2, "p_ORIGIN_VERSION", originVersion);
            AddStoredParameter(proc2, "p_ORIGIN_GRAPHICVERSION", originGraphVersion);
            AddStoredParameter(proc2, "p_DEST_IDFASCICLE", destIdFascicle);
            AddStoredParameter(proc2, "p_DEST_VERSION", destVersion);
            AddStoredParameter(proc2, "p_DEST_GRAPHICVERSION", destGraphVersion);

            // The table copy runs before the fascicle copy. If the first call throws, the second
            // is never executed.
            int result = proc.ExecuteNonQuery();
            int result2 = proc2.ExecuteNonQuery();
            
            // The result is the sum of both affected-row counts. For example, 5 table rows plus 1
            // fascicle row returns 6.
            return (decimal)(result + result2);
        }

        /// <summary>
        /// Runs the procedure for one graphic version and discards its row count.
        /// </summary>
        public void ArchiveGraphicVersion(decimal id, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_ARCHIVE_GRAPHVERSION");
            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, id);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);

            proc.ExecuteNonQuery();
        }

        /// <summary>
        /// Mirror of ArchiveGraphicVersion with the same three keys, and its row count is likewise
        /// discarded.
        /// </summary>
        public void RestoreGraphicVersion(decimal id, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_RESTORE_GRAPHVERSION");
            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, id);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);

            proc.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads COUNTVERS from the first row of the cursor.
        /// </summary>
        public bool ExistValidGraphicVersion(decimal id, decimal version)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_EXIST_GRAPHVERSION");
            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, id);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, version);

            GatewayResult result = ExecuteCursor(proc);
            if (result.MoveNext())
            {
                // The test is strictly greater than 1. A count of 2 gives true, while a count of 1
                // gives false, as does an empty cursor.
                return (decimal)result.GetData("COUNTVERS") > 1;
            }
            return false;
        }

        /// <summary>
        /// Only id[0] is used and the other elements are ignored. An empty array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public override GatewayResult GetById(params decimal[] id)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_FASCICLES_BY_ID");
            AddStoredParameter(proc, "p_IDFASCICLE", id[0]);
            // The graphic version is fixed at 1 here. Use the two-argument overload for any other
            // graphic version.
            AddStoredParameter(proc, "p_GRAPHICVERSION", 1m);

            return ExecuteCursor(proc);
        }

        public GatewayResult GetById(decimal id, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_FASCICLES_BY_ID");
            AddStoredParameter(proc, "p_IDFASCICLE", id);
            AddStoredParameter(proc, "p_GRAPHICVERSION", graphicVersion);

            return ExecuteCursor(proc);
        }

        /// <summary>
        /// Returns the rows of PRV_TABLE for this fascicle whose IDTABLE has no entry in
        /// PRV_TABLELOCALITY. The query is sent as SQL text through _dam.Execute rather than as a
        /// stored procedure.
        /// </summary>
        public List<DataRecord> HasEmptyTables(decimal id, decimal graphicVersion)
        {
            try
            {
                // The id is written into the SQL text with the invariant culture, so a decimal
                // such as 12.5 prints as 12.5 and not 12,5 under a comma-decimal locale.
                var sql = string.Format(CultureInfo.InvariantCulture, "SELECT TABLENAME, TABLENUMBER, IDDIRECTION FROM PRV_TABLE WHERE IDFASCICLE = {0} AND IDTABLE NOT IN (SELECT IDTABLE FROM PRV_TABLELOCALITY)", id);

                return _dam.Execute(sql); ;
            }
            catch
            {
                // The bare throw rethrows the original exception with its stack trace intact.
                throw;
            }

        }

        /// <summary>
        /// Returns a cursor over the PRV_FN_GET_FASCICLES function, which takes no parameters.
        /// </summary>
        public GatewayResult GetAll()
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_FASCICLES");

            return ExecuteCursor(proc);
        }

        /// <summary>
        /// Both bounds go through the date helper used for StartDate and EndDate in Insert.
        /// </summary>
        public GatewayResult GetByDate(DateTime startDate, DateTime endDate)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_FASCICLES_BY_DATE");
            AddStoredParameterDate(proc, "p_STARTDATE", startDate);
            AddStoredParameterDate(proc, "p_ENDDATE", endDate);

            return ExecuteCursor(proc);
        }

        public GatewayResult GetByName(string name)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_FASCICLES_BY_NAME");
            AddStoredParameter(proc, "p_NAME", name);

            return ExecuteCursor(proc);
        }

        /// <summary>
        /// Only the fascicle id is bound, so the cursor covers its graphic versions without a
        /// version filter.
        /// </summary>
        public GatewayResult GetGraphicVersion(decimal idFascicle)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_FASCICLE_GRAPHVERS");
            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);

            return ExecuteCursor(proc);
        }

        public GatewayResult GetLocalities(decimal idFascicle, decimal version)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_FASCICLE_LOCALITIES");
            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", version);

            return ExecuteCursor(proc);
        }

        /// <summary>
        /// This procedure expects the version as p_FASCICLEVERSION, whereas GetLocalities names it
        /// p_VERSION. The parameter names must match those declared by each procedure.
        /// </summary>
        public GatewayResult GetTables(decimal idFascicle, decimal version)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_TABLES");
            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_FASCICLEVERSION", version);

            return ExecuteCursor(proc);
        }

        /// <summary>
        /// Takes the same two keys as GetTables but reads from the PRV_FN_GET_TABLES_INDEX
        /// function.
        /// </summary>
        public GatewayResult GetTablesWithLocalities(decimal idFascicle, decimal version)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_TABLES_INDEX");
            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_FASCICLEVERSION", version);

            return ExecuteCursor(proc);
        }

        /// <summary>
        /// Unlike GetTables, this also filters by graphic version.
        /// </summary>
        public GatewayResult GetTablesByGroup(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_TABLE_BY_GROUP_FASC");
            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_FASCICLEVERSION", version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", graphicVersion);

            return ExecuteCursor(proc);
        }


         /// <summary>
         /// Same three keys as GetTablesByGroup, sent to a separate function.
         /// </summary>
         public GatewayResult GetTablesToAddByGroup(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_TABLE_GROUP_TOADD");
            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_FASCICLEVERSION", version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", graphicVersion);

            return ExecuteCursor(proc);
        }

        /// <summary>
        /// The flag picks the function. With loadByTableGroup true, three keys are bound; with
        /// false, only the id and version are sent and graphicVersion is ignored.
        /// </summary>
        public GatewayResult GetTablesListId(decimal idFascicle, decimal version, decimal graphicVersion, bool loadByTableGroup)
        {
            IStoredProcedure proc = null;

            if (loadByTableGroup)
            {
                proc = _dam.CreateStoredProcedure("PRV_FN_GET_TABLES_ID_BY_GROUP");
                AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
                AddStoredParameter(proc, "p_FASCICLEVERSION", version);
                AddStoredParameter(proc, "p_GRAPHICVERSION", graphicVersion);
            }
            else
            {
                proc = _dam.CreateStoredProcedure("PRV_FN_GET_TABLES_ID");
                AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
                AddStoredParameter(proc, "p_FASCICLEVERSION", version);
            }

            return ExecuteCursor(proc);
        }
        #region Intercambio HACON

        /// <summary>
        /// The graphic version parameter here is spelled p_GRAPHIC_VERSION, with an underscore,
        /// unlike p_GRAPHICVERSION elsewhere in this class.
        /// </summary>
        public GatewayResult GetHaconTables(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_HACON_TABLES");
            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", version);
            AddStoredParameter(proc, "p_GRAPHIC_VERSION", graphicVersion);

            return ExecuteCursor(proc);
        }
        /// <summary>
        /// Binds the id and version as p_IDFASCICLE and p_VERSION, with no graphic version.
        /// </summary>
        public GatewayResult GetHaconLocalities(decimal idFascicle, decimal version) 
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_HACON_LOCALITIES");
            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", version);

            return ExecuteCursor(proc);
        }
        #endregion
        /// <summary>
        /// Devuelve todos los símbolos asociados a un fascículo (sin considerar aún que pueden estar asociados a una localidad)
        /// </summary>
        public GatewayResult GetAllSymbols(decimal idFascicle, decimal version)
        {
            // The same function is called by SymbolSectionFasicleGateway.GetOnlyInFascicle.
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_SYMBOLS_FASC");
            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", version);

            return ExecuteCursor(proc);
        }
        /// <summary>
        /// Runs the preparation procedure for the current Id and Version, then returns through the
        /// out parameter every row of PRV_DELETETABLE_TEMP.
        /// </summary>
        public void PrepareDelete(out GatewayResult tables)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_PREPARE_FASCICLE_DELETE");
            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, _id);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, _version);

            // The procedure must run first, because the query that follows reads
            // PRV_DELETETABLE_TEMP in whatever state the procedure leaves it.
            proc.ExecuteNonQuery();

            //obtengo los datos a borrar
            var sql = string.Format("SELECT * FROM PRV_DELETETABLE_TEMP");
            // The plain row list from _dam.Execute is wrapped so callers can read it the same way
            // as a cursor result.
            tables = new GatewayResult(_dam.Execute(sql));
        }

        /// <summary>
        /// Returns the entity unchanged, so this gateway adds no custom step before an update.
        /// </summary>
        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity)
        {
            return entity;
        }
    }
}
