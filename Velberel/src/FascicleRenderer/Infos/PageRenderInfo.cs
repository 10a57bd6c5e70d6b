/*
 * Two serializable holders of page layout data: a light one with the page number and its train
 * count, and a full one with table and column sizes and per-page vertical notes and symbols.
 */
using System;

namespace FascicleRenderer.Infos
{
	[Serializable]
	public class PageSimpleRendererInfo
	{
		public uint Page { get; set; }
        public int PageTrainCount { get; set; }
    }

	[Serializable]
    public class PageRendererInfo
    {
		public uint Page { get; set; }
        public float LocalityColumnWidth { get; set; }
        public float TableWidth { get; set; }
        public float TableHeight { get; set; }
        public float TrainHeaderHeight { get; set; }
        /// <summary>
        /// One width per train column, so its length follows the number of train columns laid out
        /// on the page.
        /// </summary>
        public float[] TrainColumnWidth { get; set; }
        public decimal[] VerticalNotes { get; set; }
		public string[] VerticalSimboli { get; set; }
    }
}
