using System;
using System.Collections.Generic;
using System.Linq;
using ReportFramework.Engine.SysDrawing.Templates;
using System.Drawing;
using ReportFramework.Engine.Abstraction;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace ReportFramework.Engine.SysDrawing
{
    public class SDReportBuilder : AbstractReportBuilder
    {
        #region Private Fields

        private List<String> _buildedFiles = new List<string>();

        #endregion

        #region Public Properties

        public List<string> OutputFiles { get { return _buildedFiles; } }
        
        #endregion

        #region Public Constructors

        /// <summary>
        /// Constructor for SDReportBuilder class using an existing report template.
        /// </summary>
        /// <param name="reportTemplate">report template</param>
        public SDReportBuilder(SDReportTemplate reportTemplate)
            : base(new SDReportInfo(reportTemplate))
        {
        }

        /// <summary>
        /// Constructor for SDReportBuilder class.
        /// Default => pageMargins = new Margins(0, 0, 0, 0)
        /// </summary>
        /// <param name="pageSize">page size required</param>
        /// <param name="isLandscape">orientation required</param>
        public SDReportBuilder(SizeF pageSize, bool isLandscape)
            : base(new SDReportInfo(new SDReportTemplate(pageSize, new Margins(0, 0, 0, 0), isLandscape)))
        {
        }

        /// <summary>
        /// Constructor for SDReportBuilder class.
        /// Default => pageMargins = new Margins(0, 0, 0, 0)
        /// </summary>
        /// <param name="pageSize">page size required</param>
        /// <param name="backColor">background color required</param>
        /// <param name="isLandscape">orientation required</param>
        public SDReportBuilder(SizeF pageSize, Color backColor, bool isLandscape)
            : base(new SDReportInfo(new SDReportTemplate(pageSize, new Margins(0, 0, 0, 0), backColor, isLandscape)))
        {
        }

        /// <summary>
        /// Constructor for SDReportBuilder class.
        /// </summary>
        /// <param name="pageSize">page size required</param>
        /// <param name="pageMargins">page margins required</param>
        /// <param name="isLandscape">orientation required</param>
        public SDReportBuilder(SizeF pageSize, Margins pageMargins, bool isLandscape)
            : base(new SDReportInfo(new SDReportTemplate(pageSize, pageMargins, isLandscape)))
        {
        }

        /// <summary>
        /// Constructor for SDReportBuilder class.
        /// </summary>
        /// <param name="pageSize">page size required</param>
        /// <param name="pageMargins">page margins required</param>
        /// <param name="backColor">background color required</param>
        /// <param name="isLandscape">orientation required</param>
        public SDReportBuilder(SizeF pageSize, Margins pageMargins, Color backColor, bool isLandscape)
            : base(new SDReportInfo(new SDReportTemplate(pageSize, pageMargins, backColor, isLandscape)))
        {
        }

        /// <summary>
        /// Constructor for SDReportBuilder class.
        /// Default => pageMargins = new Margins(0, 0, 0, 0)
        /// </summary>
        /// <param name="pageSize">page size required</param>
        /// <param name="isLandscape">orientation required</param>
        /// <param name="g">Graphics instance for some calculations</param>
        public SDReportBuilder(SizeF pageSize, bool isLandscape, Graphics g)
            : base(new SDReportInfo(new SDReportTemplate(pageSize, new Margins(0, 0, 0, 0), isLandscape, g)))
        {
        }

        /// <summary>
        /// Constructor for SDReportBuilder class.
        /// Default => pageMargins = new Margins(0, 0, 0, 0)
        /// </summary>
        /// <param name="pageSize">page size required</param>
        /// <param name="backColor">background color required</param>
        /// <param name="isLandscape">orientation required</param>
        /// <param name="g">Graphics instance for some calculations</param>
        public SDReportBuilder(SizeF pageSize, Color backColor, bool isLandscape, Graphics g)
            : base(new SDReportInfo(new SDReportTemplate(pageSize, new Margins(0, 0, 0, 0), backColor, isLandscape, g)))
        {
        }
        
        #endregion

        #region Destructor

        ~SDReportBuilder()
        {
        }

        #endregion

        #region Public Methods

        public override void BuildReport(List<AbstractComponent> componentList)
        {
            this.BuildReport(5.2f, componentList.ToArray());
        }

        public override void BuildReport(float zoomFactor, params AbstractComponent[] componentList) 
        {
            this.ReportInfo.ZoomFactor = zoomFactor;
            for (int i = 0; i < componentList.Length; i++)
            {
                SDReportDrawer drawer = (SDReportDrawer)CreateDrawer(componentList[i]);
                drawer.Draw();
                int percentage = (int)Math.Ceiling((float)(i + 1) / componentList.Length * 100);
                RaisePrintProgress(percentage);
            }
            RaisePrintProgress(100);
        }

        /// <summary>
        /// Return the images of each page built
        /// </summary>
        /// <returns>array of images managed like Bitmap</returns>
        public Image[] BuildImages()
        {
            SDReportTemplate template = (SDReportTemplate)ReportInfo.ReportObject;
            Image[] images = new Image[template.Pages.Count];
            for (int i = 0; i < images.Length; i++)
            {
                images[i] = template.Pages[i].Bitmap;
            }
            return images;
        }

        /// <summary>
        /// Save report to one or more files. If there is more than one page, then the method will generate more than one file
        /// with the same prefix (baseName), separated by index.
        /// </summary>
        /// <param name="baseName">file name prefix</param>
        /// <param name="format">image format</param>
        public void Save(string baseName, ImageFormat format)
        {
            SDReportTemplate template = (SDReportTemplate)ReportInfo.ReportObject;
            int pageCount = template.Pages.Count;
            _buildedFiles.Clear();
            for (int i = 0; i < pageCount; i++)
            { 
                string fileName = string.Format("{0}_{1}.{2}", baseName, i + 1, format.ToString());
                template.Pages[i].Bitmap.Save(fileName, format);
                if (!_buildedFiles.Contains(fileName))
                {
                    _buildedFiles.Add(fileName);
                }
            }
        }

        #endregion
    }
}
