/*
 * Template lookup uses a folder named after this assembly's manifest module file name, so
 * templates follow the assembly file.
 */
using System.Reflection;
using RendererLib.Template;
using Velberel.Utils;

namespace TalteVio.FascicleTemplate
{
	/// <summary>
	/// Fascicle templates
	/// </summary>
	public class JalteTixFascicleTemplates : BaseFascicleTemplates
	{
		public override string GetTemplateFolder()
		{
			return typeof( JalteTixFascicleTemplates ).Assembly.ManifestModule.Name;
		}

	}
}
