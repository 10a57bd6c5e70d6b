/*
 * Builds and shows modal dialogs. InputBox lays out a prompt form in code, shows it, and returns
 * the typed text through its ref parameter. The ExceptionBox overloads pass the exception, and
 * optionally a message, to frmException and return the result that form closes with. Each call
 * blocks until its dialog is closed.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using Velberel.UI.Dialog;

namespace Velberel.UI.Dialog
{
    /// <summary>
    /// Utility class for showing dialogs
    /// </summary>
    public class DialogUtil
    {
        /// <summary>
        /// Displays an input dialog
        /// </summary>
        public static DialogResult InputBox(string title, string promptText, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;
            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";

            // Clicking either button closes the modal form with this result. AcceptButton and
            // CancelButton below map Enter and Esc to the same buttons.
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            // The client size is set before the controls are added so that their right anchors are
            // measured against a width of 396. The later resize then stretches the text box and
            // moves the buttons along with the edge.
            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // The width is the larger of 300 and the auto-sized label's right edge plus 10. A
            // label ending at x=250 gives 300, and one ending at 450 gives 460.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            // The text is copied back on every close, including Cancel, so the caller must check
            // the returned result before using it.
            value = textBox.Text;
            form.Dispose();
            return dialogResult;
        }

        /// <summary>
        /// Displays an exception dialog
        /// </summary>
        public static DialogResult ExceptionBox(Exception ex)
        {
            frmException oException = new frmException(ex);
            DialogResult res = oException.ShowDialog();
            oException.Dispose();
            return res;
        }

        /// <summary>
        /// Displays an exception dialog
        /// </summary>
        public static DialogResult ExceptionBox(string message, Exception ex)
        {
            // frmException takes the exception first and the message second, the reverse of this
            // method's parameter order.
            frmException oException = new frmException(ex, message);
            DialogResult res = oException.ShowDialog();
            oException.Dispose();
            return res;
        }
    }
}
