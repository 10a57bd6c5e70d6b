/*
 * Base for editorial-page renderers bound to a fascicle renderer of type T. Subclasses fill two
 * lists of parameterless page delegates in InitializeRendererList; the caller runs them before and
 * after the main table through the two Execute methods. Subclasses also map page entities to
 * delegates, which CallDynamicRenderer invokes with extra parameters. The lists exist only when
 * the constructor is asked to initialize renderers; otherwise both stay null and the execute and
 * clear methods do nothing.
 */
using System;
using System.Collections.Generic;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using Velberel.TrainTable.Model;
using RendererLib.Renderers.Utils;
using System.Windows.Forms;
using RendererLib.Renderers.Delegate;

namespace RendererLib.Renderers {
    public abstract class BaseEditorialPagesRenderer<T> : IEditorialPagesRenderer where T : BaseFascicleRenderer {

        protected T fascicleRenderer;

        protected List<PageRendererDelegate> rendererBeforeTable;

        public List<PageRendererDelegate> RendererBeforeTable {
            get { return rendererBeforeTable; }
        }

        protected List<PageRendererDelegate> rendererAfterTable;

        public List<PageRendererDelegate> RendererAfterTable {
            get { return rendererAfterTable; }
        }

        public T FascicleRenderer {
            get { return fascicleRenderer; }
            set { fascicleRenderer = value; }
        }

        /// <summary>
        /// The lists are created before InitializeRendererList so the override can add to them;
        /// that virtual call runs during base construction, before any derived constructor body.
        /// </summary>
        public BaseEditorialPagesRenderer(bool initializeRenderers) {
            if (initializeRenderers) {
                rendererAfterTable = new List<PageRendererDelegate>();
                rendererBeforeTable = new List<PageRendererDelegate>();
                InitializeRendererList();
            }
        }

        public BaseEditorialPagesRenderer(T fascicleRenderer, bool initializeRenderers)
            : this(initializeRenderers) {
            // Assigned only after the chained constructor returns, so InitializeRendererList runs
            // while fascicleRenderer is still unset.
            this.fascicleRenderer = fascicleRenderer;
        }

        /// <summary>
        /// Any failure, from resolving the delegate or from inside it, is shown in an error message
        /// box and not propagated to the caller.
        /// </summary>
        public virtual void CallDynamicRenderer(EditorialPageInfo pageInfo, object[] parameters) {
            try {
                PageWithParamsRendererDelegate renderer = GetRenderWithParamsDelegateFromEntity(pageInfo);
                renderer.DynamicInvoke(pageInfo, parameters);
            } catch (Exception e) {
                // DynamicInvoke wraps delegate exceptions, so InnerException is preferred to show
                // the real message; the text also names the page info's runtime type.
                string message = string.Format("Errore in renderizzazione pagina ({0}) a causa di:\n{1}", pageInfo.GetType().ToString(), (e.InnerException ?? e).Message);
                MessageBox.Show(message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public virtual void ExecuteBeforeTableRenderers() {
            if (rendererBeforeTable != null) {
                foreach (PageRendererDelegate renderer in rendererBeforeTable) {
                    try {
                        renderer.DynamicInvoke();
                    }catch (Exception e) {
                        // DynamicInvoke wraps a delegate's exception in a
                        // TargetInvocationException; rethrowing InnerException hands the original
                        // to the caller and skips the remaining renderers.
                        throw e.InnerException;
                    }
                    
                }
            }
        }

        public virtual void ExecuteAfterTableRenderers() {
            if (rendererAfterTable != null) {
                foreach (PageRendererDelegate renderer in rendererAfterTable) {
                    try {
                        renderer.DynamicInvoke();
                    }catch (Exception e) {
                        // Same unwrapping as the before-table loop; a failure stops the remaining
                        // after-table renderers.
                        throw e.InnerException;
                    }
                }
            }
        }

        /// <summary>
        /// Empties the lists but keeps them, so delegates can be added again later; null lists are
        /// skipped.
        /// </summary>
        public virtual void ClearRendererList() {
            if (rendererAfterTable != null) {
                rendererAfterTable.Clear();
            }
            if (rendererBeforeTable != null) {
                rendererBeforeTable.Clear();
            }
        }

        protected abstract void InitializeRendererList();
        public abstract PageWithParamsRendererDelegate GetRenderWithParamsDelegateFromEntity(Entity entity);
        public abstract PageRendererDelegate GetRenderDelegateFromEntity(Entity entity);
        public abstract Type GetRendererTypeByTemplateSection(string section);
    }
}
