/*
 * Stores user-defined pages of a fascicle version, each with a name, a title and RTF text, through
 * Oracle procedures and functions. The fascicle key, page text and title come from the
 * EditorialInfoGateway base, which the second constructor fills, while the page id and name are
 * held here. Page text always goes through AddStoredParameterBlob. PrepareCustomUpdate ties the
 * base update flow to Update, writing this instance's current text and title.
 */
using System;
using Velberel.Data;
using System.Data;
using System.Data.OracleClient;

namespace Velberel.TrainTable.Data
{
    public class UserPagePageInfoGateway : EditorialInfoGateway
    {
        /// <summary>
        /// Nullable page id. Delete sends it as is, while PrepareCustomUpdate reads Id.Value and so
        /// needs it set.
        /// </summary>
        private Decimal? _id;
        private String _name;

        public Decimal? Id {
            get { return _id; }
            set { _id = value; }
        }

        public String Name {
            get { return _name; }
            set { _name = value; }
        }

        public UserPagePageInfoGateway(DataAccessManager dam) : base(dam) { }

        /// <summary>
        /// Passes the fascicle id, version and graphic version to the base, where Insert later
        /// reads them.
        /// </summary>
        public UserPagePageInfoGateway(DataAccessManager dam, decimal idFascicle, decimal version, decimal graphicVersion) : 
            base(dam, idFascicle, version, graphicVersion) { }

        /// <summary>
        /// Returns only the ExecuteNonQuery count, whereas the overload below reads a value back
        /// from the database.
        /// </summary>
        public override int Insert()
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_USERPAGE_INSERT");

            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, IdFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, Version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, GraphicVersion);
            AddStoredParameter(sp, "p_NAME", Name);
            AddStoredParameterBlob(sp, "p_TEXT", RTFText);
            AddStoredParameter(sp, "p_TITLE", PageTitle);

            return sp.ExecuteNonQuery();
        }

        public decimal Insert(decimal idFascicle, decimal fascVersion,
                                decimal graphVersion, String name, 
                                    String text, String title)
        {
            // Runs a function instead of a procedure and reads its result as a cursor, so a value
            // can come back to the caller.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_USERPAGE_INSERT");
            AddStoredParameter(sp, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(sp, "p_VERSION", OracleType.Number, fascVersion);
            AddStoredParameter(sp, "p_GRAPHICVERSION", OracleType.Number, graphVersion);
            AddStoredParameter(sp, "p_NAME", name);
            AddStoredParameterBlob(sp, "p_TEXT", text);
            AddStoredParameter(sp, "p_TITLE", title);

            GatewayResult res = ExecuteCursor(sp);
            // Only the first row counts: its CURUSERPAGE column is unboxed to decimal, which
            // throws if the column holds DBNull or another type. With no row at all, the method
            // returns -1.
            if (res.MoveNext())
            {
                return (decimal)res.GetData("CURUSERPAGE");
            }

            return -1;                                    
        }

        public override int Delete()
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_USERPAGE_DELETE");
            // Id is nullable, so if it was never set, null is passed as the page id.
            AddStoredParameter(sp, "p_IDUSERPAGE", Id);

            return sp.ExecuteNonQuery();
        }

        public int Update(Decimal? id, String rtfText, String pageTitle)
        {
            // These parameters carry the NEW prefix, unlike Insert, and the page name can be
            // changed only through Rename.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_USERPAGE_UPDATE");
            AddStoredParameter(sp, "p_IDUSERPAGE", OracleType.Number, id);
            AddStoredParameterBlob(sp, "p_NEWTEXT", rtfText);
            AddStoredParameter(sp, "p_NEWTITLE", pageTitle);

            return sp.ExecuteNonQuery();
        }

        public int Rename(Decimal? id, String newName)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_USERPAGE_RENAME");
            AddStoredParameter(sp, "p_IDUSERPAGE", OracleType.Number, id);
            AddStoredParameter(sp, "p_NEWNAME", newName);

            return sp.ExecuteNonQuery();
        }

        public override GatewayResult GetById(params decimal[] id)
        {
            // Only id[0] is read, so an empty array throws IndexOutOfRangeException.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_USERPAGE_BY_ID");
            AddStoredParameter(sp, "p_IDUSERPAGE", id[0]);
            return ExecuteCursor(sp);
        }

        public GatewayResult GetByName(decimal idFascicle, decimal version,
                                        decimal graphicVersion, String name)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_USERPAGE_BY_NAME");
            AddStoredParameter(sp, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(sp, "p_VERSION", version);
            // The graphic version goes out as p_GRAPHIC_VERSION here and in GetByFascicle, not as
            // p_GRAPHICVERSION as in the inserts.
            AddStoredParameter(sp, "p_GRAPHIC_VERSION", graphicVersion);
            AddStoredParameter(sp, "p_NAME", name);
            return ExecuteCursor(sp);
        }

        public GatewayResult GetByFascicle(decimal idFascicle, decimal version,
                                            decimal graphicVersion)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_USERPAGE_FASC");
            AddStoredParameter(sp, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(sp, "p_VERSION", version);
            AddStoredParameter(sp, "p_GRAPHIC_VERSION", graphicVersion);
            return ExecuteCursor(sp);
        }


        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity)
        {
            // Id.Value throws InvalidOperationException when Id is null, before any call. The text
            // and title sent are this gateway's RTFText and PageTitle, not values read from
            // entity, and the int from Update is dropped.
            Update(new Nullable<decimal>(Id.Value), RTFText , PageTitle);
            return entity;
        }
    }
}
