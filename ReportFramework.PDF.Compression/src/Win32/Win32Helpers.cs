using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Velberel.Win32
{
    /// <summary>
    /// Installa assembly nella Global Assembly Cache (fusion.dll, solo Windows)
    /// </summary>
    public class FusionInstall
    {
        [ComImport, Guid("e707dcde-d1cd-11d2-bab9-00c04f8eceae"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IAssemblyCache
        {
            [PreserveSig]
            int UninstallAssembly(int flags, [MarshalAs(UnmanagedType.LPWStr)] string assemblyName, IntPtr refData, out int disposition);

            [PreserveSig]
            int QueryAssemblyInfo(int flags, [MarshalAs(UnmanagedType.LPWStr)] string assemblyName, IntPtr assemblyInfo);

            [PreserveSig]
            int CreateAssemblyCacheItem(int flags, IntPtr reserved, out IntPtr item, [MarshalAs(UnmanagedType.LPWStr)] string assemblyName);

            [PreserveSig]
            int CreateAssemblyScavenger(out IntPtr scavenger);

            [PreserveSig]
            int InstallAssembly(int flags, [MarshalAs(UnmanagedType.LPWStr)] string manifestFilePath, IntPtr refData);
        }

        [DllImport("fusion.dll")]
        private static extern int CreateAssemblyCache(out IAssemblyCache assemblyCache, int reserved);

        /// <summary>
        /// Aggiunge l'assembly alla GAC; ritorna 0 se riesce, altrimenti l'HRESULT dell'errore
        /// </summary>
        public static int AddAssemblyToCache(string path)
        {
            IAssemblyCache cache;
            int hr = CreateAssemblyCache(out cache, 0);
            if (hr != 0)
            {
                return hr;
            }
            return cache.InstallAssembly(0, path, IntPtr.Zero);
        }
    }

    /// <summary>
    /// Registra type library COM (oleaut32.dll, solo Windows)
    /// </summary>
    public class TblImporter
    {
        private const int REGKIND_REGISTER = 1;
        private const int REGKIND_NONE = 2;

        [DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
        private static extern int LoadTypeLibEx(string file, int regKind, [MarshalAs(UnmanagedType.Interface)] out object typeLib);

        /// <summary>
        /// Carica la type library e, se richiesto, la registra
        /// </summary>
        public static void RegisterTLib(string tlbPath, bool register)
        {
            object typeLib;
            Marshal.ThrowExceptionForHR(LoadTypeLibEx(tlbPath, register ? REGKIND_REGISTER : REGKIND_NONE, out typeLib));
            Marshal.ReleaseComObject(typeLib);
        }
    }

    /// <summary>
    /// Registrazione delle classi COM nel registro (HKEY_CLASSES_ROOT\CLSID)
    /// </summary>
    public class RegistryHelper
    {
        private static string ServerKey(string guid)
        {
            return string.Format(@"CLSID\{0}\InprocServer32", new Guid(guid).ToString("B"));
        }

        /// <summary>
        /// Controlla se la classe ha un server registrato; in value il percorso della DLL
        /// </summary>
        public static bool IsDllRegistered(string guid, ref string value)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(ServerKey(guid)))
            {
                value = key == null ? null : key.GetValue(string.Empty) as string;
            }
            return value != null;
        }

        /// <summary>
        /// Scrive il valore name (vuoto per il predefinito) nella chiave del server della classe
        /// </summary>
        public static void AddObjectValue(string guid, string name, string path)
        {
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(ServerKey(guid)))
            {
                key.SetValue(name, path);
            }
        }
    }
}
