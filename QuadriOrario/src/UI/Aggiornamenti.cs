/*
 * Asks the HaCon update manager, through its window message, to carry out a command (2 from the
 * Extra menu's "Aggiornamenti..."). The message is registered by HaconUpdateComInitializer and
 * broadcast to the top-level windows, where the update manager listens for it. Where the channel
 * cannot be opened (no Win32 user32, as under Mono), the user is told that updates are not
 * available.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Velberel.TrainTable.CD.Hacon;
using Velberel.Utils.Logger;

namespace Velberel.TrainTable.CD.UI
{
    public class Aggiornamenti
    {
        private static readonly IntPtr HWND_BROADCAST = new IntPtr(0xffff);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        public Aggiornamenti(int command)
        {
            try
            {
                HaconUpdateComInitializer com = new HaconUpdateComInitializer();
                if (com.UPCom_Init() && PostMessage(HWND_BROADCAST, com.UPCom_GetMessageId(), new IntPtr(command), IntPtr.Zero))
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.Instance.WriteError("Aggiornamenti: update manager channel", ex);
            }
            MessageBox.Show("Il gestore degli aggiornamenti non è disponibile su questo computer.", "Aggiornamenti", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
