/*
 * Lists the localities that match what the user typed, so that one can be chosen for the station
 * search. SetLocality fills the list: with SearchByWord each word of the text is looked up on its
 * own, otherwise the whole text; an empty text lists every locality. maxLimitLoading, when above
 * zero, caps the number of entries listed. Editing the text box fills the list again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Velberel.TrainTable.CD.Properties;
using Velberel.TrainTable.Model.Finder;

namespace Velberel.TrainTable.CD.UI
{
    public class SuggestLocalityForm : Form
    {
        #region Form designer
        private Label lblIstruzioni;
        private TextBox txtLocalita;
        private ListBox lstLocalita;
        private Button btnOk;
        private Button btnAnnulla;

        private void InitializeComponent()
        {
            this.lblIstruzioni = new Label();
            this.txtLocalita = new TextBox();
            this.lstLocalita = new ListBox();
            this.btnOk = new Button();
            this.btnAnnulla = new Button();
            this.SuspendLayout();
            // lblIstruzioni
            this.lblIstruzioni.Location = new Point(12, 9);
            this.lblIstruzioni.Name = "lblIstruzioni";
            this.lblIstruzioni.Size = new Size(330, 18);
            this.lblIstruzioni.Text = "Scegliere la stazione dall'elenco:";
            // txtLocalita
            this.txtLocalita.Location = new Point(12, 30);
            this.txtLocalita.Name = "txtLocalita";
            this.txtLocalita.Size = new Size(330, 20);
            this.txtLocalita.TextChanged += new EventHandler(this.txtLocalita_TextChanged);
            // lstLocalita
            this.lstLocalita.Location = new Point(12, 58);
            this.lstLocalita.Name = "lstLocalita";
            this.lstLocalita.Size = new Size(330, 225);
            this.lstLocalita.DoubleClick += new EventHandler(this.btnOk_Click);
            this.lstLocalita.SelectedIndexChanged += new EventHandler(this.lstLocalita_SelectedIndexChanged);
            // btnOk
            this.btnOk.Enabled = false;
            this.btnOk.Location = new Point(166, 292);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(85, 25);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // btnAnnulla
            this.btnAnnulla.DialogResult = DialogResult.Cancel;
            this.btnAnnulla.Location = new Point(257, 292);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new Size(85, 25);
            this.btnAnnulla.Text = "Annulla";
            // SuggestLocalityForm
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new Size(354, 329);
            this.Controls.Add(this.lblIstruzioni);
            this.Controls.Add(this.txtLocalita);
            this.Controls.Add(this.lstLocalita);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnAnnulla);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SuggestLocalityForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Stazioni";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private TableFinder tableFinder;

        /// <summary>
        /// The most entries listed; zero lists them all.
        /// </summary>
        public int maxLimitLoading;

        /// <summary>
        /// Whether each word of the text is looked up on its own.
        /// </summary>
        public bool SearchByWord { get; set; }

        /// <summary>
        /// The locality chosen by the user.
        /// </summary>
        public string SelectedLocality { get; private set; }

        public SuggestLocalityForm()
        {
            this.InitializeComponent();
            this.Icon = Resources.logoTI;
        }

        public void SetTableFinder(TableFinder finder)
        {
            this.tableFinder = finder;
        }

        /// <summary>
        /// Lists the localities that match the given text.
        /// </summary>
        public void SetLocality(string locality)
        {
            this.SelectedLocality = null;
            this.txtLocalita.Text = locality;
            this.FillList(locality);
        }

        private void FillList(string locality)
        {
            List<string> words = locality.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            List<string> localities;
            if (words.Count == 0)
            {
                localities = this.tableFinder.SuggestLocalities();
            }
            else if (this.SearchByWord)
            {
                localities = this.tableFinder.SuggestLocalities(words);
            }
            else
            {
                localities = this.tableFinder.SuggestLocalities(locality);
            }

            if (this.maxLimitLoading > 0)
            {
                localities = localities.Take(this.maxLimitLoading).ToList();
            }

            this.lstLocalita.BeginUpdate();
            this.lstLocalita.Items.Clear();
            this.lstLocalita.Items.AddRange(localities.ToArray());
            this.lstLocalita.EndUpdate();
            if (this.lstLocalita.Items.Count > 0)
            {
                this.lstLocalita.SelectedIndex = 0;
            }
            this.btnOk.Enabled = this.lstLocalita.SelectedIndex >= 0;
        }

        private void txtLocalita_TextChanged(object sender, EventArgs e)
        {
            if (this.tableFinder != null)
            {
                this.FillList(this.txtLocalita.Text);
            }
        }

        private void lstLocalita_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnOk.Enabled = this.lstLocalita.SelectedIndex >= 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.lstLocalita.SelectedIndex < 0)
            {
                return;
            }
            this.SelectedLocality = (string)this.lstLocalita.SelectedItem;
            this.DialogResult = DialogResult.OK;
        }
    }
}
