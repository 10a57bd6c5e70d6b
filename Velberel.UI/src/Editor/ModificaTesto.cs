/*
 * Wraps the rtbDoc text box in toolbar handlers. Each formatting handler changes rtbDoc's current
 * selection, and the toolbar buttons then call rtbDoc_SelectionChanged so that SetMenuFont and
 * SetMenuTextAlignment re-read the selection and update the combos and checked states. Fonts are
 * always rebuilt through FontManager from the original family name, size and style. The name and
 * size combos only act while focused, which stops the toolbar refresh from feeding back into the
 * document. File handlers share currentFile: Open and Save As set it, and Save writes to it or
 * falls back to Save As when it is empty. Hosts read content through RtfText and PlainText, whose
 * getters first rewrite quote characters in the live document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Velberel.UI.ColorPicker;
using Velberel.UI.Properties;
using Velberel.UI.Utils;
using Velberel.Utils.Fonts;
using System.Windows.Input;
using Velberel.Utils;
using System.Drawing;


namespace Velberel.UI.Editor
{
    public partial class ModificaTesto : UserControl
    {
        #region Variables
        /// <summary>
        /// Path of the file last opened or saved. Null or empty means the document has no file yet,
        /// which makes Save hand over to Save As.
        /// </summary>
        private string currentFile = null;
        /// <summary>
        /// Step by which the bullet-indent buttons move BulletIndent; the decrease handler also
        /// uses it as its lower guard.
        /// </summary>
        private int IndentIncrementFraction = 10;
        #endregion

        #region Events
        /// <summary>
        /// Raised by button_AnnullaTesto_Click after the text has been emptied, passing on that
        /// handler's own sender and args.
        /// </summary>
        public event EventHandler EliminaTutteModificheEvent;
        /// <summary>
        /// Raised with this control as sender when the print-preview button is pressed; the control
        /// only relays the request to its host.
        /// </summary>
        public event EventHandler Preview;
        #endregion

        /// <summary>
        /// Builds the designer controls, fills the font-name list, then puts the caret at the start
        /// with nothing selected.
        /// </summary>
        public ModificaTesto()
        {
            InitializeComponent();
            SetFonts();
            rtbDoc.Select(0, 0);
        }

        /// <summary>
        /// Fills cmbFontName with installed font families, merged with FontManager's private
        /// families when there are any, sorted by name. Example: installed Arial and Verdana plus a
        /// private family named Zeta give the list Arial, Verdana, Zeta.
        /// </summary>
        private void SetFonts()
        {
            //Installed fonts
            InstalledFontCollection installedFonts = new InstalledFontCollection();
            System.Drawing.FontFamily[] fonts = installedFonts.Families;

            FontFamily[] privateFonts = FontManager.Instance.PrivateFonts;

            if (privateFonts != null)
            {

                // Union already drops families that compare equal; Distinct repeats that filter on
                // the merged array.
                fonts = fonts.Union(privateFonts).Distinct().ToArray();
            }

            cmbFontName.Items.Clear();
            // Only the name strings go into the combo, so the installed collection can be disposed
            // right after the loop.
            foreach (FontFamily font in fonts.OrderBy(x => x.Name))
            {
                cmbFontName.Items.Add(font.Name);
            }

            //Dispose installed font collection once finished
            installedFonts.Dispose();
        }


        /// <summary>
        /// Runs when the control first loads. It starts with bullets in the NoNumber style and
        /// resets the indent step to 10, the same value the field starts with.
        /// </summary>
        private void ModificaTesto_Load(object sender, System.EventArgs e)
        {
            rtbDoc.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.NoNumber;

            IndentIncrementFraction = 10;
        }

        /// <summary>
        /// Toolbar button and menu item share one implementation.
        /// </summary>
        private void tbrOpen_Click(object sender, System.EventArgs e)
        {
            OpenToolStripMenuItem_Click(this, e);
        }

        /// <summary>
        /// Any exception that escapes OpenFile is shown as a message instead of leaving the click
        /// handler.
        /// </summary>
        private void OpenToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //Setup open file dialog
            try
            {
                OpenFile();
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Errore");
            }
        }

        /// <summary>
        /// Shows the open dialog and loads the chosen file. Only .rtf files are loaded as rich
        /// text; every other extension, HTML included, is read as plain text, so an .htm file shows
        /// its markup. On success the path becomes currentFile and the document is marked
        /// unmodified.
        /// </summary>
        private void OpenFile()
        {
            //Setup open file dialog
            try
            {
                OpenFileDialog1.Title = "Apri File";
                OpenFileDialog1.DefaultExt = "rtf";
                OpenFileDialog1.Filter = "Rich Text Files|*.rtf|Text Files|*.txt|HTML Files|*.htm|All Files|*.*";
                // FilterIndex 1 starts the dialog on the first filter, Rich Text Files.
                OpenFileDialog1.FilterIndex = 1;
                // Clearing FileName keeps a previously used path from being prefilled in the
                // dialog.
                OpenFileDialog1.FileName = string.Empty;

                //Open file if user clicks OK
                if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    //If filename is blank, exit without opening the file
                    if (OpenFileDialog1.FileName == "")
                        return;

                    //Obtain the file extension and make sure it is in upper case for comparison
                    string FileExtension = Path.GetExtension(OpenFileDialog1.FileName);
                    // Upper-casing makes the check case-blind: .rtf, .Rtf and .RTF all take the
                    // rich-text path.
                    FileExtension = FileExtension.ToUpper();

                    //If file type is RTF, open as rich text, otherwise open as plain text file
                    if (FileExtension == ".RTF")
                        rtbDoc.LoadFile(OpenFileDialog1.FileName, RichTextBoxStreamType.RichText);
                    else
                    {
                        //Open the file using a stream reader to be sure it gets closed
                        StreamReader sr = new StreamReader(OpenFileDialog1.FileName);
                        // ReadToEnd replaces all text and formatting. StreamReader honours a
                        // byte-order mark and otherwise reads UTF-8.
                        rtbDoc.Text = sr.ReadToEnd();
                        sr.Close();
                        sr = null;
                        // Puts the caret back at the start after a plain-text load.
                        rtbDoc.SelectionStart = 0;
                        rtbDoc.SelectionLength = 0;
                    }

                    //Save the filename for save operations
                    this.currentFile = OpenFileDialog1.FileName;

                    //Set the document to unmodified and update the main form accordingly
                    rtbDoc.Modified = false;
                    // This control's Text shows the full path of the loaded file.
                    this.Text = "Editor: " + this.currentFile.ToString();
                }
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Errore");
            }
        }

        private void tbrFont_Click(object sender, System.EventArgs e)
        {
            SelectFontToolStripMenuItem_Click(this, e);
        }

        /// <summary>
        /// Opens the font dialog preset to the selection's font and, on OK, applies the chosen font
        /// to the whole selection. SelectionFont is null when the selection spans several fonts, so
        /// in that case the dialog starts without a preset font.
        /// </summary>
        private void SelectFontToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //Allow user to specify font if any text is selected
            try
            {
                if (rtbDoc.SelectionFont != null)
                {
                    FontDialog1.Font = FontManager.Instance.GetFont(rtbDoc.SelectionFont.OriginalFontName,
                                                                    rtbDoc.SelectionFont.Size,
                                                                    rtbDoc.SelectionFont.Style);
                }
                else
                {
                    FontDialog1.Font = null;
                }

                FontDialog1.ShowApply = true;
                if (FontDialog1.ShowDialog() == DialogResult.OK)
                    rtbDoc.SelectionFont = FontDialog1.Font;
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }

        }

        private void tspColor_Click(object sender, System.EventArgs e)
        {
            FontColorToolStripMenuItem_Click(this, new System.EventArgs());
        }

        /// <summary>
        /// Opens ColorPickerDialog seeded with the selection's text colour and applies the picked
        /// colour to the selection on OK.
        /// </summary>
        private void FontColorToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //Allow user to select font color from color dialog
            try
            {
                ColorPickerDialog dlg = new ColorPickerDialog();
                dlg.Color = rtbDoc.SelectionColor;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                    rtbDoc.SelectionColor = dlg.Color;
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }
        }

        /// <summary>
        /// After toggling, the toolbar is refreshed so the Bold button's checked state matches the
        /// new selection font.
        /// </summary>
        private void tbrBold_Click(object sender, System.EventArgs e)
        {
            BoldToolStripMenuItem_Click(this, e);
            rtbDoc_SelectionChanged(this, e);
        }
        /// <summary>
        /// Toggles bold on a selection that has a single font. XOR flips only the bold bit and
        /// keeps the others, so Bold|Italic becomes Italic and Regular becomes Bold. With mixed
        /// fonts SelectionFont is null and nothing changes.
        /// </summary>
        private void BoldToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //Allow user to toggle font bold style if any text is selected
            try
            {
                Font sellFont = rtbDoc.SelectionFont;
                if (sellFont != null)
                {
                    FontStyle style = (rtbDoc.SelectionFont.Style ^ FontStyle.Bold);
                    // The replacement font is built by FontManager from the original family name,
                    // the current size and the new style.
                    rtbDoc.SelectionFont = FontManager.Instance.GetFont(sellFont.OriginalFontName, sellFont.Size, style);
                }
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }
        }

        private void tbrItalic_Click(object sender, System.EventArgs e)
        {
            ItalicToolStripMenuItem_Click(this, e);
            rtbDoc_SelectionChanged(this, e);
        }

        /// <summary>
        /// Same XOR toggle as bold, on the italic bit: Italic|Underline becomes Underline.
        /// </summary>
        private void ItalicToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //Allow user to toggle font italic style if any text is selected
            try
            {
                Font sellFont = rtbDoc.SelectionFont;
                if (sellFont != null)
                {
                    FontStyle style = (rtbDoc.SelectionFont.Style ^ FontStyle.Italic);
                    rtbDoc.SelectionFont = FontManager.Instance.GetFont(sellFont.OriginalFontName, sellFont.Size, style);
                }
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }
        }

        private void tbrUnderline_Click(object sender, System.EventArgs e)
        {
            UnderlineToolStripMenuItem_Click(this, e);
            rtbDoc_SelectionChanged(this, e);
        }

        /// <summary>
        /// Same XOR toggle, on the underline bit: Bold|Underline becomes Bold.
        /// </summary>
        private void UnderlineToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //Allow user to toggle font underline style if any text is selected
            try
            {
                Font sellFont = rtbDoc.SelectionFont;
                if (sellFont != null)
                {
                    FontStyle style = (rtbDoc.SelectionFont.Style ^ FontStyle.Underline);
                    rtbDoc.SelectionFont = FontManager.Instance.GetFont(sellFont.OriginalFontName, sellFont.Size, style);
                }
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }
        }

        /// <summary>
        /// Inserts an image file by putting it on the clipboard and pasting it as a bitmap, so
        /// whatever the clipboard held before is replaced. The method goes on only when the
        /// dialog's FileName is non-empty.
        /// </summary>
        private void InsertImageToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //Setup open file dialog to select file to insert from
            OpenFileDialog1.Title = "RTE - Insert Image File";
            OpenFileDialog1.DefaultExt = "rtf";
            OpenFileDialog1.Filter = "Bitmap Files|*.bmp|JPEG Files|*.jpg|GIF Files|*.gif";
            OpenFileDialog1.FilterIndex = 1;
            //Open file if user clicks OK
            if (OpenFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            //If filename is blank, exit without opening the file
            if (OpenFileDialog1.FileName == "")
                return;

            try
            {
                //Copy the image onto the clipboard and insert via Paste command
                string FileName;
                System.Drawing.Image img;
                DataFormats.Format myFormat;

                FileName = OpenFileDialog1.FileName;
                // Image.FromFile throws for files it cannot decode; the catch turns any failure in
                // this block into the single message below.
                img = System.Drawing.Image.FromFile(FileName);

                Clipboard.SetDataObject(img);
                myFormat = DataFormats.GetFormat(DataFormats.Bitmap);

                // CanPaste guards the paste, so content that is not available as a bitmap is
                // skipped without a message.
                if (rtbDoc.CanPaste(myFormat))
                    rtbDoc.Paste(myFormat);
            }
            catch
            {
                MessageBox.Show("Unable to insert image format selected.", "RTE - Paste", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// The four alignment buttons set the alignment of the selected or caret paragraph. They
        /// then refresh the toolbar so exactly one alignment button is checked.
        /// </summary>
        private void tbrLeft_Click(object sender, System.EventArgs e)
        {
            //Allow user to set text alignment to left if they have clicked into a line
            rtbDoc.SelectionAlignment = RichTextBoxEx.AdvRichTextAlign.Left;
            rtbDoc_SelectionChanged(this, e);
        }

        private void tbrCenter_Click(object sender, System.EventArgs e)
        {
            //Allow user to set text alignment to centre if they have clicked into a line
            rtbDoc.SelectionAlignment = RichTextBoxEx.AdvRichTextAlign.Center;
            rtbDoc_SelectionChanged(this, e);
        }

        private void tbrRight_Click(object sender, System.EventArgs e)
        {
            //Allow user to set text alignment to right if they have clicked into a line
            rtbDoc.SelectionAlignment = RichTextBoxEx.AdvRichTextAlign.Right;
            rtbDoc_SelectionChanged(this, e);
        }

        private void tbrJustify_Click(object sender, System.EventArgs e)
        {
            //Allow user to set text alignment to justify if they have clicked into a line
            rtbDoc.SelectionAlignment = RichTextBoxEx.AdvRichTextAlign.Justify;
            rtbDoc_SelectionChanged(this, e);
        }

        /// <summary>
        /// Opens a non-modal search window tied to this control; each click opens another window.
        /// </summary>
        private void tbrFind_Click(object sender, System.EventArgs e)
        {
            frmFind frmSearch = new frmFind(this);
            frmSearch.Show();
        }

        /// <summary>
        /// Undo and redo run only when the text box reports one is possible, so clicks with an
        /// empty history do nothing.
        /// </summary>
        private void toolStripUndo_Click(object sender, System.EventArgs e)
        {
            //Allow user to undo last Rich Text Editor operation if any can be performed
            try
            {
                if (rtbDoc.CanUndo)
                    rtbDoc.Undo();
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }
        }

        private void toolStripRedo_Click(object sender, System.EventArgs e)
        {
            //Allow user to redo last Rich Text Editor operation if any can be performed
            try
            {
                if (rtbDoc.CanRedo)
                    rtbDoc.Redo();
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }
        }

        /// <summary>
        /// Writes the document to currentFile, or hands over to Save As when there is no file yet.
        /// An .rtf name in any case is saved as rich text. Every other extension gets rtbDoc.Text
        /// only, so formatting is dropped. Write errors are reported under File Save Error and
        /// leave Modified as it was.
        /// </summary>
        private void SaveToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //Save as new file if not previously saved
            try
            {
                if (string.IsNullOrEmpty(this.currentFile))
                {
                    this.SaveAsToolStripMenuItem_Click(this, e);
                    return;
                }

                //Check passes if current file already exists
                try
                {
                    //Obtain the file extension and make sure it is in upper case for comparison
                    string FileExtension = System.IO.Path.GetExtension(currentFile);
                    FileExtension = FileExtension.ToUpper();

                    //If file type is RTF, open as rich text, otherwise open as plain text file
                    if (FileExtension == ".RTF")
                        rtbDoc.SaveFile(currentFile);
                    else
                    {
                        //Save the file using a stream writer to be sure it gets closed
                        StreamWriter sw = new StreamWriter(currentFile);
                        // A plain save keeps only the characters; images, fonts and bullets are
                        // not written.
                        sw.Write(rtbDoc.Text);
                        sw.Close();
                        sw = null;
                        // As after a plain load, the caret returns to the start.
                        rtbDoc.SelectionStart = 0;
                        rtbDoc.SelectionLength = 0;
                    }

                    //Update the GUI so user can see save procedure is complete and 
                    //set the document to unmodified
                    this.Text = "Editor: " + this.currentFile.ToString();
                    rtbDoc.Modified = false;
                }
                catch (System.Exception error)
                {
                    MessageBox.Show(error.Message.ToString(), "File Save Error");
                }
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }

        }

        /// <summary>
        /// Asks for a target file and saves it in the format its extension selects, the same way
        /// Save does. The file then becomes currentFile, so later Save clicks write there without
        /// asking. Both success and cancel are reported with a message box.
        /// </summary>
        private void SaveAsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //Save as a new file and update filename
            try
            {
                this.SaveFileDialog1.Title = "RTE - Save File";
                this.SaveFileDialog1.DefaultExt = "rtf";
                this.SaveFileDialog1.Filter = "Rich Text Files|*.rtf|Text Files|*.txt|HTML Files|*.htm|All Files|*.*";
                this.SaveFileDialog1.FilterIndex = 1;

                //Show dialog box to save file if user elects OK
                if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    //If filename is blank, exit without saving the file
                    if (SaveFileDialog1.FileName == "")
                        return;

                    //Obtain the file extension and make sure it is in upper case for comparison
                    string FileExtension = System.IO.Path.GetExtension(SaveFileDialog1.FileName);
                    FileExtension = FileExtension.ToUpper();

                    //If file type is RTF, save as rich text, otherwise save as plain text file
                    if (FileExtension == ".RTF")
                        rtbDoc.SaveFile(SaveFileDialog1.FileName, RichTextBoxStreamType.RichText);
                    else
                    {
                        //Save the file using a stream writer to be sure it gets closed
                        StreamWriter sw = new StreamWriter(SaveFileDialog1.FileName);
                        sw.Write(rtbDoc.Text);
                        sw.Close();
                        sw = null;
                        rtbDoc.SelectionStart = 0;
                        rtbDoc.SelectionLength = 0;
                    }

                    //Save the filename for save operations
                    this.currentFile = SaveFileDialog1.FileName;

                    //Update the GUI so user can see save procedure is complete and 
                    //set the document to unmodified
                    rtbDoc.Modified = false;
                    Text = "Editor: " + this.currentFile.ToString();
                    MessageBox.Show(this.currentFile.ToString() + " saved.", "File Save");
                }
                else
                    MessageBox.Show("Save File request cancelled by user.", "Cancelled");
            }

            catch (System.Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }

        }

        /// <summary>
        /// Empties the text, then raises EliminaTutteModificheEvent with this handler's own sender
        /// and args. Clearing comes first, so listeners already see an empty document.
        /// </summary>
        private void button_AnnullaTesto_Click(object sender, EventArgs e)
        {
            rtbDoc.Text = "";
            if (EliminaTutteModificheEvent != null)
                EliminaTutteModificheEvent(sender, e);
        }

        /// <summary>
        /// Turns bullets off for the selected paragraphs without touching BulletType or
        /// BulletStyle.
        /// </summary>
        private void nessunoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rtbDoc.SelectionBullet = false;
        }

        /// <summary>
        /// Each list handler sets a type and a style together, and the pair decides the marker, as
        /// the menu captions show. Normal with Plain is a bullet, Number with Period gives 1., and
        /// LowerCaseLetter with DoubleParenthesis gives (a).
        /// </summary>
        private void ElencoPuntato_Click(object sender, EventArgs e)
        {
            rtbDoc.BulletType = RichTextBoxEx.AdvRichTextBulletType.Normal;
            rtbDoc.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.Plain;
        }

        private void Semplice_Click(object sender, EventArgs e)
        {
            rtbDoc.BulletType = RichTextBoxEx.AdvRichTextBulletType.Number;
            rtbDoc.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.Plain;
        }

        private void NumeroPunto_Click(object sender, EventArgs e)
        {
            rtbDoc.BulletType = RichTextBoxEx.AdvRichTextBulletType.Number;
            rtbDoc.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.Period;
        }

        private void ParentesiDX_Click(object sender, EventArgs e)
        {
            rtbDoc.BulletType = RichTextBoxEx.AdvRichTextBulletType.Number;
            rtbDoc.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.RightParenthesis;
        }

        private void ParentesiDoppia_Click(object sender, EventArgs e)
        {
            rtbDoc.BulletType = RichTextBoxEx.AdvRichTextBulletType.Number;
            rtbDoc.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.DoubleParenthesis;
        }

        private void LettSemplice_Click(object sender, EventArgs e)
        {
            rtbDoc.BulletType = RichTextBoxEx.AdvRichTextBulletType.LowerCaseLetter;
            rtbDoc.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.Plain;
        }

        private void LettPuntata_Click(object sender, EventArgs e)
        {
            rtbDoc.BulletType = RichTextBoxEx.AdvRichTextBulletType.LowerCaseLetter;
            rtbDoc.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.Period;
        }

        private void LettParentesiDX_Click(object sender, EventArgs e)
        {
            rtbDoc.BulletType = RichTextBoxEx.AdvRichTextBulletType.LowerCaseLetter;
            rtbDoc.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.RightParenthesis;
        }

        private void LettParentesiDoppia_Click(object sender, EventArgs e)
        {
            rtbDoc.BulletType = RichTextBoxEx.AdvRichTextBulletType.LowerCaseLetter;
            rtbDoc.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.DoubleParenthesis;
        }


        /// <summary>
        /// The upper-case handlers give A, A., A) and (A), following the same type-and-style
        /// pattern.
        /// </summary>
        private void MAIUSCOLAsemplice_Click(object sender, EventArgs e)
        {
            rtbDoc.BulletType = RichTextBoxEx.AdvRichTextBulletType.UpperCaseLetter;
            rtbDoc.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.Plain;
        }

        private void MAIUSCOLApuntata_Click(object sender, EventArgs e)
        {
            rtbDoc.BulletType = RichTextBoxEx.AdvRichTextBulletType.UpperCaseLetter;
            rtbDoc.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.Period;
        }
        private void MAIUSCOLAparentesiDX_Click(object sender, EventArgs e)
        {
            rtbDoc.BulletType = RichTextBoxEx.AdvRichTextBulletType.UpperCaseLetter;
            rtbDoc.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.RightParenthesis;
        }

        private void MAIUSCOLAparentesiDoppia_Click(object sender, EventArgs e)
        {
            rtbDoc.BulletType = RichTextBoxEx.AdvRichTextBulletType.UpperCaseLetter;
            rtbDoc.BulletStyle = RichTextBoxEx.AdvRichTextBulletStyle.DoubleParenthesis;
        }

        /// <summary>
        /// The fixed indent buttons set SelectionIndent for the selected paragraphs to 0, 5, 10 and
        /// so on up to 30. Any exception is shown as a message rather than thrown.
        /// </summary>
        private void btn_NessunRientro_Click(object sender, EventArgs e)
        {
            try
            {
                rtbDoc.SelectionIndent = 0;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }

        }


        private void btn_Rientro5_Click(object sender, EventArgs e)
        {
            try
            {
                rtbDoc.SelectionIndent = 5;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }
        }

        private void btn_Rientro10_Click(object sender, EventArgs e)
        {
            try
            {
                rtbDoc.SelectionIndent = 10;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }
        }

        private void btn_Rientro15_Click(object sender, EventArgs e)
        {
            try
            {
                rtbDoc.SelectionIndent = 15;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }
        }

        private void btn_Rientro20_Click(object sender, EventArgs e)
        {
            try
            {
                rtbDoc.SelectionIndent = 20;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }
        }

        private void btn_Rientro25_Click(object sender, EventArgs e)
        {
            try
            {
                rtbDoc.SelectionIndent = 25;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }
        }

        private void btn_Rientro30_Click(object sender, EventArgs e)
        {
            try
            {
                rtbDoc.SelectionIndent = 30;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }
        }

        /// <summary>
        /// Moves the bullet indent right by one step, with no upper bound: from the designer value
        /// 5 it goes to 15, then 25, and so on.
        /// </summary>
        private void btn_RientroTestoElenco_Click(object sender, EventArgs e)
        {
            rtbDoc.BulletIndent += IndentIncrementFraction;
        }

        /// <summary>
        /// Moves left only while a full step remains, so the indent never goes negative: 25 goes to
        /// 15, then 5, and at 5 the click does nothing.
        /// </summary>
        private void btn_RientroTestoElencoSX_Click(object sender, EventArgs e)
        {
            if (rtbDoc.BulletIndent >= IndentIncrementFraction)
                rtbDoc.BulletIndent -= IndentIncrementFraction;
        }

        /// <summary>
        /// Only raises Preview; printing and preview are left to subscribers. An exception thrown
        /// by a subscriber is shown as a message.
        /// </summary>
        private void AnteprimaStampa_Click(object sender, EventArgs e)
        {
            try
            {
                if (Preview != null)
                    Preview(this, new System.EventArgs());
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }
        }

        /// <summary>
        /// Focus comes first, so the text box is the active control when everything is selected.
        /// </summary>
        private void SelezionaTutto_Click(object sender, EventArgs e)
        {
            //Allow user to select all the text contained in the RTE document
            try
            {
                rtbDoc.Focus();
                rtbDoc.SelectAll();
            }
            catch (Exception)
            {
                MessageBox.Show("Impossibile selezionare tutto il contenuto del documento.", "Avviso! - Seleziona Tutto", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void Copia_Click(object sender, EventArgs e)
        {
            //Allow user to copy RTE text
            try
            {
                rtbDoc.Copy();
            }
            catch (Exception)
            {
                MessageBox.Show("Impossibile copiare la parte di documento selezionata.", "Avviso! - Copia", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void taglia_Click(object sender, EventArgs e)
        {
            //Allow user to cut selected RTE text
            try
            {
                rtbDoc.Cut();
            }
            catch
            {
                MessageBox.Show("Impossibile tagliare la parte di documento selezionata.", "Avviso! - Taglia", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Pastes the clipboard contents as RTF into the selection; Ctrl+V takes this path when the
        /// clipboard holds RTF.
        /// </summary>
        private void Incolla_Click(object sender, EventArgs e)
        {
            //Allow user to paste Rich Text
            try
            {
                DataFormats.Format myFormat;
                myFormat = DataFormats.GetFormat(DataFormats.Rtf);
                rtbDoc.Paste(myFormat);
            }
            catch
            {
                MessageBox.Show("Impossibile incollare la parte di documento selezionata.", "Avviso! - Incolla", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Catches Ctrl+V before the text box handles it and, when the clipboard holds RTF, routes
        /// it through Incolla_Click; otherwise the text box pastes as usual.
        /// Suppressing the key press makes the paste happen only once.
        /// </summary>
        private void rtbDoc_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.V && e.Control && Clipboard.ContainsData(DataFormats.Rtf))
            {
                this.Incolla_Click(this.Incolla, new System.EventArgs());
                e.SuppressKeyPress = true;
            }
        }
        
        /// <summary>
        /// Replaces curly double and single quotes in the document itself with straight ones, one
        /// character per pass. Each pass searches from the start for any remaining curly quote,
        /// selects it and overwrites it with its mapped character. Every swap keeps the text
        /// length, and there are at most TextLength quotes, so the bound covers them all. Example:
        /// for “Hi” the first pass fixes index 0, the second index 3, and the third finds nothing
        /// and stops.
        /// </summary>
        private void ClearText()
        {
            var mapping = new Dictionary<char, char>();
            mapping.Add('\u201C', '\"');
            mapping.Add('\u201D', '\"');
            mapping.Add('\u2019', '\'');
            mapping.Add('\u2018', '\'');

            for (int i = 0; i < rtbDoc.TextLength; i++)
            {
                int ix = rtbDoc.Find(mapping.Keys.ToArray());
                if (ix == -1)
                    break;

                rtbDoc.Select(ix, 1);
                // Stops if the selection did not take, so SelectedText[0] below always has a
                // character to read.
                if (rtbDoc.SelectionLength <= 0)
                    break;

                // The selected character is always one of the four keys Find searched for, so the
                // lookup returns its straight replacement.
                rtbDoc.SelectedText = new string(mapping[rtbDoc.SelectedText[0]], 1);
            }
        }

        /// <summary>
        /// Reading rewrites quotes in the live document before returning the RTF, so a read can
        /// change the text and move the selection.
        /// </summary>
        public string RtfText
        {
            get
            {
                ClearText();
                return rtbDoc.Rtf;
            }
            set
            {
                // After new RTF is loaded, the toolbar is refreshed from the formatting at the new
                // caret.
                rtbDoc.Rtf = value;
                rtbDoc_SelectionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Read-only. Like RtfText, the getter rewrites quotes in the document first.
        /// </summary>
        public string PlainText
        {
            get
            {
                ClearText();

                return rtbDoc.Text;
            }
        }

        /// <summary>
        /// Asks whether to save when the document is modified. No discards the changes, clears the
        /// text and returns at once. Yes runs Save, or Save As when there is no file. In the Yes
        /// and unmodified cases, currentFile is then emptied so the next Save asks for a name, and
        /// the Text reads New Document.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {

            try
            {
                if (rtbDoc.Modified == true)
                {
                    DialogResult Answer = MessageBox.Show("Save current document before exiting?", "Unsaved Document", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (Answer == DialogResult.No)
                    {
                        rtbDoc.Modified = false;
                        rtbDoc.Clear();
                        return;
                    }
                    else
                    {
                        SaveToolStripMenuItem_Click(this, new System.EventArgs());
                    }

                }
                else
                {
                    rtbDoc.Clear();
                }
                this.currentFile = "";
                this.Text = "Editor: " + "New Document";
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }

        }

        /// <summary>
        /// Toggles the highlight. Any background other than white becomes white, and white becomes
        /// the very light grey from ControlPaint.LightLight, so a second click undoes the first.
        /// </summary>
        private void tbrBackColor_Click(object sender, EventArgs e)
        {
            if (rtbDoc.SelectionBackColor != Color.White)
            {
                rtbDoc.SelectionBackColor = Color.White;
            }
            else
            {
                rtbDoc.SelectionBackColor = ControlPaint.LightLight(Color.LightGray);
            }
        }

        /// <summary>
        /// Inserts the character chosen in InsertSymbol, in that window's font. The selection font
        /// switches to the symbol's family, keeping size and style. The symbol is pasted as text
        /// through the clipboard. The font saved beforehand is then restored, so later typing uses
        /// it again.
        /// </summary>
        private void tbrInsertSymbol_Click(object sender, EventArgs e)
        {
            Font currFont = rtbDoc.SelectionFont;
            InsertSymbol insertSymbolWindow = new InsertSymbol();
            if (insertSymbolWindow.ShowDialog(this) != DialogResult.OK)
                return;
            try
            {
                rtbDoc.SelectionFont = FontManager.Instance.GetFont(insertSymbolWindow.SymbolFont.Name, rtbDoc.SelectionFont.Size, rtbDoc.SelectionFont.Style);
                Clipboard.SetDataObject(insertSymbolWindow.Symbol);
                DataFormats.Format myFormat;
                myFormat = DataFormats.GetFormat(DataFormats.Text);
                rtbDoc.Paste(myFormat);
                rtbDoc.SelectionFont = currFont;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message.ToString(), "Error");
            }
        }

        /// <summary>
        /// Applies the chosen family only while the combo has focus. SetMenuFont writes this
        /// combo's text on every selection change, and the guard keeps that refresh from
        /// re-applying fonts to the document.
        /// </summary>
        private void cmbFontName_SelectedIndexChanged(object sender, EventArgs e)
        {


            try
            {
                if (!cmbFontName.Focused) return;

                // The ControlExtender and EventSuppressor calls bracket SetFontFamily and are
                // released in reverse order. Any exception in this block is swallowed without a
                // message.
                ControlExtender control = new ControlExtender(this.rtbDoc);
                control.StopRepaint();

                EventSuppressor suppressor = new EventSuppressor(this.rtbDoc);
                suppressor.Suppress();

                try
                {
                    this.SetFontFamily(this.cmbFontName.Text);
                }
                finally
                {
                    suppressor.Resume();
                    control.StartRepaint();
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same focus guard and bracketing, for size. Text that Convert.ToInt32 cannot parse, such
        /// as 10.5 or an empty box, throws and is swallowed, so the size stays unchanged.
        /// </summary>
        private void cmbFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!cmbFontSize.Focused) return;

                ControlExtender control = new ControlExtender(rtbDoc);
                control.StopRepaint();

                EventSuppressor suppressor = new EventSuppressor(rtbDoc);
                suppressor.Suppress();

                try
                {
                    this.SetFontSize(Convert.ToInt32(this.cmbFontSize.Text));
                }
                finally
                {
                    suppressor.Resume();

                    control.StartRepaint();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the size while keeping each character's own family and style. A multi-font
        /// selection has no single SelectionFont, so the range is walked one character at a time
        /// and then reselected. Example: with a bold Arial a and an italic Verdana b selected, size
        /// 14 gives bold Arial 14 and italic Verdana 14, and the two-character selection is
        /// restored. With no selection, the caret font changes instead, for text typed next.
        /// </summary>
        private void SetFontSize(int fontSize)
        {
            Font oldFont = this.rtbDoc.SelectionFont;

            if (this.rtbDoc.SelectionLength > 0)
            {
                int startIndex = rtbDoc.SelectionStart;
                int selectionLength = rtbDoc.SelectionLength;

                for (int i = 0; i < selectionLength; i++)
                {
                    rtbDoc.Select(startIndex + i, 1);
                    oldFont = rtbDoc.SelectionFont;
                    rtbDoc.SelectionFont = FontManager.Instance.GetFont(oldFont.OriginalFontName, fontSize, oldFont.Style);
                }
                rtbDoc.Select(startIndex, selectionLength);
            }
            else
            {
                rtbDoc.SelectionFont = FontManager.Instance.GetFont(oldFont.OriginalFontName, fontSize, oldFont.Style);
            }
        }

        /// <summary>
        /// Same per-character walk as SetFontSize, but it replaces only the family and keeps each
        /// character's size and style.
        /// </summary>
        private void SetFontFamily(string fontFamily)
        {
            Font oldFont = this.rtbDoc.SelectionFont;

            if (this.rtbDoc.SelectionLength > 0)
            {
                int startIndex = rtbDoc.SelectionStart;
                int selectionLength = rtbDoc.SelectionLength;
                for (int i = 0; i < selectionLength; i++)
                {
                    rtbDoc.Select(startIndex + i, 1);
                    oldFont = rtbDoc.SelectionFont;
                    rtbDoc.SelectionFont = FontManager.Instance.GetFont(fontFamily, oldFont.Size, oldFont.Style);
                }
                rtbDoc.Select(startIndex, selectionLength);
            }
            else
            {
                rtbDoc.SelectionFont = FontManager.Instance.GetFont(fontFamily, oldFont.Size, oldFont.Style);
            }

        }

        /// <summary>
        /// Copies a font's size, name and styles into the toolbar. A null font, as for a multi-font
        /// selection, makes the property reads throw. The catches then blank both combos, and the
        /// else branch unchecks the three style buttons.
        /// </summary>
        private void SetMenuFont(Font font)
        {
            // Convert.ToInt32 rounds to the nearest whole number, with ties going to even: 11.25
            // shows as 11, 10.5 as 10 and 11.5 as 12.
            try { this.cmbFontSize.Text = Convert.ToInt32(font.Size).ToString(); }
            catch { this.cmbFontSize.Text = ""; }

            try { this.cmbFontName.Text = font.OriginalFontName; }
            catch { this.cmbFontName.Text = ""; }


            if (this.cmbFontName.Text != "")
            {
                // The family is looked up by the name now in the combo and disposed once its
                // checks have been read.
                FontFamily fontFam = FontManager.Instance.GetFontFamily(cmbFontName.Text);

                tbrBold.Enabled = fontFam.IsStyleAvailable(FontStyle.Bold);
                tbrBold.Enabled = true;
                tbrBold.Checked = font.Bold;

                tbrItalic.Enabled = fontFam.IsStyleAvailable(FontStyle.Italic);
                tbrItalic.Enabled = true;
                tbrItalic.Checked = font.Italic;

                tbrUnderline.Enabled = fontFam.IsStyleAvailable(FontStyle.Underline);
                tbrUnderline.Enabled = true;
                tbrUnderline.Checked = font.Underline;

                fontFam.Dispose();
            }
            else
            {
                tbrBold.Checked = false;

                tbrItalic.Checked = false;

                tbrUnderline.Checked = false;
            }

        }

        /// <summary>
        /// Checks exactly one alignment button; any value outside the four cases is shown as Left.
        /// </summary>
        void SetMenuTextAlignment(RichTextBoxEx.AdvRichTextAlign advRichTextAlign)
        {
            switch (advRichTextAlign)
            {
                case RichTextBoxEx.AdvRichTextAlign.Left:
                    tbrLeft.Checked = true;
                    tbrRight.Checked = false;
                    tbrCenter.Checked = false;
                    tbrJustify.Checked = false;
                    break;
                case RichTextBoxEx.AdvRichTextAlign.Right:
                    tbrLeft.Checked = false;
                    tbrRight.Checked = true;
                    tbrCenter.Checked = false;
                    tbrJustify.Checked = false;
                    break;
                case RichTextBoxEx.AdvRichTextAlign.Center:
                    tbrLeft.Checked = false;
                    tbrRight.Checked = false;
                    tbrCenter.Checked = true;
                    tbrJustify.Checked = false;
                    break;
                case RichTextBoxEx.AdvRichTextAlign.Justify:
                    tbrLeft.Checked = false;
                    tbrRight.Checked = false;
                    tbrCenter.Checked = false;
                    tbrJustify.Checked = true;
                    break;
                default:
                    tbrLeft.Checked = true;
                    tbrRight.Checked = false;
                    tbrCenter.Checked = false;
                    tbrJustify.Checked = false;
                    break;
            }
        }

        /// <summary>
        /// Refreshes the toolbar from the current selection. It is wired to SelectionChanged and is
        /// also called directly by the style and alignment buttons and by the RtfText setter.
        /// </summary>
        private void rtbDoc_SelectionChanged(object sender, EventArgs e)
        {
            SetMenuFont(rtbDoc.SelectionFont);
            SetMenuTextAlignment(rtbDoc.SelectionAlignment);
        }
    }
}
