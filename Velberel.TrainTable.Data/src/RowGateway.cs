using Velberel.Data;

namespace Velberel.TrainTable.Data
{
    /// <summary>
    /// Class for gateways that serves a single row object per gateway
    /// </summary>
    public abstract class RowGateway : BaseGateway, IDataRowGateway
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="RowGateway"/> class.
        /// </summary>
        public RowGateway(DataAccessManager dam):base(dam)
        {
        }


        /// <summary>
        /// Insert this instance.
        /// </summary>
        /// <returns></returns>
        public abstract int Insert();

        /// <summary>
        /// Delete this instance.
        /// </summary>
        /// <returns></returns>
        public abstract int Delete();
    }
}
