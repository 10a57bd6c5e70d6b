/*
 * The small help window of the search screen: a title and a text, set by SetHelpMessage. It is
 * modeless, and the search screen reuses it for each of its help buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velberel.TrainTable.CD.Properties;

namespace Velberel.TrainTable.CD.UI
{
    public class frmFastHelp : Form
    {
        #region Form designer
        private Label lblTitolo;
        private Label lblTesto;

        private void InitializeComponent()
        {
            this.lblTitolo = new Label();
            this.lblTesto = new Label();
            this.SuspendLayout();
            // lblTitolo
            this.lblTitolo.BackColor = Color.FromArgb(172, 0, 2);
            this.lblTitolo.Dock = DockStyle.Top;
            this.lblTitolo.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitolo.ForeColor = Color.White;
            this.lblTitolo.Name = "lblTitolo";
            this.lblTitolo.Padding = new Padding(8, 0, 0, 0);
            this.lblTitolo.Size = new Size(360, 32);
            this.lblTitolo.TextAlign = ContentAlignment.MiddleLeft;
            // lblTesto
            this.lblTesto.Dock = DockStyle.Fill;
            this.lblTesto.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTesto.Name = "lblTesto";
            this.lblTesto.Padding = new Padding(8);
            // frmFastHelp
            this.BackColor = Color.White;
            this.ClientSize = new Size(360, 190);
            this.Controls.Add(this.lblTesto);
            this.Controls.Add(this.lblTitolo);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmFastHelp";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion

        public frmFastHelp()
        {
            this.InitializeComponent();
            this.Icon = Resources.logoTI;
        }

        public void SetHelpMessage(string title, string text)
        {
            this.lblTitolo.Text = title;
            this.lblTesto.Text = text;
        }
    }
}
