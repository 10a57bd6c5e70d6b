/*
 * Stores and reads the renderer library assigned to a fascicle version through Oracle stored
 * procedures. Insert and Delete take their values from the nullable properties, which start as
 * null, so those must be set first. InsertOrUpdate, GetById and GetAll take their values as
 * arguments, or none, and leave the properties unchanged. Writes return the int from
 * ExecuteNonQuery, and reads return the GatewayResult from ExecuteCursor.
 */
using System;
using Velberel.Data;

namespace Velberel.TrainTable.Data.Renderers
{
    public class RendererGateway : RowGateway
    {
        /* ===============================
         * Attributes and Getters-Setters
         * ===============================*/
        private Decimal? _idFascicle;        
        private Decimal? _version;
        private Decimal? _graphicVersion;
        private String _library;

        public Decimal? IdFascicle
        {
            get { return _idFascicle; }
            set { _idFascicle = value; }
        }

        public Decimal? Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public Decimal? GraphicVersion
        {
            get { return _graphicVersion; }
            set { _graphicVersion = value; }
        }

        public String Library
        {
            get { return _library; }
            set { _library = value; }
        }

        /* ===============================
         * Constructor
         * ===============================*/
        public RendererGateway(DataAccessManager dam) : base(dam) 
        {
            // Nullable fields already default to null, so these lines only make the starting state
            // explicit, and an unset field reaches AddStoredParameter as null.
            _idFascicle = null;
            _version = null;
            _graphicVersion = null;
            _library = null;
        }
        /* ===============================
         * Public Methods
         * ===============================*/

        public override int Insert()
        {
            // Sends the whole fascicle triple plus the library name, and any property still null
            // is passed through as null.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_RENDERER_INSERT");
            AddStoredParameter(sp, "p_IDFASCICLE", _idFascicle);
            AddStoredParameter(sp, "p_VERSION", _version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", _graphicVersion);
            AddStoredParameter(sp, "p_LIBRARY", _library);
     
            return sp.ExecuteNonQuery();
        }

        public override int Delete()
        {
            // Rows are addressed by the fascicle triple only, and Library is not sent.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_RENDERER_DELETE");
            AddStoredParameter(sp, "p_IDFASCICLE", _idFascicle);
            AddStoredParameter(sp, "p_VERSION", _version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", _graphicVersion);

            return sp.ExecuteNonQuery();
        }

        public int InsertOrUpdate(Decimal idFascicle, Decimal version, Decimal graphicVersion, String library)
        {
            // Unlike Insert, all four values come from arguments and the update procedure is used,
            // so the properties keep whatever they held.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_RENDERER_UPDATE");
            AddStoredParameter(sp, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(sp, "p_VERSION", version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", graphicVersion);
            AddStoredParameter(sp, "p_LIBRARY", library);

            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// Not an override: it takes the three-part fascicle key instead of a params array, and id
        /// is the fascicle id.
        /// </summary>
        public GatewayResult GetById(Decimal id, Decimal version, Decimal graphicVersion)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_RENDERER_BY_FASC");
            AddStoredParameter(sp, "p_IDFASCICLE", id);
            AddStoredParameter(sp, "p_VERSION", version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", graphicVersion);
            return ExecuteCursor(sp);
        }

        public GatewayResult GetAll()
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_RENDERERS");
            return ExecuteCursor(sp);
        }
    }
}
