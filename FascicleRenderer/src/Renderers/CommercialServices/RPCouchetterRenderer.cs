/*
 * Lays out a five-column table of couchette commercial service rows and shows a message box when
 * the chosen fonts may not fit. PrepareColumnMapping binds each column key to a row property and a
 * cell factory. PrepareColumns builds the columns and records the table width in tableW, and the
 * cell factories read tableW to get their column widths before ctrlSizeLabel measures each word.
 * The alertIngombro flag is shared by the header and cell checks, so one renderer instance shows
 * at most one font warning in all.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velberel.TrainTable.Model;
using Velberel.Utils.Fonts;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using RendererLib.TableMapping;
using Velberel.TrainTable.Model.Entities.CommercialServices;
using Alignment = ReportFramework.Engine.Abstraction.Styles.Alignment;

namespace FascicleRenderer.Renderers.CommercialServices
{
    public class RPCouchetterRenderer : CommercialServiceRenderer<RPCouchette>
    {
        /// <summary>
        /// Set once any font warning is shown; both checks test it first, so later overflows on
        /// this instance stay silent.
        /// </summary>
        private bool alertIngombro = false;
        /// <summary>
        /// Table width captured in PrepareColumns; the cell factories derive their widths from it,
        /// so they depend on PrepareColumns having run first.
        /// </summary>
        private float tableW;

        public RPCouchetterRenderer(FascicleRenderer fascicleRenderer, List<RPCouchette> rpData, EditorialPageInfo pageInfo)
            : base(fascicleRenderer, rpData, pageInfo, "commercialservice")
        {
        }

        #region TableManipulation

        protected override void PrepareColumnMapping(AbstractTable table, out List<ColumnMapping<RPCouchette>> mappings)
        {
            mappings = new List<ColumnMapping<RPCouchette>>();

            // The SERVICE column reads two properties: CreateLabelService uses index 0 (Symbol) as
            // the cell text and index 1 (FontClass) as the font name, so the array order must stay
            // as it is.
            mappings.Add(new ColumnMapping<RPCouchette>(table, "SERVICE", new string[]{"Symbol", "FontClass"}, CreateLabelService));
            mappings.Add(new ColumnMapping<RPCouchette>(table, "ORIGIN", "Origin", CreateLabel));
            mappings.Add(new ColumnMapping<RPCouchette>(table, "DESTINATION", "Destination", CreateLabel));
            mappings.Add(new ColumnMapping<RPCouchette>(table, "TRAINNUMBER", "TrainNumber", CreateLabel));
            mappings.Add(new ColumnMapping<RPCouchette>(table, "LASTSTATION", "LastStation", CreateLastStationLabel));
        }

        protected override void PrepareTable(RectangleF tableBox, int startPage, out AbstractTable table, bool addTitleSpace)
        {
            // Invoca il metodo della classe base
            base.PrepareTable(tableBox, startPage, out table, addTitleSpace);

            // Assigned after base.PrepareTable, so the value 9 is the one the table keeps.
            table.FixedHeaderHeight = 9;
        }

        protected override void PrepareColumns(AbstractTable table)
        {
            // Prendo la larghezza della tabella!
            tableW = table.Width;

            RPPageInfo rpPageInfo = (RPPageInfo)pageInfo;
            Font fontHeader = rpPageInfo.HeaderFont;

            string[] HeaderTxs = new string[5];
            float[] HeaderWidths = new float[5];
            float[] HeaderPercentWidths = new float[5];

            #region "Servizi"

            AbstractTableColumn colService = table.AppendColumn("SERVICE", "SERVIZI");
            HeaderTxs[0] = "SERVIZI";
            // The percentages sum to 100: 8 for services plus 23 for each of the other four
            // columns.
            colService.PercentWidth = 8f;
            HeaderPercentWidths[0] = colService.PercentWidth;
            #endregion

            #region "Origine"

            AbstractTableColumn colOrigin = table.AppendColumn("ORIGIN", "STAZIONE\nDI ORIGINE");
            HeaderTxs[1] = "STAZIONE\nDI ORIGINE";
            colOrigin.PercentWidth = 23f;
            HeaderPercentWidths[1] = colOrigin.PercentWidth;
            #endregion

            #region "Destinazione"

            AbstractTableColumn colDestination = table.AppendColumn("DESTINATION", "STAZIONE\nDI DESTINAZIONE");
            HeaderTxs[2] = "STAZIONE\nDI DESTINAZIONE";
            colDestination.PercentWidth = 23f;
            HeaderPercentWidths[2] = colDestination.PercentWidth;
            #endregion

            #region "Treno"

            AbstractTableColumn colTrainNumber = table.AppendColumn("TRAINNUMBER", "N° TRENO");
            HeaderTxs[3] = "N° TRENO";
            colTrainNumber.PercentWidth = 23f;
            HeaderPercentWidths[3] = colTrainNumber.PercentWidth;
            #endregion

            #region "Fermata"

            AbstractTableColumn colLastStation = table.AppendColumn("LASTSTATION", "STAZIONE\nDI ULTIMA SALITA");
            HeaderTxs[4] = "STAZIONE\nDI ULTIMA SALITA";
            colLastStation.PercentWidth = 23f;
            HeaderPercentWidths[4] = colLastStation.PercentWidth;
            #endregion

            // Compares each header's measured width with its column share; with a table 500 wide a
            // 23% column gets 115, so a header measuring 120 triggers the warning and sets
            // alertIngombro.
            for (int i = 0; i < HeaderTxs.Length; i++)
            {
                HeaderWidths[i] = TextUtils.MeasureStringWidth(rpPageInfo.HeaderFont, HeaderTxs[i]);
                if (table.Width * HeaderPercentWidths[i] / 100 < HeaderWidths[i] && !alertIngombro)
                {
                    alertIngombro = true;
                    MessageBox.Show("Attenzione il Font utilizzato per l'INTESTAZIONE è troppo grande! \nPotrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }


        }

        #endregion

        // In questo metodo andiamo a creare la singola "label" per ogni cella
        private AbstractComponent CreateLabel(ColumnMapping<RPCouchette> mapping, RPCouchette data, float width)
        {
            Alignment alignment = Alignment.AlignCenter();
            // The incoming width is replaced by 23% of tableW, matching the percentage given to
            // the four text columns in PrepareColumns.
            width = (tableW * 23) / 100;
            AbstractLabel distanceLabel = CreateLabel(GetMappingValue(data, mapping.PropertyName), FontStyle.Bold, LineDecorations.WordWrap, alignment);
            ctrlSizeLabel(distanceLabel.Text, width, distanceLabel.Font);
            return distanceLabel;
        }

        private AbstractComponent CreateLastStationLabel(ColumnMapping<RPCouchette> mapping, RPCouchette data, float width)
        {
            Alignment alignment = Alignment.AlignCenter();
            width = (tableW * 23) / 100;
            AbstractLabel distanceLabel = CreateLabel(GetMappingValue(data, mapping.PropertyName), FontStyle.Bold, LineDecorations.WordWrap, alignment);
            ctrlSizeLabel(distanceLabel.Text, width, distanceLabel.Font);
            return distanceLabel;
        }

        private AbstractComponent CreateLabelService(ColumnMapping<RPCouchette> mapping, RPCouchette data, float width)
        {
            Alignment alignment = Alignment.AlignCenter();
            // The font family comes from the row's FontClass value, sized like the table font and
            // bold, so the Symbol text is drawn in that font.
            Font f = FontManager.Instance.GetFont(GetMappingValue(data, mapping.MultiPopertyName[1]), rpPageInfo.TableFont.Size, FontStyle.Bold);

            // The services column width is 8% of tableW, for example 40 for a table 500 wide.
            width = (tableW * 8) / 100;
            AbstractLabel distanceLabel = CreateLabel(GetMappingValue(data, mapping.MultiPopertyName[0]), f, rpPageInfo.TableFontColor, LineDecorations.WordWrap, alignment);
            ctrlSizeLabel(distanceLabel.Text, width, distanceLabel.Font);
            return distanceLabel;
        }

        private void ctrlSizeLabel(string testo, float width, Font font)
        {
            // Turns CRLF into LF and drops lone CR, then splits on spaces and LF so only single
            // words are measured; a word wider than the column cannot be wrapped, for example
            // NOVELLA in "S. MARIA NOVELLA".
            string[] words = testo.Replace("\r\n", "\n").Replace("\r", "").Split(' ', '\n');
            for (int i = 0; i < words.Length; i++)
            {
                string currentWord = words[i].Trim();
                if (string.IsNullOrEmpty(currentWord))
                    continue;

                float wordWidth = TextUtils.MeasureStringWidth(font, currentWord);
                if (wordWidth > width && !alertIngombro)
                {
                    alertIngombro = true;
                    // Also sets the shared TextUtils.errorIngombro flag, which the header check
                    // does not touch.
                    TextUtils.errorIngombro = true;
                    MessageBox.Show("Attenzione il Font utilizzato per la TABELLA è troppo grande! \nPotrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
    }
}
