/*
 * Builds the header strip for a group of train columns: each column's header is rendered at its
 * column width, and all headers share one height, by default the tallest one. trainTimeCols and
 * trainTables are parallel arrays, so index i of one pairs with index i of the other, and
 * trainTables needs at least as many entries.
 */
using System.Drawing;
using Velberel.TrainTable.Model;
using RendererLib.Renderers;
using RendererLib.Renderers.Interfaces;
using RendererLib.Utils;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;

namespace FascicleRenderer.Renderers.Train
{
    public class TrainGroupHeaderRenderer : AbstractRenderer<FascicleRenderer>, ITrainGroupHeaderRenderer, IGroupableRenderer
    {
        #region FIELDS
        private AbstractGroup[] trainTimeCols;
        private TrenoQuadro[] trainTables;
        #endregion

        #region COSTRUTTORE

        public TrainGroupHeaderRenderer(FascicleRenderer fascicleRenderer, TrenoQuadro[] trainTables, AbstractGroup[] trainTimeCols) : base(fascicleRenderer)
        {
            this.trainTimeCols = trainTimeCols;
            this.trainTables = trainTables;
        }
        #endregion

        #region DISTRUTTORE

        ~TrainGroupHeaderRenderer()
        {
            this.trainTimeCols = null;
            this.trainTables = null;
        }
        #endregion

        #region METODI PUBBLICI

        /// <summary>
        /// Returns the tallest header computed at each column's width, or 0 when there are no
        /// columns.
        /// </summary>
        public virtual float CalculateMaxHeight()
        {
            float maxHeight = 0;
            for (int i = 0; i < trainTimeCols.Length; i++)
            {
                AbstractGroup group = trainTimeCols[i];
                TrenoQuadro trainItem = trainTables[i];
                //Calcolo dell'Header
                SizeF headSize = TrainHeaderRenderer.CalculateSize(FascicleRenderer.CurrentTable, trainItem, group.Width);
                if (maxHeight < headSize.Height) maxHeight = headSize.Height;
            }
            return maxHeight;
        }

        public virtual void Render()
        {
            Render(CalculateMaxHeight());
        }

        /// <summary>
        /// Places headers left to right with no gap, each sized to its column width and maxHeight,
        /// and sets this renderer's size to the total width. Example: widths 40 and 60 give columns
        /// at x 0 and 40 and a size of 100 by maxHeight.
        /// </summary>
        public virtual void Render(float maxHeight)
        {
            float actLeft = 0;
            for (int i = 0; i < trainTimeCols.Length; i++)
            {
                AbstractGroup group = trainTimeCols[i];
                TrenoQuadro trainItem = trainTables[i];
                // The cast throws InvalidCastException if the factory returns a different renderer
                // type.
                TrainHeaderColumnRenderer timeColRend = (TrainHeaderColumnRenderer)FascicleRenderer.CreateTrainHeaderColumnRenderer(trainItem);

                timeColRend.Render(group.Width, maxHeight);

                //Header
                AbstractGroup colGroup = timeColRend.MakeGroup();
                colGroup.Size = new SizeF(group.Width, maxHeight);
                colGroup.Location = new PointF(actLeft, 0);
                AddComponent(colGroup);
                actLeft += colGroup.Width;
            }
            this.Size = new SizeF(actLeft, maxHeight);
        }

        #endregion

        #region IMPLEMENTAZIONE IGroupableRenderer

        /// <summary>
        /// This explicit implementation forwards to the inherited MakeGroup.
        /// </summary>
        AbstractGroup IGroupableRenderer.MakeGroup()
        {
            return this.MakeGroup();
        }

        #endregion
    }
}
