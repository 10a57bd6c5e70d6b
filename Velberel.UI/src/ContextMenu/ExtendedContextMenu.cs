/*
 * A context menu that fades in: each time it opens, ContextMenuAnimation raises its Opacity from a
 * fifth of the value set up to that value.
 */
using System;
using System.Windows.Forms;

namespace Velberel.UI.ContextMenu
{
    public class ExtendedContextMenu : ContextMenuStrip
    {
        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            new ContextMenuAnimation(this).FadeIn();
        }
    }
}
