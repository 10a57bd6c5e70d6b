using ReportFramework.Engine.Abstraction.Styles;

namespace ReportFramework.Engine.Abstraction.Types
{
    /// <summary>
    /// Position flags for a new Border.
    /// </summary>
    public static class BorderStyles
    {
        public const int All = Border.All;
        public const int None = Border.None;
    }
}
