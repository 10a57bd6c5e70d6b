/*
 * Opens the support PDFs with whatever program the shell associates with PDF files. The manual's
 * path comes from the HelpViewerPDF configuration setting, taken relative to the startup folder.
 * The other two PDFs are named by constants and turned into full paths through the serializer
 * context in OpenFile. A missing file only shows a message box, and the dialog stays open.
 */
using Velberel.TrainTable.CD.Properties;
using Velberel.TrainTable.Data.Serialization;
using Velberel.UI;
using Velberel.Utils.Configuration;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace Velberel.TrainTable.CD.UI
{
    public partial class frmHelp : Form
    {
        private const string HOWCONSULT_PDF = "Come si consulta un quadro orario.pdf";
        private const string SYMBOLS_PDF = "Simboli.pdf";

        /// <summary>
        /// Exposes the caption of the title group box, so a caller can change the dialog heading
        /// without touching the designer control.
        /// </summary>
        public string CaptionTitle
        {
            get { return this.rgbTitolo.Caption; }
            set { this.rgbTitolo.Caption = value; }
        }

        private FascicleSerializerContext context = new FascicleSerializerContext();

        public frmHelp()
        {
            InitializeComponent();
            Icon = Resources.logoTI;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {          
            // Stays empty when the setting is absent, so File.Exists fails and the message shows
            // an empty path.
            string pathHelpViewer = "";
            if (ConfigurationUtil.ExistConfigurationSetting("HelpViewerPDF"))
            {
                // Path.Combine returns the setting unchanged when it is already an absolute path.
                pathHelpViewer = Path.Combine(Application.StartupPath,@ConfigurationUtil.GetConfigurationSetting("HelpViewerPDF"));
            }
            if (File.Exists(pathHelpViewer))
            {
                Process.Start(pathHelpViewer);
            }
            else
            {
                MessageBox.Show("File di documentazione non trovato: " + pathHelpViewer, "Errore caricamento risorse");
            }
        }

        private void btnHowTo_Click(object sender, EventArgs e)
        {
            OpenFile(HOWCONSULT_PDF);
        }

        private void btnSymbol_Click(object sender, EventArgs e)
        {
            OpenFile(SYMBOLS_PDF);
        }

        private void OpenFile(string contextFileNameKey)
        {
            string fileName = context.GetFullFilePathForDeserialize(contextFileNameKey);
            if (!File.Exists(fileName))
            {
                MessageBox.Show("File non presente: " + fileName, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Process.Start(fileName);
        }
    }
}
