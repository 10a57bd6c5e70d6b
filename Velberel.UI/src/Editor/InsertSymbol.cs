/*
 * The editor's symbol chooser: a font list (the application's private fonts first, then the
 * installed ones) and the characters 0x21-0x7E and 0xA1-0xFF of the chosen font. A double click or
 * OK closes it with the selected character as Symbol, in SymbolFont; after Cancel, Symbol is empty.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Velberel.Utils.Fonts;

namespace Velberel.UI.Editor
{
    public class InsertSymbol : Form
    {
        private ComboBox cmbFont;
        private ListBox lstSymbols;
        private Button btnOk;
        private Button btnCancel;

        public InsertSymbol()
        {
            InitializeComponent();

            FontFamily[] privateFonts = FontManager.Instance.PrivateFonts ?? new FontFamily[0];
            using (InstalledFontCollection installedFonts = new InstalledFontCollection())
            {
                cmbFont.Items.AddRange(privateFonts.Select(f => f.Name).Concat(installedFonts.Families.Select(f => f.Name).OrderBy(n => n)).Distinct().ToArray());
            }
            for (char c = '\u0021'; c <= '\u00FF'; c++)
            {
                if (c < '\u007F' || c > '\u00A0')
                    lstSymbols.Items.Add(c.ToString());
            }
            if (cmbFont.Items.Count > 0)
                cmbFont.SelectedIndex = 0;
        }

        public Font SymbolFont
        {
            get { return lstSymbols.Font; }
        }

        public string Symbol
        {
            get { return DialogResult == DialogResult.OK && lstSymbols.SelectedItem != null ? (string)lstSymbols.SelectedItem : String.Empty; }
        }

        private void InitializeComponent()
        {
            this.cmbFont = new ComboBox();
            this.lstSymbols = new ListBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // cmbFont
            // 
            this.cmbFont.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFont.Location = new Point(12, 12);
            this.cmbFont.Name = "cmbFont";
            this.cmbFont.Size = new Size(250, 21);
            this.cmbFont.SelectedIndexChanged += new EventHandler(this.cmbFont_SelectedIndexChanged);
            // 
            // lstSymbols
            // 
            this.lstSymbols.ColumnWidth = 30;
            this.lstSymbols.IntegralHeight = false;
            this.lstSymbols.Location = new Point(12, 40);
            this.lstSymbols.MultiColumn = true;
            this.lstSymbols.Name = "lstSymbols";
            this.lstSymbols.Size = new Size(420, 260);
            this.lstSymbols.DoubleClick += new EventHandler(this.lstSymbols_DoubleClick);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(276, 310);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "Inserisci";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(357, 310);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Annulla";
            // 
            // InsertSymbol
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(444, 345);
            this.Controls.AddRange(new Control[] { this.cmbFont, this.lstSymbols, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertSymbol";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Inserisci simbolo";
            this.ResumeLayout(false);
        }

        private void cmbFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstSymbols.Font = FontManager.Instance.GetFont((string)cmbFont.SelectedItem, 14f);
        }

        private void lstSymbols_DoubleClick(object sender, EventArgs e)
        {
            if (lstSymbols.SelectedItem != null)
                DialogResult = DialogResult.OK;
        }
    }
}
