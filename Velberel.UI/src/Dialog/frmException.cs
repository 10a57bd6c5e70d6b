/*
 * Modal error window: a message on top and, below it, the full text of the exception (type,
 * message, inner exceptions and stack trace) in a read-only box that can be selected and copied.
 * Without a message of its own it shows the exception's message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velberel.UI.Dialog
{
    public class frmException : Form
    {
        private Label lblMessage;
        private TextBox txtDetails;
        private Button btnOk;

        public frmException(Exception ex)
            : this(ex, ex.Message)
        {
        }

        public frmException(Exception ex, string message)
        {
            InitializeComponent();
            lblMessage.Text = message;
            txtDetails.Text = ex.ToString();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.txtDetails = new TextBox();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMessage.Font = new Font(this.Font, FontStyle.Bold);
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(476, 40);
            // 
            // txtDetails
            // 
            this.txtDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDetails.Location = new Point(12, 56);
            this.txtDetails.Multiline = true;
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ReadOnly = true;
            this.txtDetails.ScrollBars = ScrollBars.Both;
            this.txtDetails.Size = new Size(476, 200);
            this.txtDetails.WordWrap = false;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(413, 266);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            // 
            // frmException
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnOk;
            this.ClientSize = new Size(500, 301);
            this.Controls.AddRange(new Control[] { this.lblMessage, this.txtDetails, this.btnOk });
            this.MinimizeBox = false;
            this.Name = "frmException";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Errore";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
