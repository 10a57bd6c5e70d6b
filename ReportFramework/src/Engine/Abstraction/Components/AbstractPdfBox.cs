/*
 * Report component that carries one imported PDF page as a PdfSharp XPdfForm, loaded from a file
 * path or a stream, together with an optional output size. PdfBoxDrawer reads Pdf and NewSize to
 * place the form on a report page. The height it reports for layout never depends on the width it
 * is given.
 */
using PdfSharp.Drawing;
using System.Drawing;
using System.IO;

namespace ReportFramework.Engine.Abstraction.Components
{
    [System.Serializable]
    public class AbstractPdfBox : AbstractComponent
    {
        private XPdfForm _pdfForm;
        /// <summary>
        /// Optional output size. When null, PdfBoxDrawer draws the form at its own size instead of
        /// scaling it to these dimensions.
        /// </summary>
        private SizeF? _newSize = null;

        public AbstractPdfBox() : base()
        {
            _pdfForm = null;
        }

        public AbstractPdfBox(string pdfFileName) : this()
        {
            SetPdf(pdfFileName);
        }

        public AbstractPdfBox(Stream pdfStream) : this()
        {
            SetPdf(pdfStream);
        }

        ~AbstractPdfBox()
        {
            _pdfForm = null;
        }

        public override object Clone()
        {
            AbstractPdfBox clone = base.Clone<AbstractPdfBox>(new AbstractPdfBox());
            // The clone gets the same XPdfForm reference rather than a freshly loaded form, so the
            // original and the clone draw from one shared object.
            clone.Pdf = this._pdfForm;
            clone.NewSize = this._newSize;
            return clone;
        }

        /// <summary>
        /// Ignores width and returns the current Height, so layout treats the box as a fixed block.
        /// </summary>
        public override float CalculateHeightForWidth(float width)
        {
            // metodo riempitivo perche tanto le immagini non possono spezzarsi su un altra pagina!
            return Height;
        }

        public void SetPdf (string fileName)
        {
            _pdfForm = XPdfForm.FromFile(fileName);
        }

        public void SetPdf (Stream stream)
        {
            _pdfForm = XPdfForm.FromStream(stream);
        }

        public XPdfForm Pdf
        {
            get {return _pdfForm;}
            set {_pdfForm = value;}
        }

        public override SizeF Size
        {
            set
            {
                base.Size = value;
            }
        }

        public override SizeF FixedSize
        {
            set
            {
                base.FixedSize = value;
            }
        }

        public SizeF? NewSize
        {
            get{return _newSize;}
            set{_newSize = value;}
        }
    }
}
