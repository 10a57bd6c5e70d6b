/*
 * Installs bundled TrueType fonts that are absent from the system Fonts folder or newer than the
 * copies already there, while a modal progress window is shown. InitializeFontToInstall must run
 * before Install, since it fills FontFiles and Install shows the window only when that list is
 * non-empty. Showing the window starts a background worker that writes a VBScript plus a batch
 * wrapper and runs it, elevated on version 6 and later. The worker's outcome becomes the
 * DialogResult: Abort with SetupException on failure or refusal, or Cancel with RestartMessage
 * listing the installed fonts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Velberel.Utils.Configuration;

namespace Velberel.UI.Fonts
{
    public partial class InstallFont : Form
    {
        public InstallFont()
        {
            InitializeComponent();
        }

        private List<FileInfo> fontFiles = new List<FileInfo>();

        /// <summary>
        /// Exposes the live list, not a copy; bg_DoWork clears it on failure, so afterwards it
        /// lists only fonts that were installed.
        /// </summary>
        public List<FileInfo> FontFiles
        {
            get { return fontFiles; }
        }

        public Exception SetupException { get; set; }

        /// <summary>
        /// Returns OK without showing the window when nothing is queued.
        /// </summary>
        public DialogResult Install()
        {
            if (FontFiles.Count > 0)
                return ShowDialog();

            return DialogResult.OK;
        }

        public string RestartMessage { get; set; }

        public void InitializeFontToInstall()
        {
            string currentdir = Path.GetDirectoryName(Application.ExecutablePath);
            string fontdir = Path.Combine(currentdir, "Fonts");

            DirectoryInfo di = new DirectoryInfo(fontdir);
            if (!di.Exists)
                return;

            string windowsfontdir = GetWindowsFontDir();

            // Selection example: a bundled Arial.ttf whose write time is later than the system
            // copy's is queued; the installation script deletes the older system copy before it
            // copies the new one.
            for (int i = 0; i < di.GetFiles().Length; i++)
            {
                FileInfo f = di.GetFiles()[i];

                // The extension check is case-insensitive, so .ttf and .TTF both qualify; other
                // font types are ignored.
                if (f.Extension.ToUpper() == ".TTF")
                {
                    string windowsfontfile = Path.Combine(windowsfontdir, f.Name);

                    if (!File.Exists(windowsfontfile) || (f.LastWriteTime > File.GetLastWriteTime(windowsfontfile)))
                    {
                        this.FontFiles.Add(f);
                    }
                }
            }
        }

        private string GetWindowsFontDir()
        {
            string syspath = Environment.GetFolderPath(Environment.SpecialFolder.System);
            // For a system folder such as C:\Windows\System32, the parent is C:\Windows, giving
            // C:\Windows\Fonts.
            return Path.Combine(Path.GetDirectoryName(syspath), "Fonts");
        }

        private void InstallFont_Shown(object sender, EventArgs e)
        {
            // The worker is created on the UI thread, so ProgressChanged and RunWorkerCompleted
            // run there and may touch controls, while DoWork runs on a pool thread.
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            worker.DoWork += new DoWorkEventHandler(bg_DoWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(bg_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bg_RunWorkerCompleted);

            worker.RunWorkerAsync();
        }

        private void bg_ProgressChanged(Object sender, ProgressChangedEventArgs e)
        {
            lblProgressFont.Text = "Installazione Fonts in corso...";
        }

        private void bg_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled == true)
            {
                // Set when bg_DoWork reports failure through e.Cancel; the caller then reads
                // SetupException.
                this.DialogResult = DialogResult.Abort;
                return;
            }                

            if (FontFiles.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                foreach (FileInfo f in this.FontFiles)
                    sb.AppendLine(f.Name);

                this.RestartMessage = string.Format("Sono stati installati i seguenti fonts:\n{0}\n\nPremere OK per riavviare", sb.ToString());
                // Cancel here signals a successful install that needs a restart, with the text
                // left in RestartMessage.
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void bg_DoWork(object sender, DoWorkEventArgs e)
        {            
            Process p = new Process();

            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.UseShellExecute = true;

                // Major version 6 and above asks for elevation through the runas verb and launches
                // the batch wrapper; older systems open the VBScript directly.
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    psi.Verb = "runas";
                    psi.FileName = GenerateInstallationScript(this.fontFiles, true);
                }
                else
                    psi.FileName = GenerateInstallationScript(this.fontFiles, false);

                p.StartInfo = psi;
                p.Start();

                p.WaitForExit();
                
                // A non-zero exit code from the launched script is turned into an exception so the
                // catch below reports it as a failed setup.
                if (p.ExitCode != 0)
                {
                    string msg = "Errore " + p.ExitCode + " durante l'installazione.";
                    throw new Exception(msg);
                }

                p.Dispose();
                p = null;
            }
            catch (Win32Exception w)
            {
                this.FontFiles.Clear();
                e.Cancel = true;
                this.SetupException = new FontInstallException("Installazione annullata." + Environment.NewLine + "I quadri potrebbero non essere visualizzati correttamente. Si consiglia di procedere all'installazione al prossimo riavvio.",w); 
            }
            catch(Exception ex)
            {
                this.FontFiles.Clear();
                e.Cancel = true;
                this.SetupException = ex;
            }
            finally
            {
                if (p != null)
                    p.Dispose();
                p = null;
            }            
        }

        private string GenerateInstallationScript(List<FileInfo> fonts, bool batFile)
        {
            // Both files go to the directory part of FileManager.GetTempPath() and are overwritten
            // on every run.
            string temppath = Path.GetDirectoryName(FileManager.GetTempPath());
            string scriptpath = Path.Combine(temppath, "SetupFonts.vbs");
            string batpath = scriptpath.Replace(".vbs", ".bat");

            StreamWriter file = new StreamWriter(scriptpath, false);
            file.WriteLine("' Fonts.vbs");
            file.WriteLine("' " + DateTime.Now.ToLongDateString());
            file.WriteLine("' ----------------------------------------------------------");
            file.WriteLine("Option Explicit");
            file.WriteLine("Dim objShell, objFolder, objFso");
            file.WriteLine("Const FONTS = &H14&");
            file.WriteLine("Set objFso = CreateObject(\"Scripting.FileSystemObject\")");

            // Each font adds lines that delete the older system copy, with the rights the script
            // runs with, and copy the font into the Shell Fonts namespace, which registers it as
            // well as copying the file.
            foreach (FileInfo f in fonts)
            {
                string windowsfontfile = Path.Combine(GetWindowsFontDir(), f.Name);
                file.WriteLine("If objFso.FileExists(\"" + windowsfontfile + "\") Then objFso.DeleteFile \"" + windowsfontfile + "\", True");
                file.WriteLine("Set objShell = CreateObject(\"Shell.Application\")");
                file.WriteLine("Set objFolder = objShell.Namespace(FONTS)");
                file.WriteLine("objFolder.CopyHere \"" + f.FullName + "\"");
            }

            file.WriteLine("Wscript.Quit");
            file.Close();

            file = new StreamWriter(batpath, false);
            // The batch file only names the quoted script path, so the shell opens the script with
            // its associated host.
            file.WriteLine("\"" + scriptpath + "\"");
            file.Close();

            if (!batFile)
                return scriptpath;

            return batpath;
        }

    }
}
