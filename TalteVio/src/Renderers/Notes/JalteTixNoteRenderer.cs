/*
 * This note renderer is bound to JalteTixFascicleRenderer and forwards the renderer and RenderData
 * unchanged to NoteRenderer.
 */
using ReportFramework.Engine.Abstraction.Layouts;
using FascicleRenderer.Renderers.Notes;
using RendererLib.Renderers.Notes;
using RendererLib.Template;

namespace TalteVio.Renderers.Notes
{
	public class JalteTixNoteRenderer : NoteRenderer
	{
		public JalteTixNoteRenderer(JalteTixFascicleRenderer fascicleRenderer, RenderData renderData) : 
			base(fascicleRenderer, renderData)
		{
		}
	}
}
