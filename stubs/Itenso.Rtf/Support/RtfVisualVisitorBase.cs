// Stand-in for the Itenso RTF interpreter library (Itenso.Rtf, not served by any registry):
// the visitor base class that ReportFramework's RTFComponentsConverter derives from.
namespace Itenso.Rtf.Support
{
    /// <summary>
    /// Hands each visited visual that is not null on to the matching DoVisit method.
    /// </summary>
    public class RtfVisualVisitorBase : IRtfVisualVisitor
    {
        public void VisitText(IRtfVisualText visualText)
        {
            if (visualText != null)
                DoVisitText(visualText);
        }

        public void VisitImage(IRtfVisualImage visualImage)
        {
            if (visualImage != null)
                DoVisitImage(visualImage);
        }

        public void VisitSpecial(IRtfVisualSpecialChar visualSpecialChar)
        {
            if (visualSpecialChar != null)
                DoVisitSpecial(visualSpecialChar);
        }

        public void VisitBreak(IRtfVisualBreak visualBreak)
        {
            if (visualBreak != null)
                DoVisitBreak(visualBreak);
        }

        protected virtual void DoVisitText(IRtfVisualText visualText)
        {
        }

        protected virtual void DoVisitImage(IRtfVisualImage visualImage)
        {
        }

        protected virtual void DoVisitSpecial(IRtfVisualSpecialChar visualSpecialChar)
        {
        }

        protected virtual void DoVisitBreak(IRtfVisualBreak visualBreak)
        {
        }
    }
}
