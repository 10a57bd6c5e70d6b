/*
 * Declares the contract for editorial page rendering: calling a renderer dynamically with an
 * argument array, running renderers before and after the table, clearing the renderer list, and
 * resolving renderer types or render delegates from template sections and entities.
 */
using System;
using Velberel.TrainTable.Model;
using RendererLib.Renderers.Delegate;
using RendererLib.Renderers.Interfaces;
using RendererLib.Renderers.Utils;
using RendererLib.Template;
using ReportFramework.Engine;
using ReportFramework.Engine.Abstraction;

[assembly: CLSCompliant(false)]

namespace RendererLib.Renderers
{
    using System.Drawing.Imaging;

    public interface IEditorialPagesRenderer
    {
        void CallDynamicRenderer(EditorialPageInfo pageInfo, object[] parameters);

        void ExecuteAfterTableRenderers();

        void ExecuteBeforeTableRenderers();

        void ClearRendererList();

        Type GetRendererTypeByTemplateSection(string section);

        PageWithParamsRendererDelegate GetRenderWithParamsDelegateFromEntity(Entity entity);

        PageRendererDelegate GetRenderDelegateFromEntity(Entity entity);
    }
}
