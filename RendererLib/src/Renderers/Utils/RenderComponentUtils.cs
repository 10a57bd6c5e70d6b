/*
 * Static factory helpers that build page background components: plain or two-colour gradient
 * rectangles and quarter-moon band shapes. The CreateRectangleBy methods make a gradient only when
 * a FadeBandColor flag is on. One checks the fascicle alone and the other checks either the
 * fascicle or the page info. FadeDirection then picks which colour slot gets the lighter tone and
 * whether the gradient runs horizontally or vertically. The band methods fill both colour slots
 * with bgColor and, under the same flags, lighten only the slot on one side. Every call returns a
 * new component.
 */
using Velberel.TrainTable.Model;
using Velberel.Utils.Fonts;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RendererLib.Renderers.Utils
{
    public class RenderComponentUtils
    {
        /// <summary>
        /// Takes location and size from the rectangle and always uses a new Border(15), so callers
        /// cannot choose the border here; the four-argument overload accepts one.
        /// </summary>
        public static AbstractRectangle CreateRectangle(RectangleF rect, Color backColor)
        {
            return CreateRectangle(rect.Location, rect.Size, new Border(15), backColor);
        }
        
        /// <summary>
        /// Sets colour, border, size and location on a new AbstractRectangle; nothing is validated,
        /// so empty or negative sizes pass straight through.
        /// </summary>
        public static AbstractRectangle CreateRectangle(PointF location, SizeF size, Border border, Color backColor)
        {
            AbstractRectangle rect = new AbstractRectangle();
            
            rect.BackColor = backColor;
            rect.Border = border;
            rect.Size = size;
            rect.Location = location;
            
            return rect;
        }
        
        /// <summary>
        /// RectangleF convenience overload that forwards the location and size unchanged.
        /// </summary>
        public static AbstractGradientRectangle CreateGradientRectangle(RectangleF rect, Color backColor1, Color backColor2, 
                                                                        Border border, LinearGradientMode gradientMode)
        {
            return CreateGradientRectangle(rect.Location, rect.Size, backColor1, backColor2, border, gradientMode);
        }
        
        /// <summary>
        /// The two colours fill the two gradient slots and gradientMode sets the axis; the helpers
        /// below pass only Horizontal or Vertical.
        /// </summary>
        public static AbstractGradientRectangle CreateGradientRectangle(PointF location, SizeF size, Color backColor1, Color backColor2, 
                                                                        Border border, LinearGradientMode gradientMode)
        {
            AbstractGradientRectangle rect = new AbstractGradientRectangle();
            
            rect.BackColor1 = backColor1;
            rect.BackColor2 = backColor2;
            rect.Border = border;
            rect.Border.Size = border.Size;
            rect.Size = size;
            rect.Location = location;
            rect.GradientMode = gradientMode;
            
            return rect;
        }
        
        /// <summary>
        /// The optional fadeDirection defaults to None, which in the overload below still yields a
        /// horizontal gradient with backColor in the first slot whenever a fade flag is on.
        /// </summary>
        public static AbstractComponent CreateRectangleByPageInfo(Fascicolo fascicle, EditorialPageInfo pageInfo, RectangleF rect, Color backColor,
                                                                  Border border, FadeDirection fadeDirection = FadeDirection.None)
        {
        	return CreateRectangleByPageInfo(fascicle, pageInfo, rect.Location, rect.Size, backColor, border, fadeDirection);
        }
        
        /// <summary>
        /// Returns an AbstractGradientRectangle when the fascicle or the page info has
        /// FadeBandColor set, and otherwise an AbstractRectangle, hence the AbstractComponent
        /// return type; fascicle is read first, so it must not be null.
        /// </summary>
        public static AbstractComponent CreateRectangleByPageInfo(Fascicolo fascicle, EditorialPageInfo pageInfo, PointF location, SizeF size, Color backColor,
                                                                  Border border, FadeDirection fadeDirection)
        {
            //Se attivo il flag fadeband oppure il flag fade band lato pagina
            if (fascicle.FadeBandColor || pageInfo.FadeBandColor)
            {
                // The lighter tone is always
                // ControlPaint.Light(ControlPaint.LightLight(backColor)); each case only chooses
                // its slot and the axis.
                switch (fadeDirection)
                {
                    // Horizontal, with backColor in the first slot and the lighter tone in the
                    // second.
                    case FadeDirection.LeftToRight:
                        return CreateGradientRectangle(location, size, 
                        								backColor, 
                        								//Azzera il fade rispetto alla dominante
                        								ControlPaint.Light(ControlPaint.LightLight(backColor)),
                                                        border, LinearGradientMode.Horizontal);

                    // Same axis as LeftToRight with the two colours swapped.
                    case FadeDirection.RightToLeft:
                        return CreateGradientRectangle(location, size, 
                        								//Azzera il fade rispetto alla dominante
                        								ControlPaint.Light(ControlPaint.LightLight(backColor)), 
                                                        backColor, 
                                                        border, LinearGradientMode.Horizontal);

                    // Vertical, with backColor first and the lighter tone second.
                    case FadeDirection.TopToBottom:
                        return CreateGradientRectangle(location, size, 
                        								backColor, 
                        								//Azzera il fade rispetto alla dominante
                        								ControlPaint.Light(ControlPaint.LightLight(backColor)),
                                                        border, LinearGradientMode.Vertical);

                    // Vertical, with the colours of TopToBottom swapped.
                    case FadeDirection.BottomToTop:
                        return CreateGradientRectangle(location, size, 
                        								//Azzera il fade rispetto alla dominante
                        								ControlPaint.Light(ControlPaint.LightLight(backColor)), 
                                                         backColor, 
                                                        border, LinearGradientMode.Vertical);
                }
                // Reached for None and any direction not listed, giving the same result as
                // LeftToRight.
                return CreateGradientRectangle(location, size, backColor, 
                							   //Azzera il fade rispetto alla dominante
                								ControlPaint.Light(ControlPaint.LightLight(backColor)),
                                                border, LinearGradientMode.Horizontal);
            }
            // No fade flag on either object: a solid rectangle, and fadeDirection is ignored.
            return CreateRectangle(location, size, border, backColor);
        }
        
        /// <summary>
        /// Same mapping from fadeDirection to colours and axis as CreateRectangleByPageInfo, but
        /// only the fascicle's FadeBandColor turns the gradient on, and fadeDirection has no
        /// default here.
        /// </summary>
        public static AbstractComponent CreateRectangleByFasicle(Fascicolo fascicle, PointF location, SizeF size, Color backColor,
                                                                 Border border, FadeDirection fadeDirection)
        {
            //Se attivo il flag FadeBandColor lato fascicolo
            if (fascicle.FadeBandColor)
            {
                switch (fadeDirection)
                {
                    case FadeDirection.LeftToRight:
                        return CreateGradientRectangle(location, size, backColor, 
                        								//Azzera il fade rispetto alla dominante
                        								ControlPaint.Light(ControlPaint.LightLight(backColor)),
                                                        border, LinearGradientMode.Horizontal);

                    case FadeDirection.RightToLeft:
                        return CreateGradientRectangle(location, size, 
                        								//Azzera il fade rispetto alla dominante
                        								ControlPaint.Light(ControlPaint.LightLight(backColor)),
                                                        backColor,
                                                        border, LinearGradientMode.Horizontal);

                    case FadeDirection.TopToBottom:
                        return CreateGradientRectangle(location, size, backColor, 
                        								//Azzera il fade rispetto alla dominante
                        								ControlPaint.Light(ControlPaint.LightLight(backColor)),
                                                        border, LinearGradientMode.Vertical);

                    case FadeDirection.BottomToTop:
                        return CreateGradientRectangle(location, size, 
                        								//Azzera il fade rispetto alla dominante
                        								ControlPaint.Light(ControlPaint.LightLight(backColor)),
                                                         backColor,
                                                        border, LinearGradientMode.Vertical);
                }
                // Fallback for None or unlisted directions: horizontal gradient with backColor
                // first.
                return CreateGradientRectangle(location, size, backColor, 
                							//Azzera il fade rispetto alla dominante
                								ControlPaint.Light(ControlPaint.LightLight(backColor)),
                                                border, LinearGradientMode.Horizontal);
            }
            // Fascicle flag off: solid rectangle, whatever the direction.
            return CreateRectangle(location, size, border, backColor);
        }
        
        /// <summary>
        /// Builds a quarter-moon band whose side follows isLeftPage; both fill colours start as
        /// bgColor, so the band stays solid unless the fascicle's FadeBandColor is on.
        /// </summary>
        public static AbstractShape CreateAVBandByFascicle(Fascicolo fascicle, PointF location, SizeF size,
                                                            Color bgColor, Border border, bool isLeftPage)
        {
            AbstractShape avBand = new AbstractShape();
            
            avBand.Location = location;
            avBand.Size = size;
            avBand.FillColor1 = bgColor;
            avBand.FillColor2 = bgColor;
            avBand.Border = border;
          
			if (isLeftPage)
			{
                // Left page uses LeftQuarterMoon; with fading, only FillColor1 is lightened and
                // FillColor2 keeps bgColor.
                avBand.Type = AbstractShape.ShapeType.LeftQuarterMoon;
				if(fascicle.FadeBandColor)
                {
                	// The lighter tone here is LightLight applied to Light(bgColor).
                	avBand.FillColor1 = ControlPaint.LightLight(ControlPaint.Light(bgColor));	
                }
			}
			else
			{
				// Right page uses RightQuarterMoon; with fading, FillColor2 is lightened instead
				// and FillColor1 keeps bgColor.
				avBand.Type = AbstractShape.ShapeType.RightQuarterMoon;
				if(fascicle.FadeBandColor)
                {
                	avBand.FillColor2 = ControlPaint.LightLight(ControlPaint.Light(bgColor));	
                }
			}

            return avBand;
        }
        
        /// <summary>
        /// Same as CreateAVBandByFascicle, except a FadeBandColor flag on either the fascicle or
        /// the page info enables the lighter side; because || short-circuits, pageInfo is read only
        /// when the fascicle flag is off.
        /// </summary>
        public static AbstractShape CreateAVBandByPageInfo(Fascicolo fascicle, EditorialPageInfo pageInfo, PointF location, SizeF size,
                                                            Color bgColor, Border border, bool isLeftPage)
        {
            AbstractShape avBand = new AbstractShape();

            avBand.Location = location;
            avBand.Size = size;
            avBand.FillColor1 = bgColor;
            avBand.FillColor2 = bgColor;
            avBand.Border = border;

			if (isLeftPage)
			{
                avBand.Type = AbstractShape.ShapeType.LeftQuarterMoon;
				if(fascicle.FadeBandColor || pageInfo.FadeBandColor)
                {
                	avBand.FillColor1 = ControlPaint.LightLight(ControlPaint.Light(bgColor));	
                }
			}
			else
			{
				avBand.Type = AbstractShape.ShapeType.RightQuarterMoon;
				if(fascicle.FadeBandColor || pageInfo.FadeBandColor)
                {
                	avBand.FillColor2 = ControlPaint.LightLight(ControlPaint.Light(bgColor));	
                }
			}

            return avBand;
        }
                        
    }
}
