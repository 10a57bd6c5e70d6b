using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.CSharp;
using Velberel.UI.Fonts;
using Xunit;

namespace Velberel.Tests.UI
{
    [Collection("WinForms")]
    public class InstallFontTests
    {
        /// <summary>
        /// The program's own steps (CdRicerca.InstallFonts with EnableFontInstall = 1), run as a program
        /// of its own, since InstallFont looks for its Fonts folder beside the running executable.
        /// </summary>
        private const string Program = @"
using System; using System.Linq; using System.Windows.Forms; using Velberel.UI.Dialog; using Velberel.UI.Fonts;
static class Setup
{
    [STAThread]
    static void Main()
    {
        InstallFont setup = new InstallFont();
        try
        {
            setup.InitializeFontToInstall();
            Console.Write(""listed "" + setup.FontFiles.Count);
        }
        catch (Exception ex)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form shown = Application.OpenForms.OfType<frmException>().FirstOrDefault();
                if (shown == null) return;
                timer.Stop();
                Console.Write(shown.Controls[""lblMessage""].Text + ""|"" + ex.GetType().Name + ""|"");
                ((Button)shown.AcceptButton).PerformClick();
            };
            timer.Start();
            Console.Write(DialogUtil.ExceptionBox(""Errore durante l'installazione dei font aggiuntivi."", ex));
        }
        finally
        {
            setup.Close();
        }
    }
}";

        [Fact]
        public void WithNoFontsFolderThereIsNothingToInstall()
        {
            Assert.False(Directory.Exists(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Fonts")));
            Ui.Run(() =>
            {
                InstallFont setup = new InstallFont();
                setup.InitializeFontToInstall();
                Assert.Empty(setup.FontFiles);
                Ui.WhenShown<InstallFont>(shown => { throw new InvalidOperationException("nothing to install, but the window was shown"); });
                Assert.Equal(DialogResult.OK, setup.Install());
            });
        }

        [Fact]
        public async Task WithoutAWindowsFontFolderTheErrorIsShownByExceptionBox()
        {
            string dir = Path.Combine(Path.GetTempPath(), "installfont-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Fonts"));
            File.WriteAllBytes(Path.Combine(dir, "Fonts", "Velberel.ttf"), new byte[0]);
            try
            {
                string bin = AppDomain.CurrentDomain.BaseDirectory;
                CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", "System.Core.dll", "System.Windows.Forms.dll", Path.Combine(bin, "Velberel.UI.dll") }, Path.Combine(dir, "setup.exe"));
                parameters.GenerateExecutable = true;
                CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, Program);
                Assert.Empty(compiled.Errors);

                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + parameters.OutputAssembly + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
                start.EnvironmentVariables["MONO_PATH"] = bin;
                using (Process setup = Process.Start(start))
                {
                    Task<string> output = setup.StandardOutput.ReadToEndAsync();
                    if (!setup.WaitForExit(60000))
                        setup.Kill();
                    Assert.Equal("Errore durante l'installazione dei font aggiuntivi.|ArgumentException|OK", await output);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
