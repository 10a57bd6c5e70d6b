/*
 * Implements IRendererLauncher by creating this assembly's fascicle renderer, editorial pages
 * renderer and fascicle templates. Each Load method returns a new instance on every call, and
 * Browsable always reports true.
 */
using RendererLib.Renderers;
using FascicleRenderer;
using RendererLib.Template;
using RendererLib.Launcher;


namespace FascicleRenderer
{
    public class Launcher : IRendererLauncher
    {

        #region IRendererLauncher Members
        public bool Browsable
        {
            get { return true;  }
        }

        public BaseFascicleRenderer LoadFascicleRenderer()
        {
            return new FascicleRenderer();
        }

        public IEditorialPagesRenderer LoadEditorialPagesRenderer(bool initializeRenderers)
        {
            return new EditorialPagesRenderer(initializeRenderers);
        }

        public IEditorialPagesRenderer LoadEditorialPagesRenderer(object renderer, bool initializeRenderers)
        {
            // The renderer argument is cast to FascicleRenderer, so an object of any other type
            // throws InvalidCastException here.
            return new EditorialPagesRenderer((FascicleRenderer) renderer, initializeRenderers);
        }

        public IFascicleTemplates LoadFascicleTemplates()
        {
            return new FascicleTemplates();
        }
        #endregion
    }
}
