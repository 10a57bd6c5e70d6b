/*
 * Pulls a picture out of one page of a PDF file with PdfSharp. PdfToImage imports the requested
 * page into a new document saved to a temporary file, then draws that file as a form onto a fresh
 * page of the same size. It then walks the fresh page's /Resources and /XObject dictionaries
 * looking for image objects, and hands each one to ExportImage, which picks a decoder by the
 * image's /Filter entry. The first image that decodes is returned, or null when none do.
 */
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

using System.Drawing;
using PdfSharp.Pdf.Advanced;
using System.IO;
using PdfSharp.Drawing;
using System.Collections.Generic;

namespace ReportFramework.Utils
{
    public static class PDFUtils
    {        
        /// <summary>
        /// pageNumber is a zero-based index into the document's Pages collection.
        /// </summary>
        public static Image PdfToImage(string pdfFile, int pageNumber)
        {

            byte[] stream = null;

            // Get the size of the source page
            PdfDocument sourceDocument = PdfReader.Open(pdfFile, PdfDocumentOpenMode.Import);
            PdfPage sourcePage = sourceDocument.Pages[pageNumber];
            sourcePage.CreateStream(stream);

            // Create the destination document and import the content
            PdfDocument pdfdoc = new PdfDocument();
            pdfdoc.AddPage(sourcePage);
            // The copy exists on disk only so XPdfForm.FromFile can read it; it's deleted once
            // drawing finishes.
            string tempFile = Path.GetTempFileName();
            pdfdoc.Save(tempFile);
           
            pdfdoc = new PdfDocument();
            PdfPage pageNew = pdfdoc.AddPage();
            // Matching the dimensions lets the form, drawn at 0,0, cover the new page one to one.
            pageNew.Width = sourcePage.Width;
            pageNew.Height = sourcePage.Height;
            

            using (XGraphics gfx = XGraphics.FromPdfPage(pageNew))
            {
                XPdfForm form = XPdfForm.FromFile(tempFile);
                gfx.DrawImage(form, 0, 0);
            }
            File.Delete(tempFile);

            List<Image> images = new List<Image>();
            PdfDictionary resources = pageNew.Elements.GetDictionary("/Resources");

            if (resources != null)
            {
                PdfDictionary xObjects = resources.Elements.GetDictionary("/XObject");
                if (xObjects != null)
                {
                    ICollection<PdfItem> items = xObjects.Elements.Values;
                    foreach (PdfItem item in items)
                    {
                        PdfReference reference = item as PdfReference;
                        if (reference != null)
                        {
                            PdfDictionary xObject = reference.Value as PdfDictionary;
                            // Only XObjects whose /Subtype is /Image are exported; forms and other
                            // kinds are passed over.
                            if (xObject != null && xObject.Elements.GetString("/Subtype") == "/Image")
                            {
                                Image img = ExportImage(xObject);                                
                                if (img != null)
                                    images.Add(img);
                            }
                        }
                    }
                }
            }            

            // Any images after the first are discarded.
            return images.Count > 0 ? images[0] : null;
        }

        private static Image ExportImage(PdfDictionary image)
        {

            // Under the PDF standard, /DCTDecode data is JPEG, so it can be loaded directly; any
            // filter other than the two handled here yields null.
            string filter = image.Elements.GetName("/Filter");
            if (filter != null)
            {
                switch (filter)
                {
                    case "/DCTDecode":
                        return ExportJpegImage(image);                        
                    case "/FlateDecode":
                        return ExportAsPngImage(image);                        
                }
            }            
            return null;
        }

        private static Image ExportJpegImage(PdfDictionary image)
        {
            Image img = null;            
            // The raw stream bytes form a complete JPEG, and GDI+ keeps reading from the stream
            // while the image is in use, so the stream stays open.
            MemoryStream imageStream = new MemoryStream(image.Stream.Value);
            {
                 img = Image.FromStream(imageStream);                
            }            
            
            return img;

        }

        private static Image ExportAsPngImage(PdfDictionary image)
        {

            int width = image.Elements.GetInteger("/Width");
            int height = image.Elements.GetInteger("/Height");
            int bitsPerComponent = image.Elements.GetInteger("/BitsPerComponent");            

            return null;
        }
    }
}
