// Stand-in for the Itenso RTF interpreter library (Itenso.Rtf, not served by any registry):
// the entry point that ReportFramework's RTFRenderer calls.
namespace Itenso.Rtf.Support
{
    public static class RtfInterpreterTool
    {
        /// <summary>
        /// Interprets an RTF text into its visuals (text runs, special characters, breaks, pictures).
        /// </summary>
        /// <param name="rtfText">RTF source</param>
        /// <returns>the interpreted document</returns>
        public static IRtfDocument BuildDoc(string rtfText)
        {
            return new RtfInterpreter(rtfText ?? string.Empty).Interpret();
        }
    }
}
