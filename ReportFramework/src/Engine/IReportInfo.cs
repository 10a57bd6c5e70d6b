using ReportFramework.Engine.Abstraction;

namespace ReportFramework.Engine
{
	/// <summary>
	/// implements a way for abstract objects to interface with any physical report engine
	/// </summary>
	public interface IReportInfo
	{
		/// <summary>
		/// determines the zoom factor for the report
		/// </summary>
		float ZoomFactor { get; set; }

		/// <summary>
		/// the report object which is a physical object specific to the report engine being used
		/// e.g Document for PDFSharp
		/// this allows us to really dig into the physical objects and change on the fly if needed
		/// </summary>
		object ReportObject { get; }

		/// <summary>
		/// this is to manipluate and draw to the document page
		/// e.g XCanvas for PDFSharp
		/// </summary>
		object CanvasObject { get; }
	}
}
