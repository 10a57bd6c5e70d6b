using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Velberel.UI.ColorPicker;
using Velberel.UI.Editor;
using Xunit;

namespace Velberel.Tests.UI
{
    [Collection("WinForms")]
    public class EditorTests
    {
        [Fact]
        public void EditsTheDocumentThroughItsToolbarAndDialogs()
        {
            Ui.Run(() =>
            {
                Form form = new Form { Size = new Size(800, 600) };
                ModificaTesto editor = new ModificaTesto { Dock = DockStyle.Fill };
                form.Controls.Add(editor);
                form.Show();
                editor.RtfText = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0\fs20 Hello world\par Second line\par Third line}";
                RichTextBoxEx doc = editor.rtbDoc;

                doc.Select(0, 5);
                Ui.Item(editor, "tbrBold").PerformClick();
                Assert.True(((ToolStripButton)Ui.Item(editor, "tbrBold")).Checked);

                int selectionEvents = 0;
                doc.SelectionChanged += (s, e) => selectionEvents++;
                ToolStripComboBox fontName = (ToolStripComboBox)Ui.Item(editor, "cmbFontName");
                fontName.Focus();
                Application.DoEvents();
                fontName.SelectedItem = "DejaVu Serif";
                Assert.Equal(0, selectionEvents);
                doc.Select(1, 1);
                Assert.Equal("DejaVu Serif", doc.SelectionFont.Name);
                Assert.True(doc.SelectionFont.Bold);

                doc.Select(12, 6);
                Ui.Item(editor, "tbrCenter").PerformClick();
                Assert.Equal(RichTextBoxEx.AdvRichTextAlign.Center, doc.SelectionAlignment);
                Assert.True(((ToolStripButton)Ui.Item(editor, "tbrCenter")).Checked);
                Assert.False(((ToolStripButton)Ui.Item(editor, "tbrLeft")).Checked);

                doc.Select(12, 15);
                Ui.Item(editor, "NumeroPunto").PerformClick();
                Assert.Equal("Hello world\n1.\tSecond line\n2.\tThird line", doc.Text);

                Ui.Item(editor, "tbrFind").PerformClick();
                frmFind find = Application.OpenForms.OfType<frmFind>().Single();
                Ui.Find<TextBox>(find, "txtFind").Text = "third";
                Ui.Find<Button>(find, "btnFindNext").PerformClick();
                Assert.Equal(30, doc.SelectionStart);
                Assert.Equal("Third", doc.SelectedText);
                find.Close();

                string symbolFont = null;
                doc.Select(30, 0);
                Ui.WhenShown<InsertSymbol>(dialog =>
                {
                    Ui.Find<ListBox>(dialog, "lstSymbols").SelectedItem = "#";
                    symbolFont = dialog.SymbolFont.Name;
                    Ui.Find<Button>(dialog, "btnOk").PerformClick();
                });
                Ui.Item(editor, "tbrInsertSymbol").PerformClick();
                Assert.Equal("Hello world\n1.\tSecond line\n2.\t#Third line", doc.Text);
                doc.Select(30, 1);
                Assert.Equal(symbolFont, doc.SelectionFont.Name);

                doc.Select(6, 5);
                Ui.WhenShown<ColorPickerDialog>(dialog =>
                {
                    dialog.Color = Color.FromArgb(0, 0, 255);
                    Ui.Find<Button>(dialog, "btnOk").PerformClick();
                });
                Ui.Item(editor, "tspColor").PerformClick();
                Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), doc.SelectionColor.ToArgb());

                string rtf = editor.RtfText;
                Assert.Contains(@"DejaVu Serif;", rtf);
                Assert.Contains(@"\b \f1 H", rtf);
                Assert.Contains(@"o\f0\b0", rtf);
                Assert.Contains(@"\red0\green0\blue255", rtf);
                Assert.Contains("1.\tSecond", rtf);
            });
        }

        [Fact]
        public void ListMarkersAreNumberedRestyledAndRemovedPerParagraph()
        {
            Ui.Run(() =>
            {
                RichTextBoxEx box = new RichTextBoxEx { Text = "uno\ndue\ntre" };
                box.Select(0, box.TextLength);
                box.BulletType = RichTextBoxEx.AdvRichTextBulletType.UpperCaseLetter;
                box.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.DoubleParenthesis;
                Assert.Equal("(A)\tuno\n(B)\tdue\n(C)\ttre", box.Text);

                box.Select(13, 0);
                box.BulletType = RichTextBoxEx.AdvRichTextBulletType.Normal;
                Assert.Equal("(A)\tuno\n\u00B7\tdue\n(C)\ttre", box.Text);
                Assert.Equal(11, box.SelectionStart);

                box.Select(2, 9);
                box.SelectionBullet = false;
                Assert.Equal("uno\ndue\n(C)\ttre", box.Text);
            });
        }
    }
}
