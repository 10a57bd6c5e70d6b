/*
 * Looks up template paths by fascicle type, optionally for the left side, and template objects for
 * an editorial page and type.
 */
using System.Collections.Generic;
using Velberel.TrainTable.Model;

namespace RendererLib.Template
{
    public interface IFascicleTemplates
    {
        string GetTemplatePathByFascicleType(string type);

        string GetTemplatePathByFascicleType(string type, bool isLeft);

        List<TemplateObject> GetTemplateByEditorialPageInfo(EditorialPageInfo pageInfo, string type);
    }
}
