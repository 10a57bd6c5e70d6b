/*
 * Singleton that finds the renderer library of the session's current fascicle and loads its
 * launcher and templates. Each read of RendererLoader builds a new loader from the fascicle that
 * is current at that moment. RendererLauncher and FascicleTemplates chain through it, so each
 * access reloads the launcher and templates.
 */
using System.Reflection;
using Velberel.TrainTable.Model.Context;
using Velberel.Utils.Reflection;
using System;
using RendererLib.Launcher;

namespace Velberel.TrainTable.ZCD.Utility
{
    public class Loader
    {
        /// <summary>
        /// Singleton
        /// </summary>
        public static Loader Instance { get { return Nested.instance; } }

        /// <summary>
        /// An assembly counts as valid only when DynamicInvoker can load a class named Launcher
        /// from it.
        /// </summary>
        public bool IsValidAssembly(Assembly assembly)
        {
            var loader = new DynamicInvoker(assembly);
            var x = loader.LoadClass("Launcher", null);
            if (x == null)
            {
                return false;
            }
            return true;
        }

        public string GetAssemblyName(Model.Fascicolo fascicle)
        {
            try
            {
                return fascicle.GetRendererLibrary(null);
            }
            catch (System.Exception ex)
            {
                // Any failure is rethrown as a general Exception whose message includes the
                // cause's message, with the cause kept as the inner exception.
                throw new System.Exception("Impossibile caricare il renderizzatore per il fascicolo a causa di:" + ex.Message, ex);
            }
        }

        public string GetCurrentFascicleAssemblyName()
        {
            return GetAssemblyName(Session.Instance.CurrentFascicle);
        }

        public RendererLoader RendererLoader
        {
            get
            {
                return new RendererLoader(GetCurrentFascicleAssemblyName(), true);
            }
        }

        public IRendererLauncher RendererLauncher
        {
            get
            {
                return RendererLoader.LoadLauncher();
            }
        }

        public RendererLib.Template.IFascicleTemplates FascicleTemplates
        {
            get
            {
                return RendererLauncher.LoadFascicleTemplates();
            }
        }

        /// <summary>
        /// The static constructor runs when Instance is first read, and that is when the single
        /// Loader is created.
        /// </summary>
        private class Nested
        {
            internal static readonly Loader instance;

            static Nested()
            {
                instance = new Loader();
            }
        }
    }
}
