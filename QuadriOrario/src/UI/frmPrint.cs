/*
 * Prints pages of a board: the user picks the range of pages and the printer, and PrintUtility
 * prints them from the board's SVG pages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velberel.TrainTable.CD.Properties;
using Velberel.TrainTable.CD.Utils;
using Velberel.TrainTable.Model;

namespace Velberel.TrainTable.CD.UI
{
    public class frmPrint : Form
    {
        #region Form designer
        private Label lblTitolo;
        private Label lblDa;
        private NumericUpDown udDa;
        private Label lblA;
        private NumericUpDown udA;
        private Button btnStampa;
        private Button btnAnnulla;

        private void InitializeComponent()
        {
            this.lblTitolo = new Label();
            this.lblDa = new Label();
            this.udDa = new NumericUpDown();
            this.lblA = new Label();
            this.udA = new NumericUpDown();
            this.btnStampa = new Button();
            this.btnAnnulla = new Button();
            this.SuspendLayout();
            // lblTitolo
            this.lblTitolo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitolo.Location = new Point(12, 12);
            this.lblTitolo.Name = "lblTitolo";
            this.lblTitolo.Size = new Size(420, 36);
            // lblDa
            this.lblDa.Location = new Point(12, 60);
            this.lblDa.Name = "lblDa";
            this.lblDa.Size = new Size(70, 18);
            this.lblDa.Text = "Da pagina";
            // udDa
            this.udDa.Location = new Point(88, 58);
            this.udDa.Name = "udDa";
            this.udDa.Size = new Size(50, 20);
            // lblA
            this.lblA.Location = new Point(160, 60);
            this.lblA.Name = "lblA";
            this.lblA.Size = new Size(60, 18);
            this.lblA.Text = "a pagina";
            // udA
            this.udA.Location = new Point(226, 58);
            this.udA.Name = "udA";
            this.udA.Size = new Size(50, 20);
            // btnStampa
            this.btnStampa.Location = new Point(256, 96);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new Size(85, 25);
            this.btnStampa.Text = "Stampa...";
            this.btnStampa.Click += new EventHandler(this.btnStampa_Click);
            // btnAnnulla
            this.btnAnnulla.DialogResult = DialogResult.Cancel;
            this.btnAnnulla.Location = new Point(347, 96);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new Size(85, 25);
            this.btnAnnulla.Text = "Annulla";
            // frmPrint
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new Size(444, 133);
            this.Controls.Add(this.lblTitolo);
            this.Controls.Add(this.lblDa);
            this.Controls.Add(this.udDa);
            this.Controls.Add(this.lblA);
            this.Controls.Add(this.udA);
            this.Controls.Add(this.btnStampa);
            this.Controls.Add(this.btnAnnulla);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrint";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Stampa";
            this.ResumeLayout(false);
        }
        #endregion

        private readonly string tableID;

        public frmPrint(string tableID, int firstPage, int pageCount)
        {
            this.InitializeComponent();
            this.Icon = Resources.logoTI;
            this.tableID = tableID;

            this.udDa.Minimum = this.udA.Minimum = 1;
            this.udDa.Maximum = this.udA.Maximum = Math.Max(1, pageCount);
            this.udDa.Value = Math.Min(this.udDa.Maximum, firstPage + 1);
            this.udA.Value = this.udA.Maximum;
        }

        public string CaptionTitle
        {
            get { return this.lblTitolo.Text; }
            set { this.lblTitolo.Text = value; }
        }

        public Fascicolo CurrentFascicle { get; set; }

        public List<string> SvgSources { get; set; }

        private void btnStampa_Click(object sender, EventArgs e)
        {
            using (PrintDialog dialog = new PrintDialog())
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                new PrintUtility().Print(this.SvgSources, (int)this.udDa.Value - 1, (int)this.udA.Value - 1, this.tableID, dialog.PrinterSettings);
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
