/*
 * Wraps the Club Eurostar records and their links to fascicles in Oracle stored procedures and
 * functions, one per method. Each method builds a new IStoredProcedure from the DataAccessManager
 * held by the base class and adds named parameters. Writes run it with ExecuteNonQuery and return
 * that int, and reads hand it to ExecuteCursor and return the GatewayResult for the caller to
 * iterate. The parameterless Insert and Delete read instance fields, so the matching properties
 * must be set first, while the other methods take every value as an argument and leave the fields
 * alone. Wherever a fascicle is named, it is keyed by three numbers: id, version and graphic
 * version.
 */
using System;
using Velberel.Data;
using System.Data.OracleClient;

namespace Velberel.TrainTable.Data
{
    public class ClubEurostarGateway : ParameterBaseGateway
    {

        private Decimal _idFascicle;
        private Decimal _fascicleVersion;
        private Decimal _graphicVersion;
        /// <summary>
        /// Exposed as IdClub. Delete sends it as p_IDCLUB, so if IdClub is never set, the decimal
        /// default of 0 is sent.
        /// </summary>
        private Decimal _id;        
        private String _locality;
        private String _description;

        public Decimal IdFascicle
        {
            get { return  _idFascicle; }
            set { _idFascicle = value; }
        }

        public Decimal FascicleVersion
        {
            get { return _fascicleVersion;  }
            set { _fascicleVersion = value; }
        }

        public Decimal GraphicVersion
        {
            get { return _graphicVersion; }            
            set { _graphicVersion = value; }
        }

        public Decimal IdClub
        {
            get { return _id; }
            set { _id = value; }
        }
        public String Locality
        {
            get { return _locality; }
            set { _locality = value; }
        }

        public String Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /* ===================
         * Constructor
         * ===================*/

        public ClubEurostarGateway(DataAccessManager dam) : base(dam) { }
        /* ===================
         * Public Methods
         * ===================*/
        public override int Insert()
        {
            // Only locality and description are sent here, and IdClub is not read, unlike the
            // overload below, which passes an explicit p_IDCLUB.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_CLUBEURO_INSERT");
            AddStoredParameter(sp, "p_LOCALITY", _locality);
            AddStoredParameter(sp, "p_DESCRIPTION" , _description);

            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// Same insert procedure as the property-based Insert, but every value comes from the
        /// arguments and an int id is added as p_IDCLUB. The instance fields are not touched.
        /// </summary>
        public int Insert(int id, String locality, String description)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_CLUBEURO_INSERT");
            AddStoredParameter(sp, "p_IDCLUB", id);
            AddStoredParameter(sp, "p_LOCALITY", locality);
            AddStoredParameter(sp, "p_DESCRIPTION", description);

            return sp.ExecuteNonQuery();
        }


        /// <summary>
        /// Links a club to one fascicle version, identified by the triple of id, version and
        /// graphic version.
        /// </summary>
        public int InsertClubES_Fasc(Decimal fascid, Decimal fascversion,
                                 Decimal fascgraphicVersion, Decimal idClub)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_CLUBEUROFASC_INSERT");
            // The three fascicle numbers are bound with an explicit OracleType.Number, while the
            // club id goes through the untyped overload.
            AddStoredParameter(sp, "p_IDFASCICLE",  OracleType.Number, fascid);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, fascversion);
            AddStoredParameter(sp, "p_GRAPHICVERSION",  OracleType.Number, fascgraphicVersion);
            AddStoredParameter(sp, "p_IDCLUB", idClub);

            return sp.ExecuteNonQuery();
        }

        public int DeleteClubES_Fasc(Decimal fascid, Decimal fascversion, 
                                        Decimal fascgraphicVersion, Decimal idClub)
        {
            // Takes the same four values in the same order as InsertClubES_Fasc, so a link can be
            // removed by repeating the arguments used to create it.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_CLUBEURO_DEL_FASCLUB");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, fascid);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, fascversion);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, fascgraphicVersion);
            AddStoredParameter(sp, "p_IDCLUB", idClub);

            return sp.ExecuteNonQuery();
        }

        public override int Delete()
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_CLUBEURO_DELETE");
            AddStoredParameter(sp, "p_IDCLUB", _id);

            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// The club id comes from the argument, not from IdClub, so any club can be changed without
        /// first setting this instance's fields.
        /// </summary>
        public int Update(decimal id, String locality , String description)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_CLUBEURO_UPDATE");
            AddStoredParameter(sp, "p_IDCLUB", id);
            AddStoredParameter(sp, "p_LOCALITY", locality);
            AddStoredParameter(sp, "p_DESCRIPTION", description);

            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// Only id[0] is used: an empty array throws IndexOutOfRangeException before any database
        /// call, and extra values are ignored.
        /// </summary>
        public override GatewayResult GetById(params decimal[] id)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_CLUBEURO_BY_ID");
            AddStoredParameter(sp, "p_IDCLUB", id[0]);

            return ExecuteCursor(sp);
        }

        public GatewayResult GetAll()
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_CLUBEURO");

            return ExecuteCursor(sp);
        }

        public GatewayResult GetFasciclesByGroup(decimal id)
        {
            // The group here is a club: the value goes out as p_IDCLUB.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_FASCICLE_BY_CLUB");
            AddStoredParameter(sp, "p_IDCLUB", id);
            return ExecuteCursor(sp);
        }

        public GatewayResult GetToAdd(Decimal idFascicle, 
            Decimal version, Decimal graphicVersion)
        {
            // Sends only the fascicle triple, typed as numbers, with no club id, and returns the
            // function's cursor unread.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_CLUBEURO_TOADD");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);

            return ExecuteCursor(sp);
        }

        public GatewayResult GetByFascicle(decimal idFascicle, 
            decimal version, decimal graphicVersion)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_CLUBEURO_BY_FASC");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);

            return ExecuteCursor(sp);
        }

        public int DeleteByFascicle(decimal idFascicle, 
            decimal version, decimal graphicVersion)
        {
            // Unlike DeleteClubES_Fasc, no club id is sent, only the fascicle triple, and the
            // values use the untyped parameter overload.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_CLUBEURO_DELETE_BY_FASC");
            AddStoredParameter(sp, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(sp, "p_VERSION", version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", graphicVersion);

            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// Makes no database call and returns the same entity object, so nothing is written for
        /// clubs through this path.
        /// </summary>
        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity)
        {
            return entity;
        }
    }
}
