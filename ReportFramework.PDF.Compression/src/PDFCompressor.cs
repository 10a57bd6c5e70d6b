/*
 * Runs a preset compression either into a separate output file or in place. The in-place overload
 * compresses into a .tmp sibling and, on a zero result, swaps it in through a .bkp rename, then
 * deletes the backup. Every outcome appends a time-stamped line to CompressionStat.log in the
 * file's directory. Both overloads return 0 on success; otherwise they return the library's code,
 * or -1 for a missing file or a failed swap.
 */
using System;
using System.IO;
using Neevia;

namespace ReportFramework.PDF.Compression
{
    public class PDFCompressor
    {
        /// <summary>
        /// Passes the library's return code straight through, with no logging and no file checks.
        /// </summary>
        public static int Compress(string inFile, string outFile, CompressionQuality quality)
        {
            IPDFcompress settings = PDFCompressionSettings.GetPresetSettings(quality);

            // do the actual compress
            return settings.CompressPDF(inFile, outFile);
        }
        
        public static int Compress(string file, CompressionQuality quality)
        {
            DateTime startTime = DateTime.Now;

            FileInfo fiFile = new FileInfo(file);
            // The log sits beside the compressed file, so each directory keeps its own
            // CompressionStat.log.
            string strStatLogFile = Path.Combine(fiFile.DirectoryName, "CompressionStat.log");

            if (fiFile.Exists == false)
            {
                File.AppendAllText(strStatLogFile, 
                    string.Format("\n[{0}] File {1} ERROR: not found",
                    DateTime.Now.ToLongTimeString(),
                    fiFile.Name));
                return -1;
            }
            // The temp name is built from the full file name, so report.pdf becomes report.pdf.tmp
            // in the same directory.
            string strPath = fiFile.Name + ".tmp";
            strPath = Path.Combine(fiFile.DirectoryName, strPath);
            string reportFile = fiFile.FullName;

            IPDFcompress settings = PDFCompressionSettings.GetPresetSettings(quality);

            // do the actual compress
            int SUCCESS = settings.CompressPDF(fiFile.FullName, strPath);

            if (SUCCESS == 0)
            {
                // the file was compressed. Overwrite uncompressed with compressed.
                FileInfo fiTmpFile = new FileInfo(strPath);

                try
                {
                    // After MoveTo, fiFile refers to the .bkp path and fiTmpFile to the report's
                    // own path, so the later Name, Length and Delete calls act on those files; the
                    // final Delete removes the backup.
                    fiFile.MoveTo(fiFile.FullName + ".bkp");
                    fiTmpFile.MoveTo(reportFile);

                    DateTime endTime = DateTime.Now;

                    // Sizes are integer-divided into kilobytes, so 2,621,440 bytes logs as 2560k.
                    // The time shown is the TimeSpan since the method started.
                    string strBody = string.Format("File {0}: {1}k --> {2}k (TIME {3})",
                        fiTmpFile.Name,
                        fiFile.Length / 1024,
                        fiTmpFile.Length / 1024,
                        endTime - startTime);

                    File.AppendAllText(strStatLogFile, 
                        string.Format("\n[{0}] {1}", 
                                        DateTime.Now.ToLongTimeString(),
                                        strBody));
                    fiFile.Delete();
                }
                catch (Exception ex)
                {
                    // Deletes whatever fiTmpFile points to: the .tmp, or the report path if the
                    // second move already ran. fiFile points at the .bkp once the first move has
                    // run, and is moved back to the report name.
                    fiTmpFile.Delete();
                    if (fiFile.Exists)
                    {
                        fiFile.MoveTo(reportFile);
                    }
                    File.AppendAllText(strStatLogFile,
                        string.Format("\n[{0}] File {1} ERROR caused by {2}",
                                        DateTime.Now.ToLongTimeString(),
                                        fiFile.Name, ex.Message));
                    // Setting -1 makes a failed swap look the same to callers as a missing file.
                    SUCCESS = -1;
                }
            }
            else
            {
                // the compressor gave an error code: the file stays as it was
                File.AppendAllText(strStatLogFile,
                    string.Format("\n[{0}] File {1} ERROR: not compressed (code {2})",
                                    DateTime.Now.ToLongTimeString(),
                                    fiFile.Name, SUCCESS));
            }
            return SUCCESS;
        }
    }
}
