using System;
using Velberel.Data;
using System.Data.OracleClient;
using ReportFramework;

namespace Velberel.TrainTable.Data
{
    /// <summary>
    /// Gateway con métodos para obtener y modificar la página de informaciones generales de viaje de un fascículo editorial.
    /// </summary>
    public class InfoTravelPageInfoGateway : EditorialInfoGateway
    {
        #region Constructores
        /// <summary>
        /// Crear una nueva instancia de InfoTravelPageInfoGateway.
        /// </summary>
        /// <param name="dam">Administrador de acceso a los datos</param>
        public InfoTravelPageInfoGateway(DataAccessManager dam)
            : base(dam) { }

        /// <summary>
        /// Crear una nueva instancia de InfoTravelPageInfoGateway.
        /// </summary>
        /// <param name="dam">Administrador de acceso a los datos</param>
        /// <param name="idFascicle">ID de fascículo asociado</param>
        /// <param name="version">Versión del fascículo</param>
        /// <param name="graphicVersion">Versión gráfica del fascículo</param>
        public InfoTravelPageInfoGateway(DataAccessManager dam, decimal idFascicle, decimal version, decimal graphicVersion)
            : base(dam, idFascicle, version, graphicVersion) { }
        #endregion

        #region Métodos heredados de Gateway
        public override int Insert()
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_SP_INFOTRAVEL_INSERT");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDFASCICLE", OracleType.Number, this.IdFascicle);
            AddStoredParameter(procedure, "p_VERSION", OracleType.Number, this.Version);
            AddStoredParameter(procedure, "p_GRAPHICVERSION", OracleType.Number, this.GraphicVersion);
            AddStoredParameter(procedure, "p_INFOTRAVEL_TITLE", this.PageTitle);
            AddStoredParameterBlob(procedure, "p_INFOTRAVEL_TEXT", this.RTFText);
            //Ejecutar el procedimiento almacenado
            return procedure.ExecuteNonQuery();
        }

        public int Update(decimal idFascicle, decimal version, decimal graphicVersion, string pageTitle, string rtfText)
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_SP_INFOTRAVEL_UPDATE");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDFASCICLE", OracleType.Number, idFascicle);
            AddStoredParameter(procedure, "p_VERSION", OracleType.Number, version);
            AddStoredParameter(procedure, "p_GRAPHICVERSION", OracleType.Number, graphicVersion);
            AddStoredParameter(procedure, "p_INFOTRAVEL_TITLE", pageTitle);
            AddStoredParameterBlob(procedure, "p_INFOTRAVEL_TEXT", rtfText);
            //Ejecutar el procedimiento almacenado
            return procedure.ExecuteNonQuery();
        }

        public override GatewayResult GetById(params decimal[] id)
        {
            //Construir el procedimiento almacenado
            IStoredProcedure procedure = _dam.CreateStoredProcedure("PRV_FN_GET_INFOTRAVEL_FASC");
            //Añadir parámetros
            AddStoredParameter(procedure, "p_IDFASCICLE", OracleType.Number, id[0]);
            AddStoredParameter(procedure, "p_VERSION", OracleType.Number, id[1]);
            AddStoredParameter(procedure, "p_GRAPHICVERSION", OracleType.Number, id[2]);
            //Ejecutar el procedimiento almacenado
            return ExecuteCursor(procedure);
        }

        public override IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity)
        {
            this.Update(this.IdFascicle, this.Version, this.GraphicVersion, this.PageTitle, this.RTFText);
            return entity;
        }
        #endregion
    }
}
