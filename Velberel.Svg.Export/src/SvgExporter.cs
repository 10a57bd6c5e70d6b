/*
 * Turns one or more SVG pages into a PDF file, a PDF stream or bitmap images by rebuilding each
 * page from report-framework components. The constructor walks each SVG tree once and converts its
 * elements through SvgComponentConverter into a per-page component list. These lists are indexed
 * in parallel with the documents array. Each export method then wraps every list in a group page,
 * stacks the pages vertically, and hands them all to a PDF or System.Drawing report builder. Every
 * page takes its size from the first document.
 */
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.PDF;
using ReportFramework.Engine.PDF.Templates;
using ReportFramework.Engine.SysDrawing;
using Svg;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;

namespace Velberel.Svg.Export
{
    public class SvgExporter
    {
        private List<AbstractComponent>[] _components;
        private SvgDocument[] _svgDocuments;
        public SvgDocument[] SvgDocuments
        {
            get
            {
                return this._svgDocuments;
            }
        }
        public SvgExporter(SvgDocument[] svgs)
        {
            _svgDocuments = svgs;

            // Select replaces each null slot with its own new empty list, which gives one list per
            // document at the same index.
            _components = new List<AbstractComponent>[svgs.Length].Select(x => new List<AbstractComponent>()).ToArray();

            CreateComponents(svgs);
        }
        public SvgExporter(SvgDocument[] svgs, int startPageIndex, int endPageIndex)
        {
            // Clamps the range to the array before slicing. For example, with 5 documents, start 1
            // and end 9, end becomes 4 and Take(4) keeps documents 1 to 4. If end is below start,
            // Take gets zero or a negative count and keeps nothing.
            if (startPageIndex <= 0)
            {
                startPageIndex = 0;
            }
            if (endPageIndex >= svgs.Length)
            {
                endPageIndex = svgs.Length - 1;
            }

            _svgDocuments = svgs
                .Skip(startPageIndex)
                .Take(endPageIndex - startPageIndex + 1)
                .ToArray();

            _components = new List<AbstractComponent>[_svgDocuments.Length].Select(x => new List<AbstractComponent>()).ToArray();

            CreateComponents(_svgDocuments);
        }
        ~SvgExporter()
        {
            _components = null;
            _svgDocuments = null;
        }

        private void CreateComponents(SvgDocument[] svgs)
        {
            for (int i = 0; i < svgs.Length; ++i)
            {
                AddComponents(svgs[i], i);
            }
        }
        /// <summary>
        /// Walks depth-first, adding a parent before its children, so components follow SVG
        /// document order. Children are visited even when their parent converts to null, as groups
        /// do.
        /// </summary>
        private void AddComponents(SvgElement svg, int index)
        {
            var component = this.CreateComponent(svg);
            if (component != null)
            {
                _components[index].Add(component);
            }

            foreach (SvgElement child in svg.Children)
            {
                AddComponents(child, index);
            }
        }
        /// <summary>
        /// Only lines, rectangles and text produce components. Any exception from a converter is
        /// swallowed and yields null, so that element is left out of the page while the walk goes
        /// on.
        /// </summary>
        private AbstractComponent CreateComponent(SvgElement svge)
        {
            try
            {
                switch (svge)
                {
                    case SvgLine _:
                        return SvgComponentConverter.ConvertSvgLine((SvgLine)svge);
                    case SvgRectangle _:
                        return SvgComponentConverter.ConvertSvgRectangle((SvgRectangle)svge);
                    case SvgText _:
                        return SvgComponentConverter.ConvertSvgText((SvgText)svge);
                    default:
                        return null;
                }
            } catch (Exception)
            {
                //Supress
            }
            return null;
        }

        private List<AbstractComponent> ExtractPages(ref SizeF pgSize)
        {
            var pages = new List<AbstractComponent>();
            for (int i = 0; i < _svgDocuments.Length; ++i)
            {
                // Pages are stacked one page height apart using the first document's size. With a
                // height of 842, page 2 starts at y 1684.
                PointF pagePoision=new PointF(0, pgSize.Height * i);
                pages.Add(SvgComponentConverter.CreateGroupPage(pagePoision, pgSize, _components[i]));
            }
            return pages;
        }
        public void ExportToPDF(string fileName)
        {
            // Builds at zoom 1 with the unscaled page size, and writes the file only if the
            // builder produced at least one page.
            SizeF pageSize = new SizeF(_svgDocuments[0].Width.Value, _svgDocuments[0].Height.Value);
            List<AbstractComponent> pages = ExtractPages(ref pageSize);
            using (var builder = new PDFReportBuilder(pageSize, true, PDFReportTemplate.ColorSpace.RGB))
            {
                builder.BuildReport(1, pages);
                PDFReportTemplate pdfReport = (PDFReportTemplate)builder.ReportInfo.ReportObject;
                if (pdfReport.Pages.Count > 0)
                {
                    builder.Save(fileName);
                }
            }
        }
        public Stream ExportToPDF(float zoomFactor = 1F)
        {
            MemoryStream stream = new MemoryStream();
            SizeF pageSize = new SizeF(_svgDocuments[0].Width.Value, _svgDocuments[0].Height.Value);
            List<AbstractComponent> pages = ExtractPages(ref pageSize);
            // The builder's page size is scaled by the same zoom factor that is passed to
            // BuildReport, so content and page grow together.
            using (var builder = new PDFReportBuilder(new SizeF(pageSize.Width*zoomFactor, pageSize.Height*zoomFactor), true, PDFReportTemplate.ColorSpace.RGB))
            {
                builder.BuildReport(zoomFactor, pages);
                PDFReportTemplate pdfReport = (PDFReportTemplate)builder.ReportInfo.ReportObject;
                if (pdfReport.Pages.Count > 0)
                {
                    builder.Save(stream);
                }
            }
            // The stream is returned even when no page was built, in which case nothing was
            // written to it.
            return stream;
        }
        public System.Drawing.Image[] ExportToImages(float zoomFactor = 5.2F)
        {
            System.Drawing.Image[] images = new System.Drawing.Image[_svgDocuments.Length];
            SizeF pageSize = new SizeF(_svgDocuments[0].Width.Value, _svgDocuments[0].Height.Value);
            List<AbstractComponent> pages = ExtractPages(ref pageSize);
            // Renders on a white background at a default zoom of 5.2. The preallocated array is
            // replaced by whatever BuildImages returns.
            using (var builder = new SDReportBuilder(new SizeF(pageSize.Width * zoomFactor, pageSize.Height * zoomFactor), System.Drawing.Color.White, true))
            {
                builder.BuildReport(zoomFactor, pages);
                images = builder.BuildImages();
            }
            return images;
        }
    }
}
