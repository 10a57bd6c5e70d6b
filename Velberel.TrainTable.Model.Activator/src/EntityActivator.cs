/*
 * Base for entity activators: keeps the created entity, and subclasses implement Activate, which
 * ObjectActivator calls after construction.
 */
using Velberel.TrainTable.Model.Activators.Attributes;

namespace Velberel.TrainTable.Model.Activators
{
    public abstract class EntityActivator : IEntityActivator
    {
         protected object _entityObj;

        public abstract void Activate();

        /// <summary>
        /// Subclasses need a single-object constructor, because ActivatorClass.GetActivator passes
        /// the entity to Activator.CreateInstance.
        /// </summary>
        public EntityActivator(object entityObj)
        {
            _entityObj = entityObj;
        }
        
    }
}
