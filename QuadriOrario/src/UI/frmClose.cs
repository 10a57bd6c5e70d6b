/*
 * Asks the user to confirm closing Quadri Orario. chiudi2 tells the main window whether to ask at
 * all; chiudi is true once the user has confirmed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velberel.TrainTable.CD.Properties;

namespace Velberel.TrainTable.CD.UI
{
    public class frmClose : Form
    {
        #region Form designer
        private Label lblDomanda;
        private Button btnSi;
        private Button btnNo;

        private void InitializeComponent()
        {
            this.lblDomanda = new Label();
            this.btnSi = new Button();
            this.btnNo = new Button();
            this.SuspendLayout();
            // lblDomanda
            this.lblDomanda.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblDomanda.Location = new Point(12, 18);
            this.lblDomanda.Name = "lblDomanda";
            this.lblDomanda.Size = new Size(300, 20);
            this.lblDomanda.Text = "Chiudere Quadri Orario?";
            // btnSi
            this.btnSi.Location = new Point(70, 56);
            this.btnSi.Name = "btnSi";
            this.btnSi.Size = new Size(90, 26);
            this.btnSi.Text = "Sì";
            this.btnSi.Click += new EventHandler(this.btnSi_Click);
            // btnNo
            this.btnNo.DialogResult = DialogResult.Cancel;
            this.btnNo.Location = new Point(170, 56);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(90, 26);
            this.btnNo.Text = "No";
            // frmClose
            this.AcceptButton = this.btnSi;
            this.CancelButton = this.btnNo;
            this.ClientSize = new Size(330, 96);
            this.Controls.Add(this.lblDomanda);
            this.Controls.Add(this.btnSi);
            this.Controls.Add(this.btnNo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmClose";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Quadri Orario";
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Whether closing is to be confirmed.
        /// </summary>
        public bool chiudi2 = true;

        /// <summary>
        /// Set when the user confirms.
        /// </summary>
        public bool chiudi;

        public frmClose()
        {
            this.InitializeComponent();
            this.Icon = Resources.logoTI;
        }

        private void btnSi_Click(object sender, EventArgs e)
        {
            this.chiudi = true;
            this.DialogResult = DialogResult.OK;
        }
    }
}
