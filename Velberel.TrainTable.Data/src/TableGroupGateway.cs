using System;
using System.Collections.Generic;

using System.Data.OracleClient;
using Velberel.Data;

namespace Velberel.TrainTable.Data
{
    /// <summary>
    /// Data access for grouped tables.
    /// </summary>
    public class TableGroupGateway : ParameterBaseGateway
    {
        /// <summary>
        /// Internal id.
        /// </summary>
        private decimal? _id;

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public decimal? Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// PAsseneger fascuicle.
        /// </summary>
        private decimal? _idFascicle;

        /// <summary>
        /// Gets or sets the id fascicle.
        /// </summary>
        /// <value>The id fascicle.</value>
        public decimal? IdFascicle
        {
            get { return _idFascicle; }
            set { _idFascicle = value; }
        }

        /// <summary>
        /// Version of the fascicle
        /// </summary>
        private decimal? _fascicleVersion;

        /// <summary>
        /// Gets or sets the fascicle version.
        /// </summary>
        /// <value>The fascicle version.</value>
        public decimal? FascicleVersion
        {
            get { return _fascicleVersion; }
            set { _fascicleVersion = value; }
        }

        /// <summary>
        /// Version of the graphic.
        /// </summary>
        private decimal? _graphicVersion;

        /// <summary>
        /// Gets or sets the graphic version.
        /// </summary>
        /// <value>The graphic version.</value>
        public decimal? GraphicVersion
        {
            get { return _graphicVersion; }
            set { _graphicVersion = value; }
        }

        /// <summary>
        /// Graphic order in the group.
        /// </summary>
        private decimal? _incremental;

        /// <summary>
        /// Gets or sets the incremental.
        /// </summary>
        /// <value>The incremental.</value>
        public decimal? Incremental
        {
            get { return _incremental; }
            set { _incremental = value; }
        }

        /// <summary>
        /// Name of the grouped tables.
        /// </summary>
        private string _groupName;

        /// <summary>
        /// Gets or sets the name of the group.
        /// </summary>
        /// <value>The name of the group.</value>
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableGroupGateway"/> class.
        /// </summary>
        public TableGroupGateway(DataAccessManager dam) : base(dam)
        {
            _idFascicle = null;
            _fascicleVersion = null;
            _graphicVersion = null;
            _incremental = null;
            _groupName = null;
        }

        /// <summary>
        /// Insert this instance.
        /// </summary>
        /// <returns></returns>
        public override int Insert()
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_TABLEGROUP_INSERT");

            AddStoredParameter(proc, "p_IDFASCILE", _idFascicle);
            AddStoredParameter(proc, "p_FASCICLEVERSION", _fascicleVersion);
            AddStoredParameter(proc, "p_GRAPHICVERSION", _graphicVersion);
            AddStoredParameter(proc, "p_INCREMENTAL", _incremental);
            AddStoredParameter(proc, "p_GROUPNAME", _groupName);

            return proc.ExecuteNonQuery();
        }

        public decimal Insert(decimal idFascicle, decimal fascVersion, decimal graphVersion, decimal incremental, string groupName, string tableSortExpression)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_TABLEGROUP_INSERT");

            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", fascVersion);
            AddStoredParameter(proc, "p_GRAPHICVERSION", graphVersion);
            AddStoredParameter(proc, "p_INCREMENTAL", incremental);
            AddStoredParameter(proc, "p_GROUPNAME", groupName);
            AddStoredParameter(proc, "p_TABLESORTEXPRESSION", tableSortExpression);

            GatewayResult records = ExecuteCursor(proc);
            if (records.MoveNext())
            {
                return (decimal)records.GetData("CURTABLEGROUP");
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Delete this instance.
        /// </summary>
        /// <returns></returns>
        public override int Delete()
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_TABLEGROUP_DELETE");

            AddStoredParameter(proc, "p_ID", OracleType.Number, _id);

            return proc.ExecuteNonQuery();
        }

        /// <summary>
        /// Delete the table groups of a fascicle.
        /// </summary>
        /// <param name="idFascicle">Id of the fascicle.</param>
        /// <param name="version">version of the fascicle</param>
        /// <param name="graphicVersion">version of the graphic group</param>
        /// <returns>Numer of deleted table groups.</returns>
        public int DeleteByFascicle(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_TABLEGROUP_DELETE_FASC");

            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(proc, "p_FASCICLEVERSION", OracleType.Number, version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);
            
            return proc.ExecuteNonQuery();
        }


        /// <summary>
        /// Updates the specified table group.
        /// </summary>
        /// <param name="idTableGroup">The id table group.</param>
        /// <param name="incremental">The incremental.</param>
        /// <param name="groupName">Name of the group.</param>
        /// <returns></returns>
        public int Update(decimal idTableGroup, decimal incremental, string groupName)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_TABLEGROUP_UPDATE");

            AddStoredParameter(proc, "p_IDTABLEGROUP", idTableGroup);
            AddStoredParameter(proc, "p_NEWINCREMENTAL", incremental);
            AddStoredParameter(proc, "p_NEWGROUPNAME", groupName);

            return proc.ExecuteNonQuery();

        }

        /// <summary>
        /// Gets the group by id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>Table group</returns>
        public override GatewayResult GetById(params decimal[] id)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_TABLEGROUP_BY_ID");

            AddStoredParameter(proc, "p_IDTABLEGROUP", OracleType.Number, id[0]);

            return ExecuteCursor(proc);
        }

        /// <summary>
        /// Gets the table groups of a fascicle.
        /// </summary>
        /// <param name="idFascicle">Id of the fascicle.</param>
        /// <param name="version">version of the fascicle</param>
        /// <param name="graphicVersion">version of the graphic group</param>
        /// <returns>List of table groups.</returns>
        public GatewayResult GetByFascicle(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_TABLEGROUP_BY_FASC");

            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(proc, "p_FASCICLEVERSION", OracleType.Number, version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);

            return ExecuteCursor(proc);
        }


        /// <summary>
        /// Inserts the table group detail.
        /// </summary>
        /// <param name="idTableGroup">The id table group.</param>
        /// <param name="idTable">The id table.</param>
        /// <param name="incremental">The incremental.</param>
        public int InsertTableGroupDetail(decimal idTableGroup, decimal idTable, decimal incremental)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_TABLEGROUPDETAIL_INSERT");

            AddStoredParameter(proc, "p_IDTABLEGROUP", idTableGroup);
            AddStoredParameter(proc, "p_IDTABLE", idTable);
            AddStoredParameter(proc, "p_INCREMENTAL", incremental);

            return proc.ExecuteNonQuery();

        }

        /// <summary>
        /// Deletes the table group detail.
        /// </summary>
        /// <param name="idTableGroup">The id table group.</param>
        /// <param name="idTable">The id table.</param>
        public int DeleteTableGroupDetail(decimal idTableGroup, decimal idTable)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_TABLEGROUPDETAIL_DELETE");

            AddStoredParameter(proc, "p_IDTABLEGROUP", idTableGroup);
            AddStoredParameter(proc, "p_IDTABLE", idTable);

            return proc.ExecuteNonQuery();

        }

        /// <summary>
        /// Delets the table group detail by fascicle.
        /// </summary>
        /// <param name="idFascicle">The id fascicle.</param>
        /// <param name="version">The version.</param>
        /// <param name="graphicVersion">The graphic version.</param>
        /// <returns></returns>
        public int DeleteTableGroupDetailByFascicle(Decimal idFascicle, Decimal version, Decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_TABLEGROUPDET_DEL_FASC");

            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(proc, "p_FASCICLEVERSION", OracleType.Number, version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);

            int result = proc.ExecuteNonQuery();

            return result;
        }


        /// <summary>
        /// Updates the table group detail.
        /// </summary>
        /// <param name="idTableGroup">The id table group.</param>
        /// <param name="idTable">The id table.</param>
        /// <param name="newIncremental">The incremental.</param>
        public int UpdateTableGroupDetail(decimal idTableGroup, decimal idTable, decimal newIncremental)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_TABLEGROUPDETAIL_UPDATE");

            AddStoredParameter(proc, "p_IDTABLEGROUP", idTableGroup);
            AddStoredParameter(proc, "p_IDTABLE", idTable);
            AddStoredParameter(proc, "p_NEWINCREMENTAL", newIncremental);

            return proc.ExecuteNonQuery();

        }

        /// <summary>
        /// Gets the table list.
        /// </summary>
        /// <param name="idTableGroup">The id table group.</param>
        /// <returns></returns>
        public GatewayResult GetTableList(decimal idTableGroup)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_TABLEGROUPDETAIL");

            AddStoredParameter(proc, "p_IDTABLEGROUP", OracleType.Number, idTableGroup);

            return ExecuteCursor(proc);
        }

        /// <summary>
        /// Implemented if a custom update to a different table is needed
        /// </summary>
        /// <param name="entity">Table row cast to IGraphicEntity</param>
        /// <returns></returns>
        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity)
        {
            return entity;
        }
        
    }
}
