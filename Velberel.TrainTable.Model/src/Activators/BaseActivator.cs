/*
 * Base class for activators that act through a renderer activator chosen by the current fascicle's
 * renderer library. The Activator property first asks the session for an activator registered
 * under that library name. On a miss it loads the library from this assembly's folder,
 * instantiates its "Activator" class and registers it, so later calls reuse it. Subclasses supply
 * Activate.
 */
using System;
using Velberel.TrainTable.Model.Entities;
using Velberel.TrainTable.Model.Context;
using Velberel.TrainTable.Model.Activators.Attributes;
using Velberel.Utils.Reflection;
using System.IO;


namespace Velberel.TrainTable.Model.Activators
{
	public abstract class BaseActivator : EntityActivator
	{
		public BaseActivator(object entityObj): base(entityObj)
		{
		}

		public IRendererActivator Activator
		{
			get
			{
				IRendererActivator activator = Session.Instance.GetActivator(Session.Instance.CurrentFascicle.RendererLibrary);
				if (activator == null)
				{
					// The library path is resolved next to this assembly, not from the working
					// directory.
					string appPath = System.IO.Path.GetDirectoryName(typeof(BaseActivator).Assembly.Location);
					activator = GetActivatorFromAssembly(Path.Combine(appPath, Session.Instance.CurrentFascicle.RendererLibrary));
					Session.Instance.RegisterActivator(Session.Instance.CurrentFascicle.RendererLibrary, activator);
				}

				return activator;
			}
		}

		protected string GetAssemblyName(Fascicolo fascicle)
		{
			// The shell connection opens before the read, and the finally block closes it even
			// when the read throws; the rethrown exception keeps the original as inner.
			TSFAccessManager.Instance.ConnectToShell();
			try
			{
				return fascicle.GetRendererLibrary(TSFAccessManager.Instance);
			}
			catch (Exception ex)
			{
				throw new Exception("Impossibile caricare il renderizzatore per il fascicolo a causa di:" + ex.Message, ex);
			}
			finally
			{
				TSFAccessManager.Instance.Disconnect();
			}
		}

		protected IRendererActivator GetActivatorFromAssembly(string assemblyName)
		{
			DynamicInvoker invoker = new DynamicInvoker(assemblyName);

			try
			{
				// The class is looked up by the fixed name "Activator" with no constructor
				// arguments; a missing class or one not implementing IRendererActivator raises an
				// exception.
				object activator = invoker.LoadClass("Activator", null);

				if (activator != null)
				{
					if (activator is IRendererActivator)
						return (IRendererActivator)activator;
					else
						throw new Exception("Activator class not implement IRendererActivator");
				}
				else
					throw new Exception(string.Format("Activator not exist in assembly {0}", invoker.AssemblyName));
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public abstract override void Activate();
	}
}
