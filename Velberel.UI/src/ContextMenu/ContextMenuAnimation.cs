/*
 * Fades a menu in by raising its Opacity in five equal steps up to the value it had on entry. It
 * sleeps 20 ms between steps on the calling thread.
 */
using System.Windows.Forms;
using System.Threading;

namespace Velberel.UI.ContextMenu
{
    public class ContextMenuAnimation
    {
        private const int frames = 5; 
        private const int totalduration = 100;
        private const int frameduration = 20;

        private ExtendedContextMenu _control;
        public ContextMenuAnimation(ExtendedContextMenu control)
        {
            _control = control;
        }

        public void FadeIn()
        {
            double destinationOpacity = _control.Opacity;

            for (int frame = 1; frame <= frames; frame++)
            {
                if (frame > 1)
                {
                    Thread.Sleep(frameduration);
                }
                // For a target of 0.9 the steps are 0.18, 0.36, 0.54, 0.72 and 0.9. The first step
                // is set without any wait.
                _control.Opacity = destinationOpacity * frame / frames;
            }
            _control.Opacity = destinationOpacity;
        }
    }
}
