/*
 * Makes sure the PDF compression library beside the running assembly can be used, and installs it
 * when it cannot. CheckAndInstallCompressionLibrary first tries to load the assembly and create
 * its compressor class. Only when that fails does it run the install path: add the assembly to the
 * global cache, register the type library from the Compression subfolder, register the assembly
 * for COM, then add registry entries and class-object registration for each type. Each method
 * reports failure as false plus an error text in the out parameter, with exceptions caught rather
 * than rethrown.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using System.Runtime.InteropServices;
using Neevia;
using Velberel.Win32;

namespace ReportFramework.PDF.Compression.Installer
{
    /// <summary>
    /// Contolla che lo strumento di compressione di file PDF
    /// necessario all'ottimizzazione dello schema per la visualizzazione
    /// web sia correttamente provisionato di tutti i suoi elementi
    /// e nel caso effettua il setup degli stessi
    /// </summary>
    public class PDFCompressionInstaller
    {
        /// <summary>
        /// Invoca le metodiche di varifica e di setup automatiche
        /// </summary>
        public static bool CheckAndInstallCompressionLibrary(out string errorMessage)
        {
            errorMessage = string.Empty;
            // The || short-circuits, so the install runs only when the check fails. Its out value
            // then replaces the check's message: a successful install leaves errorMessage empty,
            // and a failed one returns only the install's error.
            return (IsCompressionLibraryInstalled(out errorMessage) ||
                    InstallCompressionLibrary(out errorMessage));
        }

        /// <summary>
        /// Installa la DLL che fa la compressione di elementi PDF dentro un file PDF
        /// </summary>
        public static bool InstallCompressionLibrary(out string errorMessage)
        {
            errorMessage = string.Empty;

            try
            {
                // Every file the install touches is resolved from the directory of the running
                // assembly, so PDFcompressNET.dll and the Compression subfolder must sit beside
                // it.
                string strMyPath = Path.GetDirectoryName(
                                    Assembly.GetExecutingAssembly().Location);

          
                 // LoadFrom throws if the file is missing or is not a valid assembly, and the
                 // catch below turns that into the returned message.
                 Assembly pdfcompress_net =  Assembly.LoadFrom(Path.Combine(strMyPath, "PDFcompressNET.dll"));

                int gacADD = FusionInstall.AddAssemblyToCache(pdfcompress_net.Location);

                // Only a zero return counts as success; any other value skips all registration and
                // returns false.
                if (gacADD == 0)
                {
                    FileInfo fiCOM = new FileInfo(Path.Combine(
                         strMyPath,
                         Path.Combine("Compression", "PDFCompress.tlb")));

                    TblImporter.RegisterTLib(fiCOM.FullName, true);

                    RegistrationServices registrationServices = new RegistrationServices();

                    // SetCodeBase records the assembly's file location in the registry entries.
                    // RegisterAssembly returns false when no types were registered, and that case
                    // is reported as an error.
                    if (registrationServices.RegisterAssembly(pdfcompress_net,
                                             AssemblyRegistrationFlags.SetCodeBase))
                    {
                        Type[] types = registrationServices.GetRegistrableTypesInAssembly(pdfcompress_net);
                        for (int m = 0; m < types.Length; m++)
                        {
                            string value = string.Empty;
                            // Types whose GUID is already reported as registered are skipped by
                            // this loop. For the others, the registry value is pointed at
                            // Compression\PDFCompress.dll, not at PDFcompressNET.dll.
                            if (RegistryHelper.IsDllRegistered(types[m].GUID.ToString(), ref value) == false)
                            {
                                RegistryHelper.AddObjectValue(
                                    types[m].GUID.ToString(), "",
                                    Path.Combine(strMyPath, Path.Combine("Compression", "PDFCompress.dll")));

                                if (registrationServices.TypeRequiresRegistration(types[m]))
                                {
                                    // RegisterTypeForComClients registers a class object with COM
                                    // for the current process only, so out-of-process clients can
                                    // reach it while this process runs. MultipleUse lets one class
                                    // object serve several clients.
                                    registrationServices.RegisterTypeForComClients(
                                                                        types[m],
                                                                        RegistrationClassContext.LocalServer,
                                                                        RegistrationConnectionType.MultipleUse);
 
                                }
                            }
                        }
 
                        // True is returned once the assembly registration has succeeded, whatever
                        // happened to individual types in the loop.
                        return true;
                    }
                    else
                    {
                        errorMessage = "Assembly PDFcompressNET.dll cannot be registered!";
                    }
                }
                else
                {
                    errorMessage = "Assembly PDFcompressNET.dll cannot be added to GAC!";
                }

            }

            catch (Exception e)
            {
                errorMessage = e.Message;
            }
        
            return false;
        }

        /// <summary>
        /// Controlla se l'installer per la compressione di file PDF
        /// è installato e registrato su questo PC
        /// </summary>
        public static bool IsCompressionLibraryInstalled(out string errorMessage)
        {
            errorMessage = string.Empty;

            try
            {
                string strMyPath = Path.GetDirectoryName(
                                    Assembly.GetExecutingAssembly().Location);

                // LoadFrom either returns an assembly or throws, so a load failure reaches the
                // catch with the exception's own message.
                Assembly pdfcompress_net = Assembly.LoadFrom(Path.Combine(strMyPath, "PDFcompressNET.dll"));
                if (pdfcompress_net != null)
                {
                    // The check passes only if the named type can actually be instantiated. A null
                    // result is rethrown as an exception so that the same catch supplies the
                    // message, and any failure raised while constructing the object lands there
                    // too.
                    object o = pdfcompress_net.CreateInstance("Neevia.PDFcompressClass");
                    if (o != null)
                    {
                        return true;
                    }
                    else
                    {
                        throw new Exception("Cannot create PDFcompressClass instance!");
                    }
                }
                else
                {
                    errorMessage = "Assembly PDFcompressNET.dll not found!";
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }

            return false;
        }
    }
}
