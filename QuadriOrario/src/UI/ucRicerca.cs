/*
 * Presents a two-panel search screen for timetable boards: a search panel with station,
 * board-number, show-all and support entries, and a results panel holding a grid. On load it
 * builds the extra menu and deserializes the current fascicle into the shared Session, whose
 * validity dates are later shown above the results. Each search handler asks tableFinder for a
 * list of TableFinderInfo, binds it to dgQuadriTrovati, fills the summary labels and swaps panels
 * through VisualizzaPannelloRisultati, after which the binding-complete and paint handlers shape
 * the grid. InitializeTableFinder must run before any search, since every search handler uses
 * tableFinder. Clicking a board link opens its viewer modally, which can send the user back to the
 * search panel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Velberel.Utils.Configuration;
using Velberel.TrainTable.CD.UI.Help;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Context;
using Velberel.TrainTable.CD.Properties;
using Velberel.TrainTable.CD.Utils;
using Velberel.TrainTable.Data.Serialization.Infos;
using Velberel.TrainTable.Data.Serialization;
using Velberel.Utils.Fonts;
using Velberel.TrainTable.Model.Serialization;
using Velberel.Utils;

namespace Velberel.TrainTable.CD.UI
{
    /// <summary>
    /// User control di ricerca.
    /// </summary>
    public partial class ucRicerca : UserControl
    {
        /// <summary>
        /// Menu opened by btnExtra_Click under the extra button; its items are added once, in
        /// ucRicerca_Load.
        /// </summary>
        private ContextMenuStrip contextMenuExtra = new ContextMenuStrip();
        /// <summary>
        /// Holds the name of the search that Enter should trigger in ucRicerca_KeyDown, set by the
        /// text-changed handlers; while it is empty, Enter does nothing.
        /// </summary>
        private string _controlToClick = string.Empty;
        /// <summary>
        /// One serializer instance loads the fascicle on load and board data for printing, and is
        /// handed to every viewer form.
        /// </summary>
        private FascicleSerializer serializer = new FascicleSerializer();
        /// <summary>
        /// Its width is reserved at the right edge of first-column cells in
        /// dgQuadriTrovati_CellPainting.
        /// </summary>
        private Image _newImage = Resources._new;

        /// <summary>
        /// Guard for OnPaint: the station and board-number searches reset it to false so the next
        /// paint resizes the grid once, and OnPaint sets it back to true.
        /// </summary>
        private bool _painted;
        /// <summary>
        /// Every search handler sets this to true, and while it is true VisualizzaPannelloRisultati
        /// keeps btnStampa disabled.
        /// </summary>
        private bool disablePrintResult;
        private PrintUtility printerUtil;
        private Velberel.TrainTable.Model.Finder.TableFinder tableFinder;

        private const string BTN_EXTRA_NAME = "btnExtra";
        private const string LINK_LABEL_NUOVA_RICERCA_NAME = "llNuovaRicerca";
        /// <summary>
        /// These two names are the values ucRicerca_KeyDown switches on; they match the designer
        /// names of the station and board-number search picture boxes.
        /// </summary>
        private const string BTN_RIC_STAZIONE_NAME = "pbInviaRicStazione";
        private const string BTN_RIC_QUADRO_NAME = "pbInviaRicNumquadro";

        private const string DEFAULT_FONT_NAME = "Microsoft sans serif";
        /// <summary>
        /// The three column widths add up to 60 + 602 + 135 = 797, the width OnPaint gives the
        /// grid.
        /// </summary>
        private const int FIRST_COL_WIDTH = 60;
        private const int SECOND_COL_WIDTH = 602;
        private const int THIRD_COL_WIDTH = 135;
        private const int BORDER_WIDTH = 1;
        /// <summary>
        /// HEADER_HEIGHT and ROW_HEIGHT feed the grid height formula in OnPaint.
        /// </summary>
        private const int HEADER_HEIGHT = 41;
        private const int ROW_HEIGHT = 22;

        public const string FASCICLEDATAFILESERVER_KEY = "FascicleDataFileServer";

        public const string FASCICLEDATAFILETXT_KEY = "FascicleDataFileTxt";

        public const string FASCICLEDATAFILESERVERTXT_KEY = "FascicleDataFileServerTxt";

        /// <summary>
        /// Inizializza una nuova istanza della classe <see cref="ucRicerca"/>.
        /// </summary>
        public ucRicerca()
        {
            // Initializza i componenti del controllo.
            this.InitializeComponent();

            // Evaluates to false here, because the grid has no rows yet.
            btnStampa.Enabled = pnlRisultati.Visible && dgQuadriTrovati.Rows.Count > 0;
            txtStazione1.Text = "";
            btnStampa.Visible = false;
            // With the print button hidden, the extra button takes its horizontal slot in the
            // lower bar.
            btnExtra.Left = btnStampa.Left;
        }

        /// <summary>
        /// Inizializza il tableFinder recuperando l'ID del fascicolo corrente
        /// </summary>
        public void InitializeTableFinder()
        {
            // Every search handler and SuggestLocalityForm use this finder, so it has to exist
            // before the user can start a search.
            this.tableFinder = new Velberel.TrainTable.Model.Finder.TableFinder(new FascicleSerializerContext());
        }


        private void ucRicerca_Load(object sender, EventArgs e)
        {
            // Each entry is wired to its handler here, with separators between them; Load runs
            // once, so the menu is not duplicated.
            this.contextMenuExtra.Items.Add(new ToolStripMenuItem("Info...", null, Info));
            this.contextMenuExtra.Items.Add(new ToolStripSeparator());
            this.contextMenuExtra.Items.Add(new ToolStripMenuItem("Aggiornamenti...", null, this.Aggiornamenti));
            this.contextMenuExtra.Items.Add(new ToolStripSeparator());
            this.contextMenuExtra.Items.Add(new ToolStripMenuItem("Opzioni aggiornamenti...", null, this.Opzioni));
            this.contextMenuExtra.Items.Add(new ToolStripSeparator());
            this.contextMenuExtra.Items.Add(new ToolStripMenuItem("&Help", null, this.Help));

            // Only when not in the designer is the current fascicle loaded into Session, which the
            // search handlers read for the validity dates.
            dgQuadriTrovati.Rows.Clear();
            // do not call deserailizer when in the designer
            if (! DesignMode)
                Session.Instance.CurrentFascicle = serializer.DeSerializeFascicle();
        }

        private void Info(object sender, EventArgs e)
        {
            // The info dialog is modal; the local reference is dropped once it closes.
            frmInfo frminfo = new frmInfo();
            frminfo.ShowDialog();
            frminfo = null;
        }

        private void Help(object sender, EventArgs e)
        {
            frmHelpExtra frmHelpExtra = new frmHelpExtra();
            frmHelpExtra.ShowDialog();
            frmHelpExtra = null;
        }

        private void Update(object sender, EventArgs e)
        {
            // The executable name comes from the UpdateManager setting, falling back to the given
            // default, and is resolved against the application's startup folder.
            string updmgr = ConfigurationUtil.GetConfigurationSetting("UpdateManager", "updmgr.exe");
            string updmgrPath = Path.Combine(Application.StartupPath, updmgr);
            Process.Start(updmgrPath);
        }

        /// <summary>
        /// Esegue update manager per far visualizzare all'utente il tab relativo alle opzioni dell'update.
        /// </summary>
        private void UpdateInfo(object sender, EventArgs e)
        {
            // Prende il full path dell'esegubile dell'update manager.
            string updmgr = ConfigurationUtil.GetConfigurationSetting("UpdateManager", "updmgr.exe");
            // Resolves the update manager the same way as Update, against the startup folder.
            string updmgrPath = Path.Combine(Application.StartupPath, updmgr);

            // Prende i parametri da passare all'eseguibile dell'update manager.
            string param = ConfigurationUtil.GetConfigurationSetting("UpdateManagerOptionsParam", "-o");

            // The process is started without waiting for it to exit.
            Process.Start(updmgrPath, param);
        }

        /// <summary>
        /// Evidenzia il pulsante quando il mouse vi passa sopra.
        /// </summary>
        private void btn_MouseEnter(object sender, EventArgs e)
        {
            // Shared by all four lower-bar buttons: Popup while the pointer is over a button, and
            // Flat again on leave.
            Button sndr = sender as Button;
            sndr.FlatStyle = FlatStyle.Popup;
        }

        /// <summary>
        /// Ripristina lo stile del pulsante quando il mouse esce.
        /// </summary>
        private void btn_MouseLeave(object sender, EventArgs e)
        {
            Button sndr = sender as Button;
            sndr.FlatStyle = FlatStyle.Flat;
        }

        /// <summary>
        /// Mostra il menu extra sotto il relativo pulsante.
        /// </summary>
        private void btnExtra_Click(object sender, EventArgs e)
        {
            // The point is relative to btnExtra, so the menu's top-left corner sits at the
            // button's bottom-left corner.
            this.contextMenuExtra.Show(this.btnExtra, new Point(0, this.btnExtra.Height));
        }

        /// <summary>
        /// Gestisce l'evento click del button di input della stazione.
        /// </summary>
        private void pbInviaRicStazione_Click(object sender, EventArgs e)
        {
            // canSearch becomes false if the user cancels either suggestion dialog; the search is
            // then skipped and the grid and labels keep their previous content.
            bool canSearch = true;
            disablePrintResult = true;

            // One suggestion form is reused for both station boxes and bound to the shared
            // tableFinder.
            SuggestLocalityForm f = new SuggestLocalityForm();
            f.SetTableFinder(this.tableFinder);
            f.maxLimitLoading = 0;
            this.lblRicerca.Text = "Ricerca per stazione ";

            // any matching for 1st textbox
            if (string.IsNullOrEmpty(this.txtStazione1.Text) || (! this.tableFinder.ExistlLocalityName(this.txtStazione1.Text) || this.tableFinder.ExistLocalityNamePart(this.txtStazione1.Text)))
            {
                // Reached when the first box is empty, is not an exact locality name, or also
                // matches as part of a name; on OK the chosen locality replaces the typed text.
                f.SearchByWord = true;
                f.SetLocality(this.txtStazione1.Text);

                if (f.ShowDialog() == DialogResult.OK)
                    this.txtStazione1.Text = f.SelectedLocality;
                else // user pressed cancel
                    canSearch = false;
            }

            // any matching for 2nd textbox
            if (! string.IsNullOrEmpty(this.txtStazione2.Text))
            {
                // The second box is checked only when it is not empty, with the same exact-name
                // and part-of-name rule as the first.
                if (! this.tableFinder.ExistlLocalityName(this.txtStazione2.Text) || this.tableFinder.ExistLocalityNamePart(this.txtStazione2.Text))
                {
                    f.SearchByWord = true;
                    f.SetLocality(this.txtStazione2.Text);

                    if (f.ShowDialog() == DialogResult.OK)
                        this.txtStazione2.Text = f.SelectedLocality;
                    else // user pressed cancel
                        canSearch = false;
                }
            }

            // search data and fill grid
            if (canSearch)
            {
                // Both texts are passed, so the second entry may be an empty string.
                List<TableFinderInfo> list = this.tableFinder.FindByLocalities(new string[]{this.txtStazione1.Text, this.txtStazione2.Text});

                dgQuadriTrovati.DataSource = list;

                // The validity-period label is updated only when something was found; with zero
                // results it keeps its earlier text.
                if (list.Count > 0)
                {
                    Fascicolo currentFascicle = Session.Instance.CurrentFascicle;
                    lblDateValidita.Text = string.Format("Risultato della ricerca  per il periodo di validità orario: {0} - {1}", currentFascicle.StartDateExtended, currentFascicle.EndDateExtended);
                }
                // For first station A and second station B the label reads "A ( addizionale
                // stazione B)"; a blank or whitespace second box adds nothing.
                lblStazioneCercata.Text = this.txtStazione1.Text;
                if (this.txtStazione2.Text.Trim() != string.Empty)
                {
                    this.lblStazioneCercata.Text += string.Format(" ( addizionale stazione {0})", this.txtStazione2.Text);
                }

                // The count shown is the list size, set before the panel swap so the results panel
                // opens already filled in.
                this.lblNumRisultati.Text = list.Count.ToString();
                VisualizzaPannelloRisultati();
                // Resetting the guard makes the next OnPaint size the grid to the new row count.
                this._painted = false;
            }
        }

        private void pbInviaTuttiQuadri_Click(object sender, EventArgs e)
        {
            disablePrintResult = true;
            // Lists every board; the labels reuse the board-number wording and echo whatever is in
            // txtNumquadro.
            List<TableFinderInfo> list = this.tableFinder.FindAll();
            this.dgQuadriTrovati.DataSource = list;
            this.lblNumRisultati.Text = list.Count.ToString();
            this.lblRicerca.Text = "Ricerca per quadro ";
            this.lblStazioneCercata.Text = this.txtNumquadro.Text;
            Fascicolo currentFascicle = Session.Instance.CurrentFascicle;
            // Unlike the station search, the validity dates are written even when the list is
            // empty, using the fascicle loaded in ucRicerca_Load.
            lblDateValidita.Text = string.Format("Risultato della ricerca  per il periodo di validità orario: {0} - {1}", currentFascicle.StartDateExtended, currentFascicle.EndDateExtended);
            VisualizzaPannelloRisultati();
            this._painted = false;
        }

        private void pbInviaRicNumquadro_Click(object sender, EventArgs e)
        {
            disablePrintResult = true;
            // search data and fill grid
            List<TableFinderInfo> list = this.tableFinder.FindByTableNumber(this.txtNumquadro.Text);
            // Assigning DataSource raises DataBindingComplete, where the columns are hidden,
            // ordered and styled.
            this.dgQuadriTrovati.DataSource = list;
            this.lblNumRisultati.Text = list.Count.ToString();
            this.lblRicerca.Text = "Ricerca per quadro ";
            this.lblStazioneCercata.Text = this.txtNumquadro.Text;
            Fascicolo currentFascicle = Session.Instance.CurrentFascicle;
            lblDateValidita.Text = string.Format("Risultato della ricerca  per il periodo di validità orario: {0} - {1}", currentFascicle.StartDateExtended, currentFascicle.EndDateExtended);
            VisualizzaPannelloRisultati();
            // Lets the next OnPaint resize the grid to the new result count.
            this._painted = false;
        }

        private void btnAvanti_Click(object sender, EventArgs e)
        {
            // btnAvanti is enabled only while the search panel is shown, so this returns to the
            // last results without searching again.
            this.VisualizzaPannelloRisultati();
        }

        private void btnIndietro_Click(object sender, EventArgs e)
        {
            this.VisualizzaPannelloRicerca();
        }

        private void btnIndietro_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Returns to the search panel and selects the first station's text so it can be
            // retyped directly.
            this.VisualizzaPannelloRicerca();
            this.txtStazione1.Focus();
            this.txtStazione1.SelectAll();
        }

        /// <summary>
        /// Shared by llNuovaRicerca and llModificaDati: both return to the search panel, but only
        /// the new-search link clears the three inputs, while the edit link keeps them for
        /// changing.
        /// </summary>
        private void ll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.VisualizzaPannelloRicerca();
            LinkLabel linkLabel = sender as LinkLabel;
            if (linkLabel.Name == LINK_LABEL_NUOVA_RICERCA_NAME)
            {
                this.txtStazione1.Text = string.Empty;
                this.txtStazione2.Text = string.Empty;
                this.txtNumquadro.Text = string.Empty;
            }
        }

        private void ll_MouseEnter(object sender, EventArgs e)
        {
            LinkLabel sndr = sender as LinkLabel;
            // Uses the same red as the grid's selected-cell text, giving one hover colour for
            // links across the control.
            sndr.LinkColor = Color.FromArgb(172, 0, 2);
        }

        private void ll_MouseLeave(object sender, EventArgs e)
        {
            LinkLabel sndr = sender as LinkLabel;
            sndr.LinkColor = Color.Black;
        }

        private void dgQuadriTrovati_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Runs after every DataSource assignment, so each search gets the same column layout.
            DataGridView sndr = sender as DataGridView;

            sndr.EnableHeadersVisualStyles = false;

            // The separate number and direction columns are hidden, leaving the combined
            // TableNumberAndDirection column as the only visible board identifier.
            sndr.Columns["TableNumber"].Visible = false;
            sndr.Columns["TableDirection"].Visible = false;

            // Display index 0 is what the click, hover and paint handlers test for, so the link
            // column must stay first.
            sndr.Columns["TableNumberAndDirection"].DisplayIndex = 0;
            sndr.Columns["TableName"].DisplayIndex = 1;
            sndr.Columns["ExportDate"].DisplayIndex = 2;

            sndr.Columns["TableNumberAndDirection"].HeaderText = "Linea";
            sndr.Columns["TableName"].HeaderText = "Descrizione";
            sndr.Columns["ExportDate"].HeaderText = "Aggiornato al";

            sndr.Columns["TableNumberAndDirection"].Width = FIRST_COL_WIDTH;
            sndr.Columns["TableName"].Width = SECOND_COL_WIDTH;
            sndr.Columns["ExportDate"].Width = THIRD_COL_WIDTH;

            sndr.Columns["ExportDate"].DefaultCellStyle.Format = "dd.MM.yyyy";
            sndr.Columns["TableNumberAndDirection"].DefaultCellStyle.Font = FontManager.Instance.GetFont(DEFAULT_FONT_NAME, 9F, FontStyle.Bold);

            // A white selection background with red text makes a selected row look like a hovered
            // link instead of a system highlight.
            sndr.Columns["ExportDate"].DefaultCellStyle.SelectionBackColor = Color.White;
            sndr.Columns["TableNumberAndDirection"].DefaultCellStyle.SelectionBackColor = Color.White;
            sndr.Columns["TableName"].DefaultCellStyle.SelectionBackColor = Color.White;

            sndr.Columns["ExportDate"].DefaultCellStyle.SelectionForeColor = Color.FromArgb(172, 0, 2);
            sndr.Columns["TableNumberAndDirection"].DefaultCellStyle.SelectionForeColor = Color.FromArgb(172, 0, 2);
            sndr.Columns["TableName"].DefaultCellStyle.SelectionForeColor = Color.FromArgb(172, 0, 2);
        }

        /// <summary>
        /// Override dell'evento Paint.
        /// </summary>
        /// <param name="e">Parametro di tipo PaintEventArgs.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Aggiusto le dimensioni della datagrid in modo che sia tutta visibile e in modo da
            // visualizzare la barra di scorrimento se il risultato è piu grande dello spazio a 
            // disposizione.
            if (this.pnlRisultati.Visible && !this._painted && !this.DesignMode)
            {
                // Set before resizing, so the paints that the resize itself triggers skip this
                // block.
                this._painted = true;

                int width = 797;
                // Each row adds ROW_HEIGHT minus one pixel; for 10 rows: 41 + 22 * 10 - 10 = 251
                // pixels.
                int height = HEADER_HEIGHT + (ROW_HEIGHT * dgQuadriTrovati.Rows.Count) - dgQuadriTrovati.Rows.Count;

                this.dgQuadriTrovati.Width = width;
                this.dgQuadriTrovati.Height = height;
                this.dgQuadriTrovati.Font = FontManager.Instance.GetFont(DEFAULT_FONT_NAME, 10F);

                Form form = this.FindForm();
                // A vertical scroll bar is set only when the computed grid height exceeds the
                // height of the containing form.
                if (height > form.Height)
                {
                    dgQuadriTrovati.ScrollBars = ScrollBars.Vertical;
                }
            }
        }

        #region Event Handlers

        /// <summary>
        /// Gestisce l'invio del form.
        /// </summary>
        /// <param name="sender">Chi scatena l'evento.</param>
        /// <param name="e">Parametro di tipo KeyEventArgs.</param>
        private void ucRicerca_KeyDown(object sender, KeyEventArgs e)
        {
            // Wired to the three text boxes and the control itself; it acts only on Return while
            // the search panel is visible.
            if (this.pnlRicerca.Visible && e.KeyCode == Keys.Return)
            {
                // Runs the search whose box was edited last; for example, typing in txtNumquadro
                // after a station name makes Enter run the board-number search.
                switch (this._controlToClick)
                {
                    case BTN_RIC_STAZIONE_NAME:
                        this.pbInviaRicStazione_Click(this, new EventArgs());
                        break;

                    case BTN_RIC_QUADRO_NAME:
                        this.pbInviaRicNumquadro_Click(this, new EventArgs());
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gestisce l evento di varizione della casella di testo.
        /// </summary>
        /// <param name="sender">Chi scatena l'evento.</param>
        /// <param name="e">Parametro di tipo EventArgs.</param>
        private void txtStazione_TextChanged(object sender, EventArgs e)
        {
            // Both station boxes share this handler, so editing either one points Enter at the
            // station search.
            this._controlToClick = BTN_RIC_STAZIONE_NAME;
        }

        /// <summary>
        /// Gestisce l evento di varizione della casella di testo.
        /// </summary>
        /// <param name="sender">Chi scatena l'evento.</param>
        /// <param name="e">Parametro di tipo EventArgs.</param>
        private void txtNumquadro_TextChanged(object sender, EventArgs e)
        {
            // Editing the board number points Enter at the board-number search.
            this._controlToClick = BTN_RIC_QUADRO_NAME;
        }

        #endregion

        /// <summary>
        /// Ricerca nel controllo il controllo specificato nella stringa che viene passata come parametro.
        /// </summary>
        /// <param name="strControlName">Nome del controllio da ricercare.</param>
        /// <returns>Controllo.</returns>
        private Control FindControl(string strControlName)
        {
            // Searches every nested control; it returns null for an empty name or when no control
            // matches, otherwise the first match.
            return strControlName.Length == 0 || this.Controls.Find(strControlName, true).Length == 0 ?
                null : this.Controls.Find(strControlName, true)[0];
        }

        /// <summary>
        /// Fa vedere il pannello di ricerca.
        /// </summary>
        private void VisualizzaPannelloRicerca()
        {
            this.pnlRicerca.Location = new Point(this.pnlRicerca.Location.X, this.pnlRicerca.Location.Y);
            this.pnlRicerca.Show();
            this.pnlRisultati.Hide();
            // Avanti becomes available to reopen the results, and Indietro is disabled because the
            // search panel is the start page.
            this.btnAvanti.Enabled = true;
            this.btnIndietro.Enabled = false;
            // Evaluated after pnlRisultati is hidden, so it always disables printing here.
            this.btnStampa.Enabled = this.pnlRisultati.Visible && this.dgQuadriTrovati.Rows.Count > 0;
        }

        /// <summary>
        /// Fa vedere il pannello dei risultati.
        /// </summary>
        private void VisualizzaPannelloRisultati()
        {
            // The results panel takes the search panel's position before the visibility swap.
            this.pnlRisultati.Location = new Point(this.pnlRicerca.Location.X, this.pnlRicerca.Location.Y);
            this.pnlRisultati.Show();
            this.pnlRicerca.Hide();
            this.btnIndietro.Enabled = true;
            this.btnAvanti.Enabled = false;

            // Printing is enabled only when results are visible, there is at least one row, and
            // disablePrintResult is false.
            this.btnStampa.Enabled = this.pnlRisultati.Visible && this.dgQuadriTrovati.Rows.Count > 0 && ! this.disablePrintResult;
        }

        private void dgQuadriTrovati_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewColumn column = this.dgQuadriTrovati.Columns[e.ColumnIndex];

            // Only the link column, at display index 0, opens a board; header clicks, which carry
            // row index -1, are ignored.
            if (column.DisplayIndex == 0 && e.RowIndex >= 0)
            {
                // The link text, the TableNumberAndDirection value, is what the viewer receives as
                // the table ID.
                string tableID = this.dgQuadriTrovati.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

                frmNewViewer frmViewER = new frmNewViewer(tableID, this.serializer);
                frmViewER.FormClosed += new FormClosedEventHandler(this.frm_FormClosed);
                // The viewer is modal, so RequestTornaAlMenuPrincipale is read only after the user
                // closes it.
                frmViewER.ShowDialog();

                //se richiesto dall'utente rimando alla pagina casa della riceca
                if (frmViewER.RequestTornaAlMenuPrincipale)
                {
                    this.VisualizzaPannelloRicerca();
                }
            }
        }

        /// <summary>
        /// Gestisce quando viene chiuso il form dei grafici Viewer.
        /// </summary>
        /// <param name="sender">Chi scatena l'evento.</param>
        /// <param name="e">Parametro di tipo FormClosedEventArgs.</param>
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // After each viewer closes, GCHelper runs a collection cycle up to GC.MaxGeneration.
            GCHelper.CallGCCycle((uint)GC.MaxGeneration);
        }

        private void llInizioPagina_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.dgQuadriTrovati.Rows.Count > 0)
            {
                // The row-count check prevents setting a scroll index on an empty grid.
                this.dgQuadriTrovati.FirstDisplayedScrollingRowIndex = 0;
            }

        }

        private void pbArrowUp_Click(object sender, EventArgs e)
        {
            if (this.dgQuadriTrovati.Rows.Count > 0)
            {
                // The arrow picture does the same thing as the "inizio pagina" link.
                this.dgQuadriTrovati.FirstDisplayedScrollingRowIndex = 0;
            }

        }

        private void dgQuadriTrovati_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewColumn column = this.dgQuadriTrovati.Columns[e.ColumnIndex];
            // Hover colouring applies only to data cells of the link column; -1 is the header row.
            if (column.DisplayIndex == 0 && e.RowIndex != -1)
            {
                // First-column cells are link cells because TableNumberAndDirection is a
                // DataGridViewLinkColumn.
                DataGridViewLinkCell cell = this.dgQuadriTrovati.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewLinkCell;
                cell.LinkColor = Color.FromArgb(172, 0, 2);
            }
        }

        private void dgQuadriTrovati_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewColumn column = this.dgQuadriTrovati.Columns[e.ColumnIndex];
            if (column.DisplayIndex == 0 && e.RowIndex != -1)
            {
                DataGridViewLinkCell cell = this.dgQuadriTrovati.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewLinkCell;
                cell.LinkColor = Color.Black;
            }
        }

        private void dgQuadriTrovati_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridViewColumn column = this.dgQuadriTrovati.Columns[e.ColumnIndex];
            if (column.DisplayIndex == 0 && e.RowIndex != -1 && ! DesignMode)
            {
                // The cell is painted into a rectangle narrowed by _newImage's width, and Handled
                // stops the default full-width paint; a 60-pixel cell with a 16-pixel image paints
                // in 44 pixels.
                Rectangle rect = this.dgQuadriTrovati.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                rect.Width = rect.Width - this._newImage.Width;
                e.Paint(rect, DataGridViewPaintParts.All);
                e.Handled = true;
            }
        }

        /// <summary>
        /// The setter shows and enables the extra button together, while the getter reports only
        /// its visibility.
        /// </summary>
        public bool ShowExtraButton
        {
            get
            {
                return this.btnExtra.Visible;
            }
            set
            {
                this.btnExtra.Visible = value;
                this.btnExtra.Enabled = value;
            }
        }

        private void btnStampa_Click(object sender, EventArgs e)
        {
            // The table ID is read from cell index 4 of the current row, so it depends on the
            // column order produced by binding TableFinderInfo.
            string tableID = this.dgQuadriTrovati.CurrentRow.Cells[4].Value.ToString();
            Fascicolo currentFascicle = Session.Instance.CurrentFascicle;
            serializer.DeSerializeTableInfo(tableID);
            // Table info is loaded first, then the SVG pages, whose count sets the page range
            // passed to frmPrint.
            List<string> list = serializer.DeSerializeTableSVG(tableID);
            // Underscores in the ID are shown as dots, so "12_3" appears as "Quadro 12.3".
            string title = string.Format("Quadro {0}  {1} ({2} - {3})", tableID.Replace("_", "."), serializer.GetTableTitle(tableID), currentFascicle.StartDateExtended, currentFascicle.EndDateExtended);
            frmPrint printForm = new frmPrint(tableID, 0, list.Count);

            printForm.CaptionTitle = title;
            printForm.CurrentFascicle = Session.Instance.CurrentFascicle;
            printForm.SvgSources = list;

            printForm.ShowDialog();
        }

        private void pbInviaRicConsultazione_Click(object sender, EventArgs e)
        {
            disablePrintResult = true;
            frmSupport frmSupport = new frmSupport();
            // The support form is modeless, so the search screen stays usable while it is open.
            frmSupport.Show();
        }

        /// <summary>
        /// A single quick-help window is shared by the three help buttons and is cleared in
        /// frmFastHelp_FormClosed.
        /// </summary>
        private frmFastHelp frmFastHelp;

        private frmFastHelp GetHelpForm()
        {
            // A new window is created only after the previous one has closed; the close handler
            // makes sure a disposed form is never reused.
            if (this.frmFastHelp == null)
            {
                this.frmFastHelp = new frmFastHelp();
                this.frmFastHelp.FormClosed += new FormClosedEventHandler(this.frmFastHelp_FormClosed);
            }

            // A hidden but still-open window is shown again instead of being recreated.
            if (!this.frmFastHelp.Visible)
            {
                this.frmFastHelp.Show();
            }

            return this.frmFastHelp;

        }

        private void pbHelpSearchByStation_Click(object sender, EventArgs e)
        {
            // Each help button reuses the shared window and swaps in its own title and text, then
            // brings the window to the front.
            this.frmFastHelp = this.GetHelpForm();

            this.frmFastHelp.Text = Resources.searchStationHelpTitle;
            this.frmFastHelp.SetHelpMessage(Resources.searchStationHelpTitle, Resources.searchStationHelpText);
            this.frmFastHelp.Show();
            this.frmFastHelp.Focus();
        }

        private void frmFastHelp_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the reference makes the next GetHelpForm create a fresh window.
            this.frmFastHelp = null;
        }

        private void pbHelpSearchByTableNumber_Click(object sender, EventArgs e)
        {
            this.frmFastHelp = this.GetHelpForm();

            // Same flow as the station help, with the board-number texts.
            this.frmFastHelp.Text = Resources.searchTableNumberHelpTitle;
            this.frmFastHelp.SetHelpMessage(Resources.searchTableNumberHelpTitle, Resources.searchTableNumberHelpText);
            this.frmFastHelp.Show();
            this.frmFastHelp.Focus();

        }

        private void pbHelpShowAll_Click(object sender, EventArgs e)
        {
            this.frmFastHelp = this.GetHelpForm();

            // Same flow again, with the show-all texts.
            this.frmFastHelp.Text = Resources.showAllHelpTitle;
            this.frmFastHelp.SetHelpMessage(Resources.showAllHelpTitle, Resources.showAllHelpText);
            this.frmFastHelp.Show();
            this.frmFastHelp.Focus();
        }
        /// <summary>
        /// Gestisce l'evento click degli aggiornamenti.
        /// </summary>
        private void Aggiornamenti(object sender, EventArgs e)
        {
            Aggiornamenti updateManager = new Aggiornamenti(2);
        }

        /// <summary>
        /// Gestisce l'evento click delle opzioni.
        /// </summary>
        private void Opzioni(object sender, EventArgs e)
        {
            // The options dialog is modal; the reference is dropped once it closes.
            Opzioni frmOpzioni = new Opzioni();
            frmOpzioni.ShowDialog();
            frmOpzioni = null;
        }
    }
}
