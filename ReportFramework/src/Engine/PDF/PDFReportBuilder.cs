using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.PDF.Templates;
using System.IO;

namespace ReportFramework.Engine.PDF
{
    public class PDFReportBuilder : AbstractReportBuilder, IDisposable
    {
        #region Public Constructors

        /// <summary>
        /// Constructor for PDFReportBuilder class using an existing report template.
        /// </summary>
        /// <param name="reportTemplate">report template</param>
        public PDFReportBuilder(PDFReportTemplate reportTemplate)
            : base(new PDFReportInfo(reportTemplate))
        {
        }

        /// <summary>
        /// Constructor for PDFReportBuilder class.
        /// Default => pageMargins = new Margins(0, 0, 0, 0)
        /// </summary>
        /// <param name="pageSize">page size required</param>
        /// <param name="isLandscape">orientation required</param>
        /// <param name="colorSpace">PDF color space</param>
        public PDFReportBuilder(SizeF pageSize, bool isLandscape, PDFReportTemplate.ColorSpace colorSpace)
            : base(new PDFReportInfo(new PDFReportTemplate(pageSize, new Margins(0, 0, 0, 0), colorSpace, isLandscape)))
        {
        }

        /// <summary>
        /// Constructor for PDFReportBuilder class.
        /// Default => pageMargins = new Margins(0, 0, 0, 0)
        /// </summary>
        /// <param name="pageSize">page size required</param>
        /// <param name="isLandscape">orientation required</param>
        public PDFReportBuilder(SizeF pageSize, bool isLandscape)
            : base(new PDFReportInfo(new PDFReportTemplate(pageSize, new Margins(0, 0, 0, 0), isLandscape)))
        {
        }

        /// <summary>
        /// Constructor for PDFReportBuilder class.
        /// </summary>
        /// <param name="pageSize">page size required</param>
        /// <param name="pageMargins">page margins required</param>
        /// <param name="isLandscape">orientation required</param>
        public PDFReportBuilder(SizeF pageSize, Margins pageMargins, bool isLandscape)
            : base(new PDFReportInfo(new PDFReportTemplate(pageSize, pageMargins, isLandscape)))
        {
        }

        /// <summary>
        /// Constructor for PDFReportBuilder class.
        /// </summary>
        /// <param name="pageSize">page size required</param>
        /// <param name="pageMargins">page margins required</param>
        /// <param name="backColor">background color required</param>
        /// <param name="isLandscape">orientation required</param>
        public PDFReportBuilder(SizeF pageSize, Margins pageMargins, Color backColor, bool isLandscape)
            : base(new PDFReportInfo(new PDFReportTemplate(pageSize, pageMargins, backColor, isLandscape)))
        {
        }

        #endregion

        #region Destructor

        ~PDFReportBuilder()
        {
        }

        #endregion

        #region Public Methods

        public override void BuildReport(List<AbstractComponent> componentList)
        {
            this.BuildReport(1f, componentList.ToArray());
        }

        public override void BuildReport(float zoomFactor, params AbstractComponent[] componentList) 
        {
            this.ReportInfo.ZoomFactor = zoomFactor;

            for (int i = 0; i < componentList.Length; i++)
            {
                PDFReportDrawer drawer = (PDFReportDrawer)CreateDrawer(componentList[i]);
                drawer.Draw();

                int percentage = (int)Math.Ceiling((float)(i + 1) / componentList.Length * 100);
                RaisePrintProgress(percentage);
            }
            RaisePrintProgress(100);
        }

        public void Save(string fileName)
        {
            PDFReportTemplate template = (PDFReportTemplate)this.ReportInfo.ReportObject;

            template.Save(fileName);
        }

        public void Save(Stream stream)
        {
            PDFReportTemplate template = (PDFReportTemplate)this.ReportInfo.ReportObject;

            template.Save(stream);
        }

        #endregion

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            ((PDFReportInfo)this.ReportInfo).Dispose();
            base.Dispose();
        }

        #endregion
    }
}
