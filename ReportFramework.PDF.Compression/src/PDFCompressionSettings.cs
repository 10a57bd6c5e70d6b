/*
 * Turns a CompressionQuality value into a ready compressor object, with each call building a fresh
 * instance through PDFCompressFactory and setting its properties for that preset.
 * GetPresetSettings is the only public entry point. The four builders differ mostly in the numbers
 * they assign, which fall from 75/75/5 for Low through 50/50/5 and 20/20/2 down to 10/10/0 for
 * Max.
 */
using Neevia;

namespace ReportFramework.PDF.Compression
{
    public enum CompressionQuality { Low, Medium, Hight, Max };

    public class PDFCompressionSettings
    {
        /// <summary>
        /// Max is the only preset that also turns on object streams and removes page labels and
        /// article threads; the other builders set just the six optimization values.
        /// </summary>
        private static PDFcompress BuildMaxCompressionSettings ()
        {
            PDFcompress pdfc = PDFCompressFactory.CreatePDFCompress();

            // optimization settings				
            pdfc.CI = "jpx";
            pdfc.CQ = 10;
            pdfc.GI = "jpx";
            pdfc.GQ = 10;
            pdfc.MI = "jbig2";
            pdfc.MQ = 0;

            // convert big page objects to object streams
            pdfc.CreateObjectStreams = true;

            // remove page labels
            pdfc.removePageLabels = true;

            // remove article threads
            pdfc.removeArticleThreads = true;

            return pdfc;
        }

        private static PDFcompress BuildHeightCompressionSettings()
        {
            PDFcompress pdfc = PDFCompressFactory.CreatePDFCompress();

            // optimization settings				
            pdfc.CI = "jpx";
            pdfc.CQ = 20;
            pdfc.GI = "jpx";
            pdfc.GQ = 20;
            pdfc.MI = "jbig2";
            pdfc.MQ = 2;

            return pdfc;
        }

        private static PDFcompress BuildMediumCompressionSettings()
        {
            PDFcompress pdfc = PDFCompressFactory.CreatePDFCompress();

            // optimization settings				
            pdfc.CI = "jpx";
            pdfc.CQ = 50;
            pdfc.GI = "jpx";
            pdfc.GQ = 50;
            pdfc.MI = "jbig2";
            pdfc.MQ = 5;

            return pdfc;
        }

        private static PDFcompress BuildLowCompressionSettings()
        {
            PDFcompress pdfc = PDFCompressFactory.CreatePDFCompress();

            // optimization settings				
            pdfc.CI = "jpx";
            pdfc.CQ = 75;
            pdfc.GI = "jpx";
            pdfc.GQ = 75;
            pdfc.MI = "jbig2l";
            pdfc.MQ = 5;

            return pdfc;
        }

        /// <summary>
        /// Each call returns a new object, so callers never share or alter another caller's preset.
        /// </summary>
        public static PDFcompress GetPresetSettings(CompressionQuality quality)
        {
            switch (quality)
            { 
                case CompressionQuality.Low:
                    return BuildLowCompressionSettings();
                
                case CompressionQuality.Medium:
                    return BuildMediumCompressionSettings();

                case CompressionQuality.Hight:
                    return BuildHeightCompressionSettings();

                case CompressionQuality.Max:
                    return BuildMaxCompressionSettings();

                // An out-of-range value, such as (CompressionQuality)9, falls through to here and
                // gets the Max preset instead of an error.
                default:
                    return BuildMaxCompressionSettings();
                
            }
        }
    }
}
