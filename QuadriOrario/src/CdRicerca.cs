/*
 * Builds the timetable search window, whose whole client area is filled by one search control. The
 * constructor prepares that control and loads private fonts from configuration. Once the form has
 * loaded, an optional check offers to install fonts; when installing ends with a restart request,
 * the table cache is cleaned and the application restarts. Closing may ask the user to confirm
 * through a close dialog, and a cache thread that is still running is interrupted before the base
 * closing logic runs.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Linq;
using Velberel.TrainTable.CD.UI;
using Velberel.TrainTable.Model.CacheCD;
using Velberel.TrainTable.CD.Properties;
using Velberel.Utils.Fonts;
using Velberel.UI.Fonts;
using Velberel.UI.Dialog;
using Velberel.Utils.Logger;

namespace Velberel.TrainTable.CD
{
    public class CdRicerca : Form
    {
        #region Form designer
        private IContainer components = null;
        private UI.ucRicerca ucRicerca1;

        protected override void Dispose(bool disposing)
        {
            // components stays null unless designer code creates it, so the check avoids a null
            // dereference.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucRicerca1 = new Velberel.TrainTable.CD.UI.ucRicerca();
            this.SuspendLayout();
            // ucRicerca1
            this.ucRicerca1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucRicerca1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucRicerca1.Location = new System.Drawing.Point(0, 0);
            this.ucRicerca1.Name = "ucRicerca1";
            this.ucRicerca1.ShowExtraButton = true;
            this.ucRicerca1.Size = new System.Drawing.Size(832, 761);
            this.ucRicerca1.TabIndex = 0;
            // CdRicerca
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(750, 600);
            this.ClientSize = new System.Drawing.Size(832, 761);
            this.Controls.Add(this.ucRicerca1);
            this.Name = "CdRicerca";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Quadri Orario";
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        /// <summary>
        /// Thread for cache work, checked on closing; it may be null or already finished, hence the
        /// IsAlive guard.
        /// </summary>
        private Thread cacheThread;

        public CdRicerca()
        {
            // Must run first, because ucRicerca1 is only created inside InitializeComponent.
            this.InitializeComponent();
            this.Icon = Resources.logoTI;
            this.ucRicerca1.InitializeTableFinder();
            this.ucRicerca1.ShowExtraButton = true;

            this.LoadPrivateFonts();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base.OnLoad so Load handlers finish first; the call may end in
            // Application.Restart.
            this.InstallFonts();
        }

        private void LoadPrivateFonts()
        {
            FontManager.Instance.LoadPrivateFontsFromConfig();
        }


        protected override void OnClosing(CancelEventArgs e)
        {
            // The dialog's chiudi2 flag decides whether confirmation is asked at all; when it is
            // false, closing proceeds without showing anything.
            frmClose asks=new frmClose();
            if (asks.chiudi2)
            {
                asks.ShowDialog();

                if (asks.chiudi)
                {
                    if (this.cacheThread != null && this.cacheThread.IsAlive)
                    {
                        // Interrupt only takes effect while the thread is blocked in a wait, sleep
                        // or join.
                        this.cacheThread.Interrupt();
                    }

                    base.OnClosing(e);
                }
                else
                    e.Cancel = true;
            }
            else
            {
                if (this.cacheThread != null && this.cacheThread.IsAlive)
                {
                    this.cacheThread.Interrupt();
                }
                base.OnClosing(e);
            }
            asks.Dispose();
        }


        private void InstallFonts()
        {
            bool enableFontInstall = false;
            // A missing key, or any value other than "1", leaves installation off.
            if (ConfigurationManager.AppSettings.AllKeys.Contains("EnableFontInstall"))
            {
                enableFontInstall = ConfigurationManager.AppSettings["EnableFontInstall"] == "1";
            }

            if (enableFontInstall)
            {
                var setup = new InstallFont();
                try
                {
                    setup.InitializeFontToInstall();
                    // For example, three pending font files produce a question asking to install 3
                    // fonts.
                    if (setup.FontFiles.Count > 0)
                    {
                        string question = string.Format("E' necessario installare/aggiornare {0} fonts sul pc. Procedere con l'operazione?", setup.FontFiles.Count);
                        DialogResult result = MessageBox.Show(question, "QuadriOrario richiede la tua attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            DialogResult restart = setup.Install();
                            // Cancel from Install is the result this code treats as requiring a
                            // restart; the cache is cleaned before the process restarts.
                            if (restart == DialogResult.Cancel)
                            {
                                TableCacheManager.CleanCache();
                                MessageBox.Show(setup.RestartMessage, "Installazione Fonts Completata", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                Application.Restart();
                            }
                            else
                            {
                                if (setup.SetupException != null)
                                {
                                    if (setup.SetupException is FontInstallException)
                                    {
                                        
                                        LoggerFactory.Instance.WriteError("CDRicerca.InstallFonts canceled", setup.SetupException);
                                        MessageBox.Show(setup.SetupException.Message, "Installazione Font", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        
                                    }
                                    else
                                    {
                                        // Errors other than FontInstallException are rethrown into
                                        // the catch below, which shows and logs them.
                                        throw setup.SetupException;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    DialogUtil.ExceptionBox("Errore durante l'installazione dei font aggiuntivi.", ex);
                    LoggerFactory.Instance.WriteError("CDRicerca.InstallFonts: " + ex.Message);
                }
                finally
                {
                    // Runs on every path, including after Application.Restart and after errors, so
                    // the installer is always closed.
                    setup.Close();
                }
            }
        }

        
    }
}
