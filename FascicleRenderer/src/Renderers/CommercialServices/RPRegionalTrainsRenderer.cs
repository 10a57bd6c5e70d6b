/*
 * Renders a table of regional trains grouped by region. PrepareColumns defines five header columns
 * by percentage width, and PrepareColumnMapping ties each column name to a data property and a
 * label factory. PrepareRows emits a region row, line rows and one row per train. After the table
 * is laid out and paged, AdjustRowsAfterCalculation gives region rows that begin a new page a
 * top-only rule. The column names used in PrepareColumns and PrepareColumnMapping must match, and
 * the row names set in PrepareRows are how rows are recognised afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FascicleRenderer.Renderers.CommercialServices;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Entities.CommercialServices;
using Velberel.Utils.Fonts;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using Alignment = ReportFramework.Engine.Abstraction.Styles.Alignment;
using ReportFramework.Engine.Abstraction.Utils;
using RendererLib.Renderers.Utils;
using RendererLib.TableMapping;
using AbstractTable = ReportFramework.Engine.Abstraction.Components.AbstractTable;

namespace FascicleRenderer.Renderers.CommercialServices
{
    public class RPRegionalTrainsRenderer: CommercialServiceRenderer<RPRegionalTrains>
    {
        /// <summary>
        /// Names marking the three kinds of row; AdjustRowsAfterCalculation finds region rows by
        /// this name.
        /// </summary>
        private const String ROW_REGIONAL_DIVISION = "Division";
        private const String ROW_LINE = "Line";
        private const String ROW_TRAIN = "Train";

        /// <summary>
        /// Passes "commercialservice" to the base class along with the data and page info.
        /// </summary>
        public RPRegionalTrainsRenderer(FascicleRenderer fascicleRenderer, List<RPRegionalTrains> rpData, EditorialPageInfo pageInfo)
            : base(fascicleRenderer, rpData, pageInfo, "commercialservice")
        {
        }

        /// <summary>
        /// Each mapping pairs a column name from PrepareColumns with a property read through
        /// GetMappingValue and with the factory that turns that value into a cell label.
        /// </summary>
        protected override void PrepareColumnMapping(AbstractTable table, out List<ColumnMapping<RPRegionalTrains>> mappings)
        {
            mappings = new List<ColumnMapping<RPRegionalTrains>>();
            mappings.Add(new ColumnMapping<RPRegionalTrains>(table, "TRAINNUMBER", "TrainNumber", CreateTrainNumberLabel));
            mappings.Add(new ColumnMapping<RPRegionalTrains>(table, "ORIGIN", "Origin", CreateRegularLabel));
            mappings.Add(new ColumnMapping<RPRegionalTrains>(table, "ORIGINTIME", "OriginTime", CreateBoldLabel));
            mappings.Add(new ColumnMapping<RPRegionalTrains>(table, "DESTINATION", "Destination", CreateRegularLabel));
            mappings.Add(new ColumnMapping<RPRegionalTrains>(table, "NOTE", "Note", CreateRegularLabel));
        }

        protected override void PrepareTable(RectangleF tableBox, int startPage, out AbstractTable table, bool addTitleSpace)
        {
            base.PrepareTable(tableBox, startPage, out table, addTitleSpace);

            // The header uses the page info's header font, taken in bold.
            table.HeaderFontStyle.Font = FontManager.Instance.GetFont(rpPageInfo.HeaderFont, FontStyle.Bold);
        }

        /// <summary>
        /// Percent widths 10, 25, 10, 25 and 30 add up to the whole table width.
        /// </summary>
        protected override void PrepareColumns(AbstractTable table)
        {
            // INTESTAZIONE               
            string[] strHeader = new string[5];

            float[] fW = new float[5];
            float[] percW = new float[5];

            bool centerWidth = false;

            strHeader[0] = "N. treno";
            AbstractTableColumn trainCol = table.AppendColumn("TRAINNUMBER", strHeader[0]);
            trainCol.PercentWidth = 10;
            percW[0] = trainCol.PercentWidth;

            strHeader[1] = "Stazione di partenza";
            AbstractTableColumn originCol = table.AppendColumn("ORIGIN", strHeader[1]);
            originCol.PercentWidth = 25;
            percW[1] = originCol.PercentWidth;

            strHeader[2] = "Ora part.";
            AbstractTableColumn departureTimeCol = table.AppendColumn("ORIGINTIME", strHeader[2]);
            departureTimeCol.PercentWidth = 10;
            percW[2] = departureTimeCol.PercentWidth;

            strHeader[3] = "Stazione di arrivo";
            AbstractTableColumn destinationCol = table.AppendColumn("DESTINATION", strHeader[3]);
            destinationCol.PercentWidth = 25;
            percW[3] = destinationCol.PercentWidth;

            strHeader[4] = "Note";
            AbstractTableColumn typeCol = table.AppendColumn("NOTE", strHeader[4]);
            typeCol.PercentWidth = 30;
            percW[4] = typeCol.PercentWidth;

            // Each header is measured in the header font and compared with its column's share of
            // the table width. Example: a 180-unit table gives the train number column 18 units,
            // so a header measuring 20 triggers the warning, which is shown once after the loop
            // however many columns are too narrow.
            for (int i = 0; i < strHeader.Length; i++)
            {
                fW[i] = TextUtils.MeasureStringWidth(rpPageInfo.HeaderFont, strHeader[i]);
                if (table.Width * percW[i] / 100 < fW[i])
                    centerWidth = true;
            }

            if (centerWidth)
                MessageBox.Show("Attenzione il Font utilizzato per l'INTESTAZIONE è troppo grande! \nPotrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            // Turns the percentages into actual column widths for the current table width.
            table.CalculateColumnSize(table.Width);
        }

        protected override void PrepareRows(AbstractTable table, List<ColumnMapping<RPRegionalTrains>> mappings)
        {
            RPRegionalTrains rT = null;

            AbstractTableColumn col_trainNumber = table.FindColumnByName("TRAINNUMBER");
            // Full table width, so the region label is wrapped and centered across all columns
            // rather than within the train number column alone.
            float col_souce_width = table.Size.Width;

            // LINQ grouping keeps regions in the order they first appear and trains in their input
            // order within each region, so trains of one region need not be adjacent in the input.
            IEnumerable<IGrouping<String, RPRegionalTrains>> groupTrains = from d in _rpData group d by d.Region;
            foreach (IGrouping<String, RPRegionalTrains> trains in groupTrains)
            {
                // Regione
                AbstractTableRow regionalDivisionTableRow = table.AppendRow();
                // Region row: no column separators, no alternate colouring, and a single label
                // spread from the train number column.
                regionalDivisionTableRow.Name = ROW_REGIONAL_DIVISION;
                regionalDivisionTableRow.ShowColumnLine = false;
                regionalDivisionTableRow.UseAlternateRowColor = false;

                regionalDivisionTableRow.AppendTableHeader = true;
                // The current row count is passed; when it is 1, CreateRegionLabel draws only a
                // top line on the region's first part.
                regionalDivisionTableRow.AddExpanded(col_trainNumber, CreateRegionLabel(trains.Key, table.RowCount, col_souce_width));
                regionalDivisionTableRow.ForceRenderColumn(col_trainNumber);
                // Cleared per region, so every region begins with a line row even when its first
                // train shares a line with the previous region's last train.
                rT = null;

                foreach (RPRegionalTrains train in trains)
                {
                    //Linea
                    if (rT == null || rT.Line != train.Line)
                    {
                        // A line row is added whenever the line differs from the previous train's;
                        // only adjacent trains are compared, so a line that reappears later in the
                        // region gets another line row.
                        AbstractTableRow lineTableRow = table.AppendRow();
                        lineTableRow.Name = ROW_LINE;
                        lineTableRow.AddExpanded(col_trainNumber, CreateLineLabel(train.Line));
                        lineTableRow.ForceRenderColumn(col_trainNumber);
                    }
                    //Treno
                    AbstractTableRow row = table.AppendRow();
                    row.Name = ROW_TRAIN;

                    // Each mapping builds the cell label for its column from this train.
                    foreach (ColumnMapping<RPRegionalTrains> mapping in mappings)
                    {
                        mapping.BindData(row, train);
                    }

                    rT = train;
                }
            }
        }

        /// <summary>
        /// Runs after the base class has computed row positions and page breaks.
        /// </summary>
        protected override void AdjustRowsAfterCalculation(AbstractTable table)
        {
            base.AdjustRowsAfterCalculation(table);

            if (table.RowCount > 1)
            {
                // Starts at 1 because each row is compared with the one before it.
                for (int i = 1; i < table.RowCount; i++)
                {
                    AbstractTableRow row = table.Rows[i];
                    AbstractTableRow prevRow = table.Rows[i - 1];

                    // A region row right after a page break has its first label switched to a top
                    // line only. The cast relies on the row's first item being the group from
                    // CreateRegionLabel, holding at least one label.
                    if (row.Name.Equals(ROW_REGIONAL_DIVISION) && prevRow.BreakPage)
                    {
                        AbstractGroup rowGroup = (AbstractGroup)row.Items[0].Component;
                        ((AbstractLabel)rowGroup.Items[0]).LineDecorations = LineDecorations.Top;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the stacked label group for a region row. The text is split on commas, dropping
        /// empty parts. The first part becomes a bold 3.3 centered label; each later part is italic
        /// 3.1, wrapped to the width less 5, and left-aligned when it takes several lines, centered
        /// otherwise. Example: "North,Coast lines" gives a bold "North" above an italic "Coast
        /// lines".
        /// </summary>
        private AbstractComponent CreateRegionLabel(String text, int rowCount, float larghezza)
        {
            String[] str = text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            AbstractGroup group = new AbstractGroup();

            float y = 0;
            for (int i = 0; i < str.Length; i++)
            {
                String s = str[i];

                float fontSize = i > 0 ? 3.1f : 3.3f;
                FontStyle fontStyle = i > 0 ? FontStyle.Italic : FontStyle.Bold;

                Font font = FontManager.Instance.GetFont(rpPageInfo.TableFont.Name, fontSize, fontStyle);

                // Every part has a top line; only the first part, in a region that isn't at row
                // count 1, also gets a bottom line.
                LineDecorations lineDecoration = rowCount == 1 || i > 0 ? LineDecorations.Top : LineDecorations.Top_Bottom;

                if (i == 0) // prima riga
                {
                   AbstractLabel label = CreateLabel(s, font, rpPageInfo.TableFontColor, lineDecoration, Alignment.AlignCenter());

                        SizeF size = label.Size;
                        if (size.Width > larghezza)
                        {
                            label = CreateLabel(s, font, rpPageInfo.TableFontColor, lineDecoration, Alignment.AlignCenter());
                        }
                   

                    label.Location = new PointF(label.X, y);
                    
                    // Padding is (2, 5, 0, 0) when the first part is the only one, otherwise (0,
                    // 5, 0, 0).
                    if (i == str.Length - 1)
                    {
                        label.PaddingF = new PaddingF(2, 5, 0, 0);
                    }
                    else
                    {
                        label.PaddingF = new PaddingF(0, 5, 0, 0);
                    }

                    // controlla se è larga più del dovuto
                    size = label.Size;
                    if (size.Width > larghezza && i == 1)
                    {
                        double moltiplicatore = Math.Ceiling((label.Size.Width / larghezza));
                        y += label.Height * (float)moltiplicatore;
                    }
                    else
                    {
                        y += label.Height;
                    }                    

                    group.Add(label);
                }
                else // righe successive
                {
                    // Later parts are wrapped to 5 units less than the width given.
                    List<String> parole = TextUtils.CalculateTextLines(s, font, larghezza - 5);

                    for (int l = 0; l < parole.Count; l++)
                    {
                        Alignment align = null;
                        if (parole.Count > 1)
                        {
                            align = Alignment.AlignLeft();
                        }
                        else
                        {
                            align = Alignment.AlignCenter();
                        }

                        AbstractLabel labelReg = CreateLabel(parole[l], font, rpPageInfo.TableFontColor, lineDecoration, align);
                 
                        labelReg.Location = new PointF(labelReg.X, y);

                        // Lines stack directly, each starting at the previous label's bottom.
                        y += labelReg.Height;

                        group.Add(labelReg);
                    }
                }
            }

            // Group height is the total stacked height plus 1.
            group.Height = y+1;

            return group;
        }

        /// <summary>
        /// Every label made through this four-argument overload gets 1 extra unit of left padding,
        /// including the line, train number and regular cell labels.
        /// </summary>
        protected override AbstractLabel CreateLabel(String text, FontStyle ftStyle, LineDecorations decoration, Alignment align)
        {
            AbstractLabel label = base.CreateLabel(text, ftStyle, decoration, align);
            label.PaddingF.Left += 1;
            return label;
        }

        /// <summary>
        /// Line rows: bold, centered, with side lines only.
        /// </summary>
        private AbstractComponent CreateLineLabel(String text)
        {
            return CreateLabel(text, FontStyle.Bold, LineDecorations.Left_Right, Alignment.AlignCenter());
        }

        /// <summary>
        /// Departure time cell: bold and centered, built through the base overload, so it gets no
        /// extra left padding.
        /// </summary>
        private AbstractComponent CreateBoldLabel(ColumnMapping<RPRegionalTrains> mapping, RPRegionalTrains data, float width)
        {
            return base.CreateLabel(GetMappingValue(data, mapping.PropertyName), FontStyle.Bold, LineDecorations.Top, Alignment.AlignCenter());
        }

        /// <summary>
        /// Train number cell: bold, left-aligned, with a top line.
        /// </summary>
        private AbstractComponent CreateTrainNumberLabel(ColumnMapping<RPRegionalTrains> mapping, RPRegionalTrains data, float width)
        {
            return CreateLabel(GetMappingValue(data, mapping.PropertyName), FontStyle.Bold, LineDecorations.Top, Alignment.AlignLeft());
        }

        /// <summary>
        /// Origin, destination and note cells: regular weight, left-aligned, with a top line.
        /// </summary>
        private AbstractComponent CreateRegularLabel(ColumnMapping<RPRegionalTrains> mapping, RPRegionalTrains data, float width)
        {
            return CreateLabel(GetMappingValue(data, mapping.PropertyName), FontStyle.Regular, LineDecorations.Top, Alignment.AlignLeft());
        }
    }
}
