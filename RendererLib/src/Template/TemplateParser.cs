/*
 * Loads an XML template, from a file or a string, into lists of TemplateObject. Parse(Stream)
 * reads the stream once and collects every "item" and "fascicle" element into ObjectList. Then,
 * for each section name, it rewinds and rereads the stream, gathering elements whose name starts
 * with that section name plus all "item" and "fascicle" elements. That list is stored in
 * ObjectPageList under the section name. Each list is sorted by TemplateObject's own ordering, and
 * each pass builds new TemplateObject instances, so the lists share no objects. The stream must be
 * seekable, and an instance should parse only once.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System;

namespace RendererLib.Template
{
    /// <summary>
    /// Utility class for parsing the template file.
    /// </summary>
    public class TemplateParser
    {
        /// <summary>
        /// Section names serve both as keys of ObjectPageList and as prefixes matched against
        /// element names.
        /// </summary>
        public const string SYMBOLS_SECTION = "symbols";
        
        public const string EUROSTAR_SECTION = "clubs";
        
        public const string INTRODUCTION_SECTION = "intro";
        
        public const string SUMMARY_SECTION = "summary";
        
        public const string STRIKEINFO_SECTION = "strike";
        
        public const string TRAVELINFO_SECTION = "travelinfo";
        
        public const string HOWCONSULTTABLE_SECTION = "howconsult";
        
        public const string WHEREBUYTICKET_SECTION = "wherebuy";
        
        public const string INFOTRAIN_SECTION = "infotrain";
        
        public const string INDEX_SECTION = "index";
		
        public const string INDEXTABLE_SECTION = "tableindex";
        
        public const string USERPAGE_SECTION = "userpage";
        
        public const string COMMERCIAL_SERVICE = "commercialservice";
		
        /// <summary>
        /// Thirteen names; the section pass runs once for each entry, in this order.
        /// </summary>
        private string[] pageSectionName = new string[]{SYMBOLS_SECTION, EUROSTAR_SECTION,
                                                        INTRODUCTION_SECTION, 
                                                        SUMMARY_SECTION, STRIKEINFO_SECTION,
                                                        TRAVELINFO_SECTION, HOWCONSULTTABLE_SECTION,
                                                        WHEREBUYTICKET_SECTION, INFOTRAIN_SECTION,
                                                        INDEX_SECTION, INDEXTABLE_SECTION,
                                                        USERPAGE_SECTION, COMMERCIAL_SERVICE};

		/// <summary>
		/// Every "item" and "fascicle" element of the template, sorted.
		/// </summary>
		private List<TemplateObject> _objList;
		
		/// <summary>
		/// Per section name: the elements whose name begins with it, plus every "item" and
		/// "fascicle" element, sorted.
		/// </summary>
		private Dictionary<string,List<TemplateObject> > _objPageList;
		
		public TemplateParser()
		{
			_objList = new List<TemplateObject>();
			_objPageList = new Dictionary<string,List<TemplateObject>>();
		}
		
		~TemplateParser()
		{
			_objList = null;
		}
		
		/// <summary>
		/// Carica e fa il parsing del template da una stringa in memory.
		/// </summary>
        /// <param name="xmlString">la stringa col template</param>
		public void ParseString(string xmlString)
        {
            // The string is encoded to UTF-8 bytes so the reader can consume it as a stream; a
            // MemoryStream is seekable, as the section passes require.
            byte[] utf8StrBytes = System.Text.Encoding.UTF8.GetBytes(xmlString);
            using (MemoryStream  mstr = new MemoryStream (utf8StrBytes))
            {
                Parse (mstr);
                mstr.Close ();
            }
        }
		
		/// <summary>
		/// Carica e fa il parsing del template.
		/// </summary>
		/// <param name="fileName">il file di test da caricare</param>
		public void Parse(string fileName)
		{
			// The file is opened read-only, and a missing file raises the FileStream exception
			// before any parsing starts.
			using (FileStream fStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				Parse(fStream);
				fStream.Close();
			}
		}
		
        /// <summary>
        /// Carica e fa il parsing del template.
        /// </summary>
        /// <param name="stream">stream contenente il template</param>
        protected void Parse(Stream stream)
        {            
            // A null XmlResolver stops the reader from fetching external DTDs or entities.
            XmlTextReader xmlReader = new XmlTextReader(stream);
            xmlReader.XmlResolver = null;
            
            while (xmlReader.Read())
            {
                // Considera solo i nodi degli elementi
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    // Lo aggiunge solo se il nome dell'elemento è "item" o "fascicle"
                    if (xmlReader.Name == "item" || xmlReader.Name == "fascicle")
                    {
                        _objList.Add(ParseElement(xmlReader));
                    }
                }
            }
            _objList.Sort();
            
            for(int i=0; i<pageSectionName.Length; i++) {
            	
            	// A fresh list for each section, filled from a full reread of the document.
            	List<TemplateObject> pageHashmap = new List<TemplateObject>();
            
	            // Riporta all'inizio dello stream per riparsarlo
	            stream.Seek(0, SeekOrigin.Begin);
	            // Prende tutte le pagine del template
	            xmlReader = new XmlTextReader(stream);
	            // Each new reader also gets a null resolver, matching the first pass.
	            xmlReader.XmlResolver = null;
	            
	            while (xmlReader.Read())
	            {
	                // Considera solo i nodi degli elementi
	                if (xmlReader.NodeType == XmlNodeType.Element)
	                {
	                	// Lo aggiunge solo se il nome dell'elemento inizia per 
	                	// il nome della sezione o è "fascicle" o è "item"
	                	if (xmlReader.Name.StartsWith(pageSectionName[i].ToLower()) || 
                            xmlReader.Name == "fascicle" || xmlReader.Name == "item")
	                    {
	                        // Example for "summary": an element named "summary_title" matches by
	                        // prefix, "item" and "fascicle" elements match too, and an "intro"
	                        // element does not.
	                        pageHashmap.Add(ParseElement(xmlReader));
	                    }
	                }
	            }
	            pageHashmap.Sort();
	            // Dictionary.Add throws if the key already exists, which happens when Parse runs a
	            // second time on the same instance.
	            _objPageList.Add(pageSectionName[i], pageHashmap);
            }
	          
            xmlReader.Close();
        }
        
        public List<TemplateObject> ObjectList {
        	get {return _objList;}
        }
        
        public Dictionary<string,List<TemplateObject>> ObjectPageList {
        	get {return _objPageList;}
        }
        
        /// <summary>
        /// Builds one TemplateObject named after the element the reader is on, walking its
        /// attributes by index. Known names fill typed properties. Width and height are parsed with
        /// the invariant culture, so "12.5" reads as 12.5 on any locale, and a non-numeric value
        /// throws FormatException. Every other attribute is kept as an extended attribute.
        /// </summary>
        private TemplateObject ParseElement(XmlTextReader xmlReader)
        {
        	TemplateObject to = new TemplateObject(xmlReader.Name);
        	
            for (int i = 0; i < xmlReader.AttributeCount; i++)
            {
                xmlReader.MoveToAttribute(i);
                
                // Attributi noti; tutti gli altri diventano attributi estesi
                if (xmlReader.Name == "id")
                {
                    to.Id = xmlReader.Value;
                }
                else if (xmlReader.Name == "x")
                {
                    // x and y are stored as unparsed strings in XExpr and YExpr.
                    to.XExpr = xmlReader.Value;
                }
                else if (xmlReader.Name == "y")
                {
                    to.YExpr = xmlReader.Value;
                }
                else if (xmlReader.Name == "type")
                {
                    to.Type = xmlReader.Value;
                }
                else if (xmlReader.Name == "width")
                {
                    to.Width = Single.Parse(xmlReader.Value, CultureInfo.InvariantCulture);
                }
                else if (xmlReader.Name == "height")
                {
                    to.Height = Single.Parse(xmlReader.Value, CultureInfo.InvariantCulture);
                }
                else
                {
                	to.AddExtendedAttribute(xmlReader.Name, xmlReader.Value);
                }
            }
            
            return to;
        }
    }
}
