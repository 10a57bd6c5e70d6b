using ReportFramework.RTF.Utils;

namespace RendererLib.Renderers.RTF.Casts
{
    /// <summary>
    /// Estensioni per i testi RTF delle pagine editoriali.
    /// </summary>
    public static class RTFCasts
    {
        /// <summary>
        /// Indica se il testo RTF è nullo o senza testo.
        /// </summary>
        public static bool RTFIsNullOrEmpty(this string rtf)
        {
            return RTFUtils.RTFIsNullOrEmpty(rtf);
        }
    }
}
