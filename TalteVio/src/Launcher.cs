/*
 * The renderer framework uses this entry point to obtain the JalteTix fascicle renderer, editorial
 * page renderer and fascicle templates. Each call creates a new instance, and the launcher reports
 * itself as browsable.
 */
using RendererLib.Renderers;
using RendererLib.Renderers.RTF;
using RendererLib.Launcher;
using RendererLib.Template;

namespace TalteVio
{
    public class Launcher : IRendererLauncher
    {
        public bool Browsable { get { return true; } }

        // Renderizzatori
        public BaseFascicleRenderer LoadFascicleRenderer() { return new JalteTixFascicleRenderer(); }
        public IEditorialPagesRenderer LoadEditorialPagesRenderer(bool initializeRenderers) { return new JalteTixEditorialPagesRenderer(initializeRenderers); }
        /// <summary>
        /// The object is cast to JalteTixFascicleRenderer, so any other type throws
        /// InvalidCastException.
        /// </summary>
        public IEditorialPagesRenderer LoadEditorialPagesRenderer(object renderer, bool initializeRenderers) { return new JalteTixEditorialPagesRenderer((JalteTixFascicleRenderer)renderer, initializeRenderers); }

        // Templates
        public IFascicleTemplates LoadFascicleTemplates() { return new TalteVio.FascicleTemplate.JalteTixFascicleTemplates(); }
    }
}
