/*
 * Holds page templates in two maps, one for left pages and one for right pages. Each map goes from
 * a page section name to that section's list of TemplateObjects, and the isLeft flag picks the
 * map. ExistPageTemplate also requires the list to contain an object of type Page.
 */
using System.Collections.Generic;

namespace RendererLib.Template
{
    public class TemplatePageRepository
    {
        private Dictionary<string, List<TemplateObject>> _leftTemplate;
        private Dictionary<string, List<TemplateObject>> _rightTemplate;

        public TemplatePageRepository()
        {
            _leftTemplate = new Dictionary<string, List<TemplateObject>>();
            _rightTemplate = new Dictionary<string, List<TemplateObject>>();
        }

        /// <summary>
        /// The dictionaries are stored as given, not copied, so later changes the caller makes show
        /// through here; the Register methods behave the same way.
        /// </summary>
        public TemplatePageRepository(Dictionary<string, List<TemplateObject>> leftTemplate, 
            Dictionary<string, List<TemplateObject>> rightTemplate)
        {
            _leftTemplate = leftTemplate;
            _rightTemplate = rightTemplate;
        }

        public void RegisterLeftTemplate(Dictionary<string, List<TemplateObject>> leftTemplate)
        {
            _leftTemplate = leftTemplate;
        }

        public void RegisterRightTemplate(Dictionary<string, List<TemplateObject>> rightTemplate)
        {
            _rightTemplate = rightTemplate;
        }

        /// <summary>
        /// Returns null, not an empty list, when that side has no template for the section.
        /// </summary>
        public List<TemplateObject> GetTemplate(string pageNameSection, bool isLeft)
        {
            if (isLeft)
            {
                if (_leftTemplate.ContainsKey(pageNameSection))
                    return _leftTemplate[pageNameSection];
            }
            else
            {
                if (_rightTemplate.ContainsKey(pageNameSection))
                    return _rightTemplate[pageNameSection];
            }

            return null;
        }

        /// <summary>
        /// FindByType returns an "unknown"-tagged object rather than null when nothing matches, so
        /// the IsEmpty test decides the result.
        /// </summary>
        public bool ExistPageTemplate(string pageNameSection, bool isLeft)
        {
            var template = GetTemplate(pageNameSection, isLeft);

            if (template != null)
            {
                var obj = TemplateObject.FindByType(template, TemplateObject.ObjectType.Page);
                return obj != null && !obj.IsEmpty; 
            }

            return false;
        }
    }
}
