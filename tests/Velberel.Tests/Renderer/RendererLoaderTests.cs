using System;
using RendererLib.Launcher;
using RendererLib.Template;
using Velberel.Utils.Reflection;
using Xunit;

namespace Velberel.Tests.Renderer
{
    /// <summary>
    /// A renderer plug-in is loaded by the file name of its dll, beside RendererLib.dll (the plug-in tests load the
    /// real ones); a dll without a Launcher class is refused.
    /// </summary>
    public class RendererLoaderTests
    {
        [Fact]
        public void DllWithoutLauncherIsRefused()
        {
            string library = typeof(TemplateObject).Assembly.Location;

            Assert.Null(new DynamicInvoker(library).LoadClass("Launcher", null));
            Exception error = Assert.Throws<Exception>(() => new RendererLoader(library).LoadLauncher());
            Assert.Equal("Launcher not exist in assembly RendererLib", error.Message);
        }
    }
}
