/*
 * Builds the locality column of a timetable table as layout components: one header row, an origin
 * row, a cell per locality, a destination row, a border and optional direction arrows. Render
 * first measures the column: the km width, the widest locality and the summed heights. It then
 * widens the column when a reversed table shares it and applies the fixed-size setting. The
 * placement helpers then stack the rows top to bottom, each starting where the previous one ended.
 * The measuring steps pass widths to each other through ref parameters, so their call order in
 * Render matters. Finally the parts are added to the renderer and Size is set to the column's
 * width and total height.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Utils;
using Velberel.TrainTable.Model;
using RendererLib.Warnings;
using RendererLib.Renderers;
using RendererLib.Renderers.Interfaces;

namespace FascicleRenderer.Renderers.Locality
{
    public class LocalityColumnRenderer : AbstractRenderer<global::FascicleRenderer.FascicleRenderer>, ILocalityColumnRenderer, IGroupableRenderer
    {
        /// <summary>
        /// Names given to the components this renderer produces.
        /// </summary>
        public const string COMPANY_COMPONENT_NAME = "Company";
        public const string ORIGIN_COMPONENT_NAME = "Origin";
        public const string ORIGIN_KM_COMPONENT_NAME = "OriginKm";
        public const string ORIGIN_KMLINE_COMPONENT_NAME = "OriginKmLine";
        public const string DESTINATION_COMPONENT_NAME = "Destination";
        public const string DESTINATION_KMLINE_COMPONENT_NAME = "DestinationKmLine";
        public const string LOCALITY_COMPONENT_NAME = "Locality";
        public const string LOCALITY_BORDER_COMPONENT_NAME = "BorderLocalityColumn";
        /// <summary>
        /// Header captions written in the origin and destination rows; KM_CAPTION heads the km area
        /// and sets its minimum width.
        /// </summary>
        public const string DESTINATION_CAPTION = "Destinazione";
        public const string ORIGIN_CAPTION = "Provenienza";
        public const string KM_CAPTION = "Km";

        public const float LOCALITY_COLUMN_WIDTH = 31;
        public const float LOCALITY_COLUMN_WIDTH_COMPRESSED = 36;

        /// <summary>
        /// The list passed to the constructor, kept as is; measuring reads its first entry, so it
        /// must not be empty.
        /// </summary>
        protected List<TrenoLocalita> localities;

        public LocalityColumnRenderer(global::FascicleRenderer.FascicleRenderer fascicleRenderer, List<TrenoLocalita> localities)
            : base(fascicleRenderer)
        {
            this.localities = localities;
        }

        ~LocalityColumnRenderer()
        {
            localities = null;
        }

        /// <summary>
        /// Renders a column for a single table, with no reversed partner.
        /// </summary>
        public virtual void Render(Quadro table)
        {
            Render(table, null);
        }

        /// <summary>
        /// The column is measured before anything is placed. Running km width and locality width
        /// are threaded through the steps below, and panelStarty tracks the y at which the next row
        /// starts.
        /// </summary>
        public virtual void Render(Quadro table, Quadro reversedTable)
        {
            float columnWidth = LOCALITY_COLUMN_WIDTH;
            float height = 0;
            float kmWidth = 0;
            float reversedKmWidth = 0;
            float localitiesHeight = 0;
            float localitiesWidth = 0;
            float panelStarty = 0;

            // Starts from the width of the "Km" caption; the locality measurement below can only
            // widen it.
            kmWidth = CalculateKmWidth(table);

            SizeF localitySize = CalculateLocalityColumnSize(table, ref kmWidth);

            localitiesHeight = localitySize.Height;
            localitiesWidth = localitySize.Width;

            // With a reversed table and km shown, this moves the km width into the locality width
            // and sets kmWidth to 0.
            reversedKmWidth = CalculateReversedKmWidth(table, reversedTable, ref localitiesWidth, ref kmWidth);

            List<TrenoLocalita> reversedLocalities = ExtractReversedLocalities(table, reversedTable);

            // Adds no width when there is no reversed table, because the extracted list is then
            // null.
            localitiesWidth += AddReversedLocalitiesSpace(reversedLocalities);

            // After this call columnWidth is the final column width, and localitiesWidth is
            // whatever is left of it after kmWidth.
            CalculateColumnWidth(reversedTable, kmWidth, ref columnWidth, ref localitiesWidth);

            #region renders
            AbstractGroup companyCell = RenderCompanyCell(table, reversedTable, columnWidth, kmWidth, panelStarty);
            panelStarty += companyCell.Height;
            height += companyCell.Height;

            AbstractGroup originCell = RenderOriginCell(table, reversedTable, columnWidth, kmWidth, panelStarty);
            panelStarty += originCell.Height;
            height += originCell.Height;

            // Localities start just below the origin row. Their height comes from the measurement,
            // not from the rendered cells.
            AbstractGroup localitiesGroup = RenderLocalityCells(table, reversedLocalities, localitiesHeight, localitiesWidth,
                columnWidth, kmWidth, reversedKmWidth, panelStarty);

            height += localitiesGroup.Height;

            // The destination row is placed after the measured locality height, not after the
            // localities group's own Height.
            AbstractGroup destinationCell = RenderDestinationCell(table, reversedTable, height, columnWidth, kmWidth, panelStarty + localitiesHeight);
            height += destinationCell.Height;

            AbstractComponent overLocalitiesBorder = RenderColumnBorder(localitiesHeight, columnWidth, panelStarty);
            AbstractGroup groupReversedArrows = RenderReversedTableArrows(reversedTable, localitiesHeight, columnWidth, kmWidth, panelStarty);
            #endregion

            // The company cell is added as one group, while the other rows contribute their
            // individual items.
            AddComponents(companyCell);
            AddComponents(originCell.Items);
            AddComponents(localitiesGroup.Items);
            AddComponents(destinationCell.Items);
            AddComponent(overLocalitiesBorder);
            AddComponents(groupReversedArrows.Items);
            // Height is the sum of the company, origin, locality and destination heights; the
            // border and arrows add none.
            Size = new SizeF(columnWidth, height);
        }

        public List<TrenoLocalita> Localities
        {
            get { return localities; }
        }

        /// <summary>
        /// Returns null without a reversed table. Otherwise it returns the reversed table's
        /// locality list, reversed in place when its first name differs from the first name in
        /// table.Localities. The list is then read index by index against this renderer's
        /// localities in RenderLocalityCells. Both lists must have a first entry, and the reversed
        /// list needs at least as many entries as localities.
        /// </summary>
        protected virtual List<TrenoLocalita> ExtractReversedLocalities(Quadro table, Quadro reversedTable)
        {
            List<TrenoLocalita> reversedLocalities = null;
            if (reversedTable!=null)
            {
                reversedLocalities = reversedTable.Localities;
                
                if (reversedLocalities[0].Name != table.Localities[0].Name)
                {
                    reversedLocalities.Reverse();
                }
            }
            return reversedLocalities;
        }

        /// <summary>
        /// Extra width for a reversed table: 2 plus the width of "M" in the first reversed
        /// locality's font.
        /// </summary>
        protected virtual float AddReversedLocalitiesSpace(List<TrenoLocalita> reversedLocalities)
        {
            if (reversedLocalities != null)
            {
                return 2 + TextUtils.MeasureStringWidth(reversedLocalities[0].LocalityFont, "M");
            }
            return 0;
        }

        /// <summary>
        /// In the free mode the column is the km width plus the content width, e.g. 6 + 20 = 26. In
        /// FIXED mode the configured size replaces this, or the compressed size when there is a
        /// reversed table. maxWidth is then recomputed as the column minus the km width, e.g. 31 -
        /// 6 = 25, so the localities fill the fixed column.
        /// </summary>
        protected virtual void CalculateColumnWidth(Quadro reversedTable, float maxKmWidth, ref float columnWidth, ref float maxWidth)
        {
            columnWidth = maxKmWidth + maxWidth;
            if (FascicleRenderer.Fascicolo.LocalityColumnSizeMode == LocalityColumnSizeMode.FIXED)
            {
                columnWidth = FascicleRenderer.Fascicolo.LocalityColumnSize;
                if (reversedTable != null)
                {
                    columnWidth = FascicleRenderer.Fascicolo.LocalityCompressedColumnSize;
                }
            }

            maxWidth = columnWidth - maxKmWidth;
        }

        /// <summary>
        /// Zero when the table hides km, so no km area is reserved.
        /// </summary>
        protected virtual float CalculateKmWidth(Quadro table)
        {
            if (table.ShowKm)
            {
                return TextUtils.MeasureStringWidth(table.KmFont, KM_CAPTION);
            }
            return 0;
        }

        /// <summary>
        /// Applies only when km is shown and a reversed table exists. Then maxWidth grows by twice
        /// the km width and the shared km column shrinks to 0. For example, kmWidth 6 and maxWidth
        /// 20 become kmWidth 0, maxWidth 32, and 6 is returned as the reversed km width.
        /// </summary>
        protected virtual float CalculateReversedKmWidth(Quadro table, Quadro reversedTable, ref float maxWidth, ref float kmWidth)
        {
            float reversedKmWidth = 0;
            if (table.ShowKm && reversedTable != null)
            {
                reversedKmWidth = kmWidth;
                maxWidth += reversedKmWidth * 2;
                kmWidth = 0;
            }
            return reversedKmWidth;
        }

        /// <summary>
        /// Width is the widest locality cell and height is the sum of all cell heights. maxKmWidth
        /// only grows, up to the widest km text when km is shown. The origin/destination size of
        /// the first locality can raise the width further.
        /// </summary>
        protected virtual SizeF CalculateLocalityColumnSize(Quadro table, ref float maxKmWidth)
        {
            float height = 0, maxWidth = 0;
            SizeF destinationOriginSize = LocalityRenderer.CalculateDestinazioneProvenienza(this.localities[0]);
            foreach (TrenoLocalita loc in this.localities)
            {
                SizeF size = LocalityRenderer.CalculateSize(this.FascicleRenderer.Fascicolo, loc);
                if (maxWidth < size.Width)
                {
                    maxWidth = size.Width;
                }
                height += size.Height;

                if (table.ShowKm)
                {
                    float kmWidth = TextUtils.MeasureString(loc.KmFont, loc.Km).Width;
                    if (maxKmWidth < kmWidth)
                    {
                        maxKmWidth = kmWidth;
                    }
                }
                // The check uses the running maximum km width, so an early locality is tested
                // against the km widths seen so far, not the final one. A warning is added for
                // each locality that does not fit, and rendering continues.
                if (FascicleRenderer.Fascicolo.LocalityColumnSizeMode == LocalityColumnSizeMode.FIXED &&
                    (size.Width + maxKmWidth) > FascicleRenderer.Fascicolo.LocalityColumnSize)
                {
                    FascicleRenderer.WarningManager.AddWarning(RenderWarningType.TEXT_OUT_OF_BOUNDS, FascicleRenderer, string.Format("località {0} oltre la dimensione massima della spallina", loc.Name));
                }
            }
            // A warning is raised here only when the origin/destination size, rather than a
            // locality, sets the width.
            if (maxWidth < destinationOriginSize.Width)
            {
                maxWidth = destinationOriginSize.Width;
                if (FascicleRenderer.Fascicolo.LocalityColumnSizeMode == LocalityColumnSizeMode.FIXED &&
                    (maxWidth + maxKmWidth) > FascicleRenderer.Fascicolo.LocalityColumnSize)
                {
                    FascicleRenderer.WarningManager.AddWarning(RenderWarningType.TEXT_OUT_OF_BOUNDS, FascicleRenderer, string.Format("Colonna località  oltre la dimensione massima della spallina", ""));
                }
            }
            return new SizeF(maxWidth, height);
        }

        /// <summary>
        /// A 0.1-wide vertical line whose right edge sits on cellWidth, which marks the right
        /// border of the km area for cellHeight units starting at startY.
        /// </summary>
        protected virtual AbstractLine RenderKmLine(float cellWidth, float cellHeight, float startY)
        {
            AbstractLine kmLineEnvelope = new AbstractLine(AbstractLine.Orientation.VERTICAL);
            kmLineEnvelope.Location = new PointF(cellWidth - 0.1f, startY);
            kmLineEnvelope.Height = cellHeight;
            kmLineEnvelope.Width = 0.1f;
            kmLineEnvelope.Name = ORIGIN_KMLINE_COMPONENT_NAME;
            return kmLineEnvelope;
        }

        /// <summary>
        /// Positioned from the label's width after its font is set, so its right edge sits on
        /// cellWidth.
        /// </summary>
        protected virtual AbstractLabel RenderKmLabel(Quadro table, float cellWidth, float startY)
        {
            AbstractLabel kmLabel = new AbstractLabel(KM_CAPTION);
            kmLabel.FontStyle = new FontStyleInfo(table.KmFont);
            kmLabel.FontStyle.ForegroundColor = table.KmFontColor;
            kmLabel.Location = new PointF(cellWidth - kmLabel.Width, startY);
            kmLabel.Name = ORIGIN_KM_COMPONENT_NAME;
            return kmLabel;
        }

        /// <summary>
        /// The visible variant holds only blank text: one label, or two labels with a reversed
        /// table, giving a row with the company font's height. When either setting hides the
        /// company, the empty group is still returned and sized to columnWidth.
        /// </summary>
        protected virtual AbstractGroup RenderCompanyCell(Quadro table, Quadro reversedTable, float columnWidth, float kmWidth, float startY)
        {
            AbstractGroup companyLabels = new AbstractGroup();
            if (table.ShowCompany && FascicleRenderer.Fascicolo.ShowCompany)
            {
                if (reversedTable == null)
                {
                    companyLabels = RenderLocalityGroup(columnWidth, table.CompanyFont, table.CompanyFontColor, " ");
                }
                else
                {
                    companyLabels = RenderLocalityGroup(columnWidth, table.CompanyFont, table.CompanyFontColor, " ",
                        table.CompanyFont, table.CompanyFontColor, " ");
                }
            }
            companyLabels.Size = new SizeF(columnWidth, companyLabels.Height);
            companyLabels.Name = COMPANY_COMPONENT_NAME;

            return companyLabels;
        }

        /// <summary>
        /// Right-aligns one label within maxWidth, over an envelope rectangle as wide as maxWidth
        /// and as tall as the label. The group takes the same size.
        /// </summary>
        protected virtual AbstractGroup RenderLocalityGroup(float maxWidth, System.Drawing.Font font, System.Drawing.Color color, string locality)
        {
            AbstractGroup localityGroup = new AbstractGroup();

            AbstractLabel localityLabel = new AbstractLabel(locality);
            localityLabel.FontStyle = new FontStyleInfo(font);
            localityLabel.FontStyle.ForegroundColor = color;
            localityLabel.Location = new PointF(maxWidth - localityLabel.Width, 0);

            localityGroup.Add(localityLabel);

            AbstractRectangle localityEnvelope = new AbstractRectangle();
            localityEnvelope.Size = new SizeF(maxWidth, localityLabel.Height);
            localityEnvelope.Location = new PointF(0, 0);
            localityGroup.Add(localityEnvelope);
            localityGroup.Size = new SizeF(maxWidth, localityLabel.Height);

            return localityGroup;
        }

        /// <summary>
        /// Places the left label at x = 0 and right-aligns the right label. The envelope and group
        /// height come from the right label only.
        /// </summary>
        protected virtual AbstractGroup RenderLocalityGroup(float maxWidth, System.Drawing.Font lFont, System.Drawing.Color lColor, string left,
            System.Drawing.Font rFont, System.Drawing.Color rColor, string right)
        {
            AbstractGroup localityGroup = new AbstractGroup();

            AbstractLabel leftLabel = new AbstractLabel(left);
            leftLabel.FontStyle = new FontStyleInfo(lFont);
            leftLabel.FontStyle.ForegroundColor = lColor;
            leftLabel.Location = new PointF(0, 0);
            localityGroup.Add(leftLabel);

            AbstractLabel rightLabel = new AbstractLabel(right);
            rightLabel.FontStyle = new FontStyleInfo(rFont);
            rightLabel.FontStyle.ForegroundColor = rColor;
            rightLabel.Location = new PointF(maxWidth - rightLabel.Width, 0);
            localityGroup.Add(rightLabel);

            AbstractRectangle localityEnvelope = new AbstractRectangle();
            localityEnvelope.Size = new SizeF(maxWidth, rightLabel.Height);
            localityEnvelope.Location = new PointF(0, 0);
            localityGroup.Add(localityEnvelope);
            localityGroup.Size = new SizeF(maxWidth, rightLabel.Height);

            return localityGroup;
        }

        /// <summary>
        /// The row exists only when both the table and the fascicle show the origin; otherwise it
        /// has zero height. With a reversed table the row holds the origin caption on the left and
        /// the destination caption on the right.
        /// </summary>
        protected virtual AbstractGroup RenderOriginCell(Quadro table, Quadro reversedTable, float columnWidth, float kmWidth, float startY)
        {
            AbstractGroup originGroup = new AbstractGroup();
            float height = 0;
            if (table.ShowOrigin && FascicleRenderer.Fascicolo.ShowOrigin)
            {
                float cellHeight = 0;
                if (reversedTable == null)
                {
                    AbstractGroup originLabelGroup = RenderLocalityGroup(columnWidth, table.OriginFont, table.OriginFontColor, ORIGIN_CAPTION);
                    originLabelGroup.Location = new PointF(0, startY);
                    originLabelGroup.Name = ORIGIN_COMPONENT_NAME;

                    height += originLabelGroup.Height;
                    cellHeight = originLabelGroup.Height;
                    originGroup.Add(originLabelGroup);
                }
                else
                {
                    AbstractGroup originLabelGroup = RenderLocalityGroup(columnWidth, table.OriginFont, table.OriginFontColor, ORIGIN_CAPTION,
                        table.DestinationFont, table.DestinationFontColor, DESTINATION_CAPTION);
                    originLabelGroup.Location = new PointF(0, startY);
                    originLabelGroup.Name = ORIGIN_COMPONENT_NAME;

                    height += originLabelGroup.Height;
                    cellHeight = originLabelGroup.Height;
                    originGroup.Add(originLabelGroup);
                }
                // The km caption and its divider are drawn here only without a reversed table,
                // because with one the km width has already been folded into the locality width.
                if (table.ShowKm && reversedTable == null)
                {
                    AbstractLabel kmLabel = RenderKmLabel(table, kmWidth, startY);
                    originGroup.Add(kmLabel);

                    AbstractLine kmLine = RenderKmLine(kmWidth, cellHeight, startY);
                    originGroup.Add(kmLine);
                }
            }
            originGroup.Size = new SizeF(columnWidth, height);
            return originGroup;
        }

        /// <summary>
        /// The row has zero height unless both the table and the fascicle show the destination.
        /// With a reversed table it keeps its height but holds an empty caption, since the origin
        /// row already shows the destination caption.
        /// </summary>
        protected virtual AbstractGroup RenderDestinationCell(Quadro table, Quadro reversedTable, float columnHeight,
            float columnWidth, float kmWidth, float startY)
        {
            AbstractGroup destinationGroup = new AbstractGroup();
            float height = 0;
            if (table.ShowDestination && FascicleRenderer.Fascicolo.ShowDestination)
            {
                string destinationCaption = reversedTable == null ? DESTINATION_CAPTION : string.Empty;
                AbstractGroup destinationLabel = RenderLocalityGroup(columnWidth, table.DestinationFont, table.DestinationFontColor, destinationCaption);

                destinationLabel.Location = new PointF(0, startY);
                destinationLabel.Name = DESTINATION_COMPONENT_NAME;
                destinationGroup.Add(destinationLabel);

                // This divider matches RenderKmLine: 0.1 wide, with its right edge at kmWidth,
                // spanning the row's height.
                if (table.ShowKm && reversedTable == null)
                {
                    AbstractLine destinationKmLine = new AbstractLine(AbstractLine.Orientation.VERTICAL);
                    destinationKmLine.Name = DESTINATION_KMLINE_COMPONENT_NAME;
                    destinationKmLine.Location = new PointF(kmWidth - 0.1f, startY);
                    destinationKmLine.Height = destinationLabel.Height;
                    destinationKmLine.Width = 0.1f;
                    destinationGroup.Add(destinationKmLine);
                }
                height += destinationLabel.Height;
            }
            destinationGroup.Size = new SizeF(columnWidth, height);
            return destinationGroup;
        }

        /// <summary>
        /// Renderizza la colonna delle località
        /// </summary>
        protected virtual AbstractGroup RenderLocalityCells(Quadro table, List<TrenoLocalita> reversedLocalities, float localitiesHeight,
            float localitiesWidth, float columnWidth, float kmWidth, float rKmWidth, float startY)
        {
            AbstractGroup group = new AbstractGroup();

            Parallel<TrenoLocalita> p = new Parallel<TrenoLocalita>(true);
            // Each locality gets its own renderer from the fascicle renderer, together with the
            // reversed locality at the same index when there is one. The reversed km width is
            // passed along so the cell can reserve room for it.
            p.ForeachWidthIndex(localities, delegate(int index, TrenoLocalita locality)
            {
                LocalityRenderer renderer = (LocalityRenderer)FascicleRenderer.CreateLocalityRenderer(locality);
                renderer.Render(table, kmWidth, localitiesWidth, reversedLocalities!=null ? reversedLocalities[index] : null, rKmWidth);
                AbstractGroup locGroup = renderer.MakeGroup();
                locGroup.Name = LOCALITY_COMPONENT_NAME;
                locGroup.Name = LOCALITY_COMPONENT_NAME + index;
                locGroup.Size = new SizeF(columnWidth, renderer.CellHeight);
                // The y position is the index times this cell's own height, e.g. startY 4,
                // CellHeight 3 and index 2 give y 10. It matches the summed height only when the
                // cells are equally tall.
                locGroup.Location = new PointF(0, startY + (index * renderer.CellHeight));
                group.Add(locGroup);
            }
            );
            
            // The group height is the measured total from CalculateLocalityColumnSize, not the sum
            // of the rendered cells.
            group.Size = new SizeF(columnWidth, localitiesHeight);
            return group;
        }

        /// <summary>
        /// A rectangle over the locality rows only, from startY down by localitiesHeight, added
        /// after the cells in Render.
        /// </summary>
        protected virtual AbstractComponent RenderColumnBorder(float localitiesHeight, float columnWidth, float startY)
        {
            AbstractRectangle overLocalitiesBorder = new AbstractRectangle();
            overLocalitiesBorder.Name = LOCALITY_BORDER_COMPONENT_NAME;
            overLocalitiesBorder.Size = new SizeF(columnWidth, localitiesHeight);
            overLocalitiesBorder.Location = new PointF(0, startY);
            return overLocalitiesBorder;
        }

        protected virtual AbstractGroup RenderReversedTableArrows(Quadro reversedTable, float localitiesHeight, 
            float columnWidth, float kmWidth, float startY)
        {
            AbstractGroup reversedArrowsGroup = new AbstractGroup();
            if (reversedTable != null && FascicleRenderer.Fascicolo.ShowDirection)
            {
                AbstractShape arrow1 = new AbstractShape(AbstractShape.ShapeType.ARROW_UP);
                arrow1.Location = new PointF(kmWidth + 0.1f, startY + localitiesHeight - 1.2f);
                arrow1.Size = new SizeF(1, 1);
                reversedArrowsGroup.Add(arrow1);

                AbstractLine line1 = new AbstractLine(AbstractLine.Orientation.VERTICAL);
                line1.Location = new PointF(kmWidth + 0.6f, startY + 0.2f);
                line1.Height = localitiesHeight - 1.2f;
                reversedArrowsGroup.Add(line1);

                AbstractShape arrow2 = new AbstractShape(AbstractShape.ShapeType.ARROW_LEFT);
                arrow2.Location = new PointF(columnWidth - 1.6f, startY + 0.2f);
                arrow2.Size = new SizeF(1, 1);
                reversedArrowsGroup.Add(arrow2);

                AbstractLine line2 = new AbstractLine(AbstractLine.Orientation.VERTICAL);
                line2.Location = new PointF(columnWidth - 1.1f, startY + 1.2f);
                line2.Height = localitiesHeight - 1.2f;
                reversedArrowsGroup.Add(line2);
            }
            return reversedArrowsGroup;
        }
        /// <summary>
        /// The explicit interface member forwards to the base MakeGroup.
        /// </summary>
        AbstractGroup IGroupableRenderer.MakeGroup()
        {
            return base.MakeGroup();
        }
    }
}
