using System.Collections.Generic;
using Velberel.TrainTable.Model;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Layouts;
using RendererLib.Template;
using RendererLib.Renderers;
using Velberel.Utils.Fonts;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Utils;
using System;
using System.Drawing;
using ReportFramework.RTF;
using Velberel.Utils;

namespace RendererLib.Renderers.RTF
{
    /// <summary>
    /// Description of RTFPageRenderer.
    /// </summary>
    public abstract class RTFPageRenderer<T> : AbstractRenderer<T>
    				where T: BaseFascicleRenderer
    {
    	
    	protected string rtfText;
    	
        protected List<AbstractGroup> pages;
        
        protected EditorialPageInfo pageInfo; 

        public RTFPageRenderer(T fascicleRenderer, EditorialPageInfo pageInfo) : base(fascicleRenderer)
        {
            rtfText = string.Empty;
            pages = new List<AbstractGroup>();
            this.pageInfo = pageInfo;
        }
        
        public RTFPageRenderer(T fascicleRenderer, string rtfText,
        						EditorialPageInfo pageInfo) : this(fascicleRenderer, pageInfo)
        {
            // Pulisce il testo RTF dalle clausole super e sub
            rtfText = rtfText.Replace("\\super", "");
            rtfText = rtfText.Replace("\\sub", "");
            rtfText = rtfText.Replace("\\nosupersub", "");

            this.rtfText = rtfText;
        }
        
        ~RTFPageRenderer()
        {
			rtfText = null;
        }
        
        public string RTFText {
        	get {return rtfText;}
        }
        
        public uint PageCount {
        	get {return (uint)pages.Count;}
        }

        public List<AbstractGroup> Pages {
        	get {return pages;}
        	protected set {pages = value;}
        }
        
        /// <summary>
        /// Renders the RTF text in one column of the working area size.
        /// </summary>
        /// <param name="workingArea">the area of the page that holds the text</param>
        protected RTFRenderer RenderComponents(RectangleF workingArea)
        {
            RTFRenderer rtfRenderer = new RTFRenderer(rtfText, workingArea.Size, pageInfo.EnableSpelling);
            rtfRenderer.Render(1);
            return rtfRenderer;
        }
        
        /// <summary>
        /// Renders the pages of the RTF.
        /// </summary>
        /// <param name="startPage">the start page number</param>
        public abstract void Render(uint startPage);
    }
}
