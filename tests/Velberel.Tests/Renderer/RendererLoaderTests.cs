using System;
using System.IO;
using RendererLib.Launcher;
using RendererLib.Renderers;
using RendererLib.Template;
using Velberel.Utils.Reflection;
using Xunit;

namespace Velberel.Tests.Renderer
{
    /// <summary>
    /// A renderer plug-in is loaded by the file name of its dll, beside RendererLib.dll; this test assembly stands for
    /// the plug-in with its nested Launcher class.
    /// </summary>
    public class RendererLoaderTests
    {
        public class Launcher : IRendererLauncher
        {
            public bool Browsable
            {
                get { return true; }
            }

            public BaseFascicleRenderer LoadFascicleRenderer() { return null; }

            public IEditorialPagesRenderer LoadEditorialPagesRenderer(bool initializeRenderers) { return null; }

            public IEditorialPagesRenderer LoadEditorialPagesRenderer(object renderer, bool initializeRenderers) { return null; }

            public IFascicleTemplates LoadFascicleTemplates() { return null; }
        }

        [Fact]
        public void LauncherIsLoadedByTheFileNameOfThePlugIn()
        {
            string plugIn = Path.GetFileName(typeof(RendererLoaderTests).Assembly.Location);

            IRendererLauncher launcher = new RendererLoader(plugIn, true).LoadLauncher();

            Assert.IsType<Launcher>(launcher);
        }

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
