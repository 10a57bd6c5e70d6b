/*
 * Stops and restarts the drawing of a control around a batch of changes, so that it is drawn once
 * at the end. On Windows this is the WM_SETREDRAW message. Mono's controls only invalidate
 * themselves on a change and are drawn later from the message loop, so there nothing is drawn
 * before the batch returns and only the final invalidation is needed.
 */
using System;
using System.Windows.Forms;

namespace Velberel.UI.Utils
{
    public class ControlExtender
    {
        private readonly Control control;

        public ControlExtender(Control control)
        {
            this.control = control;
        }

        public void StopRepaint()
        {
            if (!NativeMethods.IsMono)
            {
                NativeMethods.SendMessage(control.Handle, NativeMethods.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
            }
        }

        public void StartRepaint()
        {
            if (!NativeMethods.IsMono)
            {
                NativeMethods.SendMessage(control.Handle, NativeMethods.WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            }
            control.Invalidate();
        }
    }
}
