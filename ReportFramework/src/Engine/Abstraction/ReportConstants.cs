namespace ReportFramework.Engine.Abstraction
{
    /// <summary>
    /// Constants shared by the report engines.
    /// </summary>
    public static class ReportConstants
    {
        /// <summary>
        /// Text of the line break elements that the RTF translation makes
        /// </summary>
        public const string COMMON_NEW_LINE = "\r\n";
    }
}
