/*
 * The board viewer. It reads the board's SVG pages (<board>_svg.xml) through the serializer and
 * shows one page at a time in a DrawArea. The ucZoom control sets the zoom: its factors are used
 * as they are;
 * its zoom-in and zoom-out modes make a click on the page step one level at the clicked point.
 * Dragging pans the page. A click on an element with actions (the "ac"/"ap" attributes) runs them
 * through HighlightNoteSvgActionRunner, which first undoes the previous highlight. "Torna alla
 * ricerca" closes the viewer with RequestTornaAlMenuPrincipale set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Svg;
using Velberel.TrainTable.CD.Properties;
using Velberel.TrainTable.CD.UI.SVG.ActionRunner;
using Velberel.TrainTable.CD.UI.SVG.Events;
using Velberel.TrainTable.CD.UI.SVG.UserControls;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Context;
using Velberel.TrainTable.Model.Serialization;

namespace Velberel.TrainTable.CD.UI
{
    public class frmNewViewer : Form
    {
        #region Form designer
        private Panel pnlTop;
        private Label lblTitolo;
        private Button btnPaginaPrecedente;
        private Label lblPagina;
        private Button btnPaginaSuccessiva;
        private ucZoom ucZoom1;
        private Panel pnlLowerBar;
        private Button btnTornaRicerca;
        private Button btnChiudi;
        private DrawArea drawArea;

        private void InitializeComponent()
        {
            this.pnlTop = new Panel();
            this.lblTitolo = new Label();
            this.btnPaginaPrecedente = new Button();
            this.lblPagina = new Label();
            this.btnPaginaSuccessiva = new Button();
            this.ucZoom1 = new ucZoom();
            this.pnlLowerBar = new Panel();
            this.btnTornaRicerca = new Button();
            this.btnChiudi = new Button();
            this.drawArea = new DrawArea();
            this.pnlTop.SuspendLayout();
            this.pnlLowerBar.SuspendLayout();
            this.SuspendLayout();
            // pnlTop
            this.pnlTop.BackColor = Color.White;
            this.pnlTop.Controls.Add(this.lblTitolo);
            this.pnlTop.Controls.Add(this.btnPaginaPrecedente);
            this.pnlTop.Controls.Add(this.lblPagina);
            this.pnlTop.Controls.Add(this.btnPaginaSuccessiva);
            this.pnlTop.Controls.Add(this.ucZoom1);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(1000, 76);
            // lblTitolo
            this.lblTitolo.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitolo.ForeColor = Color.FromArgb(179, 0, 2);
            // as wide as the panel up to the zoom control, two lines high: a long title wraps
            this.lblTitolo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblTitolo.Location = new Point(8, 8);
            this.lblTitolo.Name = "lblTitolo";
            this.lblTitolo.Size = new Size(680, 36);
            // btnPaginaPrecedente
            this.btnPaginaPrecedente.Location = new Point(8, 44);
            this.btnPaginaPrecedente.Name = "btnPaginaPrecedente";
            this.btnPaginaPrecedente.Size = new Size(30, 24);
            this.btnPaginaPrecedente.Text = "<";
            this.btnPaginaPrecedente.Click += new EventHandler(this.btnPaginaPrecedente_Click);
            // lblPagina
            this.lblPagina.Location = new Point(42, 48);
            this.lblPagina.Name = "lblPagina";
            this.lblPagina.Size = new Size(110, 18);
            this.lblPagina.TextAlign = ContentAlignment.MiddleCenter;
            // btnPaginaSuccessiva
            this.btnPaginaSuccessiva.Location = new Point(156, 44);
            this.btnPaginaSuccessiva.Name = "btnPaginaSuccessiva";
            this.btnPaginaSuccessiva.Size = new Size(30, 24);
            this.btnPaginaSuccessiva.Text = ">";
            this.btnPaginaSuccessiva.Click += new EventHandler(this.btnPaginaSuccessiva_Click);
            // ucZoom1
            this.ucZoom1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ucZoom1.Location = new Point(696, 2);
            this.ucZoom1.Name = "ucZoom1";
            this.ucZoom1.ZoomClicked += new ucZoom.ZoomClickedHandler(this.ucZoom1_ZoomClicked);
            this.ucZoom1.ZoomInClicked += new ucZoom.ZoomInClickedHandler(this.ucZoom1_ZoomInClicked);
            this.ucZoom1.ZoomOutClicked += new ucZoom.ZoomOutClickedHandler(this.ucZoom1_ZoomOutClicked);
            this.ucZoom1.ZoomInOutDisabled += new ucZoom.ZoomInOutDisableddHandler(this.ucZoom1_ZoomInOutDisabled);
            // pnlLowerBar
            this.pnlLowerBar.BackColor = Color.FromArgb(0, 113, 108);
            this.pnlLowerBar.Controls.Add(this.btnTornaRicerca);
            this.pnlLowerBar.Controls.Add(this.btnChiudi);
            this.pnlLowerBar.Dock = DockStyle.Bottom;
            this.pnlLowerBar.Name = "pnlLowerBar";
            this.pnlLowerBar.Size = new Size(1000, 33);
            // btnTornaRicerca
            this.btnTornaRicerca.FlatStyle = FlatStyle.Flat;
            this.btnTornaRicerca.ForeColor = Color.White;
            this.btnTornaRicerca.Location = new Point(0, 0);
            this.btnTornaRicerca.Name = "btnTornaRicerca";
            this.btnTornaRicerca.Size = new Size(140, 32);
            this.btnTornaRicerca.Text = "Torna alla ricerca";
            this.btnTornaRicerca.Click += new EventHandler(this.btnTornaRicerca_Click);
            // btnChiudi
            this.btnChiudi.FlatStyle = FlatStyle.Flat;
            this.btnChiudi.ForeColor = Color.White;
            this.btnChiudi.Location = new Point(139, 0);
            this.btnChiudi.Name = "btnChiudi";
            this.btnChiudi.Size = new Size(72, 32);
            this.btnChiudi.Text = "Chiudi";
            this.btnChiudi.Click += new EventHandler(this.btnChiudi_Click);
            // drawArea
            this.drawArea.Dock = DockStyle.Fill;
            this.drawArea.Name = "drawArea";
            this.drawArea.ZoomRequested += new EventHandler<SvgZoomEventArgs>(this.drawArea_ZoomRequested);
            this.drawArea.ActionsRequested += new EventHandler<SvgActionListEventArgs>(this.drawArea_ActionsRequested);
            // frmNewViewer
            this.ClientSize = new Size(1000, 740);
            this.Controls.Add(this.drawArea);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlLowerBar);
            this.Name = "frmNewViewer";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.WindowState = FormWindowState.Maximized;
            this.pnlTop.ResumeLayout(false);
            this.pnlLowerBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The zoom the viewer opens with: the "100%" entry of ucZoom.
        /// </summary>
        private const float DEFAULT_ZOOM = 1f;

        private readonly List<string> pages;
        private int currentPage;
        private readonly ISvgActionRunner actionRunner = new HighlightNoteSvgActionRunner();
        /// <summary>
        /// Guids of the highlight that the last action made, undone by the next one.
        /// </summary>
        private readonly List<string> actionGuids = new List<string>();

        /// <summary>
        /// Set when the user asks to go back to the search.
        /// </summary>
        public bool RequestTornaAlMenuPrincipale { get; private set; }

        public frmNewViewer(string tableID, FascicleSerializer serializer)
        {
            this.InitializeComponent();
            this.Icon = Resources.logoTI;

            this.pages = serializer.DeSerializeTableSVG(tableID);
            Fascicolo fascicle = Session.Instance.CurrentFascicle;
            this.lblTitolo.Text = string.Format("Quadro {0}  {1} ({2} - {3})", tableID.Replace("_", "."), serializer.GetTableTitle(tableID), fascicle.StartDateExtended, fascicle.EndDateExtended);
            this.Text = "Quadri Orario - " + this.lblTitolo.Text;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.ShowPage(0);
            this.ucZoom1.SetZoom(DEFAULT_ZOOM);
        }

        private void ShowPage(int index)
        {
            if (index < 0 || index >= this.pages.Count)
            {
                return;
            }
            this.currentPage = index;
            this.actionGuids.Clear();
            this.drawArea.SetDocument(SvgDocument.FromSvg<SvgDocument>(this.pages[index]));
            this.lblPagina.Text = string.Format("Pagina {0} di {1}", index + 1, this.pages.Count);
            this.btnPaginaPrecedente.Enabled = index > 0;
            this.btnPaginaSuccessiva.Enabled = index < this.pages.Count - 1;
        }

        private void btnPaginaPrecedente_Click(object sender, EventArgs e)
        {
            this.ShowPage(this.currentPage - 1);
        }

        private void btnPaginaSuccessiva_Click(object sender, EventArgs e)
        {
            this.ShowPage(this.currentPage + 1);
        }

        private void ucZoom1_ZoomClicked(object o, ZoomEventArgs e)
        {
            this.drawArea.Zoom = e.ZoomFactor;
            this.ucZoom1.ZoomEnabled(true);
        }

        private void ucZoom1_ZoomInClicked(object o, ZoomEventArgs e)
        {
            this.drawArea.AutoZoom = AutoZoomBehavior.Increase;
        }

        private void ucZoom1_ZoomOutClicked(object o, ZoomEventArgs e)
        {
            this.drawArea.AutoZoom = AutoZoomBehavior.Decrease;
        }

        private void ucZoom1_ZoomInOutDisabled(object o, EventArgs e)
        {
            this.drawArea.AutoZoom = null;
        }

        /// <summary>
        /// A click in zoom-in or zoom-out mode: one level up or down, centred on the clicked point.
        /// </summary>
        private void drawArea_ZoomRequested(object sender, SvgZoomEventArgs e)
        {
            bool zoomIn = this.drawArea.AutoZoom == AutoZoomBehavior.Increase;
            if (zoomIn ? !this.ucZoom1.CanZoomIn() : !this.ucZoom1.CanZoomOut())
            {
                return;
            }

            List<ZoomIndicator> zoomList = this.ucZoom1.GetZoomList();
            int index = zoomList.FindIndex(x => x.FloatValue == this.ucZoom1.GetCurrentZoomFactor());
            this.ucZoom1.SelectZoom(zoomIn ? index + 1 : index - 1);
            this.drawArea.ZoomAt(this.ucZoom1.GetCurrentZoomFactor(), e.Point);
            this.ucZoom1.ZoomEnabled(true);
        }

        private void drawArea_ActionsRequested(object sender, SvgActionListEventArgs e)
        {
            this.actionRunner.Execute(e.Actions, this.actionGuids, e.Area, e.Items);
        }

        private void btnTornaRicerca_Click(object sender, EventArgs e)
        {
            this.RequestTornaAlMenuPrincipale = true;
            this.Close();
        }

        private void btnChiudi_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
