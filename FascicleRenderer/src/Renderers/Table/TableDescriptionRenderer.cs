namespace FascicleRenderer.Renderers.Table
{
    using System.Drawing;
    using ReportFramework.Engine.Abstraction.Layouts;
    using Velberel.TrainTable.Model;
    using ReportFramework.Engine.Abstraction;
    using RendererLib.Renderers;
    using RendererLib.Renderers.Interfaces;
    using RendererLib.Renderers.Utils;

    /// <summary>
    /// Descrizione del renderer per la descrizione del quadro
    /// </summary>
    public class TableDescriptionRenderer : AbstractRenderer<FascicleRenderer>, ITableDescriptionRenderer, IGroupableRenderer
    {
        /// <summary>
        /// Quadro
        /// </summary>
        protected Quadro _table;

        public TableDescriptionRenderer(FascicleRenderer fascicleRenderer, Quadro table)
            : base(fascicleRenderer)
        {
            _table = table;
        }

        ~TableDescriptionRenderer()
        {
            this._table = null;
        }

        /// <summary>
        /// Renderizza la descrizione del quadro su un rettangolo
        /// </summary>
        /// <param name="box">rettangolo di analisi</param>
        public virtual void Render(RectangleF box)
        {
            AbstractGroup table = RenderTableDescription(box);
            AbstractComponent title = RenderTitleBand(box);

            AddComponent(title);
            AddComponents(table.Items);

            Size = new SizeF(table.Width, table.Height);
        }

        /// <summary>
        /// Renderizza la descrizione del quadro su un rettangolo
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public virtual void Render(float x, float y, float width, float height)
        {
            this.Render(new RectangleF(x, y, width, height));
        }

        /// <summary>
        /// Renderizza la descrizione del quadro
        /// </summary>
        protected virtual AbstractGroup RenderTableDescription(RectangleF box)
        {
            return RenderTextUtils.SplitInLabels(_table.PrintName, _table.TitleFont, _table.TitleColor, box.Width, box.X, box.Y);
        }

        /// <summary>
        /// Renderiza la descrizione del quadro
        /// </summary>
        protected virtual AbstractComponent RenderTitleBand(RectangleF box)
        {
            return null;
        }

        #region IGroupableRenderer Members

        AbstractGroup IGroupableRenderer.MakeGroup()
        {
            return base.MakeGroup();
        }

        #endregion
    }
}
