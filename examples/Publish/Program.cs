/*
 * Publishing example: does the part of the publishing program (the host of the renderer plug-ins, not in the
 * tree) that sets the plug-ins going, and no more. It connects through TSFAccessManager, loads a fascicle with
 * FascicleLoader and its renderer plug-in with RendererLoader, then per its arguments:
 *   pdf <file>      renders the fascicle (editorial pages and boards) to a PDF with PDFReportBuilder
 *   cd <folder>     exports the data folder that the Quadri Orario program reads, with the support guides
 *   hacon <folder>  writes the HaCon index files and beside them each board's PDF under the name that tables.txt
 *                   gives it, from the board's SVG pages in the data folder of a cd step before it (SvgExporter),
 *                   then compressed (PDFCompressor)
 *   services <file> renders the commercial-service pages of the fascicle to a PDF
 * Usage: Publish.exe <fascicle id> <graphic version> (pdf <file> | cd <folder> | hacon <folder> | services <file>)...
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using FascicleRenderer.Infos;
using RendererLib.Launcher;
using RendererLib.Renderers;
using RendererLib.Renderers.Delegate;
using RendererLib.Template;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.PDF;
using ReportFramework.Engine.SVG;
using ReportFramework.PDF.Compression;
using Svg;
using Velberel.Svg.Export;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Context;
using Velberel.TrainTable.Model.Entities.CommercialServices;
using Velberel.TrainTable.Model.HaCon;
using Velberel.TrainTable.Model.Loader;
using Velberel.TrainTable.Model.Serialization;
using Velberel.Utils.Serialization;

namespace Publish
{
    public static class Program
    {
        /// <summary>The zoom of the board pages exported as SVG (the SVG engine's own, SVGReportInfo.ZoomFactor).</summary>
        private const float SVG_ZOOM = 5.2f;

        public static int Main(string[] args)
        {
            if (args.Length < 4 || args.Length % 2 != 0)
            {
                Console.Error.WriteLine("Usage: Publish.exe <fascicle id> <graphic version> (pdf <file> | cd <folder> | hacon <folder> | services <file>)...");
                return 1;
            }
            TSFAccessManager dam = TSFAccessManager.Instance;
            dam.ConnectToShell();
            FascicleLoader loader = dam.GetFascicleLoader();
            Fascicolo fascicle = loader.GetById(decimal.Parse(args[0]), decimal.Parse(args[1]));
            if (fascicle == null)
            {
                Console.Error.WriteLine("Fascicle {0} (graphic version {1}) not found", args[0], args[1]);
                return 1;
            }
            Session.Instance.CurrentFascicle = fascicle;
            IRendererLauncher launcher = new RendererLoader(fascicle.GetRendererLibrary(dam), true).LoadLauncher();
            string dataFolder = null;

            for (int i = 2; i < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "pdf":
                        RenderPdf(dam, loader, fascicle, launcher, args[i + 1]);
                        break;
                    case "cd":
                        ExportCd(dam, loader, fascicle, launcher, args[i + 1]);
                        dataFolder = args[i + 1];
                        break;
                    case "hacon":
                        if (dataFolder == null)
                        {
                            Console.Error.WriteLine("hacon: the board PDFs are made from the data folder: put cd <folder> before hacon");
                            return 1;
                        }
                        Directory.CreateDirectory(args[i + 1]);
                        HaConGenerator.GenerateTablesFileIndex(fascicle, args[i + 1]);
                        HaConGenerator.GenerateLocalitiesFileIndex(fascicle, args[i + 1]);
                        ExportTablePdfs(dataFolder, args[i + 1]);
                        break;
                    case "services":
                        RenderCommercialServices(dam, fascicle, launcher, args[i + 1]);
                        break;
                    default:
                        Console.Error.WriteLine("Unknown step {0}", args[i]);
                        return 1;
                }
                Console.WriteLine("{0}: {1}", args[i], args[i + 1]);
            }
            return 0;
        }

        /// <summary>
        /// Loads the boards of the fascicle, with their trains, times, notes and symbols.
        /// </summary>
        private static void LoadTables(TSFAccessManager dam, FascicleLoader loader, Fascicolo fascicle)
        {
            dam.ConnectToShell();
            fascicle.Fill(dam);
            List<Quadro> tables = new List<Quadro>();
            for (Quadro table = loader.LoadNextTable(fascicle); table != null; table = loader.LoadNextTable(fascicle))
            {
                tables.Add(table);
            }
            fascicle.SetTables(tables);
        }

        /// <summary>
        /// Renders the fascicle with its boards and editorial pages to a PDF.
        /// </summary>
        public static void RenderPdf(TSFAccessManager dam, FascicleLoader loader, Fascicolo fascicle, IRendererLauncher launcher, string file)
        {
            LoadTables(dam, loader, fascicle);
            BaseFascicleRenderer renderer = launcher.LoadFascicleRenderer();
            List<AbstractComponent> pages = renderer.Render(fascicle, launcher.LoadFascicleTemplates(), launcher.LoadEditorialPagesRenderer(renderer, true));
            using (PDFReportBuilder builder = new PDFReportBuilder(fascicle.Size, false))
            {
                builder.BuildReport(pages);
                builder.Save(file);
            }
        }

        /// <summary>
        /// Renders the commercial-service pages of the fascicle (its page infos of each type and group) to a PDF, each
        /// through the editorial pages renderer's entry for its page info; the renderer loads the page's rows.
        /// </summary>
        private static void RenderCommercialServices(TSFAccessManager dam, Fascicolo fascicle, IRendererLauncher launcher, string file)
        {
            BaseFascicleRenderer renderer = launcher.LoadFascicleRenderer();
            renderer.Initialize(fascicle, launcher.LoadFascicleTemplates());
            IEditorialPagesRenderer editorial = launcher.LoadEditorialPagesRenderer(renderer, false);
            dam.ConnectToShell();
            CommercialServicesLoader loader = new CommercialServicesLoader(dam, fascicle);
            foreach (RPType type in Enum.GetValues(typeof(RPType)))
            {
                foreach (RPGroup group in Enum.GetValues(typeof(RPGroup)))
                {
                    // a page of the fascicle has its page info in the database; the loader makes a blank one otherwise
                    RPPageInfo page = loader.GetRpPageInfoByType((decimal)type, (decimal)group);
                    PageWithParamsRendererDelegate render = editorial.GetRenderWithParamsDelegateFromEntity(page);
                    if (page.IdFascicle == fascicle.Id && render != null)
                    {
                        render(page, null);
                    }
                }
            }
            using (PDFReportBuilder builder = new PDFReportBuilder(fascicle.Size, false))
            {
                builder.BuildReport(renderer.PageComponentList);
                builder.Save(file);
            }
        }

        /// <summary>
        /// Exports the data folder that the Quadri Orario program reads: the fascicle, the tables of localities, notes,
        /// strings and boards, and per board its data, the widths of its pages and its pages as SVG.
        /// </summary>
        private static void ExportCd(TSFAccessManager dam, FascicleLoader loader, Fascicolo fascicle, IRendererLauncher launcher, string folder)
        {
            Directory.CreateDirectory(folder);
            dam.ConnectToShell();
            fascicle.Fill(dam);
            // The program reads a board's files by its number and direction (TableFinderInfo.TableNumberAndDirection)
            string pdfTableNameFormat = fascicle.PDFTableNameFormat;
            fascicle.PDFTableNameFormat = "%TNUM%_%TDIR%";
            FascicleSerializer serializer = new FascicleSerializer(dam, folder);
            if (serializer.Context.IsDataZipFile)
            {
                // the zip of an earlier export: the serializer packs every file of the folder, and cannot read the zip it writes
                File.Delete(serializer.Context.ZipFullFileName);
            }
            serializer.OpenSerializer(fascicle);
            serializer.SerializeFascicle(fascicle);
            BaseFascicleRenderer renderer = launcher.LoadFascicleRenderer();
            IFascicleTemplates templates = launcher.LoadFascicleTemplates();
            for (Quadro table = serializer.SerializeNextTable(fascicle); table != null; table = serializer.SerializeNextTable(fascicle))
            {
                loader.FillTable(table, fascicle.GraphicVersion, fascicle.Version, fascicle.Id);
                fascicle.SetTables(new List<Quadro> { table });
                List<AbstractComponent> pages = renderer.Render(fascicle, templates, launcher.LoadEditorialPagesRenderer(renderer, false));

                TableRendererInfo info = new TableRendererInfo { Pages = pages.Count };
                List<string> svgPages = new List<string>();
                foreach (AbstractGroup page in pages)
                {
                    // The board on the page: background, localities, their header, train headers, train columns
                    AbstractGroup board = (AbstractGroup)page.FindByName("Table");
                    info.PageInfo.Add(new PageRendererInfo
                    {
                        Page = (uint)info.PageInfo.Count,
                        LocalityColumnWidth = board.Items[1].Width,
                        TrainHeaderHeight = board.Items[3].Height,
                        TrainColumnWidth = board.Items.Skip(4).Select(column => column.Width).ToArray(),
                        TableWidth = board.Width,
                        TableHeight = board.Height
                    });
                    page.Location = PointF.Empty;
                    // Drawn at the SVG engine's zoom, as FascicleRenderer's SVGTableRenderer does: the page size takes it too
                    SVGReportBuilder builder = new SVGReportBuilder(new SizeF(fascicle.Size.Width * SVG_ZOOM, fascicle.Size.Height * SVG_ZOOM), false);
                    builder.BuildReport(SVG_ZOOM, page);
                    svgPages.Add(builder.SvgSource()[0]);
                }
                serializer.SerializeTableInfo(table.PDFTableName, info);
                SerializationHelper.XMLSerialize(svgPages.ToArray(), Path.Combine(folder, string.Format(FascicleSerializer.SVGTABLE_FILENAME, table.PDFTableName)));
            }
            // The support guides (each a PDF and its PNG thumbnail) that the program's support window lists
            string guides = ConfigurationManager.AppSettings["SupportGuidesFolder"];
            if (!string.IsNullOrEmpty(guides))
            {
                foreach (string guide in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, guides)))
                {
                    File.Copy(guide, Path.Combine(folder, Path.GetFileName(guide)), true);
                }
            }
            serializer.CloseSerializer();
            fascicle.PDFTableNameFormat = pdfTableNameFormat;
        }

        /// <summary>
        /// Writes each board of tables.txt (number_direction|name|PDF) to its PDF beside it, from the board's SVG pages
        /// in the data folder, read as the program reads them, at the fascicle's page size, and compresses the PDF.
        /// </summary>
        private static void ExportTablePdfs(string dataFolder, string folder)
        {
            TableDeserializer reader = new TableDeserializer(dataFolder);
            foreach (string[] entry in File.ReadAllLines(Path.Combine(folder, "tables.txt")).Select(line => line.Split('|')))
            {
                string pdf = Path.Combine(folder, entry[2]);
                SvgExporter exporter = new SvgExporter(reader.DeSerializeTableSVG(entry[0]).Select(page => SvgDocument.FromSvg<SvgDocument>(page)).ToArray());
                // the pages were drawn at the SVG engine's zoom: back to the fascicle's page size
                using (MemoryStream stream = (MemoryStream)exporter.ExportToPDF(1 / SVG_ZOOM))
                {
                    File.WriteAllBytes(pdf, stream.ToArray());
                }
                PDFCompressor.Compress(pdf, CompressionQuality.Max);
            }
        }
    }
}
