/*
 * Contract that a renderer assembly's launcher fulfils: a browsable flag plus factories for the
 * fascicle renderer, editorial pages renderer and fascicle templates.
 */
using RendererLib.Renderers;
using RendererLib.Template;

namespace RendererLib.Launcher {
    public interface IRendererLauncher {

        bool Browsable { get; }
        
        BaseFascicleRenderer LoadFascicleRenderer();
        IEditorialPagesRenderer LoadEditorialPagesRenderer(bool initializeRenderers);
        IEditorialPagesRenderer LoadEditorialPagesRenderer(object renderer, bool initializeRenderers);
        IFascicleTemplates LoadFascicleTemplates();
    }
}
