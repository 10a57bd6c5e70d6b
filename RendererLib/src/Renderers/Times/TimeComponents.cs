/*
 * Mutable holder of widths and X positions for square and periodicity parts; every field starts at
 * zero.
 */
namespace RendererLib.Renderers.Times
{
	public class TimeComponents
	{
		public float AfterSquareWidth;
		
		public float PeriodicityWidth;
		
		public float PeriodicityX;
		
		public float SquareWidth;
		
		public float SquareX;
		
		public TimeComponents()
		{
			AfterSquareWidth = 0;
			PeriodicityX = 0;
			
			SquareX = 0;
		}
	}
}
