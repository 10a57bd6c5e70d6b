using Velberel.Data;
using Velberel.TrainTable.Data;

namespace Velberel.TrainTable.Model
{
    /// <summary>
    /// Definisce il riempimento di un'entita' a partire dai dati del database.
    /// </summary>
    public interface IEntityFill
    {
        void Fill(DataAccessManager dam, decimal graphicVersion);
        void Fill(DataAccessManager dam, GatewayResult parameters);
    }
}
