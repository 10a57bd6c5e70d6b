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
using ReportFramework.Engine.Abstraction.Components.Impl;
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
        }
        
        /// <summary>
        /// Renders the pages of the RTF.
        /// </summary>
        /// <param name="startPage">the start page number</param>
        public abstract void Render(uint startPage);
    }
}
