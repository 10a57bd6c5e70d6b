using System;
using System.Collections.Generic;
using Velberel.Data;

namespace Velberel.TrainTable.Data
{
    /// <summary>
    /// Base class for all Table parameter based gateways.
    /// </summary>
    public abstract class ParameterBaseGateway : RowGateway
    {
        /// <summary>
        /// Gateway for param related methods.
        /// </summary>
        private ParametersGateway _paramGateway;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterBaseGateway"/> class.
        /// </summary>
        public ParameterBaseGateway(DataAccessManager dam):base(dam)
        {
            _paramGateway = new ParametersGateway(dam);
        }

        /// <summary>
        /// Gets the row by its key values.
        /// </summary>
        /// <param name="key">The key values.</param>
        /// <returns></returns>
        public abstract GatewayResult GetById(params decimal[] key);

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <returns></returns>
        public GatewayResult GetParameters(Byte[] uuid, decimal graphicVersion)
        {
            
            return _paramGateway.GetParameters(uuid, graphicVersion);
        }

        /// <summary>
        /// Implemented if a custom update to a different table is needed
        /// </summary>
        /// <param name="entity">Table row cast to IGraphicEntity</param>
        /// <returns></returns>
        public virtual IGraphicEntity PrepareCustomUpdate(IGraphicEntity entity)
        {
            return entity;
        }

        /// <summary>
        /// Updates the table using a transaction inside the function.
        /// </summary>
        public virtual int UpdateInternalTransaction(IGraphicEntity entity, List<Parameter> parameters, decimal graphVersion)
        {
            Int32 result = -1;
            _dam.BeginTransaction();
            try
            {
                PrepareCustomUpdate(entity);
                result = _paramGateway.UpdateParameters(entity, parameters, graphVersion);
                _dam.Commit();
            }
            catch (Exception e)
            {
                _dam.Rollback();
                throw new Exception(string.Format("Update entity {0} error: {1}", entity.GetType().ToString(), e.Message), e);
            }
            return result;
        }

        /// <summary>
        /// Updates the table no internal transactions are used.
        /// </summary>
        public virtual int Update(IGraphicEntity entity, List<Parameter> parameters, decimal graphVersion)
        {
            Int32 result = -1;
            try
            {
                PrepareCustomUpdate(entity);
                result  = _paramGateway.UpdateParameters(entity, parameters, graphVersion);
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Update entity {0} error: {1}", entity.GetType().ToString(), e.Message), e);
            }
            return result;
        }

        /// <summary>
        /// Deletes parameters for a generic table.
        /// </summary>
        /// <returns></returns>
        public virtual int DeleteParameters(IGraphicEntity entity, decimal graphVersion)
        {
            Int32 result = -1;
            try
            {
                result = _paramGateway.DeleteParameters(entity, graphVersion);
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Delete Parameters entity {0} error: {1}", entity.GetType().ToString(), e.Message), e);
            }
            return result;
        }

        /// <summary>
        /// Deletes parameters used on family update (only with names passed).
        /// </summary>
        /// <returns></returns>
        public virtual int DeleteParameters(IGraphicEntity entity, List<Parameter> parameters, decimal graphVersion)
        {
            Int32 result = -1;
            try
            {
                result = _paramGateway.DeleteParameters(parameters, entity.PUUID, graphVersion);
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Delete Parameters Family entity {0} error: {1}", entity.GetType().ToString(), e.Message), e);
            }
            return result;
        }
    }
}
