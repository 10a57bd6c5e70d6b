/*
 * Draws the header box above the locality column of a table: a full-size rectangle, an optional km
 * column with a vertical separator, the table's direction symbol and "Km" captions. Render builds
 * each part as its own group and copies only the group's items into this renderer, so group sizes
 * serve only as return values. The km cell's width is passed on so that the direction symbol
 * starts just right of the km column. In compressed mode the separator and the direction symbol
 * are left out, and the "Km" caption is drawn at both the left and right edges.
 */
using System.Drawing;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Utils;
using ReportFramework.Engine.Abstraction.Layouts;
using Velberel.TrainTable.Model;
using RendererLib.Renderers;
using RendererLib.Utils;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Utils;
using RendererLib.Renderers.Interfaces;

namespace FascicleRenderer.Renderers.Locality
{
    public class LocalityHeaderRenderer : AbstractRenderer<FascicleRenderer>, ILocalityHeaderRenderer
    {
        /// <summary>
        /// Source of fonts, colors, the locality list and the show flags; set once by the
        /// constructor.
        /// </summary>
        protected Quadro table;

        public LocalityHeaderRenderer(FascicleRenderer fascicleRenderer, Quadro table) : base(fascicleRenderer)
        {
            this.table = table;
        }

        ~LocalityHeaderRenderer()
        {
            this.table = null;
        }

        public virtual void Render(float width, float height, bool isCompressed)
        {
            AbstractComponent rectangle = RenderRectangle(width, height);

            AbstractGroup kmCell = RenderKmCell(height, isCompressed);
            // The km cell is built first because its width, which is 0 when km are hidden, sets
            // the x of the direction symbol.
            AbstractGroup headerContent = RenderHeaderContent(width, height, isCompressed, kmCell.Width);
            AbstractGroup kmCellContent = RenderKmCellContent(width, height, isCompressed);

            this.AddComponent(rectangle);
            this.AddComponents(kmCell.Items);
            this.AddComponents(headerContent.Items);
            this.AddComponents(kmCellContent.Items);

            // The size is always the requested one, whatever the parts actually cover.
            this.Size = new SizeF(width, height);
        }

        protected virtual AbstractGroup RenderHeaderContent(float width, float height, bool isCompressed, float kmWidth)
        {
            AbstractGroup headerContent = new AbstractGroup();

            // The symbol appears only outside compressed mode and only when the table defines one.
            if (!isCompressed && !table.TableDirectionSymbol.IsNull())
            {
                Simbolo directionSymbol = table.TableDirectionSymbol;

                AbstractLabel directionSymbolLabel = new AbstractLabel(directionSymbol.Symbol);
                directionSymbolLabel.Name = "DirectionSymbol";
                directionSymbolLabel.FontStyle = new FontStyleInfo(directionSymbol.Font);
                directionSymbolLabel.FontStyle.ForegroundColor = directionSymbol.FontColor;
                // It sits 0.1 right of the km column and 0.1 from the top; with km hidden, kmWidth
                // is 0 and the symbol starts at x 0.1.
                directionSymbolLabel.Location = new PointF(kmWidth + 0.1f, 0.1f);
                headerContent.Add(directionSymbolLabel);
            }

            headerContent.Size = new SizeF(width, height);
            return headerContent;
        }

        protected virtual AbstractGroup RenderKmCell(float height, bool isCompressed)
        {
            AbstractGroup kmCell = new AbstractGroup();
            // Stays 0 when ShowKm is false, so the header content then starts at the left edge.
            float maxKmWidth = 0;

            if (table.ShowKm)
            {
                // The width is the widest of the "Km" caption and every locality's km text, each
                // measured in its own font; e.g. a caption of 1.2 with values 0.9 and 1.5 gives
                // 1.5.
                maxKmWidth = TextUtils.MeasureStringWidth(table.KmFont, "Km");

                table.Localities.ForEach(locality =>
                    {
                        float localityKmWidth = TextUtils.MeasureString(locality.KmFont, locality.Km).Width;
                        if (maxKmWidth < localityKmWidth) maxKmWidth = localityKmWidth;
                    });

                if (!isCompressed)
                {
                    AbstractLine kmSeparator = new AbstractLine(AbstractLine.Orientation.Vertical);
                    // The 0.1-wide separator lies inside the cell, so its right side ends exactly
                    // at maxKmWidth.
                    kmSeparator.Location = new PointF(maxKmWidth - 0.1f, 0);
                    kmSeparator.Height = height;
                    kmSeparator.Width = 0.1f;

                    kmCell.Add(kmSeparator);
                }
            }

            kmCell.Size = new SizeF(maxKmWidth, height);
            return kmCell;
        }

        protected virtual AbstractGroup RenderKmCellContent(float width, float height, bool isCompressed)
        {
            AbstractGroup kmCellContent = new AbstractGroup();

            if (table.ShowKm)
            {
                // The caption is shown when compressed, or when the origin row is hidden by either
                // the table or the fascicle; otherwise this group stays empty.
                if (isCompressed || !table.ShowOrigin || !FascicleRenderer.Fascicolo.ShowOrigin)
                {
                    AbstractLabel kmLabel = new AbstractLabel("Km");
                    kmLabel.FontStyle = new FontStyleInfo(table.KmFont);
                    kmLabel.FontStyle.ForegroundColor = table.KmFontColor;
                    // It sits 0.1 above the bottom edge; when compressed it is inset 1 from the
                    // left to mirror the right-hand copy.
                    kmLabel.Location = new PointF(
                        isCompressed ? 1f : 0, 
                        height - kmLabel.Height - 0.1f);

                    kmCellContent.Add(kmLabel);

                    if (isCompressed)
                    {
                        // The clone keeps the font and Y, and the copy is moved so its right edge
                        // is 1 inside width; e.g. width 20 and a label width of 1.2 give x 17.8.
                        AbstractLabel kmLabelRight = (AbstractLabel)kmLabel.Clone();
                        kmLabelRight.Location = new PointF(
                            width - (kmLabelRight.Width + 1f),
                            kmLabelRight.Y);

                        kmCellContent.Add(kmLabelRight);
                    }
                }
            }

            kmCellContent.Size = new SizeF(width, height);
            return kmCellContent;
        }

        protected virtual AbstractComponent RenderRectangle(float width, float height)
        {
            AbstractRectangle rect = new AbstractRectangle();
            rect.Name = "LocalityHeaderRect";

            // Covers the whole header from its top-left corner.
            rect.Size = new SizeF(width, height);
            rect.Location = new PointF(0, 0);

            return rect;
        }
    }
}
