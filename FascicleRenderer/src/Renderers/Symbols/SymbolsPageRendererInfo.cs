/*
 * Holds the layout settings of a symbols page (spacing, column count, page count, column width and
 * vertical padding) as settable properties that the constructor fills.
 */
using RendererLib.Renderers;
using System.Drawing.Text;
using Velberel.TrainTable.Model;
using Velberel.Utils.Fonts;
using Velberel.TrainTable.Data.Serialization;
using Velberel.Data;
using RendererLib.Renderers.RTF;

namespace FascicleRenderer.Renderers.Symbols
{
    public class SymbolsPageRendererInfo
    {
        public int Distance { get; set; }
        public int Columns { get; set; }
        public int Pages { get; set; }
        public float ColumnWidth { get; set; }
        public float VerticalPadding { get; set; }
        /// <summary>
        /// Parameters run distance, column count, page count, then the two float sizes, which is
        /// not the order they are assigned.
        /// </summary>
        public SymbolsPageRendererInfo(int distance, int cols, int pages, float cWidth, float vPadding)
        {
            this.Distance = distance;
            this.ColumnWidth = cWidth;
            this.VerticalPadding = vPadding;
            this.Columns = cols;
            this.Pages = pages;
        }
    }
}
