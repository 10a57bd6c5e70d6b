/*
 * Builds the locality column of a fascicle table as a vertical stack of components. The stack
 * holds an optional company band, an optional origin header, one cell per locality, an optional
 * destination footer, a border around the locality rows and, when a reversed table is paired with
 * it, direction arrows. Render first measures widths (the km strip, the locality labels, and extra
 * room for direction marks and reversed localities) and then settles the column width. It builds
 * the locality cells through per-locality renderers and places each band at a running Y offset
 * before adding them to this renderer. The final Size is the column width by the summed band
 * heights.
 */
using System.Drawing;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using Velberel.TrainTable.Model;
using RendererLib.Renderers.Interfaces;
using RendererLib.Warnings;
using System.Collections.Generic;
using RendererLib.Renderers;

namespace FascicleRenderer.Renderers.Locality
{
    /// <summary>
    /// Renders one table's locality column; an optional reversed table is drawn in the same column,
    /// pairing its localities with this table's rows by index.
    /// </summary>
    public class LocalityColumnRendererCD :
        AbstractRenderer<FascicleRenderer>,
        ILocalityColumnRenderer,
        IGroupableRenderer
    {
        #region Costanti
        public const string COMPANY_COMPONENT_NAME = "Company";
        public const string ORIGIN_COMPONENT_NAME = "Origin";
        public const string ORIGIN_KM_COMPONENT_NAME = "OriginKm";
        public const string ORIGIN_KMLINE_COMPONENT_NAME = "OriginKmLine";
        public const string DESTINATION_COMPONENT_NAME = "Destination";
        public const string DESTINATION_KMLINE_COMPONENT_NAME = "DestinationKmLine";
        public const string LOCALITY_COMPONENT_NAME = "Locality";
        public const string LOCALITY_BORDER_COMPONENT_NAME = "BorderLocalityColumn";
        public const string DESTINATION_CAPTION = "Destinazione";
        public const string ORIGIN_CAPTION = "Provenienza";
        public const string KM_CAPTION = "Km";

        /// <summary>
        /// Only the starting value of the column width in Render; CalculateColumnWidth always
        /// overwrites it.
        /// </summary>
        public const float LOCALITY_COLUMN_WIDTH = 31;
        public const float LOCALITY_COLUMN_WIDTH_COMPRESSED = 36;
        #endregion

        /// <summary>
        /// Localities drawn as rows; the first entry also sizes the origin/destination header, so
        /// an empty list throws when the column is measured.
        /// </summary>
        protected List<TrenoLocalita> localities;

        #region Constructor and Destructor

        public LocalityColumnRendererCD(FascicleRenderer fascicleRenderer, List<TrenoLocalita> localities)
            : base(fascicleRenderer)
        {
            this.localities = localities;
        }

        ~LocalityColumnRendererCD()
        {
            this.localities = null;
        }

        #endregion

        public virtual void Render(Quadro table)
        {
            // A table without a reversed counterpart, so every reversed-only width, band and arrow
            // is skipped.
            this.Render(table, null);
        }

        public virtual void Render(Quadro table, Quadro reversedTable)
        {
            float columnWidth = LOCALITY_COLUMN_WIDTH;

            float fullHeight = 0; //Dimensione finale del renderer
            float kmWidth = 0;

            float groupHeight = 0;
            float localityGroupHeight = 0;
            float localitiesWidth; //Locality's label width
            float companyOriginAndDestination = 0;
            #region Calcolo grandezze
            // The km strip starts at the width of the Km caption, or zero when km are hidden;
            // measuring the localities can widen it to the widest km value.
            kmWidth = CalculateKmWidth(table);
            SizeF localitySize = CalculateLocalityColumnSize(table, ref kmWidth);
            localityGroupHeight = localitySize.Height;
            // Example: labels at most 20 wide and an M of width 3 give 26 when the table shows
            // direction.
            localitiesWidth = localitySize.Width + (table.ShowDirection ? 2 * TextUtils.MeasureStringWidth(table.LocalityFont, "M") : 0); //Viene dato un extra per i segni grafici della direzione
            // With km shown and a reversed table, the km strip moves into the locality area:
            // kmWidth 4 and localitiesWidth 26 become 0 and 34, and 4 is kept as the reversed km
            // width passed to each cell.
            float kmReversedWidth = CalculateReversedKmWidth(table, reversedTable, ref localitiesWidth, ref kmWidth);

            // Reversed localities are aligned to this table's order, so row i of both lists is
            // drawn in the same cell.
            List<TrenoLocalita> reversedLocalities = ExtractReversedLocalities(table, reversedTable);
            localitiesWidth += AddReversedLocalitiesSpace(reversedLocalities);
            // Column width becomes km strip plus localities width, or the configured fixed size;
            // localitiesWidth is then what remains after the km strip, e.g. a fixed 31 with
            // kmWidth 5 leaves 26.
            CalculateColumnWidth(reversedTable, kmWidth, ref columnWidth, ref localitiesWidth);

            // Cells are built before layout because the locality group's height is the sum of
            // their heights.
            AbstractComponent[] localityCells = CreateLocalityCells(table, reversedLocalities, localityGroupHeight, localitiesWidth, columnWidth, kmWidth, kmReversedWidth);
            #endregion
            #region Render Components
            //Creo la componente di Company
            AbstractGroup company = RenderCompanyCell(table, reversedTable, columnWidth, kmWidth, companyOriginAndDestination);
            // companyOriginAndDestination is the running Y where the next band starts; groupHeight
            // accumulates the same heights plus the locality and destination bands for the final
            // size.
            companyOriginAndDestination += company.Height;
            groupHeight += company.Height;

            //Creo la località
            AbstractGroup originCell = RenderOriginCell(table, reversedTable, columnWidth, kmWidth, companyOriginAndDestination);
            companyOriginAndDestination += originCell.Height;
            groupHeight += originCell.Height;

            // The locality group starts right under the company and origin bands.
            AbstractComponent localityGroup = RenderLocalityCells(columnWidth, fullHeight, localityCells, companyOriginAndDestination);
            groupHeight += localityGroup.Height;
            //Creo la destinazione
            AbstractGroup destinationCell = RenderDestinationCell(table, reversedTable, groupHeight, columnWidth, kmWidth, companyOriginAndDestination + localityGroupHeight);
            groupHeight += destinationCell.Height;
            // The border spans only the locality rows, using the height measured in
            // CalculateLocalityColumnSize rather than the summed cell heights.
            AbstractComponent border = RenderColumnBorder(localityGroupHeight, columnWidth, companyOriginAndDestination);

            AbstractGroup reversedTableArrows = RenderReversedTableArrows(reversedTable, localityGroupHeight, columnWidth, kmWidth, companyOriginAndDestination);
            #endregion

            // Company is added as one group, while the origin, destination and arrow groups are
            // flattened: their children already carry positions offset by the start Y, and the
            // container groups are never given a location here.
            AddComponents(new AbstractComponent[] { company });
            AddComponents(originCell.Items);
            AddComponents(new AbstractComponent[] { localityGroup });
            AddComponents(destinationCell.Items);
            AddComponent(border);
            AddComponents(reversedTableArrows.Items);

            // Height is company plus origin plus locality cells plus destination; the border and
            // arrows do not add to it.
            Size = new SizeF(columnWidth, groupHeight);
        }

        /// <summary>
        /// Wraps the locality cells in one named group placed at startY and sized to the sum of the
        /// cell heights.
        /// </summary>
        private AbstractComponent RenderLocalityCells(float columnWidth, float fullHeight, AbstractComponent[] localityCells, float startY)
        {
            float localitiesHeight = 0f;
            //Calcolo l'altezza totale delle località
            foreach (AbstractComponent cell in localityCells)
            {
                localitiesHeight += cell.Height;
            }

            //Creo la component che contiene tutte le località
            AbstractGroup localityGroup = new AbstractGroup();
            localityGroup.Name = LOCALITY_COMPONENT_NAME;
            localityGroup.Location = new PointF(0, startY);
            localityGroup.Size = new SizeF(columnWidth, localitiesHeight);
            localityGroup.AddRange(localityCells);
            return localityGroup;
        }

        #region Metodi costrutti

        /// <summary>
        /// Returns the list passed to the constructor, the same reference held in the field.
        /// </summary>
        public List<TrenoLocalita> Localities
        {
            get { return this.localities; }
        }

        /// <summary>
        /// Returns null without a reversed table. Otherwise it compares the first locality names
        /// and, if they differ, reverses the reversed table's own list in place so both lists start
        /// from the same locality; both lists must be non-empty.
        /// </summary>
        protected virtual List<TrenoLocalita> ExtractReversedLocalities(Quadro table, Quadro reversedTable)
        {
            List<TrenoLocalita> reversedLocalities = null;
            if (reversedTable != null)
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
        /// Extra width for the reversed direction marks: 2 plus the width of M in the first
        /// reversed locality's font, or zero without a reversed table.
        /// </summary>
        protected virtual float AddReversedLocalitiesSpace(List<TrenoLocalita> reversedLocalities)
        {
            if (reversedLocalities != null)
            {
                return 2 + TextUtils.MeasureStringWidth(reversedLocalities[0].LocalityFont, "M"); //Viene dato un extra per i segni grafici della direzione
            }

            return 0;
        }

        /// <summary>
        /// maxKmWidth is zero here when CalculateReversedKmWidth has already moved the km space
        /// into maxWidth.
        /// </summary>
        protected virtual void CalculateColumnWidth(Quadro reversedTable, float maxKmWidth, ref float columnWidth, ref float maxWidth)
        {
            columnWidth = maxKmWidth + maxWidth;
            // FIXED mode replaces the computed width, so wider content is not accommodated;
            // CalculateLocalityColumnSize only adds warnings for it. With a reversed table the
            // compressed size applies instead.
            if (base.FascicleRenderer.Fascicolo.LocalityColumnSizeMode == LocalityColumnSizeMode.FIXED)
            {
                columnWidth = base.FascicleRenderer.Fascicolo.LocalityColumnSize;
                if (reversedTable != null)
                    columnWidth = base.FascicleRenderer.Fascicolo.LocalityCompressedColumnSize;
            }
            maxWidth = columnWidth - maxKmWidth;
        }

        /// <summary>
        /// Width of the Km caption in the table's km font, which acts as the minimum km strip
        /// width.
        /// </summary>
        protected virtual float CalculateKmWidth(Quadro table)
        {
            if (table.ShowKm)
            {
                return TextUtils.MeasureStringWidth(table.KmFont, KM_CAPTION);
            }
            return 0;
        }

        protected virtual float CalculateReversedKmWidth(Quadro table, Quadro reversedTable, ref float maxWidth, ref float kmWidth)
        {
            float kmReversedWidth = 0;
            if (table.ShowKm && reversedTable != null)
            {
                kmReversedWidth = kmWidth;
                maxWidth += kmReversedWidth * 2;//In caso di tratte adiacenti serve lo spazio per due km.
                // kmWidth becomes zero, so the column and cells count km space only through the
                // doubled amount added to maxWidth.
                kmWidth = 0;
            }
            return kmReversedWidth;
        }

        /// <summary>
        /// Width is the widest locality label and height the sum of all locality heights;
        /// maxKmWidth grows to the widest km text when km are shown. In FIXED mode every locality
        /// whose width plus the km width exceeds the fixed size adds a warning, and rendering
        /// continues.
        /// </summary>
        protected virtual SizeF CalculateLocalityColumnSize(Quadro table, ref float maxKmWidth)
        {
            float localitiesHeight = 0f;
            float localitiesWidth = 0f;
            //La renderOrigini è necessaria per avere la dimensione dell'origine o
            //della destinazione che si trova più in alto
            SizeF renderOrigini = LocalityRenderer.CalculateDestinazioneProvenienza(this.localities[0]);

            foreach (TrenoLocalita locality in this.localities)
            {
                SizeF localitySize = LocalityRenderer.CalculateSize(base.FascicleRenderer.Fascicolo, locality);
                if (localitiesWidth < localitySize.Width)
                    localitiesWidth = localitySize.Width;

                localitiesHeight += localitySize.Height;
                if (table.ShowKm)
                {
                    float localityKmWidth = TextUtils.MeasureString(locality.KmFont, locality.Km).Width;
                    if (maxKmWidth < localityKmWidth)
                        maxKmWidth = localityKmWidth;
                }
                if (base.FascicleRenderer.Fascicolo.LocalityColumnSizeMode == LocalityColumnSizeMode.FIXED)
                {
                    // maxKmWidth is a running maximum, so each locality is checked against the km
                    // widths of itself and the rows before it.
                    if (localitySize.Width + maxKmWidth > base.FascicleRenderer.Fascicolo.LocalityColumnSize)
                        base.FascicleRenderer.WarningManager.AddWarning(RenderWarningType.FASCICLE_WARNING, FascicleRenderer, "località " + locality.Name + " oltre la dimensione massima della spallina");
                }
            }
            // The origin/destination header of the first locality can be wider than every row; it
            // then sets the width and gets its own fixed-size check.
            if (localitiesWidth < renderOrigini.Width)
            {
                localitiesWidth = renderOrigini.Width;
                if (base.FascicleRenderer.Fascicolo.LocalityColumnSizeMode == LocalityColumnSizeMode.FIXED
                    && localitiesWidth + maxKmWidth > base.FascicleRenderer.Fascicolo.LocalityColumnSize)
                    base.FascicleRenderer.WarningManager.AddWarning(RenderWarningType.FASCICLE_WARNING, FascicleRenderer, "Colonna località " + " oltre la dimensione massima della spallina");
            }
            return new SizeF(localitiesWidth, localitiesHeight);
        }

        /// <summary>
        /// A 0.1-wide vertical line whose right edge sits on cellWidth; callers pass the km strip
        /// width, so the line marks the right side of that strip.
        /// </summary>
        protected virtual AbstractLine RenderKmLine(float cellWidth, float cellHeight, float startY)
        {
            AbstractLine kmLine = new AbstractLine(AbstractLine.Orientation.VERTICAL);
            kmLine.Location = new PointF(cellWidth - 0.1f, startY);
            kmLine.Height = cellHeight;
            kmLine.Width = 0.1f;
            kmLine.Name = ORIGIN_KMLINE_COMPONENT_NAME;
            return kmLine;
        }

        /// <summary>
        /// Km caption right-aligned inside a strip of width cellWidth at height startY.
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
        /// When both the table and the fascicle show the company, yields a band with a blank label
        /// over a background rectangle, or a left and a right blank with a reversed table;
        /// otherwise it is the empty group, still named and sized to the column width.
        /// </summary>
        protected virtual AbstractGroup RenderCompanyCell(Quadro table, Quadro reversedTable, float columnWidth, float kmWidth, float startY)
        {
            AbstractGroup company = new AbstractGroup(); //Crea la componente vuota
            if (table.ShowCompany && base.FascicleRenderer.Fascicolo.ShowCompany)
            {
                if (reversedTable == null)
                    company = RenderLocalityGroup(columnWidth, table.CompanyFont, table.CompanyFontColor, " ");
                else
                    company = RenderLocalityGroup(columnWidth, table.CompanyFont, table.CompanyFontColor, " ", table.CompanyFont, table.CompanyFontColor, " ");
            }
            company.Size = new SizeF(columnWidth, company.Height);
            company.Name = COMPANY_COMPONENT_NAME;
            return company;
        }

        /// <summary>
        /// Inserisce una località all'interno di un gruppo
        /// insieme ad uno sfondo nero
        /// </summary>
        /// <param name="maxWidth">Dimensione massima del gruppo</param>
        /// <param name="font">Carattere del testo</param>
        /// <param name="color">Colore del testo</param>
        /// <param name="locality">Stringa da inserire</param>
        /// <returns></returns>
        protected virtual AbstractGroup RenderLocalityGroup(float maxWidth, Font font, Color color, string locality)
        {
            AbstractGroup localityGroup = new AbstractGroup();
            AbstractLabel label = new AbstractLabel(locality);
            label.FontStyle = new FontStyleInfo(font);
            label.FontStyle.ForegroundColor = color;
            // Right-aligned: with maxWidth 30 and a label 12 wide the label starts at X 18.
            label.Location = new PointF(maxWidth - label.Width, 0);
            localityGroup.Add(label);

            AbstractRectangle bgRect = new AbstractRectangle();
            bgRect.Size = new SizeF(maxWidth, label.Height); //Se non lo metto convertebbe in punti e sfasa tutto!
            bgRect.Location = new PointF(0, 0);
            localityGroup.Add(bgRect);

            // The group height follows the label, so the font decides the band height.
            localityGroup.Size = new SizeF(maxWidth, label.Height);

            return localityGroup;
        }

        /// <summary>
        /// Inserisce due testi, a sinistra e a destra, all'interno di un gruppo
        /// insieme ad uno sfondo nero
        /// </summary>
        /// <param name="maxWidth">Dimensione massima del gruppo</param>
        /// <param name="lFont">Carattere del testo di sinistra</param>
        /// <param name="lColor">Colore del testo di sinistra</param>
        /// <param name="left">Stringa da inserire a sinistra</param>
        /// <param name="rFont">Carattere del testo di destra</param>
        /// <param name="rColor">Colore del testo di destra</param>
        /// <param name="right">Stringa da inserire a destra</param>
        /// <returns></returns>
        protected virtual AbstractGroup RenderLocalityGroup(float maxWidth, Font lFont, Color lColor, string left, Font rFont, Color rColor, string right)
        {
            AbstractGroup localityGroup = new AbstractGroup();

            AbstractLabel leftL = new AbstractLabel(left);
            leftL.FontStyle = new FontStyleInfo(lFont);
            leftL.FontStyle.ForegroundColor = lColor;
            leftL.Location = new PointF(0, 0);
            localityGroup.Add(leftL);

            AbstractLabel rightL = new AbstractLabel(right);
            rightL.FontStyle = new FontStyleInfo(rFont);
            rightL.FontStyle.ForegroundColor = rColor;
            // The right label ends at maxWidth while the left one starts at X 0.
            rightL.Location = new PointF(maxWidth - rightL.Width, 0);
            localityGroup.Add(rightL);

            AbstractRectangle bgRect = new AbstractRectangle();
            bgRect.Size = new SizeF(maxWidth, rightL.Height); //Se non lo metto convertebbe in punti e sfasa tutto!
            bgRect.Location = new PointF(0, 0);
            localityGroup.Add(bgRect);

            // The band height is taken from the right label only.
            localityGroup.Size = new SizeF(maxWidth, rightL.Height);

            return localityGroup;
        }

        /// <summary>
        /// Builds the header above the locality rows when both the table and the fascicle show the
        /// origin: the origin caption alone, or the origin caption on the left and the destination
        /// caption on the right for a reversed table.
        /// </summary>
        protected virtual AbstractGroup RenderOriginCell(Quadro table, Quadro reversedTable, float columnWidth, float kmWidth, float startY)
        {
            AbstractGroup originCell = new AbstractGroup(); //Crea la componente vuota
            float allGroupHeight = 0f;
            if (table.ShowOrigin && base.FascicleRenderer.Fascicolo.ShowOrigin)
            {
                float originHeight = 0;
                //In caso di negativa origine e destinazione coincidono
                if (reversedTable == null)
                {
                    AbstractGroup originGroup = RenderLocalityGroup(columnWidth, table.OriginFont, table.OriginFontColor, ORIGIN_CAPTION);
                    originGroup.Location = new PointF(0, startY + 0);
                    originGroup.Name = ORIGIN_COMPONENT_NAME;
                    allGroupHeight += originGroup.Height;
                    originHeight = originGroup.Height;
                    originCell.Add(originGroup);
                }
                else
                {
                    AbstractGroup originGroup = RenderLocalityGroup(columnWidth, table.OriginFont, table.OriginFontColor, ORIGIN_CAPTION, table.DestinationFont, table.DestinationFontColor, DESTINATION_CAPTION);
                    originGroup.Location = new PointF(0, startY + 0);
                    originGroup.Name = ORIGIN_COMPONENT_NAME;
                    allGroupHeight += originGroup.Height;
                    originHeight = originGroup.Height;
                    originCell.Add(originGroup);
                }
                // The km caption and its separator line sit against the km strip width, at the
                // same Y as the header.
                if (table.ShowKm && reversedTable == null) //Se è un tratta dietro non mostro il KM.
                {
                    AbstractLabel kmLabel = RenderKmLabel(table, kmWidth, startY);
                    originCell.Add(kmLabel);
                    AbstractLine kmLine = RenderKmLine(kmWidth, originHeight, startY);
                    originCell.Add(kmLine);
                }
            }
            // Height stays zero when the header is hidden, so Render places the locality rows
            // right under the company band.
            originCell.Size = new SizeF(columnWidth, allGroupHeight);

            return originCell;
        }

        /// <summary>
        /// Footer below the locality rows; with a reversed table its text is empty, since the
        /// destination caption already appears in the header. Its height is zero when the
        /// destination is hidden.
        /// </summary>
        protected virtual AbstractGroup RenderDestinationCell(Quadro table, Quadro reversedTable, float columnHeight, float columnWidth, float kmWidth, float startY)
        {
            AbstractGroup destinationCell = new AbstractGroup(); //Crea la componente vuota
            float allGroupHeight = 0f;
            if (table.ShowDestination && base.FascicleRenderer.Fascicolo.ShowDestination)
            {
                string destinazioneString = reversedTable == null ? DESTINATION_CAPTION : "";
                AbstractGroup destinationGroup = RenderLocalityGroup(columnWidth, table.DestinationFont, table.DestinationFontColor, destinazioneString);
                destinationGroup.Location = new PointF(0, startY + 0);
                destinationGroup.Name = DESTINATION_COMPONENT_NAME;
                destinationCell.Add(destinationGroup);
                if (table.ShowKm && reversedTable == null) //Se è un tratta dietro non mostro il KM.
                {
                    //Poichè la KmLine è in un gruppo diverso deve avere le stesse misure dell' AbstractGroup!
                    AbstractLine kmLine = new AbstractLine(AbstractLine.Orientation.VERTICAL);
                    kmLine.Name = DESTINATION_KMLINE_COMPONENT_NAME;
                    kmLine.Location = new PointF(kmWidth - 0.1f, startY + 0);
                    kmLine.Height = destinationGroup.Height;
                    kmLine.Width = 0.1f;
                    destinationCell.Add(kmLine);
                }
                allGroupHeight += destinationGroup.Height;
            }
            destinationCell.Size = new SizeF(columnWidth, allGroupHeight);

            return destinationCell;
        }

        /// <summary>
        /// Builds one cell per locality through a renderer created for that locality, passing the
        /// shared km and localities widths, the reversed locality at the same index (or null) and
        /// the reversed km width.
        /// </summary>
        protected virtual AbstractComponent[] CreateLocalityCells(Quadro table, List<TrenoLocalita> reversedLocalities, float localitiesHeight, float localitiesWidth, float columnWidth, float kmWidth, float rKmWidth)
        {
            AbstractComponent[] cellList = new AbstractComponent[table.Localities.Count];
            new ReportFramework.Utils.Parallel<TrenoLocalita>(true).ForeachWidthIndex(this.localities, (index, locality) =>
            {
                LocalityRenderer renderLoc = (LocalityRenderer)FascicleRenderer.CreateLocalityRenderer(locality);
                renderLoc.Render(table, kmWidth, localitiesWidth, (reversedLocalities != null ? reversedLocalities[index] : null), rKmWidth);
                AbstractGroup cell = renderLoc.MakeGroup();
                // Names run Locality0, Locality1 and so on.
                cell.Name = string.Format("Locality{0}", index);
                cell.Size = new SizeF(columnWidth, renderLoc.CellHeight);
                // Y is relative to the locality group and equals index times this cell's own
                // height, e.g. heights of 4 put row 3 at 12.
                cell.Location = new PointF(0, index * renderLoc.CellHeight);
                // Each callback writes only its own slot, so the array follows the locality order
                // whatever order the callbacks run in.
                cellList[index] = cell;
            });
            return cellList;
        }

        /// <summary>
        /// Outline rectangle over the locality rows only, starting at startY.
        /// </summary>
        protected virtual AbstractComponent RenderColumnBorder(float localitiesHeight, float columnWidth, float startY)
        {
            AbstractRectangle border = new AbstractRectangle();
            border.Name = LOCALITY_BORDER_COMPONENT_NAME;
            border.Size = new SizeF(columnWidth, localitiesHeight);
            border.Location = new PointF(0, startY);
            return border;
        }

        /// <summary>
        /// Drawn only for a reversed table when the fascicle shows direction. It draws a circle
        /// near the bottom, just right of the km strip, with a vertical line, and an upward arrow
        /// at the top near the right edge with a second vertical line; both lines are
        /// localitiesHeight minus 1.2 tall. Otherwise it returns an empty group, so Render adds
        /// nothing.
        /// </summary>
        protected virtual AbstractGroup RenderReversedTableArrows(Quadro reversedTable, float localitiesHeight, float columnWidth, float kmWidth, float startY)
        {
            AbstractGroup group = new AbstractGroup();
            if (reversedTable != null && base.FascicleRenderer.Fascicolo.ShowDirection)
            {
                AbstractShape initialCircle = new AbstractShape(AbstractShape.ShapeType.CIRCLE);
                initialCircle.Location = new PointF(kmWidth + 0.1f, startY + localitiesHeight - 1.2f);
                initialCircle.Size = new SizeF(1, 1);
                group.Add(initialCircle);

                AbstractLine initialLine = new AbstractLine(AbstractLine.Orientation.VERTICAL);
                initialLine.Location = new PointF(kmWidth + 0.6f, startY + 0.2f);
                initialLine.Height = localitiesHeight - 1.2f;
                group.Add(initialLine);

                AbstractShape finalCircle = new AbstractShape(AbstractShape.ShapeType.ARROW_UP);
                finalCircle.Location = new PointF(columnWidth - 1.6f, startY + 0.2f);
                finalCircle.Size = new SizeF(1, 1);
                group.Add(finalCircle);

                AbstractLine finalLine = new AbstractLine(AbstractLine.Orientation.VERTICAL);
                finalLine.Location = new PointF(columnWidth - 1.1f, startY + 1.2f);
                finalLine.Height = localitiesHeight - 1.2f;
                group.Add(finalLine);
            }
            return group;
        }

        #endregion

        /// <summary>
        /// Explicit interface member forwarding to the inherited MakeGroup.
        /// </summary>
        AbstractGroup IGroupableRenderer.MakeGroup()
        {
            return this.MakeGroup();
        }
    }
}
