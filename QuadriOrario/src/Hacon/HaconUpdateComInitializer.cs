/*
 * Gets a window message id for a fixed name through the Win32 RegisterWindowMessage call and
 * stores it. UPCom_Init must run first, because UPCom_GetMessageId only returns the stored value,
 * which stays 0 until then.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace Velberel.TrainTable.CD.Hacon
{
    public class HaconUpdateComInitializer
    {

        private const string UPCOM_WINDOWMESSAGE_NAME_TEXT = "HaCon_UpdMgr_Product_Communication";

        private uint wp_upcom;

        /* Native methods */
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern UInt32 RegisterWindowMessage(String lpString);

        #region public
        public bool UPCom_Init()
        {
            wp_upcom = RegisterWindowMessage(UPCOM_WINDOWMESSAGE_NAME_TEXT);
            // Zero is the Win32 failure value; any other result is the id shared by all callers
            // registering the same name.
            if (wp_upcom == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public uint UPCom_GetMessageId()
        {
            return wp_upcom;
        }

        #endregion


    }
}
