using System;
using System.IO;
using System.Text;
using Velberel.Zip;
using Xunit;

namespace Velberel.Tests.Zip
{
    public class ZipCompressionManagerTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "zip-" + Guid.NewGuid().ToString("N"));

        public ZipCompressionManagerTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "in"));
            File.WriteAllText(Path.Combine(_dir, "in", "a.xml"), "<a>uno</a>");
            File.WriteAllText(Path.Combine(_dir, "in", "b.txt"), "due");
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void ZipsAFolderAndExtractsItsEntries()
        {
            string zip = Path.Combine(_dir, "data.zip");
            ZipCompressionManager.Instance.CreateZipFile(Path.Combine(_dir, "in"), zip);

            Assert.True(ZipCompressionManager.Instance.IsFileContainedInZip("A.XML", zip));
            Assert.False(ZipCompressionManager.Instance.IsFileContainedInZip("c.txt", zip));
            using (MemoryStream ms = ZipCompressionManager.Instance.ExtractFileStreamContainedZip("b.txt", zip))
            {
                Assert.Equal("due", Encoding.UTF8.GetString(ms.ToArray()));
            }
            Assert.Null(ZipCompressionManager.Instance.ExtractFileStreamContainedZip("c.txt", zip));

            string outDir = Path.Combine(_dir, "out");
            Assert.True(ZipCompressionManager.Instance.ExtractFileContainedInZip("a.xml", zip, outDir));
            Assert.Equal("<a>uno</a>", File.ReadAllText(Path.Combine(outDir, "a.xml")));
        }

        [Fact]
        public void RefusesAnEntryNameThatLeavesTheTargetFolder()
        {
            string zip = Path.Combine(_dir, "data.zip");
            ZipCompressionManager.Instance.CreateZipFile(Path.Combine(_dir, "in"), zip);

            Exception ex = Assert.Throws<Exception>(() =>
                ZipCompressionManager.Instance.ExtractFileContainedInZip("../a.xml", zip, Path.Combine(_dir, "out")));
            Assert.Contains("Invalid file name", ex.Message);
            Assert.Throws<Exception>(() =>
                ZipCompressionManager.Instance.ExtractFileStreamContainedZip("a.xml", Path.Combine(_dir, "none.zip")));
        }
    }
}
