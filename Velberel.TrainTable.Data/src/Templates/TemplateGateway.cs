/*
 * Maintains page templates and their assignment to fascicles through Oracle stored procedures and
 * functions. A template's size, orientation, page names, two logo images and spacing options live
 * in instance fields, which Insert sends. The constructor seeds size and orientation so that an
 * insert given only a name still carries them. Update, Copy and the fascicle-link methods take
 * every value as an argument and leave the fields alone. Each call builds its own IStoredProcedure
 * from the shared DataAccessManager, and reads return a GatewayResult cursor while writes return
 * the int from ExecuteNonQuery.
 */
using System;
using System.Drawing;
using Velberel.Data;

namespace Velberel.TrainTable.Data.Templates
{
    public class TemplateGateway : ParameterBaseGateway
    {
        /* *** ATTRIBUTES *** */
        private Decimal?            _id = null;
        private String              _name = null;
        private String              _description = null;
        private String              _leftPage = null;
        private String              _rightPage = null;
        private Decimal             _height;
        private Decimal             _width;
        private String              _orientation;
        /// <summary>
        /// Logos are bound with AddStoredParameterImage instead of the plain overload, and both
        /// start as null.
        /// </summary>
        private Image               _leftLogo = null;
        private Image               _rightLogo = null;
        /// <summary>
        /// These three values go out as P_TYPEOPTION, P_GRIDSPACE and P_TABLESPACE. They have no
        /// constructor default, so unless set, Insert sends null for SpazioTipo and 0 for the two
        /// decimals.
        /// </summary>
        private String              _spazioTipo;
        private Decimal             _spazioGriglie;
        private Decimal             _spazioQuadri;

        /* *** SETTERS AND GETTERS *** */

        public Decimal? Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public String Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public String LeftPage
        {
            get { return _leftPage; }
            set { _leftPage = value; }
        }
        public String RightPage
        {
            get { return _rightPage; }
            set { _rightPage = value; }
        }
        public Decimal Height
        {
            get { return _height; }
            set { _height = value; }
        }
        public Decimal Width
        {
            get { return _width; }
            set { _width = value; }
        }
        public String Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }
        public Image LeftLogo
        {
            get { return _leftLogo; }
            set { _leftLogo = value; }
        }
        public Image RightLogo
        {
            get { return _rightLogo; }
            set { _rightLogo = value; }
        }

        public String SpazioTipo
        {
            get { return _spazioTipo; }
            set { _spazioTipo = value; }
        }
        public Decimal SpazioGriglie
        {
            get { return _spazioGriglie; }
            set { _spazioGriglie = value; }
        }
        public Decimal SpazioQuadri
        {
            get { return _spazioQuadri; }
            set { _spazioQuadri = value; }
        }

        /* *** CONSTRUCTOR *** */
        public TemplateGateway(DataAccessManager dam)
            : base(dam)
        {
            // Defaults for a caller that sets nothing else: an Insert straight after construction
            // sends height 143, width 195 and orientation Horizontal.
            Height = 143;
            Width = 195;
            Orientation = "Horizontal";
        }

        /* *** PUBLIC METHODS *** */

        /* INSERT */
        public override int Insert()
        {
            // Sends every field except the id, with the two logos going through the image helper.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_TEMPLATE_INSERT");

            AddStoredParameter(sp, "p_NAME", _name);
            AddStoredParameter(sp, "p_DESCRIPTION", _description);
            AddStoredParameter(sp,"p_LEFTPAGE" , _leftPage );
            AddStoredParameter(sp, "p_RIGHTPAGE", _rightPage);
            AddStoredParameter(sp, "p_HEIGHT", _height);
            AddStoredParameter(sp, "p_WIDTH", _width);
            AddStoredParameter(sp, "p_ORIENTATION", _orientation);
            AddStoredParameterImage(sp, "P_LEFTLOGO", _leftLogo);
            AddStoredParameterImage(sp, "P_RIGHTLOGO", _rightLogo);
            AddStoredParameter(sp, "P_TYPEOPTION", _spazioTipo);            
            AddStoredParameter(sp, "P_GRIDSPACE", _spazioGriglie);
            AddStoredParameter(sp, "P_TABLESPACE", _spazioQuadri);
            

            return sp.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes name into both Name and Description on this instance, then delegates to Insert,
        /// so every other field keeps its current value; on a new instance, for example, the row
        /// gets height 143 and width 195. The two properties stay changed after the call.
        /// </summary>
        public int Insert(String name)
        {
            Name = name;
            Description = name;
            return Insert();
        }

        /* DELETE */
        public override int Delete()
        {
            // The id comes from the nullable Id property, so if it was never set, null is passed.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_TEMPLATE_DELETE");

            AddStoredParameter(sp, "p_IDTEMPLATE", _id);

            return sp.ExecuteNonQuery();
        }

        /* UPDATE */
        public int Update(Decimal id, String name, String description, Decimal height, Decimal width,
            String leftPage, String rightPage, String orientation, Image leftLogo, Image rightLogo,
            String spazioTipo, Decimal spazioGriglie, Decimal spazioQuadri)
        {
            // All thirteen values come from the arguments, and the instance fields are neither
            // read nor changed.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_TEMPLATE_UPDATE");
            AddStoredParameter(sp, "p_IDTEMPLATE", id);
            AddStoredParameter(sp, "P_NAME", name);
            AddStoredParameter(sp, "P_DESCRIPTION" , description	);
            AddStoredParameter(sp , "P_HEIGHT"  , height  );
            AddStoredParameter(sp, "P_WIDTH"  , width);
            AddStoredParameter(sp, "P_LEFTPAGE" , leftPage);
            AddStoredParameter(sp, "P_RIGHTPAGE" , rightPage);
            AddStoredParameter(sp, "P_ORIENTATION" , orientation);
            AddStoredParameterImage(sp, "P_LEFTLOGO", leftLogo);
            AddStoredParameterImage(sp, "P_RIGHTLOGO", rightLogo);
            AddStoredParameter(sp, "P_TYPEOPTION", spazioTipo);
            AddStoredParameter(sp, "P_GRIDSPACE", spazioGriglie);
            AddStoredParameter(sp, "P_TABLESPACE", spazioQuadri);

            return sp.ExecuteNonQuery();
        }

        public int Copy(Decimal id, String newName, Boolean copyFascicles)
        {
            // Copies the template with the given id under newName. copyFascicles goes through
            // AddStoredParameterBool, the only boolean parameter in this class.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_TEMPLATE_COPY");
            AddStoredParameter(sp, "p_IDTEMPLATE", id);
            AddStoredParameter(sp, "P_NEWNAME", newName);
            AddStoredParameterBool(sp, "P_COPYFASCICLES", copyFascicles);

            return sp.ExecuteNonQuery();

        }
        /* GET TEMPLATE BY ID */
        public GatewayResult GetTemplate(Decimal idTemplate)
        {
            // Calls the same function as GetById, but with a plain decimal and the parameter name
            // p_ID.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TEMPLATE");
            AddStoredParameter(sp, "p_ID", idTemplate);
            return ExecuteCursor(sp);

        }
        /* GET TEMPLATE ALL */
        public GatewayResult GetAll()
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TEMPLATE_ALL");
            return ExecuteCursor(sp);
        }

        /* GET TEMPLATE BY NAME */
        public GatewayResult GetByName(String name)
        {
            // Looks a template up by name alone, with no id or fascicle sent.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TEMPLATE_BY_NAME");
            AddStoredParameter(sp, "p_NAME", name);
            return ExecuteCursor(sp);
        }

        /* GET TEMPLATE BY FASCICLE */
        public GatewayResult GetByFascicle(Decimal idFascicle, Decimal version, Decimal graphVersion)
        {
            // Keyed by the fascicle triple, the reverse direction of GetFascicleByTemplate.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TEMPLATE_BY_FASC");
            AddStoredParameter(sp, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(sp, "p_VERSION", version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", graphVersion);

            return ExecuteCursor(sp);
        }
        /* GET FASCICLES INSERTED IN A TEMPLATE */
        public GatewayResult GetFascicleByTemplate(Decimal idTemplate)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_FASCICLES_BY_TEMPL");
            AddStoredParameter(sp, "p_IDTEMPLATE", idTemplate);
            return ExecuteCursor(sp);
        }

        public int InsertFascicle(Decimal idFascicle, Decimal version, Decimal graphVersion, Decimal idTemplate)
        {
            // Links one fascicle version to a template, and RemoveFascicle takes the same four
            // arguments to undo it.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_FASCICLETEMPLATE_INSERT");
            AddStoredParameter(sp, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(sp, "p_VERSION", version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", graphVersion);
            AddStoredParameter(sp, "P_IDTEMPLATE", idTemplate);

            return sp.ExecuteNonQuery();
        }

        public int RemoveFascicle(Decimal idFascicle, Decimal version, Decimal graphVersion, Decimal idTemplate)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_FASCICLETEMPLATE_DELETE");
            AddStoredParameter(sp, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(sp, "p_VERSION", version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", graphVersion);
            AddStoredParameter(sp, "P_IDTEMPLATE", idTemplate);

            return sp.ExecuteNonQuery();
        }

        public int ClearFascicles(decimal idTemplate)
        {
            // Clears by template id alone, whereas ClearByFascicle clears by fascicle triple. The
            // two procedure names differ only in word order, so check which one a caller means.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_FASCICLETEMPLATE_CLEAR");
            AddStoredParameter(sp, "P_IDTEMPLATE", idTemplate);

            return sp.ExecuteNonQuery();
        }

        public int ClearByFascicle(decimal idFascicle, decimal version, decimal graphVersion)
        {
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_SP_TEMPLATEFASCICLE_CLEAR");
            AddStoredParameter(sp, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(sp, "p_VERSION", version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", graphVersion);

            return sp.ExecuteNonQuery();
        }

        /* *** OVERRIDE BASE *** */
        /* GET TEMPLATE BY ID */
        public override GatewayResult GetById(params decimal[] key)
        {
            // Uses only key[0], so an empty array throws IndexOutOfRangeException before any
            // database call.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_TEMPLATE");
            AddStoredParameter(sp , "P_ID" , key[0]);
            return ExecuteCursor(sp);
        }

        public GatewayResult GetSymbolsTemplateToPrint(decimal idFascicle, decimal version, decimal graphicVersion, string tables)
        {
            // The tables argument travels as one string under p_IDTABLES beside the fascicle
            // triple, passed as given with no parsing here.
            IStoredProcedure sp = _dam.CreateStoredProcedure("PRV_FN_GET_SYMBOLS_BY_TABLES_2");
            AddStoredParameter(sp, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(sp, "p_VERSION", version);
            AddStoredParameter(sp, "p_GRAPHICVERSION", graphicVersion);
            AddStoredParameter(sp, "p_IDTABLES" , tables);
            return ExecuteCursor(sp);
        }
    }
}
