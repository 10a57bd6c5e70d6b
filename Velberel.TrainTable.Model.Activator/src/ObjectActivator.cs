using System;
using Velberel.TrainTable.Model.Activators.Attributes;

namespace Velberel.TrainTable.Model.Activators
{
    public sealed class ObjectActivator
    {
        /// <summary>
        /// Creates an instance of a Type.
        /// </summary>
        /// <remarks>
        /// If the created instance's type carries the ActivatorClass attribute, the Activate method of the IEntityActivator it specifies will be called.
        /// </remarks>
        public static object CreateInstance(Type type)
        {
            var instance = Activator.CreateInstance(type);

            var instanceType = instance.GetType();
            var activatorClassAttributes = instanceType.GetCustomAttributes(typeof(ActivatorClass), true);

            if (activatorClassAttributes.Length > 0)
            {
                var activator = ((ActivatorClass)activatorClassAttributes[0]).GetActivator(instance); // get the instance of IEntityActivator specified by the ActivatorClass attribute.
                activator.Activate();
            }

            return instance;
        }

        /// <summary>
        /// Creates an instance of a Type.
        /// </summary>
        /// <remarks>
        /// If the created instance's type carries the ActivatorClass attribute, the Activate method of the IEntityActivator it specifies will be called.
        /// </remarks>
        public static object CreateInstance(Type type, params object[] args)
        {
            var instance = Activator.CreateInstance(type, args);

            var instanceType = instance.GetType();
            var activatorClassAttributes = instanceType.GetCustomAttributes(typeof(ActivatorClass), true);

            if (activatorClassAttributes.Length > 0)
            {
                var activator = ((ActivatorClass)activatorClassAttributes[0]).GetActivator(instance); // get the instance of IEntityActivator specified by the ActivatorClass attribute.
                activator.Activate();
            }

            return instance;
        }
    }
}
