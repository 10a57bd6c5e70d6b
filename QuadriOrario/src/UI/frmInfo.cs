/*
 * The "Info..." window: the program's name and version, and the fascicle it shows with its validity
 * dates.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Velberel.TrainTable.CD.Properties;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Context;

namespace Velberel.TrainTable.CD.UI
{
    public class frmInfo : Form
    {
        #region Form designer
        private Label lblProdotto;
        private Label lblVersione;
        private Label lblFascicolo;
        private Label lblValidita;
        private Button btnOk;

        private void InitializeComponent()
        {
            this.lblProdotto = new Label();
            this.lblVersione = new Label();
            this.lblFascicolo = new Label();
            this.lblValidita = new Label();
            this.btnOk = new Button();
            this.SuspendLayout();
            // lblProdotto
            this.lblProdotto.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblProdotto.ForeColor = Color.FromArgb(179, 0, 2);
            this.lblProdotto.Location = new Point(12, 12);
            this.lblProdotto.Name = "lblProdotto";
            this.lblProdotto.Size = new Size(360, 24);
            this.lblProdotto.Text = "Quadri Orario";
            // lblVersione
            this.lblVersione.Location = new Point(12, 40);
            this.lblVersione.Name = "lblVersione";
            this.lblVersione.Size = new Size(360, 18);
            // lblFascicolo
            this.lblFascicolo.Location = new Point(12, 66);
            this.lblFascicolo.Name = "lblFascicolo";
            this.lblFascicolo.Size = new Size(360, 18);
            // lblValidita
            this.lblValidita.Location = new Point(12, 88);
            this.lblValidita.Name = "lblValidita";
            this.lblValidita.Size = new Size(360, 18);
            // btnOk
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(287, 118);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(85, 25);
            this.btnOk.Text = "OK";
            // frmInfo
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnOk;
            this.ClientSize = new Size(384, 155);
            this.Controls.Add(this.lblProdotto);
            this.Controls.Add(this.lblVersione);
            this.Controls.Add(this.lblFascicolo);
            this.Controls.Add(this.lblValidita);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Info";
            this.ResumeLayout(false);
        }
        #endregion

        public frmInfo()
        {
            this.InitializeComponent();
            this.Icon = Resources.logoTI;

            this.lblVersione.Text = "Versione " + Assembly.GetExecutingAssembly().GetName().Version;
            Fascicolo fascicle = Session.Instance.CurrentFascicle;
            if (fascicle != null)
            {
                this.lblFascicolo.Text = "Fascicolo: " + fascicle.Name;
                this.lblValidita.Text = string.Format("Validità: {0} - {1}", fascicle.StartDateExtended, fascicle.EndDateExtended);
            }
        }
    }
}
