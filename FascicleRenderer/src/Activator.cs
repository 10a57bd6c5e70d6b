/*
 * Serves as the renderer's activator, returning a newly created EntityLoader on every
 * GetEntityLoader call.
 */
using FascicleRenderer.Activators;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Activators;

namespace FascicleRenderer
{
    public class Activator : IRendererActivator
    {
        #region IRendererActivator Membri di

        public IEntityLoader GetEntityLoader()
        {
            return new EntityLoader();
        }

        #endregion
    }
}
