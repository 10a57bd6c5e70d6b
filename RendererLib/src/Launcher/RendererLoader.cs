/*
 * Wraps a DynamicInvoker around a renderer assembly and gets its IRendererLauncher by creating the
 * class named "Launcher" from it. The assembly can be given by name, by a name resolved beside
 * this library's own assembly file, or as an already loaded Assembly.
 */
using System;
using System.Reflection;
using Velberel.Utils.Reflection;
using System.IO;

namespace RendererLib.Launcher {
    public class RendererLoader {

        DynamicInvoker _invoker;
        public DynamicInvoker Invoker {
            get { return _invoker; }
        }

        public RendererLoader(string assemblyName){
            _invoker = new DynamicInvoker(assemblyName);
        }

        public RendererLoader(string assemblyName, bool localPath) {
            // The bool only selects this overload; the name is made relative to the directory that
            // holds RendererLoader's assembly.
            string safePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(RendererLoader).Assembly.Location),assemblyName);
            _invoker = new DynamicInvoker(safePath);
        }

        public RendererLoader(Assembly assembly) {
            _invoker = new DynamicInvoker(assembly);
        }

        public IRendererLauncher LoadLauncher() {
            try {
                // A null result becomes an exception naming the assembly, and an object of the
                // wrong type is rejected rather than cast.
                object launcher = _invoker.LoadClass("Launcher",null);
                if (launcher != null) {
                    if (launcher is IRendererLauncher)
                        return (IRendererLauncher)launcher;
                    else
                        throw new Exception("Launcher class not implement IRendererLauncher");
                } else {
                    throw new Exception(string.Format("Launcher not exist in assembly {0}", _invoker.AssemblyName));
                }
            } catch (Exception e) {
                throw e;
            }
        }
    }
}
