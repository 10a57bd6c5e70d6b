/*
 * Turns a list of guaranteed-train commercial service entries into a six-column table, one row per
 * entry. PrepareColumns appends the columns by key with fixed percentage widths.
 * PrepareColumnMapping ties each of those keys to a property name and a label factory, so the keys
 * in the two methods must match. Each factory reads the property through GetValue and builds an
 * underlined label from its text. The category column is drawn in bold with the session's
 * commercial-services font.
 */
using System.Collections.Generic;
using System.Drawing;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Styles;
using Alignment = ReportFramework.Engine.Abstraction.Styles.Alignment;
using ReportFramework.Engine.Abstraction.Utils;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Entities.CommercialServices;
using RendererLib.TableMapping;
using Velberel.Utils.Fonts;
using System.Windows.Forms;

namespace FascicleRenderer.Renderers.CommercialServices
{
    public class RPGuaranteedTrainsRenderer : CommercialServiceRenderer<RPGuaranteedTrains>
    {
        #region costruttore

        /// <summary>
        /// Becomes true at the first header that does not fit its column and is never reset, so the
        /// warning dialog appears at most once for the life of this renderer.
        /// </summary>
        private bool alertIngombro = false;
        public RPGuaranteedTrainsRenderer(FascicleRenderer fascicleRenderer, List<RPGuaranteedTrains> rpData,
            EditorialPageInfo pageInfo)
            : base(fascicleRenderer, rpData, pageInfo, "commercialservice")
        {
        }

        #endregion



        protected override void PrepareColumnMapping(AbstractTable table, out List<ColumnMapping<RPGuaranteedTrains>> mappings)
        {
            // Keys and property names here pair with the keys appended in PrepareColumns.
            mappings = new List<ColumnMapping<RPGuaranteedTrains>>();
            mappings.Add(new ColumnMapping<RPGuaranteedTrains>(table, "TRAINNUMBER", "TrainNumber",
                       CreateLabel));
            mappings.Add(new ColumnMapping<RPGuaranteedTrains>(table, "CATEGORY", "Symbol",
                                  CreateCategoryLabel));
            mappings.Add(new ColumnMapping<RPGuaranteedTrains>(table, "ORIGIN", "Origin",
                                                   CreateLabel));
            mappings.Add(new ColumnMapping<RPGuaranteedTrains>(table, "ORIGINTIME", "OriginTime",
                                                  CreateLabel));
            mappings.Add(new ColumnMapping<RPGuaranteedTrains>(table, "DESTINATION", "Destination",
                                                   CreateLabel));
            mappings.Add(new ColumnMapping<RPGuaranteedTrains>(table, "DESTINATIONTIME", "DestinationTime",
                                                               CreateLabel));

        }

        /// <summary>
        /// Adds nothing to the base behaviour and only passes the arguments through.
        /// </summary>
        protected override void PrepareTable(RectangleF tableBox, int startPage, out AbstractTable table, bool addTitleSpace)
        {
            base.PrepareTable(tableBox, startPage, out table, addTitleSpace);
        }

        protected override void PrepareColumns(AbstractTable table)
        {
            // The cast requires the page info given to the constructor to be an RPPageInfo; any
            // other type throws InvalidCastException here.
            RPPageInfo pInfo = (RPPageInfo)pageInfo;
            Font font = pInfo.HeaderFont;
            string[] tt = new string[6];
            float[] m = new float[6];
            // tt, m and percentages are parallel by index: header text, measured width and percent
            // width per column, and the widths sum to 10+10+30+10+30+10 = 100.
            float[] percentages = new float[6];

            AbstractTableColumn col = table.AppendColumn("TRAINNUMBER", "Treno");
            tt[0] = "Treno";            
            col.PercentWidth = 10;
            percentages[0] = col.PercentWidth;

            AbstractTableColumn col2 = table.AppendColumn("CATEGORY", "Categoria");
            tt[1] = "Categoria";            
            col2.PercentWidth = 10;
            percentages[1] = col2.PercentWidth;

            AbstractTableColumn col3 = table.AppendColumn("ORIGIN", "Provenienza");
            tt[2] = "Provenienza";
            col3.PercentWidth = 30;
            percentages[2] = col3.PercentWidth;

            AbstractTableColumn col5 = table.AppendColumn("ORIGINTIME", "Ora Part.");
            tt[3] = "Ora Part.";
            col5.PercentWidth = 10;
            percentages[3] = col5.PercentWidth;

            AbstractTableColumn col4 = table.AppendColumn("DESTINATION", "Destinazione");
            tt[4] = "Destinazione";            
            col4.PercentWidth = 30;
            percentages[4] = col4.PercentWidth;

            AbstractTableColumn col6 = table.AppendColumn("DESTINATIONTIME", "Ora Arr.");
            tt[5] = "Ora Arr.";
            col6.PercentWidth = 10;
            percentages[5] = col6.PercentWidth;

            //controllo Ingombro sull'intestazione della tabella
            for (int i = 0; i < tt.Length;i++)
            {
                // Measured with the header font, so the check reflects the font actually used for
                // the headings.
                m[i] = TextUtils.MeasureStringWidth(font, tt[i]);

                // The column share is the table width times percent / 100, with one unit of
                // tolerance; e.g. a 200-wide table gives "Treno" 20 units, so a header measuring
                // 22 (22-1 = 21 > 20) triggers the warning while 20.5 does not.
                if (((table.Width * percentages[i]) / 100) < (m[i] - 1) && alertIngombro == false)
                {
                    alertIngombro = true;
                    MessageBox.Show("Attenzione il Font utilizzato per l'INTESTAZIONE è troppo grande! "
                    + '\n'+"Potrebbe esserci uno sforamento!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);                    
                }
            }
                
        }
        //Funzioni di creazione della label per i campi da formattare in maniera diversa tra loro
        private AbstractComponent CreateLabel(ColumnMapping<RPGuaranteedTrains> mapping, RPGuaranteedTrains data, float width)
        {
            Alignment align = new Alignment(96);

            // A null property value throws NullReferenceException at ToString; the text is drawn
            // in the regular style.
            return CreateLabel(data.GetValue(mapping.PropertyName).ToString(), FontStyle.Regular, LineDecorations.Underline, align);
        }

        private AbstractComponent CreateCategoryLabel(ColumnMapping<RPGuaranteedTrains> mapping, RPGuaranteedTrains data, float width)
        {
            Alignment align = new Alignment(96);

            // The size is taken from the table font so the category matches the other cells in
            // height, while family and weight differ.
            Font fnt = FontManager.Instance.GetFont(Velberel.TrainTable.Model.Context.Session.Instance.CommercialServicesFont, rpPageInfo.TableFont.Size, FontStyle.Bold);
            Color col = rpPageInfo.TableFontColor;

            return CreateLabel(data.GetValue(mapping.PropertyName).ToString(), fnt, col, LineDecorations.Underline, align);
        }

       
    }
}
