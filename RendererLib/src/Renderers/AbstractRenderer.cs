using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Layouts;
using System.Collections.Generic;
using System.Drawing;
using RendererLib.Template;
using ReportFramework.Engine.Abstraction.Utils;
using Velberel.Utils.Fonts;

namespace RendererLib.Renderers
{
    /// <summary>
    /// Classe astratta per tutti i renderer di oggetti
    /// </summary>
    public abstract class AbstractRenderer<T> 
    	where T: BaseFascicleRenderer
    {
        private List<AbstractComponent> _componentList;

        private TemplateObject _templateObject;

        private T _fascicleRenderer = default(T) ;

        private SizeF _size = SizeF.Empty;
        private PointF _location = PointF.Empty;

        public AbstractRenderer(T fascicleRenderer)
        {
            _fascicleRenderer = fascicleRenderer;
            _componentList = new List<AbstractComponent>();
        }
        
        ~AbstractRenderer()
        {
            _fascicleRenderer = default(T);
            _componentList = null;
        }
        
        /// <summary>
        /// Aggiunge un nuovo elemento nel render.
        /// </summary>
        /// <param name="component">L'oggetto da aggiungere</param>
        public void AddComponent(AbstractComponent component)
        {
        	lock(_componentList) {
	            if (component != null)
	            {
	                _componentList.Add(component);
	            }
	        }
        }

        /// <summary>
        /// Aggiunge un nuovo elemento nel render
        /// </summary>
        /// <param name="components">Gli oggetti da aggiungere</param>
        public void AddComponents(params AbstractComponent[] components)
        {
        	lock(_componentList) {
	            foreach (AbstractComponent component in components)
	            {
	                if (component != null)
	                {
	                    _componentList.Add(component);
	                }
	            }
	        }
        }

        public void AddComponents(List<AbstractComponent> components)
        {
        	lock(_componentList) {
	            foreach (AbstractComponent component in components)
	            {
	                if (component != null)
	                {
	                    _componentList.Add(component);
	                }
	            }
	        }
        }

        /// <summary>
        /// Find a specific component in the list by name
        /// </summary>
        /// <param name="name">Name of the component</param>
        /// <returns>AbstractComponent</returns>
        public AbstractComponent FindComponentByName(string name)
        {
            foreach (AbstractComponent component in _componentList)
            {
                if (component.Name == name)
                    return component;
            }
            return null;
        }

        public AbstractGroup MakeGroup()
        {
            AbstractGroup result = new AbstractGroup(_componentList);
            result.Size = this.Size;
            return result;
        }
		
        public List<AbstractComponent> ComponentList {
        	get { return _componentList;}
        }
		
        public T FascicleRenderer {
        	get {return _fascicleRenderer;}
        }
        
        public SizeF Size {
        	get {return _size;}
        	set {_size = value;}
        }
        
        public PointF Location {
        	get {return _location;}
        	set { _location = value;}
        }
        
        public TemplateObject TemplateObj {
        	get {return _templateObject;}
        	set {_templateObject = value;}
        }

        protected static SizeF CalculateAndReduce(float maxWidth, Font font, string text, out Font modifiedFont)
        {
			SizeF size = SizeF.Empty;
			modifiedFont = null;
			while((size = TextUtils.MeasureString(font, text)).Width > maxWidth)
			{
				//Riduco il font di 0.1
				modifiedFont = FontManager.Instance.GetFont(font.FontFamily, font.Size - 0.1f,
						                    		 		font.Style);
                font = modifiedFont;
			}
			return size;
        }
		
        /// <summary>
        /// Metodo helper per la creazione di figure
        /// </summary>
        /// <returns></returns>
        protected static float CalculateHeightAndReduce(float maxWidth, Font font, string text, out Font modifiedFont)
        {
			return CalculateAndReduce(maxWidth, font, text, out modifiedFont).Height;
        }

        /// <summary>
        /// Applica la logica di centratura all'interno di una box render
        /// </summary>
        /// <param name="pageItem">L'elemento da centrare</param>
        /// <param name="rtfBox">la dimensione della text box</param>
        protected void CenterInBox(AbstractComponent pageItem, RectangleF rtfBox, bool centerVertical, bool centerHorizontal)
        {
            float dx = rtfBox.X;
            float dy = rtfBox.Y;
            if (centerHorizontal == true)
            {
                dx = ((rtfBox.Width / 2) - (pageItem.Size.Width / 2)) + rtfBox.X;
            }
            if (centerVertical == true)
            {
                dy = ((rtfBox.Height / 2) - (pageItem.Size.Height / 2)) + rtfBox.Y;
            }

            pageItem.Location = new PointF(dx, dy);
        }
        
        
        /// <summary>
        /// Applica la logica di centratura all'interno di una box render
        /// </summary>
        /// <param name="pageItem">L'elemento da centrare</param>
        /// <param name="rtfBox">la dimensione della text box</param>
        protected void CenterInBox(AbstractComponent pageItem, RectangleF rtfBox)
        {
            CenterInBox(pageItem, rtfBox, false, false);
        }

        /// <summary>
        /// Madalo in verticale un gruppo di componenti
        /// date l'altezza massima e l'altezza corrente del gruppo di componenti
        /// </summary>
        /// <param name="group"></param>
        /// <param name="currentY"></param>
        /// <param name="maxHeight"></param>
        protected AbstractGroup VerticalSpread(AbstractGroup group, float currentY,
                                            float maxHeight)
        {
			VerticalSpread(group.Items, currentY, maxHeight);
            return group;
        }

		/// <summary>
		/// Spalma in verticale una lista di componenti
		/// </summary>
		/// <param name="components"></param>
		/// <param name="currentHeight"></param>
		/// <param name="maxHeight"></param>
		/// <returns></returns>
        protected List<AbstractComponent> VerticalSpread(List<AbstractComponent> components, 
                                                            float currentHeight, float maxHeight)
        {
            float diff = maxHeight - currentHeight;

            float wTile = diff / (components.Count - 1);

            for (int i = 1; i < components.Count; i++)
            {
                components[i].Location = new PointF(components[i].X,
                                                    components[i].Y + wTile * i);
            }
            return components;
        }
    }
}
