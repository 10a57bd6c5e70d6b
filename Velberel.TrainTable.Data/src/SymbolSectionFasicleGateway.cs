using System;
using System.Data;
using Velberel.Data;
using System.Data.OracleClient;

namespace Velberel.TrainTable.Data
{
    /// <summary>
    /// Realiza actividades sobre la tabla simbolo-seccion-fascicula en la BD
    /// </summary>
    public class SymbolSectionFasicleGateway : ParameterBaseGateway
    {
        #region Variables
        private decimal _idFascicle;
        private decimal _fascicleVersion;
        private decimal _graphicVersion;
        private string _symbol;
        private string _fontClass;
        private decimal _symbolIncremental;
        private decimal _idSection;
        private bool _extra;
        private string _rtfDescription;
        #endregion
        #region Properties
        /// <summary>
        /// Id del fascículo asociado
        /// </summary>
        public decimal IdFascicle
        {
            get
            {
                return _idFascicle;
            }
            set
            {
                _idFascicle = value;
            }
        }
        /// <summary>
        /// Version del fascículo asociado
        /// </summary>
        public decimal FascicleVersion
        {
            get
            {
                return _fascicleVersion;
            }
            set
            {
                _fascicleVersion = value;
            }
        }

        /// <summary>
        /// Versión gráfica del fascículo asociado
        /// </summary>
        public decimal GraphicVersion
        {
            get
            {
                return _graphicVersion;
            }
            set
            {
                _graphicVersion = value;
            }
        }
        /// <summary>
        /// Caracter del símbolo
        /// </summary>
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
        /// <summary>
        /// Clase de la fuente del símbolo
        /// </summary>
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
        /// <summary>
        /// Valor entero incremental del símbolo
        /// </summary>
        public decimal SymbolIncremental
        {
            get
            {
                return _symbolIncremental;
            }
            set
            {
                _symbolIncremental = value;
            }
        }
        /// <summary>
        /// Id de la sección a la que pertenece el símbolo
        /// </summary>
        public decimal IdSection
        {
            get
            {
                return _idSection;
            }
            set
            {
                _idSection = value;
            }
        }
        /// <summary>
        /// Indica se el símbolo de la tabla es una referencia del anterior
        /// </summary>
        public bool Extra
        {
            get
            {
                return _extra;
            }
            set
            {
                _extra = value;
            }
        }
        /// <summary>
        /// Valor de la referencia en RTF
        /// </summary>
        public string RTFDescription
        {
            get
            {
                return _rtfDescription;
            }
            set
            {
                _rtfDescription = value;
            }
        }  
        #endregion

        public SymbolSectionFasicleGateway(DataAccessManager dam):
            base(dam)
        {
        }
        /// <summary>
        /// Inserta la entidad en la BD
        /// </summary>
        /// <returns>Cantidad de filas insertadas en la BD</returns>
        public override int Insert()
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_SYMBOLSECTIONFAS_INSERT");
            AddStoredParameter(proc, "p_IDFASCICLE", _idFascicle);
            AddStoredParameter(proc, "p_VERSION", _fascicleVersion);
            AddStoredParameter(proc, "p_GRAPHICVERSION", _graphicVersion);
            AddStoredParameter(proc, "p_SYMBOL", OracleType.Char, _symbol);
            AddStoredParameter(proc, "p_FONTCLASS", _fontClass);
            AddStoredParameter(proc, "p_SYMBOLINCREMENTAL", _symbolIncremental);
            AddStoredParameter(proc, "p_IDSECTION", _idSection);
            AddStoredParameterBool(proc, "p_EXTRA", _extra);
            AddStoredParameterBlob(proc, "p_RTFDESCRIPTION", _rtfDescription);

            return proc.ExecuteNonQuery();
        }
        /// <summary>
        /// Elimina la entidad desde BD
        /// </summary>
        /// <returns>Cantidad de filas eliminadas desde la BD</returns>
        public override int Delete()
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_SYMBOLSECTIONFAS_DELETE");
            AddStoredParameter(proc, "p_IDFASCILE", _idFascicle);
            AddStoredParameter(proc, "p_VERSION", _fascicleVersion);
            AddStoredParameter(proc, "p_GRAPHICVERSION", _graphicVersion);

            return proc.ExecuteNonQuery();
        }
        /// <summary>
        /// Elimina el conjunto de símbolos de una versión fascículo
        /// </summary>
        public int DeleteByFascicle(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_SYMBOL_DELETE_FASC");
            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_FASCICLEVERSION", version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", graphicVersion);

            return proc.ExecuteNonQuery();
        }

        /// <summary>
        /// Retorna todos los símbolos de un cierto fascículo
        /// </summary>
        /// <param name="id">id del fascículo</param>
        /// <returns>Los símbolos de un cierto fascículo</returns>
        public override GatewayResult GetById(params decimal[] id)
        {
            return GetByFascicle(id[0], id[1], id[2]);
        }
        /// <summary>
        /// Retorna los simbolos de un cierto fascículo, sin incluir los que pudieran estar asociados a una localidad
        /// </summary>
        /// <param name="idFascicle">Id del fascículo</param>
        /// <param name="version">Versión del fascículo</param>
        /// <returns>Conjunto de símbolos asociados a fascículo, sin incluir los que pudieran estar asociados a localidad </returns>
        public GatewayResult GetOnlyInFascicle(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_SYMBOLS_FASC");
            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, version);

            return ExecuteCursor(proc);
        }
        /// <summary>
        /// Retorna las definiciones de los símbolos, con una descripción RTF, si existe, incluye definiciones globales y de fascículo.
        /// Incluye simbolos repetidos, si existe N simbolos 'E' tendrá N registros
        /// </summary>
        /// <param name="idFascicle">Id fascículo</param>
        /// <param name="version">Versión de fascículo</param>
        /// <returns>Todos los símbolos a incluir en reportes asociados a una versión de fasículo</returns>
        public GatewayResult GetByFascicle(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_SYMBOLS_BY_FASC");
            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);

            return ExecuteCursor(proc);
        }

        /// <summary>
        /// Retorna las definiciones de los símbolos, con una descripción RTF, si existe, incluye definiciones globales y de fascículo, sólo los símbolos a imprimir 
        /// Incluye simbolos repetidos, si existe N simbolos 'E' tendrá N registros
        /// </summary>
        /// <param name="idFascicle">Id fascículo</param>
        /// <param name="version">Versión de fascículo</param>
        /// <returns>Todos los símbolos a incluir en reportes asociados a una versión de fasículo</returns>
        public GatewayResult GetToPrintByFascicle(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_SYMBOLSTOPRINT");
            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(proc, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);

            return ExecuteCursor(proc);
        }

        /// <summary>
        /// Retorna todos los símbolos del sistema observables
        /// </summary>
        /// <returns>Todos los símbolos del sistema observables</returns>
        public GatewayResult GetAllSymbol()
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_ALLSYMBOL");

            return ExecuteCursor(proc);
        }
        /// <summary>
        /// Prepara la entidad para ser actualizada
        /// </summary>
        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity)
        {
            return entity;
        }

        /// <summary>
        /// Indica si existe un cierto símbolo asociado a una clase de fuente
        /// </summary>
        /// <param name="symbol">Carácter a consultar</param>
        /// <param name="fontClass">Clase de fuente a consultar</param>
        /// <returns>Valor booleano indicando si existe el símbolo especificado en el sistema</returns>
        public bool ExistSymbol(char symbol, string fontClass)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_EXIST_SYMBOL");
            AddStoredParameter(proc, "p_SYMBOL", OracleType.Char, symbol);
            AddStoredParameter(proc, "p_FONTCLASS", fontClass);

            GatewayResult result = ExecuteCursor(proc);
            if (result.MoveNext())
            {
                return (decimal)result.GetData("COUNTSYMBOL") > 0;
            }
            return false;
        }
        /// <summary>
        /// Inserta un placer o restriccion en la BD
        /// </summary>
        /// <param name="symbol">Carácter del nuevo símbolo</param>
        /// <param name="description">Descripción del símbolo</param>
        /// <param name="rtfDescription">Descripción del símbolo en RTF</param>
        public int InsertSymbol(char symbol, string fontClass, string description, string rtfDescription)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_SYMBOL_INSERT");
            AddStoredParameter(proc, "p_SYMBOL", OracleType.Char, symbol);
            AddStoredParameter(proc, "p_FONTCLASS", fontClass);
            AddStoredParameter(proc, "p_DESCRIPTION", description);
            AddStoredParameterBlob(proc, "p_RTFDESCRIPTION", rtfDescription);

            return proc.ExecuteNonQuery();
        }
        /// <summary>
        /// Elimina el placer o restriccion que tiene como identificador al simbolo dado
        /// </summary>
        /// <param name="symbol">Caracter de la descripción del placer o restriccion</param>
        public int DeleteSymbol(char symbol)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_SYMBOL_DELETE");
            AddStoredParameter(proc, "p_SYMBOL", symbol);

            return proc.ExecuteNonQuery();
        }
        /// <summary>
        /// Actualiza un place o restriccion en la BD
        /// </summary>
        /// <param name="symbol">Carácter del símbolo</param>
        /// <param name="description">Descripción del símbolo</param>
        /// <param name="rtfDescription">Descripción del símbolo en RTF</param>
        public int UpdateSymbol(string symbol, string fontClass, string description, string rtfDescription)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_SYMBOL_UPDATE");
            AddStoredParameter(proc, "p_SYMBOL", OracleType.Char, symbol);
            AddStoredParameter(proc, "p_FONTCLASS", fontClass);
            AddStoredParameter(proc, "p_DESCRIPTION", description);
            AddStoredParameterBlob(proc, "p_RTFDESCRIPTION", rtfDescription);

            return proc.ExecuteNonQuery();
        }
        /// <summary>
        /// Inserta una sección de símbolos en la BD
        /// </summary>
        /// <param name="description">Descripción de la nueva sección</param>
        /// <param name="incremental">Número de orden de la sección</param>
        public int InsertSymbolSection(string description, decimal incremental)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_SYMBOLSECTION_INSERT");
            AddStoredParameter(proc, "p_DESCRIPTION", description);
            AddStoredParameter(proc, "p_INCREMENTAL", incremental);

            return proc.ExecuteNonQuery();
        }
        /// <summary>
        /// Elimina la sección de símbolos que tiene como identificador al idSection dado de la BD
        /// </summary>
        /// <param name="idSection">Identificador de la sección de símbolos</param>
        public int DeleteSymbolSection(decimal idSection)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_SYMBOLSECTION_DELETE");
            AddStoredParameter(proc, "p_IDSECTION", idSection);

            return proc.ExecuteNonQuery();
        }
        /// <summary>
        /// Actualiza la descripción de una sección de símbolos
        /// </summary>
        /// <param name="idSection">Id de la sección de símbolos</param>
        /// <param name="description">Descripción de la sección</param>
        /// <param name="incremental">Número de orden de las secciones de símbolos</param>
        public int UpdateSymbolSection(decimal idSection, string description, decimal incremental)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_SYMBOLSECTION_UPDATE");
            AddStoredParameter(proc, "p_IDSECTION", idSection);
            AddStoredParameter(proc, "p_DESCRIPTION", description);
            AddStoredParameter(proc, "p_INCREMENTAL", incremental);

            return proc.ExecuteNonQuery();
        }
        /// <summary>
        /// Retorna todas las secciones de símbolos
        /// </summary>
        /// <returns>Todas las secciones de símbolos</returns>
        public GatewayResult GetSymbolSections()
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_SYMBOLSECTION");

            return ExecuteCursor(proc);
        }
        /// <summary>
        /// Retorna todas las secciones de símbolos de un cierto tipo de fascículo
        /// </summary>
        /// <param name="fascicleType">Tipo de fascículo</param>
        /// <returns>Todas las secciones de símbolos de un cierto tipo de fascículo</returns>
        public GatewayResult GetSymbolSectionsByFascicle(string fascicleType)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_SYMBOLSECTION_TYPE");
            AddStoredParameter(proc, "p_FASCTYPE", fascicleType);

            return ExecuteCursor(proc);
        }

        //Símbolos a imprimir en localidades

        /// <summary>
        /// Inserta un nuevo simbolo localidad imprimer
        /// </summary>
        /// <param name="idFascicle">El fascículo del sibolo localidad</param>
        /// <param name="version">La versión del fascículo del sibolo localidad</param>
        /// <param name="graphicVersion">La versión gráfica del sibolo localidad</param>
        /// <param name="symbol">El caracter del símbolo</param>
        /// <param name="fontClass">La clase de la fuente del símbolo</param>
        public int InsertLocalitySymbolToPrint(decimal idFascicle, decimal version, decimal graphicVersion, char symbol, string fontClass)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_FASCICLE_LOC_SYM_INSERT");
            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", version);
            AddStoredParameter(proc, "p_GRAPHIC_VERSION", graphicVersion);
            AddStoredParameter(proc, "p_SYMBOL", OracleType.Char, symbol);
            AddStoredParameter(proc, "p_FONTCLASS", fontClass);

            return proc.ExecuteNonQuery();
        }

        /// <summary>
        /// Elimina los símbolos localidad asociados a cierta versión de fascículo.
        /// </summary>
        /// <param name="idFascicle">El fascículo del sibolo localidad</param>
        /// <param name="version">La versión del fascículo del sibolo localidad</param>
        /// <param name="graphicVersion">La versión gráfica del sibolo localidad</param>
        public int DeleteLocalitySymbolsToPrint(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_SP_FASCICLE_LOC_SYM_DELETE");
            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", version);
            AddStoredParameter(proc, "p_GRAPHIC_VERSION", graphicVersion);

            return proc.ExecuteNonQuery();
        }

        /// <summary>
        /// Devuelve todos los símbolos definidos para imprimir localidades asociado a una versión de fascículo
        /// </summary>
        /// <param name="idFascicle">El fascículo</param>
        /// <param name="version">La versión del fascículo</param>
        /// <param name="graphicVersion">La versión gráfica</param>
        public GatewayResult GetLocalitySymbolsToPrint(decimal idFascicle, decimal version, decimal graphicVersion)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_FASCICLE_LOC_SYM");
            AddStoredParameter(proc, "p_IDFASCICLE", idFascicle);
            AddStoredParameter(proc, "p_VERSION", version);
            AddStoredParameter(proc, "p_GRAPHIC_VERSION", graphicVersion);

            return ExecuteCursor(proc);
        }


        public GatewayResult GetLocalitySymbols(decimal idFascicle, decimal version)
        {
            IStoredProcedure proc = _dam.CreateStoredProcedure("PRV_FN_GET_SYMBOLS_FASC_LOC");
            AddStoredParameter(proc, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(proc, "p_VERSION", OracleType.Number, version);

            return ExecuteCursor(proc);
        }
    }
}
