using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Velberel.Utils.Reflection
{
    /// <summary>
    /// Loads an assembly and creates its classes by their short name.
    /// </summary>
    public class DynamicInvoker
    {
        private readonly Assembly _assembly;

        /// <summary>
        /// Loads the assembly from a path; a bare file name is looked up in the current folder.
        /// </summary>
        public DynamicInvoker(string assemblyPath)
        {
            _assembly = Assembly.LoadFrom(Path.GetFullPath(assemblyPath));
        }

        public DynamicInvoker(Assembly assembly)
        {
            _assembly = assembly;
        }

        public string AssemblyName
        {
            get { return _assembly.GetName().Name; }
        }

        /// <summary>
        /// Creates the class of the given short name declared in the assembly itself, or returns null when there is none.
        /// </summary>
        public object LoadClass(string className, object[] args)
        {
            Type[] types;
            try
            {
                types = _assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types.Where(t => t != null).ToArray();
            }
            Type type = types.FirstOrDefault(t => t.Name == className || t.FullName == className);
            if (type == null)
            {
                return null;
            }
            return Activator.CreateInstance(type, args);
        }
    }
}
