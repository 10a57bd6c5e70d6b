/*
 * Lets the user switch automatic updates off and choose their interval, stored as the abilita and
 * tempo elements under opzioni in MQ_CONFIG.xml in the machine-wide application data folder. The
 * constructor reads the file into the abilita and minuti fields and mirrors them onto the check
 * box and spinner. Salva compares the controls with those fields, writes them back through
 * salvaNuoviValori and can launch a script and then end the process. The fields are never updated
 * after loading, so every comparison and every Ripristina uses the values read when the dialog
 * opened.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Velberel.UI;
using System.Security.Cryptography;
using System.Xml.Linq;
using System.Diagnostics;

namespace Velberel.TrainTable.CD.UI
{
    public partial class Opzioni : Form
    {
        /// <summary>
        /// Kept as read, with any value other than SI treated as disabled; the defaults SI and 0
        /// survive a failed load.
        /// </summary>
        private string abilita = "SI";
        private int minuti = 0;
        string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        #region Constants
        public const string FASCICLEDATAFILEXML_KEY = "FascicleDataFileXml";

        #endregion
        #region Constructor

        public Opzioni()
        {
            InitializeComponent();
            impostaValoriSalvati();
        }
        #endregion

        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void btnSalva_Click(object sender, EventArgs e)
        {
            // Both sides of the OR mean the check box still matches the loaded state, and only
            // then does an equal minute count stop the save. Example: loaded NO and 5, box checked
            // and spinner at 5 gives the message. A loaded 0 was shown as 1, so 0 differs from 1
            // and the save goes ahead.
            if (abilita == "NO" && this.checkBoxDisabilita.Checked || abilita == "SI" && !this.checkBoxDisabilita.Checked)
            {
                if (this.minuti == Convert.ToInt32(this.udMinuti.Value))
                {
                    MessageBox.Show("Nessuna opzione è stata  modificata!", "Salvataggio Parametri aggiornamneto automatico");
                    return;
                }
            }
            if (salvaNuoviValori() )
            {
                if (MessageBox.Show("Salvataggio eseguito correttamente! Per rendere effettive le modifiche riavviare l'applicazione. Desidera farlo ora", "Salvataggio Parametri aggiornamneto automatico", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    

                    ProcessStartInfo gInfo = new ProcessStartInfo();
                    gInfo.FileName = Application.StartupPath + "\\exeQO.vbs";

                    // Kill ends the process at once, so no closing events run after the script is
                    // started.
                    Process.Start(gInfo);
                    Process.GetCurrentProcess().Kill();
                }
            }
        }

        private void btnRipristina_Click(object sender, EventArgs e)
        {
            if (this.abilita == "SI")
            {
                this.checkBoxDisabilita.Checked = false;
            }
            else
            {
                this.checkBoxDisabilita.Checked = true;
            }
            // Clamps into the spinner range, since assigning an out-of-range Value to a
            // NumericUpDown throws; a loaded 0 becomes the minimum.
            this.udMinuti.Value = Math.Max(this.udMinuti.Minimum, Math.Min(this.udMinuti.Maximum, this.minuti));
        }

        private void checkBoxDisabilita_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxDisabilita.Checked)
            {
                this.udMinuti.Enabled = false;
            }
            else
            {
                this.udMinuti.Enabled = true;
            }
            
        }
        private bool salvaNuoviValori()
           {
               bool result = false;
               string abilita = "SI";
               if (this.checkBoxDisabilita.Checked)
               {
                   abilita = "NO";
               }
                decimal minuti = this.udMinuti.Value;
                try
               {
                   string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                   XDocument recent = XDocument.Load(appDataDir+ "\\MQ_CONFIG.xml");
                   var descendants = from a in recent.Root.Descendants("opzioni") select (a);

                    // SetElementValue adds a missing abilita or tempo child. With no opzioni
                    // element the file is saved as it was, and true is still returned.
                    foreach (var item in descendants)
                    {
                        item.SetElementValue("abilita", abilita);
                        item.SetElementValue("tempo", minuti);
                    }
                    recent.Save(appDataDir + "\\MQ_CONFIG.xml");
                   result = true;
               }
               catch (Exception)
               {
                   MessageBox.Show("Errore in fase di Salvataggio dei Parametri Aggiornamenti Automatici");
               }
              
               return result;
           }
           private void impostaValoriSalvati()
           {
               XDocument recent;
               try
               {
                   recent = XDocument.Load(appDataDir + "\\MQ_CONFIG.xml");
                   string valoriSplittati = "";
                   // Each opzioni yields "abilita;tempo" and the last one wins. A missing abilita
                   // or tempo child makes Element return null, so .Value throws and the outer
                   // catch reports it.
                   var descendants = from a in recent.Root.Descendants("opzioni") select a.Element("abilita").Value + ";" + a.Element("tempo").Value;

                   foreach (string name in descendants)
                   {
                       abilita = name.Substring(0, name.IndexOf(';')).ToString().Trim();
                       try
                       {
                           valoriSplittati = name.Substring(name.IndexOf(';') + 1).ToString().Trim();
                           // Text after the first semicolon that is not an integer, as in
                           // "SI;abc", sets the interval to 1.
                           minuti = Convert.ToInt32(valoriSplittati.Substring(0).ToString().Trim());
                       }
                       catch
                       {
                           this.minuti = 1;
                       }
                   }
               }
               catch (Exception exe)
               {
                   MessageBox.Show("Errore in fase di Ricerca Parametri Aggiornamenti Automatici" + exe);
               }
               
             if ( this.abilita == "SI")
             {
                 this.checkBoxDisabilita.Checked = false;
             }
             else
             {
                 this.checkBoxDisabilita.Checked = true;
             }

             this.udMinuti.Value = Math.Max(this.udMinuti.Minimum, Math.Min(this.udMinuti.Maximum, this.minuti));
           }

      
         /// <summary>
         /// Only a FormatException yields false; null or out-of-range input makes int.Parse throw
         /// other exceptions, which propagate to the caller.
         /// </summary>
         public static bool IsNumeric(string valore)
           {
               try
               {
                   int.Parse(valore);
                   return true;
               }
               catch (FormatException)
               {
                   return false;
               }
           }
    }
}
