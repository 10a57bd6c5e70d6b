/*
 * Loads a list of zoom levels into a drop-down, lets the user apply the selected level with the
 * button, and toggles zoom-in and zoom-out modes through two clickable pictures. The two flags
 * zoomInSelected and zoomOutSelected are shared by all handlers and record which mode is active;
 * at most one is ever true, and clicking the active mode again clears both. Every handler reads
 * the selected ZoomIndicator's FloatValue and passes it to the host through an event. The host
 * must subscribe to ZoomClicked, ZoomInClicked, ZoomOutClicked and ZoomInOutDisabled before any
 * click, because each event is invoked directly. ZoomEnabled sets what is enabled and picks each
 * icon from the enabled state and the mode flags.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velberel.TrainTable.CD.Properties;

#endregion

namespace Velberel.TrainTable.CD.UI
{
    /// <summary>
    ///   Partial class per l'implementazione della form
    /// </summary>
    public partial class ucZoom : UserControl
    {
        /// <summary>
        ///   Costruttore di default
        /// </summary>
        public ucZoom()
        {
            InitializeComponent();
        }

        /// <summary>
        ///   Gestisce l'evento di caricamento di controllo, inizializzando la combo box di selezione zoom
        /// </summary>
        /// <param name="sender"> Il mittente. </param>
        /// <param name="e"> Parametri addizionali. </param>
        private void ucZoom_Load(object sender, EventArgs e)
        {
            // DisplayMember is set before DataSource, so the items show their StringValue as soon
            // as they are bound.
            this.cmbZoom.DisplayMember = "StringValue";
            this.cmbZoom.DataSource = ZoomIndicator.GenerateZoomList();

            // Starts at the first level, where CanZoomOut is false. Setting index 0 on an empty
            // list throws ArgumentOutOfRangeException.
            this.cmbZoom.SelectedIndex = 0;
        }

        /// <summary>
        ///   Gestisce il click su pulsante di esecuzione dello zoom. In particolare, disattiva gli zoom in e zoom out
        ///   e lancia l'evento ZoomClicked con il valore di zoom selezionato
        /// </summary>
        /// <param name="sender"> Il mittente. </param>
        /// <param name="e"> Parametri addizionali. </param>
        private void pbZoom_Click(object sender, EventArgs e)
        {
            // Clearing the mode first raises ZoomInOutDisabled before ZoomClicked, so the host
            // sees the mode end before the new level arrives.
            ZoomInOutDisable();

            var currentZoom = (ZoomIndicator) cmbZoom.SelectedItem;
            this.ZoomClicked(this, new ZoomEventArgs(currentZoom.FloatValue));
        }

        /// <summary>
        ///   Gestisce il click su pulsante di effettuazione dello zoom in. Nello specifico, legge il valore di zoom corrente e
        ///   lancia l'evento ZoomInClicked che chiamer il delegato corrispondente
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The <see cref="System.EventArgs" /> instance containing the event data. </param>
        private void rbZoomIn_Click(object sender, EventArgs e)
        {
            // Clicking zoom-in while it is already active ends the mode instead of raising
            // ZoomInClicked again.
            if (this.zoomInSelected)
            {
                this.ZoomInOutDisable();
            }
            else
            {
                // Setting both flags keeps the two modes exclusive.
                this.zoomInSelected = true;
                this.zoomOutSelected = false;

                this.rbZoomIn.Image = Resources.zoomIn_32active;
                // The other icon is reset only while it is enabled, so a disabled icon is not
                // overwritten.
                if (this.rbZoomOut.Enabled) { this.rbZoomOut.Image = Resources.zoom_out_32; }

                var currentZoom = (ZoomIndicator) cmbZoom.SelectedItem;
                ZoomInClicked(this, new ZoomEventArgs(currentZoom.FloatValue));
            }
        }

        /// <summary>
        ///   Gestisce il click su pulsante di effettuazione dello zoom out. Nello specifico, legge il valore di zoom corrente
        ///   e lancia l'evento ZoomOutClicked che chiamer il delegato corrispondente
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The <see cref="System.EventArgs" /> instance containing the event data. </param>
        private void rbZoomOut_Click(object sender, EventArgs e)
        {
            if (this.zoomOutSelected)
            {
                this.ZoomInOutDisable();
            }
            else
            {
                this.zoomInSelected = false;
                this.zoomOutSelected = true;

                // Mirrors the zoom-in handler: the enabled zoom-in icon loses its active look
                // before zoom-out becomes active.
                if (this.rbZoomIn.Enabled) { this.rbZoomIn.Image = Resources.zoom_in_32; }
                this.rbZoomOut.Image = Resources.zoomOut_32active;

                var currentZoom = (ZoomIndicator) cmbZoom.SelectedItem;
                ZoomOutClicked(this, new ZoomEventArgs(currentZoom.FloatValue));
            }
        }

        /// <summary>
        ///   Gestisce la disabilitazione degli zoom in zoom out, e ne ripristina l'icona originale
        /// </summary>
        public void ZoomInOutDisable()
        {
            this.zoomInSelected = false;
            this.zoomOutSelected = false;

            if (this.rbZoomIn.Enabled) { this.rbZoomIn.Image = Resources.zoom_in_32; }
            if (this.rbZoomOut.Enabled) { this.rbZoomOut.Image = Resources.zoom_out_32; }

            ZoomInOutDisabled(this, new EventArgs());
        }

        /// <summary>
        ///   Gestisce l'abilitazione/disabilitazione degli zoom in/out
        /// </summary>
        /// <param name="enabled"> true per abilitare gli zoom in/out, false al contrario </param>
        public void ZoomEnabled(bool enabled)
        {
            cmbZoom.Enabled = enabled;
            btnZoom.Enabled = enabled;
            // For example, with three levels and index 2, CanZoomIn is false, so zoom-in stays
            // disabled even when enabled is true.
            rbZoomIn.Enabled = enabled && CanZoomIn();
            rbZoomOut.Enabled = enabled && CanZoomOut();

            // A disabled state outranks a selected one, so an active mode on a disabled picture
            // shows the disabled icon while its flag stays set.
            if (!this.rbZoomIn.Enabled)
            {
                this.rbZoomIn.Image = Resources.zoomIn_32disabled;
            }
            else if (this.zoomInSelected)
            {
                this.rbZoomIn.Image = Resources.zoomIn_32active;
            }
            else
            {
                this.rbZoomIn.Image = Resources.zoom_in_32;
            }

            if (!this.rbZoomOut.Enabled)
            {
                this.rbZoomOut.Image = Resources.zoomOut_32disabled;
            }
            else if (this.zoomOutSelected)
            {
                this.rbZoomOut.Image = Resources.zoomOut_32active;
            }
            else
            {
                this.rbZoomOut.Image = Resources.zoom_out_32;
            }
        }

        /// <summary>
        ///   Restituisce il valore corrente di zoom
        /// </summary>
        /// <returns> Zoom, se correttamente selezionato </returns>
        public float GetCurrentZoomFactor()
        {
            // This throws when nothing is selected, for example before Load has bound the list.
            return ((ZoomIndicator) cmbZoom.SelectedItem).FloatValue;
        }

        /// <summary>
        ///   Restituisce la lista degli zoom disponibili
        /// </summary>
        /// <returns> La lista degli zoom </returns>
        public List<ZoomIndicator> GetZoomList()
        {
            // SetZoom selects combo box rows by this list's positions, so it must hold the same
            // levels in the same order as the bound list.
            return ZoomIndicator.GenerateZoomList();
        }

        /// <summary>
        ///   Imposta lo zoom corrente al valore indicato
        /// </summary>
        /// <param name="index"> L'indice dello zoom corrente </param>
        public void SelectZoom(int index)
        {
            // An index outside the list throws ArgumentOutOfRangeException; -1 clears the
            // selection.
            cmbZoom.SelectedIndex = index;
        }

        /// <summary>
        ///   Imposta lo zoom corrente al fattore indicato, lo sceglie tra quelli disponibili nella lista, ne sceglie uno ed
        ///   invoca le notifiche per fare il ridisegno
        /// </summary>
        /// <param name="zoom"> Il valore dello zoom corrente </param>
        public void SetZoom(float zoom)
        {
            // Nearest-level search. For levels 0.5, 1 and 2 and a zoom of 1.4, the differences are
            // 0.9, 0.4 and 0.6, so index 1 is selected. The strict comparison keeps the earlier
            // level on a tie, so 1.5 picks 1.
            float diff = float.MaxValue;
            List<ZoomIndicator> zoomList = GetZoomList();

            for (int i = 0; i < zoomList.Count; i++)
            {
                if (diff > Math.Abs(zoomList[i].FloatValue - zoom))
                {
                    diff = Math.Abs(zoomList[i].FloatValue - zoom);
                    // The selection changes at each closer match, so the combo box may move
                    // several times before it reaches the nearest level.
                    SelectZoom(i);
                }
            }

            var currentZoom = (ZoomIndicator) cmbZoom.SelectedItem;
            // Unlike the button, this raises ZoomClicked without clearing an active zoom-in or
            // zoom-out mode.
            ZoomClicked(this, new ZoomEventArgs(currentZoom.FloatValue));
        }

        private void rbZoomOut_CheckedChanged(object sender, EventArgs e) {}

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e) {}
    }
}
