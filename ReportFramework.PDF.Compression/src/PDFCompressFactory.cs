using Neevia;
using Velberel.Win32;

namespace ReportFramework.PDF.Compression
{
    class PDFCompressFactory
    {
        /// <summary>
        /// RItorna un'istanza registrata dell'oggetto in grado di comprimere i file PDF
        /// </summary>
        public static PDFcompress CreatePDFCompress()
        {
            PDFcompress PDFCompressor = new PDFcompressClass();

            // register the product serial key
            PDFCompressor.UN = "Jane Doe";
            PDFCompressor.CN = "Example Company";
            PDFCompressor.SN = "YOUR-SERIAL-NUMBER";
            PDFCompressor.registerSN();

            return PDFCompressor;
        }
    }
}
