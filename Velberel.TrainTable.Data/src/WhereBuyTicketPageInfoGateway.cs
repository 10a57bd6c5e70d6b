/*
 * Reads and writes the ticket-purchase page of a fascicle version and graphic version: a page
 * record with a title and five ticket texts, a set of numbered rows with RTF descriptions, and
 * images attached to each row. Each method creates one named stored procedure through the data
 * access manager and binds parameters through the base helpers. It then either runs the procedure
 * for an affected-row count or reads its cursor into a GatewayResult. Page-level writes take the
 * title and texts from the instance properties, so these must be set before Insert, Update or an
 * inherited parameter update. Row and image methods take everything as arguments.
 */
using System;

using System.Data.OracleClient;
using Velberel.Data;
using System.Drawing;

namespace Velberel.TrainTable.Data
{
    public class WhereBuyTicketPageInfoGateway : EditorialInfoGateway
    {
        /// <summary>
        /// Each ticket text is sent as a Blob parameter holding its UTF-16 bytes; a null text and
        /// an empty text are both sent as a database null.
        /// </summary>
        private string _textTicket1;
        private string _textTicket2;
        private string _textTicket3;
        private string _textTicket4;
        private string _textTicket5;

        public string TextTicket1 { get { return _textTicket1; } set { _textTicket1 = value; } }
        public string TextTicket2 { get { return _textTicket2; } set { _textTicket2 = value; } }
        public string TextTicket3 { get { return _textTicket3; } set { _textTicket3 = value; } }
        public string TextTicket4 { get { return _textTicket4; } set { _textTicket4 = value; } }
        public string TextTicket5 { get { return _textTicket5; } set { _textTicket5 = value; } }

        /// <summary>
        /// Leaves the inherited key values at 0; set IdFascicle, Version and GraphicVersion before
        /// Insert or before any update that reaches PrepareCustomUpdate.
        /// </summary>
        public WhereBuyTicketPageInfoGateway(DataAccessManager dam) : base(dam)
        {

        }

        public WhereBuyTicketPageInfoGateway(DataAccessManager dam, decimal idFascicle, decimal version,
            decimal graphicVersion):base(dam, idFascicle, version, graphicVersion)
        {
            
        }

        /// <summary>
        /// Insert this instance.
        /// </summary>
        /// <returns></returns>
        public override int Insert()
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_BUYTICKET_INSERT");

            // The keys are non-nullable decimals, so they are always bound as Number values and
            // never as database null. The title uses the untyped overload, which lets the provider
            // infer its type from the string and sends a null title as a database null.
            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, IdFascicle);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, Version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", OracleType.Number, GraphicVersion);
            AddStoredParameter(proc, "p_PAGETITLE", PageTitle);
            AddStoredParameterBlob(proc, "p_TEXTTICKET1", TextTicket1);
            AddStoredParameterBlob(proc, "p_TEXTTICKET2", TextTicket2);
            AddStoredParameterBlob(proc, "p_TEXTTICKET3", TextTicket3);
            AddStoredParameterBlob(proc, "p_TEXTTICKET4", TextTicket4);
            AddStoredParameterBlob(proc, "p_TEXTTICKET5", TextTicket5);

            return proc.ExecuteNonQuery();
        }

        /// <summary>
        /// Delete this instance.
        /// </summary>
        /// <returns></returns>
        public override int Delete()
        {
            // Refused, like the base class; this gateway removes rows and row images through
            // DeleteRow, DeleteRows and DeleteRowImages, but it offers no call that removes the
            // page record itself.
            throw new NotSupportedException(); 
        }

        /// <summary>
        /// Updates the specified id fascicle.
        /// </summary>
        /// <param name="idFascicle">The id fascicle.</param>
        /// <param name="version">The version.</param>
        /// <param name="graphicVersion">The graphic version.</param>
        /// <returns></returns>
        public int Update(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            // The key comes from the arguments, but the title and the five texts come from the
            // instance properties, so a caller updating a different page must set those properties
            // first.
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_BUYTICKET_UPDATE");

            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);
            AddStoredParameter(proc, "p_PAGETITLE", PageTitle);
            AddStoredParameterBlob(proc, "p_TEXTTICKET1", TextTicket1);
            AddStoredParameterBlob(proc, "p_TEXTTICKET2", TextTicket2);
            AddStoredParameterBlob(proc, "p_TEXTTICKET3", TextTicket3);
            AddStoredParameterBlob(proc, "p_TEXTTICKET4", TextTicket4);
            AddStoredParameterBlob(proc, "p_TEXTTICKET5", TextTicket5);

            return proc.ExecuteNonQuery();
        }

        public override GatewayResult GetById(params decimal[] id)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_BUYTICKET_FASC");

            // Expects at least three values, in the order fascicle id, version, graphic version,
            // for example GetById(12, 3, 1). Fewer values throw IndexOutOfRangeException before
            // any database call, and extra values are ignored.
            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, id[0]);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, id[1]);
            AddStoredParameter(proc, "p_GRAPHICVERSION", OracleType.Number, id[2]);

            return ExecuteCursor(proc);
        }

        /// <summary>
        /// Implemented if a custom update to a different table is needed
        /// </summary>
        /// <param name="entity">Table row cast to IGraphicEntity</param>
        /// <returns></returns>
        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity)
        {
            // The inherited Update and UpdateInternalTransaction call this before they write the
            // parameters. It rewrites the page from the instance properties, so within
            // UpdateInternalTransaction the page write commits or rolls back together with the
            // parameter update. The entity is returned unchanged.
            Update(IdFascicle, Version, GraphicVersion);
            return entity;
        }

        /// <summary>
        /// Inserts the row.
        /// </summary>
        /// <param name="idFascicle">The id fascicle.</param>
        /// <param name="version">The version.</param>
        /// <param name="graphicVersion">The graphic version.</param>
        /// <param name="incremental">The incremental.</param>
        /// <param name="rtfDescription">The RTF description.</param>
        /// <returns></returns>
        public int InsertRow(decimal idFascicle, decimal version, decimal graphicVersion, decimal incremental, string rtfDescription)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_BUYTICKETROW_INSERT");

            // The numeric arguments go through the untyped overload, so the provider infers each
            // parameter type from the boxed decimal.
            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", graphicVersion);
            AddStoredParameter(proc, "p_INCREMENTAL", incremental);
            // The description is sent as a UTF-16 Blob; an empty string is sent as a database
            // null, the same as null.
            AddStoredParameterBlob(proc, "p_RTFDESCRIPTION", rtfDescription);
          
            return proc.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes the row.
        /// </summary>
        /// <param name="idFascicle">The id fascicle.</param>
        /// <param name="version">The version.</param>
        /// <param name="graphicVersion">The graphic version.</param>
        /// <param name="incremental">The incremental.</param>
        /// <returns></returns>
        public int DeleteRow(decimal idFascicle, decimal version, decimal graphicVersion, decimal incremental)
        {
            // The row is chosen by incremental within the page key; the images attached to it are
            // removed separately through DeleteRowImages, called with the same four values.
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_BUYTICKET_ROW_DELETE");

            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", graphicVersion);
            AddStoredParameter(proc, "p_INCREMENTAL", incremental);

            return proc.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes the rows.
        /// </summary>
        /// <param name="idFascicle">The id fascicle.</param>
        /// <param name="version">The version.</param>
        /// <param name="graphicVersion">The graphic version.</param>
        /// <returns></returns>
        public int DeleteRows(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            // Takes no incremental, so it targets every row of the page key at once and returns
            // the count reported by ExecuteNonQuery.
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_BUYTICKET_DELETE_ROWS");

            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", graphicVersion);

            return proc.ExecuteNonQuery();
        }

        public int InserRowImage(decimal idFascicle, decimal version, decimal graphicVersion, decimal incremental, decimal imageIncremental, Image image)
        {
            // A row image is keyed by the row's four values plus imageIncremental, its position
            // within the row. AddStoredParameterImage saves the image again in the format that
            // matches its RawFormat, and a null image becomes a database null. An image in none of
            // the listed formats yields an empty byte array rather than null.
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_BUYTICKETROW_IMG_INSERT");

            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", graphicVersion);
            AddStoredParameter(proc, "p_INCREMENTAL", incremental);
            AddStoredParameter(proc, "p_IMAGE_INCREMENTAL", imageIncremental);
            AddStoredParameterImage(proc, "p_IMAGE", image);

            return proc.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes the row images.
        /// </summary>
        /// <param name="idFascicle">The id fascicle.</param>
        /// <param name="version">The version.</param>
        /// <param name="graphicVersion">The graphic version.</param>
        /// <param name="incremental">The incremental.</param>
        /// <returns></returns>
        public int DeleteRowImages(decimal idFascicle, decimal version, decimal graphicVersion, decimal incremental)
        {
            // Takes no image incremental, so it addresses every image of the chosen row.
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_BUYTICKETROW_DELETE_IMG");

            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", graphicVersion);
            AddStoredParameter(proc, "p_INCREMENTAL", incremental);
            return proc.ExecuteNonQuery();
        }

        /// <summary>
        /// Gets the rows.
        /// </summary>
        /// <param name="idFascicle">The id fascicle.</param>
        /// <param name="version">The version.</param>
        /// <param name="graphicVersion">The graphic version.</param>
        /// <returns></returns>
        public GatewayResult GetRows(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_BUYTICKETROWS_FASC");

            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", version);
            // The graphic version parameter is named p_GRAPHIC_VERSION here and in
            // GetImagesForRow, while the write procedures use p_GRAPHICVERSION; each name must
            // match the signature of its own procedure.
            AddStoredParameter(proc, "p_GRAPHIC_VERSION", graphicVersion);
            
            return ExecuteCursor(proc);
        }

        /// <summary>
        /// Gets the images for row.
        /// </summary>
        /// <param name="idFascicle">The id fascicle.</param>
        /// <param name="version">The version.</param>
        /// <param name="graphicVersion">The graphic version.</param>
        /// <param name="incremental">The incremental.</param>
        /// <returns></returns>
        public GatewayResult GetImagesForRow(decimal idFascicle, decimal version, decimal graphicVersion, decimal incremental)
        {
            // Like GetRows, this reads the cursor named tcursor, the name that the one-argument
            // ExecuteCursor overload passes to Execute; callers step through the result with
            // MoveNext.
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_BUYTICKETROW_IMAGES");

            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", version);
            AddStoredParameter(proc, "p_GRAPHIC_VERSION", graphicVersion);
            AddStoredParameter(proc, "p_INCREMENTAL", incremental);

            return ExecuteCursor(proc);
        }
    }
}
