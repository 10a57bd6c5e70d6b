/*
 * The Win32 calls of the library and the test for the runtime that has them. Mono draws its
 * controls itself and has no user32, so callers take a managed way when IsMono is true.
 */
using System;
using System.Runtime.InteropServices;

namespace Velberel.UI.Utils
{
    internal static class NativeMethods
    {
        public const int WM_SETREDRAW = 0x000B;
        public const int EM_GETPARAFORMAT = 0x043D;
        public const int EM_SETPARAFORMAT = 0x0447;
        public const int PFM_ALIGNMENT = 0x0008;

        public static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        [StructLayout(LayoutKind.Sequential)]
        public struct PARAFORMAT
        {
            public int cbSize;
            public int dwMask;
            public short wNumbering;
            public short wReserved;
            public int dxStartIndent;
            public int dxRightIndent;
            public int dxOffset;
            public short wAlignment;
            public short cTabCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public int[] rgxTabs;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref PARAFORMAT lParam);
    }
}
