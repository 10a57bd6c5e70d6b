/*
 * Paints the row background of a table body: one rectangle per locality in alternating colors,
 * plus a full-width line under each locality flagged as a separator. Every row has the height of
 * one line in the first locality's font. Rows and lines are shifted down by the heights of the
 * company and origin rows when both the table and the fascicle show them. Render adds only the
 * items of the two groups and then takes the size it is given, not the height actually drawn.
 */
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Layouts;
using Velberel.TrainTable.Model;
using RendererLib.Renderers;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Utils;
using System.Drawing;
using ReportFramework.Utils;
using RendererLib.Renderers.Interfaces;

namespace FascicleRenderer.Renderers.Table
{
    public class TableBackgroundRenderer : AbstractRenderer<FascicleRenderer>, ITableBackgroundRenderer
    {
        /// <summary>
        /// Source of the locality list, row colors and fonts; set once by the constructor.
        /// </summary>
        protected Quadro table;

        public TableBackgroundRenderer(FascicleRenderer fascicleRenderer, Quadro table) : base(fascicleRenderer)
        {
            this.table = table;
        }

        ~TableBackgroundRenderer()
        {
            table = null;
        }

        public virtual void Render(float width, float height)
        {
            float rowHeight = CalculateRowHeight(); //altezzza di ogni riga
            
            // The offsets add up; e.g. a company row of 0.5 and an origin row of 0.4 make the
            // first row start at y 0.9.
            float locRowOffset = CalculateCompanyRowOffset();
            locRowOffset += CalculateOriginRowOffset();

            AbstractGroup rows = RenderRows(width, rowHeight, locRowOffset);
            AbstractGroup separators = RenderSeparators(width, rowHeight, locRowOffset);

            this.AddComponents(rows.Items);
            this.AddComponents(separators.Items);

            this.Size = new SizeF(width, height);
        }

        protected virtual AbstractGroup RenderSeparators(float width, float rowHeight, float yOffset)
        {
            AbstractGroup group = new AbstractGroup();

            Parallel<TrenoLocalita> parallel = new Parallel<TrenoLocalita>(false);
            parallel.ForeachWidthIndex(table.Localities, (index, locality) =>
            {
                if (locality.Separator)
                {
                    AbstractLine separatorLine = new AbstractLine();
                    // The line lies on the bottom edge of its row; e.g. index 2, rowHeight 0.5 and
                    // offset 0.9 give y 0.9 + 3 × 0.5 = 2.4.
                    separatorLine.Location = new PointF(0, yOffset + (index + 1) * rowHeight);
                    separatorLine.Height = 0.1f;
                    separatorLine.Width = width;

                    group.Add(separatorLine);
                }
            });
            
            return group;
        }

        protected virtual AbstractGroup RenderRows(float width, float height, float yOffset)
        {
            AbstractGroup group = new AbstractGroup();
            float fullHeight = 0;

            Parallel<TrenoLocalita> parallel = new Parallel<TrenoLocalita>(false);
            parallel.ForeachWidthIndex(table.Localities, (index, locality) =>
            {
                AbstractRectangle rect = new AbstractRectangle();
                // Index 0 counts as even, so the first row uses EvenRowColor.
                rect.BackColor = index % 2 != 0 ? table.OddRowColor : table.EvenRowColor;
                rect.Location = new PointF(0, yOffset + index * height);
                rect.Size = new SizeF(width, height);
                // The border is made invisible and zero-sized so only the fill shows and adjacent
                // rows meet without lines.
                rect.Border.Color = Color.Transparent;
                rect.Border.Size = 0f;

                group.Add(rect);
                fullHeight += height;
            });
            
            // The height is the row count times the row height; Render uses only the items, so
            // this size is informational.
            group.Size = new SizeF(width, fullHeight);
            return group;
        }
        
        protected virtual float CalculateOriginRowOffset()
        {
            float h = 0;
            if (table.ShowOrigin && FascicleRenderer.Fascicolo.ShowOrigin)
                h += TextUtils.MeasureStringHeight(table.OriginFont, "M");
            return h;
        }

        protected virtual float CalculateCompanyRowOffset()
        {
            float offset = 0;
            if (table.ShowCompany && FascicleRenderer.Fascicolo.ShowCompany)
                offset += TextUtils.MeasureStringHeight(table.CompanyFont, "M");
            return offset;
        }

        protected virtual float CalculateRowHeight()
        {
            // Reads Localities[0], so the table must have at least one locality.
            float rowHeight = TextUtils.MeasureStringHeight(table.Localities[0].LocalityFont);
            return rowHeight;
        }
    }
}
