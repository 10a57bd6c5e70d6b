/*
 * Points the template base class at a folder named after the module file name of the assembly that
 * contains this class.
 */
using RendererLib.Template;

namespace FascicleRenderer
{
    public class FascicleTemplates : BaseFascicleTemplates
    {
        public override string GetTemplateFolder()
        {
            return typeof(FascicleTemplates).Assembly.ManifestModule.Name;
        }
    }
}
