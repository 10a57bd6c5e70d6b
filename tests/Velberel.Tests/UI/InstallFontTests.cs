using System;
using System.IO;
using System.Windows.Forms;
using Velberel.UI.Fonts;
using Xunit;

namespace Velberel.Tests.UI
{
    [Collection("WinForms")]
    public class InstallFontTests
    {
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
    }
}
