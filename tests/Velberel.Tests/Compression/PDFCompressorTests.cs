using System;
using System.IO;
using System.Linq;
using System.Text;
using ReportFramework.PDF.Compression;
using Xunit;

namespace Velberel.Tests.Compression
{
    public class PDFCompressorTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "pdfc-" + Guid.NewGuid().ToString("N"));
        private readonly byte[] _pdf = Encoding.ASCII.GetBytes("%PDF-1.4\n1 0 obj\n<< /Type /Catalog >>\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF\n");

        public PDFCompressorTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void AnUnregisteredCompressorLeavesThePdfAsItWas()
        {
            // the component's serial key cannot be registered here, so the compression answers with an error
            string file = Path.Combine(_dir, "report.pdf");
            File.WriteAllBytes(file, _pdf);

            Assert.NotEqual(0, PDFCompressor.Compress(file, CompressionQuality.Max));
            Assert.Equal(_pdf, File.ReadAllBytes(file));
            // no temporary or backup file is left; the log says so
            string log = Path.Combine(_dir, "CompressionStat.log");
            Assert.Equal(new[] { log, file }, Directory.GetFiles(_dir).OrderBy(f => f));
            Assert.Contains("File report.pdf ERROR: not compressed", File.ReadAllText(log));

            string outFile = Path.Combine(_dir, "out.pdf");
            Assert.NotEqual(0, PDFCompressor.Compress(file, outFile, CompressionQuality.Low));
            Assert.False(File.Exists(outFile));
        }

        [Fact]
        public void AMissingFileIsLogged()
        {
            Assert.Equal(-1, PDFCompressor.Compress(Path.Combine(_dir, "none.pdf"), CompressionQuality.Medium));
            Assert.Contains("File none.pdf ERROR: not found", File.ReadAllText(Path.Combine(_dir, "CompressionStat.log")));
        }
    }
}
