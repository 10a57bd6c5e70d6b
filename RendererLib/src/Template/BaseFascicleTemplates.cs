/*
 * Locates and reads XML page templates for fascicles. The root is a FascicleTemplate folder beside
 * the assembly holding TemplateObject, with a subfolder chosen by the subclass. The file name
 * comes from the appSettings key "Template-<type>", or "Template-Default" when that key is
 * missing, plus a -Left or -Right suffix. GetTemplateByEditorialPageInfo parses that file and
 * returns the templates of the section matching the page info's exact runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velberel.TrainTable.Model;
using System.IO;
using System.Configuration;

namespace RendererLib.Template {
    public abstract class BaseFascicleTemplates : IFascicleTemplates {

        protected const string TEMPLATES_FOLDER = "FascicleTemplate";

        /// <summary>
        /// Each subclass picks its own work subfolder under the template root.
        /// </summary>
        public abstract string GetTemplateFolder();

        /// <summary>
        /// Get local directory in bin folder where stands FascicleTemplate folder  
        /// to obtain specific template
        /// </summary>
        /// <returns>System.String</returns>
        protected string GetTemplateRoot() {
            // get the local assembly path
            return Path.Combine(
                                Path.GetDirectoryName(typeof(TemplateObject).Assembly.Location),
                                TEMPLATES_FOLDER);
        }


        public virtual string GetTemplatePathByFascicleType(string type) {
            return GetTemplatePathByFascicleType(type, true);
        }

        /// <summary>
        /// Example: type "X" with Template-X set to "Compact", right page, gives
        /// root/folder/Compact-Right.xml; a missing file raises FileNotFoundException naming the
        /// template.
        /// </summary>
        public virtual string GetTemplatePathByFascicleType(string type, bool isLeft) {
            string template = ConfigurationManager.AppSettings["Template-Default"];
            string[] keys = ConfigurationManager.AppSettings.AllKeys;
            // Contains is a LINQ search over the key array, so the type must match the configured
            // key's case exactly.
            if (keys.Contains("Template-" + type)) {
                template = ConfigurationManager.AppSettings["Template-" + type];
            }
            string retVal = Path.Combine(GetTemplatePath(), template + (isLeft ? "-Left.xml" : "-Right.xml"));
            if (File.Exists(retVal))
                return retVal;
            else
                throw new FileNotFoundException(string.Format("Il template {0} non esiste", template));
        }

        public virtual List<TemplateObject> GetTemplateByEditorialPageInfo(EditorialPageInfo pageInfo, string type) {
            string sectionName = string.Empty;
            // The page side chooses both the file read and the repository slot it is registered
            // in.
            string templatePath = this.GetTemplatePathByFascicleType(type, pageInfo.IsLeftPage);
            TemplateParser parser = new TemplateParser();
            parser.Parse(templatePath);
            // The file is parsed into a new repository on every call; nothing is cached between
            // pages.
            TemplatePageRepository repository = new TemplatePageRepository();
            if (pageInfo.IsLeftPage)
                repository.RegisterLeftTemplate(parser.ObjectPageList);
            else
                repository.RegisterRightTemplate(parser.ObjectPageList);

            // Exact type tests: a subclass of these page infos matches no section and leaves
            // sectionName empty.
            if (pageInfo.GetType() == typeof(SymbolsPageInfo))
                sectionName = "symbols";
            if (pageInfo.GetType() == typeof(ClubEurostarPageInfo))
                sectionName = "clubs";
            if (pageInfo.GetType() == typeof(IntroductionPageInfo))
                sectionName = "intro";
            if (pageInfo.GetType() == typeof(StrikeServicesPageInfo))
                sectionName = "strike";
            if (pageInfo.GetType() == typeof(FinalSummaryPageInfo))
                sectionName = "summary";
            if (pageInfo.GetType() == typeof(InfoTravelPageInfo))
                sectionName = "travelinfo";

            // Returns null when the repository reports no template for this section and side.
            if (repository.ExistPageTemplate(sectionName, pageInfo.IsLeftPage))
                return repository.GetTemplate(sectionName, pageInfo.IsLeftPage);

            return null;
        }

        /// <summary>
        /// Get path to FascicleTemplate folder 
        /// </summary>
        /// <returns></returns>
        public string GetTemplatePath() {
            // get the local assembly path
            string templateRoot = GetTemplateRoot();
            // get the work folder
            string workFolder = GetTemplateFolder();

            return Path.Combine(templateRoot, workFolder);
        }
    }
}
