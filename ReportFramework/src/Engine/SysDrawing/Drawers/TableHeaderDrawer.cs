using System.Linq;
using System.Collections.Generic;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Utils;
using System.Drawing;
using ReportFramework.Engine.SysDrawing.Templates;

namespace ReportFramework.Engine.SysDrawing.Drawers
{
    /// <summary>
    /// inteface drawer con i tab
    /// </summary>
    public class TableHeaderDrawer : SDReportDrawer
    {
        /// <summary>
        /// dati comuni alle tabelle
        /// </summary>
        private AbstractTable _tableInfo;

        #region Costruttori

        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="tableInfo">info tabella</param>
        /// <param name="reportInfo">info intestopagina</param>
        public TableHeaderDrawer(AbstractTable tableInfo, IReportInfo reportInfo)
            :base (reportInfo)
        {           
            _tableInfo = tableInfo;
        }

        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="tableInfo">info comuni alle tabelle</param>
        /// <param name="reportInfo">info intestopagina</param>
        /// <param name="page">pagina su cui si disegna</param>
        public TableHeaderDrawer(AbstractTable tableInfo, IReportInfo reportInfo, SDReportPage page)
            : base(reportInfo)
        {            
            _tableInfo = tableInfo;
        }

        #endregion

        /// <summary>
        /// Destructor
        /// </summary>
        ~TableHeaderDrawer()
        {
            _tableInfo = null;
        }

        /// <summary>
        /// disegna l'oggetto con la spline
        /// </summary>
        public override void Draw()
        {
            int headerHeight = (int)_tableInfo.CalculateHeaderHeight();
            for (int page = 0; page < _tableInfo.TotalPages; page++)
            {
                float pageY = (page > 0 ? ((_tableInfo.PageStart + page) * _tableInfo.PageHeight) + _tableInfo.TopMargin : _tableInfo.Y);
                PointF location = new PointF(_tableInfo.X, pageY);
                SDReportPage pg = GetPage(location, headerHeight);
                PointF pageLocation = GetPageLocation(location);
                DrawHeaderBackground(pg, pageLocation, headerHeight);
                DrawColumns(pg, pageLocation, headerHeight, _tableInfo.Columns);
            }
        }

        /// <summary>
        /// disegna le colonne dell'header.
        /// è un metodo ricorsivo che si entra dentro gli eventuali subcolumn 
        /// e disegna le colonne. cicla sull'intera lista di colonne fino ad esaurimento
        /// delle colonne.
        /// </summary>
        /// <param name="page">pagina sulla quale si sta disegnando</param>
        /// <param name="location">location</param>
        /// <param name="headerHeight">altezza dell'header</param>
        /// <param name="columnList">lista colonne</param>
        private void DrawColumns(SDReportPage page, PointF location, int headerHeight, List<AbstractTableColumn> columnList)
        {
            columnList.ForEach(column =>
                {
                    DrawHeaderColumn(page, location, column, headerHeight);                    
                    //se contiene subcolumns richiamo il metodo in modo ricorsivo.
                    if (column.SubColumns.Count > 0)
                    {
                        DrawColumns(page, location, headerHeight, column.SubColumns);
                    }
                });
        }

        /// <summary>
        /// Disegna la colonna dell'header. I parametri colInfo, columns, columnLayout e 
        /// borderColumn devono essere obbligatoriamente tutte dello stesso tipo
        /// </summary>
        /// <param name="page">pagina da utilizzare</param>
        /// <param name="location">punto di inizio della tabella</param>
        /// <param name="columnInfo">colonna di un subcolumn</param>
        /// <param name="headerHeight">altezza totale dell'header. utile per evitare
        /// il disegno di linee di colonne subcolumn</param>
        private void DrawHeaderColumn(SDReportPage page, PointF location, AbstractTableColumn columnInfo, int headerHeight)
        {
            //pen per la riga orizzontale
            Pen pen = new Pen(_tableInfo.Border.Color, _tableInfo.Border.Size);
            
            // disegno la caption della colonna e la riga verticale
            Graphics gC = page.Graphics;

            SolidBrush captionBrush = new SolidBrush(_tableInfo.HeaderFontStyle.ForegroundColor);
            gC.DrawString(columnInfo.Caption, _tableInfo.HeaderFontStyle.Font,
                captionBrush,
                new PointF(columnInfo.X + (columnInfo.Width - TextUtils.MeasureString(_tableInfo.HeaderFontStyle.Font, columnInfo.Caption).Width) / 2,
                           location.Y + (columnInfo.Y - _tableInfo.Y)));

            PointF from = new PointF(columnInfo.X, location.Y + columnInfo.Y - _tableInfo.Y);
            PointF to = new PointF(from.X, from.Y + headerHeight - (columnInfo.Y - _tableInfo.Y));
            gC.DrawLine(pen, from, to);

            if (columnInfo.IsSubColumn)
            {                
                from = new PointF(columnInfo.X, location.Y + (columnInfo.Y - _tableInfo.Y));
                to = new PointF(from.X + columnInfo.Width, from.Y);
                gC.DrawLine(pen, from, to);
            }
            captionBrush.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// Disegna lo sfondo dell'header
        /// </summary>
        /// <param name="page">pagina da utilizzare</param>
        /// <param name="location">punto di inizio della tabella</param>
        private void DrawHeaderBackground(SDReportPage page, PointF location, int headerHeight)
        {
            //determina il rettangolo su cui disegnare l'header e il relativo bordo
            RectangleF rect = new RectangleF(location, new SizeF(_tableInfo.Width, headerHeight));

            Graphics g = page.Graphics;

            //sfondo
            using (SolidBrush backBrush = new SolidBrush(_tableInfo.HeaderBackColor))
                g.FillRectangle(backBrush, rect);

            //bordo
            using (Pen borderPen = new Pen(_tableInfo.Border.Color, _tableInfo.Border.Size))
                g.DrawRectangle(borderPen,
                    rect.X, rect.Y, rect.Width, rect.Height);
        }

    }
}
