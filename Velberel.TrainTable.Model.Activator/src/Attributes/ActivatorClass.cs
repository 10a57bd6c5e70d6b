using System;

namespace Velberel.TrainTable.Model.Activators.Attributes
{
    /// <summary>
    /// Specifies a class that implements IEntityActivator, for a given class.
    /// </summary>
    /// <remarks>
    /// Include this attribute on entity classes that need an IEntityActivator to run after creation.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class ActivatorClass : Attribute
    {
        protected Type _activatorType;
        protected string _activatorPath;
        private ActivatorClass()
        {
            _activatorType = null;
            _activatorPath = String.Empty;
        }

        /// <summary>
        /// Constructs an instance of the ActivatorClass attribute.
        /// </summary>
        /// <param name="activatorType">The implementation of IEntityActivator associated with this class.</param>
        public ActivatorClass(Type activatorType)
            : this()
        {
            _activatorType = activatorType;
        }

        public ActivatorClass(String activatorPath)
            : this()
        {
            _activatorPath = activatorPath;
        }

        /// <summary>
        /// Returns an instance of the IEntityActivator specified by this attribute.
        /// </summary>
        public IEntityActivator GetActivator(object entity)
        {
            if (!String.IsNullOrEmpty(_activatorPath))
                _activatorType = GetActivatorType(entity, _activatorPath);

            return Activator.CreateInstance(_activatorType, entity) as IEntityActivator;
        }

        protected Type GetActivatorType(object entity, string activatorPath)
        {
            var entityAssembly = entity.GetType().Assembly;
            return entityAssembly.GetType(_activatorPath);
        }
    }
}
