// Stand-in for the commercial PDF compressor reached by COM (its interop types PDFcompress, PDFcompressClass and
// IPDFcompress), with only the members that ReportFramework.PDF.Compression calls.
// The component compresses only once its serial key is registered. The vendor's keys cannot be checked here, so
// registerSN() never registers it and CompressPDF() always answers with an error code and writes nothing.

namespace Neevia
{
    /// <summary>
    /// Settings, serial key and compression of the PDF compressor
    /// </summary>
    public interface IPDFcompress
    {
        /// <summary>User name of the serial key</summary>
        string UN { get; set; }

        /// <summary>Company name of the serial key</summary>
        string CN { get; set; }

        /// <summary>Serial number</summary>
        string SN { get; set; }

        /// <summary>Compression of colour images</summary>
        string CI { get; set; }

        /// <summary>Quality of colour images</summary>
        int CQ { get; set; }

        /// <summary>Compression of grayscale images</summary>
        string GI { get; set; }

        /// <summary>Quality of grayscale images</summary>
        int GQ { get; set; }

        /// <summary>Compression of monochrome images</summary>
        string MI { get; set; }

        /// <summary>Quality of monochrome images</summary>
        int MQ { get; set; }

        /// <summary>Puts the page objects into object streams</summary>
        bool CreateObjectStreams { get; set; }

        /// <summary>Removes the page labels</summary>
        bool removePageLabels { get; set; }

        /// <summary>Removes the article threads</summary>
        bool removeArticleThreads { get; set; }

        /// <summary>Registers the serial key given by UN, CN and SN</summary>
        void registerSN();

        /// <summary>Compresses inFile into outFile; 0 on success, else an error code</summary>
        int CompressPDF(string inFile, string outFile);
    }

    /// <summary>
    /// The component's interface
    /// </summary>
    public interface PDFcompress : IPDFcompress
    {
    }

    /// <summary>
    /// The component
    /// </summary>
    public class PDFcompressClass : PDFcompress
    {
        /// <summary>Error code of a component whose serial key is not registered</summary>
        private const int NotRegistered = 1;

        public string UN { get; set; }
        public string CN { get; set; }
        public string SN { get; set; }
        public string CI { get; set; }
        public int CQ { get; set; }
        public string GI { get; set; }
        public int GQ { get; set; }
        public string MI { get; set; }
        public int MQ { get; set; }
        public bool CreateObjectStreams { get; set; }
        public bool removePageLabels { get; set; }
        public bool removeArticleThreads { get; set; }

        /// <summary>
        /// The vendor's serial keys cannot be checked here: the component stays unregistered
        /// </summary>
        public void registerSN()
        {
        }

        /// <summary>
        /// An unregistered component compresses nothing and leaves outFile unwritten
        /// </summary>
        public int CompressPDF(string inFile, string outFile)
        {
            return NotRegistered;
        }
    }
}
