/*
 * The editor's search window. It stays open beside ModificaTesto; each "Trova successivo" searches
 * its document for the text from the end of the current selection, wrapping round to the top, and
 * selects the match. Match case restricts the search to the same capitals.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velberel.UI.Editor
{
    public class frmFind : Form
    {
        private readonly ModificaTesto owner;
        private Label lblFind;
        private TextBox txtFind;
        private CheckBox chkMatchCase;
        private Button btnFindNext;
        private Button btnClose;

        public frmFind(ModificaTesto owner)
        {
            this.owner = owner;
            InitializeComponent();
            this.Owner = owner.FindForm();
        }

        private void InitializeComponent()
        {
            this.lblFind = new Label();
            this.txtFind = new TextBox();
            this.chkMatchCase = new CheckBox();
            this.btnFindNext = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblFind
            // 
            this.lblFind.AutoSize = true;
            this.lblFind.Location = new Point(12, 15);
            this.lblFind.Name = "lblFind";
            this.lblFind.Text = "Trova:";
            // 
            // txtFind
            // 
            this.txtFind.Location = new Point(60, 12);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new Size(220, 20);
            // 
            // chkMatchCase
            // 
            this.chkMatchCase.AutoSize = true;
            this.chkMatchCase.Location = new Point(60, 40);
            this.chkMatchCase.Name = "chkMatchCase";
            this.chkMatchCase.Text = "Maiuscole/minuscole";
            // 
            // btnFindNext
            // 
            this.btnFindNext.Location = new Point(290, 10);
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Size = new Size(110, 23);
            this.btnFindNext.Text = "Trova successivo";
            this.btnFindNext.Click += new EventHandler(this.btnFindNext_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(290, 38);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(110, 23);
            this.btnClose.Text = "Chiudi";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // frmFind
            // 
            this.AcceptButton = this.btnFindNext;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(412, 72);
            this.Controls.AddRange(new Control[] { this.lblFind, this.txtFind, this.chkMatchCase, this.btnFindNext, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmFind";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Trova";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            if (txtFind.Text.Length == 0)
                return;

            RichTextBoxEx document = owner.rtbDoc;
            RichTextBoxFinds options = chkMatchCase.Checked ? RichTextBoxFinds.MatchCase : RichTextBoxFinds.None;
            int from = document.SelectionStart + document.SelectionLength;
            int index = from < document.TextLength ? document.Find(txtFind.Text, from, options) : -1;
            if (index < 0)
                index = document.Find(txtFind.Text, 0, options);

            if (index < 0)
            {
                MessageBox.Show(this, "Testo non trovato.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            document.Select(index, txtFind.Text.Length);
            document.ScrollToCaret();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
