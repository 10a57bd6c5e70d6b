/*
 * Builds a help window of clickable thumbnails and opens the PDF behind each one. GetSupportFiles
 * reads each guide's PNG from a FascicleSerializerContext and pairs it with that guide's PDF entry
 * name. OnLoad turns each pair into a PictureBox named by a fresh GUID and records GUID to PDF
 * name in pdfLinks. pbox_Click maps the clicked box's name back to the PDF name, reads that entry
 * from a new context, writes it into the temp folder and opens it. pdfLinks is the only state
 * shared between loading and clicking.
 */
using System.IO;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Velberel.TrainTable.Data.Serialization;
using Velberel.Utils.Configuration;

namespace Velberel.TrainTable.CD.UI
{
    public partial class frmSupport : Form
    {
        /// <summary>
        /// Each PDF and PNG pair names one guide: the PNG is its thumbnail, and both are read as
        /// entries through GetStreamForDeserialize.
        /// </summary>
        private const String HOWCONSULT_PDF = "Come si consulta un quadro orario.pdf";
        private const string HOWCONSULT_IMAGE = "Come si consulta un quadro orario.png";

        private const String SYMBOLS_PDF = "Simboli.pdf";
        private const string SYMBOLS_IMAGE = "Simboli.png";

        private const String INDICERELAZIONI_PDF = "Indice grafico delle relazioni.pdf";
        private const string INDICERELAZIONI_IMAGE = "Indice grafico delle relazioni.png";

        private const String SCHEMACOLLINT_PDF = "Schema collegamenti internazionali.pdf";
        private const string SCHEMACOLLINT_IMAGE = "Schema collegamenti internazionali.png";

        private const String SCHEMACOLLMLP_PDF = "Schema collegamenti lunga percorrenza.pdf";
        private const string SCHEMACOLLMLP_IMAGE = "Schema collegamenti lunga percorrenza.png";

        private const String SERVIZIDIRETTI_PDF = "Servizi diretti.pdf";
        private const string SERVIZIDIRETTI_IMAGE = "Servizi diretti.png";

        /// <summary>
        /// Maps each thumbnail's generated Name to the PDF entry name it opens; it is filled in
        /// OnLoad and read in pbox_Click.
        /// </summary>
        private Dictionary<String, string> pdfLinks = new Dictionary<string, string>();

        public frmSupport()
        {
            InitializeComponent();
            Icon = Properties.Resources.logoTI;
        }
        /// <summary>
        /// Returns thumbnail stream and PDF name pairs in the fixed order the panel shows them; a
        /// guide whose PNG stream comes back null is left out.
        /// </summary>
        protected List<KeyValuePair<MemoryStream, String>> GetSupportFiles()
        {

            List<KeyValuePair<MemoryStream, String>> res = new List<KeyValuePair<MemoryStream, String>>();
            FascicleSerializerContext context = new FascicleSerializerContext();

            MemoryStream howConsulImage = context.GetStreamForDeserialize(HOWCONSULT_IMAGE);
            String howConsualPath = HOWCONSULT_PDF;

            if (howConsulImage != null && howConsualPath != null)
            {
                res.Add(new KeyValuePair<MemoryStream,string>(howConsulImage, howConsualPath));
            }

            MemoryStream symbolImage = context.GetStreamForDeserialize(SYMBOLS_IMAGE);
            String symbilPath = SYMBOLS_PDF;

            if (symbolImage != null && symbilPath != null)
            {
                res.Add(new KeyValuePair<MemoryStream, string>(symbolImage, symbilPath));
            }

            MemoryStream indiceRelazioneImage = context.GetStreamForDeserialize(INDICERELAZIONI_IMAGE);
            String indiceRelazionePath = INDICERELAZIONI_PDF;

            if (indiceRelazioneImage != null && indiceRelazionePath != null)
            {
                res.Add(new KeyValuePair<MemoryStream, string>(indiceRelazioneImage, indiceRelazionePath));
            }

            MemoryStream schemaCollIntImage = context.GetStreamForDeserialize(SCHEMACOLLINT_IMAGE);
            String schemaCollIntPath = SCHEMACOLLINT_PDF;

            if (schemaCollIntImage != null && schemaCollIntPath != null)
            {
                res.Add(new KeyValuePair<MemoryStream, string>(schemaCollIntImage, schemaCollIntPath));
            }

            MemoryStream schemaCollMLPImage = context.GetStreamForDeserialize(SCHEMACOLLMLP_IMAGE);
            String schemaCollMLPPath = SCHEMACOLLMLP_PDF;

            if (schemaCollMLPImage != null && schemaCollMLPPath != null)
            {
                res.Add(new KeyValuePair<MemoryStream, string>(schemaCollMLPImage, schemaCollMLPPath));
            }

            MemoryStream serviziDirettiImage = context.GetStreamForDeserialize(SERVIZIDIRETTI_IMAGE);
            String serviziDirettiPath = SERVIZIDIRETTI_PDF;

            if (serviziDirettiImage != null && serviziDirettiPath != null)
            {
                res.Add(new KeyValuePair<MemoryStream, string>(serviziDirettiImage, serviziDirettiPath));
            }

            return res;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            // Cleared so each load starts with only the keys it creates.
            pdfLinks.Clear();
            
            List<KeyValuePair<MemoryStream, String>> al = GetSupportFiles();
            
            foreach (KeyValuePair<MemoryStream, String> item in al)
            {
                // A fresh GUID names the box, so every box gets a unique dictionary key even if
                // two guides shared a PDF name.
                String guid = Guid.NewGuid().ToString();

                if (item.Key != null)
                {
                    Image img = Image.FromStream(item.Key);

                    // Scales the thumbnail to 200 pixels wide and keeps its aspect ratio;
                    // multiplying before the integer division keeps precision, e.g. a 1000x1400
                    // image gives 1400*200/1000 = 280.
                    Int32 height200 = img.Height * 200 / img.Width;

                    PictureBox pbox = new PictureBox() { Name = guid, Size = new Size(200, height200) };
                    pbox.SizeMode = PictureBoxSizeMode.StretchImage;
                    pbox.Margin = new Padding(20);
                    pbox.Cursor = Cursors.Hand;
                    pbox.Click += new EventHandler(pbox_Click);
                    pbox.Image = img;
                    flowPanelPreview.Controls.Add(pbox);
                }
                
                pdfLinks.Add(guid, item.Value);
            }
        }

        private void pbox_Click(object sender, EventArgs e)
        {
            PictureBox pbox = (PictureBox)sender;

            if (pdfLinks.Keys.Contains(pbox.Name))
            {
                FascicleSerializerContext context = new FascicleSerializerContext();

                MemoryStream streamPdf = context.GetStreamForDeserialize(pdfLinks[pbox.Name]);
            
                // The copy takes the PDF's entry name inside the folder from
                // FileManager.GetTempPath, so repeated clicks reuse the same path.
                String path = System.IO.Path.Combine(FileManager.GetTempPath(), pdfLinks[pbox.Name]);

                try
                {
                    // Removes an earlier copy first; a failure is ignored here, and a file still
                    // held open then makes the write below throw the IOException that shows the
                    // warning.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
                catch (Exception)
                {}

                try
                {
                    Byte[] buf = streamPdf.ToArray();
                    
                    FileStream stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write);
                    stream.Write(buf, 0, buf.Length);
                    stream.Close();

                    // Process.Start on a document path opens it in the program associated with its
                    // extension.
                    Process.Start(path);

                }
                catch (IOException)
                {
                    // An IOException, such as the write failing on a file already open, makes
                    // the message tell the user the document is open.
                    MessageBox.Show("Il documento selezionato è già aperto!", "Supporto alla Consultazione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // Process.Start throws this when no program can open the document.
                    MessageBox.Show("Nessun programma disponibile per aprire il documento selezionato.", "Supporto alla Consultazione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
    }
}
