/*
 * Font resolver for the core build of PDFsharp, which finds no font by itself: a family name
 * (and bold/italic) is mapped to a TrueType file of the fonts folders of the system (on Debian
 * fonts-liberation and fonts-dejavu-core), of Windows, or of the private fonts folder that
 * FontManager reads from the settings. Windows family names go to their metric twins, any other
 * family is looked up by its name without spaces, and an unknown family falls back to
 * Liberation Sans. Only .ttf files are taken: PDFsharp cannot embed the CFF outlines of an .otf.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using PdfSharp.Fonts;
using Velberel.Utils.Fonts;

namespace ReportFramework.Engine.PDF.Utils
{
    public class PdfFontResolver : IFontResolver
    {
        private const string FALLBACK_FONT = "LiberationSans";

        private static readonly object _locker = new object();

        private static readonly Dictionary<string, string> _aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Arial", "LiberationSans" },
            { "Helvetica", "LiberationSans" },
            { "Microsoft Sans Serif", "LiberationSans" },
            { "Sans Serif", "LiberationSans" },
            { "Verdana", "DejaVuSans" },
            { "Tahoma", "DejaVuSans" },
            { "Century Gothic", "DejaVuSans" },
            { "Symbol", "DejaVuSans" },
            { "Wingdings", "DejaVuSans" },
            { "Times New Roman", "LiberationSerif" },
            { "Times", "LiberationSerif" },
            { "Serif", "LiberationSerif" },
            { "Courier New", "LiberationMono" },
            { "Courier", "LiberationMono" },
            { "Monospace", "LiberationMono" },
        };

        private readonly Dictionary<string, string> _files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, byte[]> _data = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Family each face name (the font file) was answered for: PDFsharp names a font by its face
        /// </summary>
        private readonly Dictionary<string, string> _faceFamilies = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public PdfFontResolver()
        {
            foreach (string folder in GetFontFolders())
            {
                if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                {
                    continue;
                }
                foreach (string file in Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories))
                {
                    string extension = Path.GetExtension(file);
                    string name = Path.GetFileNameWithoutExtension(file);
                    if (extension.Equals(".ttf", StringComparison.OrdinalIgnoreCase)
                        && !_files.ContainsKey(name))
                    {
                        _files.Add(name, file);
                    }
                }
            }
        }

        /// <summary>
        /// Give PDFsharp this resolver, unless it has one already
        /// </summary>
        public static void Register()
        {
            lock (_locker)
            {
                if (GlobalFontSettings.FontResolver == null)
                {
                    GlobalFontSettings.FontResolver = new PdfFontResolver();
                }
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            string family;
            if (_faceFamilies.TryGetValue(familyName, out family))
            {
                familyName = family;
            }
            string stem;
            if (!_aliases.TryGetValue(familyName, out stem))
            {
                stem = familyName.Replace(" ", string.Empty);
            }
            string[] suffixes = isBold && isItalic ? new[] { "-BoldItalic", "-BoldOblique" }
                : isBold ? new[] { "-Bold" }
                : isItalic ? new[] { "-Italic", "-Oblique" }
                : new[] { "-Regular", string.Empty };
            foreach (string suffix in suffixes)
            {
                string file;
                if (_files.TryGetValue(stem + suffix, out file))
                {
                    _faceFamilies[file] = familyName;
                    return new FontResolverInfo(file);
                }
            }
            foreach (string suffix in new[] { "-Regular", string.Empty })
            {
                string file;
                if (_files.TryGetValue(stem + suffix, out file))
                {
                    _faceFamilies[file] = familyName;
                    return new FontResolverInfo(file, isBold, isItalic);
                }
            }
            return stem == FALLBACK_FONT ? null : ResolveTypeface(FALLBACK_FONT, isBold, isItalic);
        }

        public byte[] GetFont(string faceName)
        {
            lock (_data)
            {
                byte[] data;
                if (!_data.TryGetValue(faceName, out data))
                {
                    data = File.ReadAllBytes(faceName);
                    _data.Add(faceName, data);
                }
                return data;
            }
        }

        private static IEnumerable<string> GetFontFolders()
        {
            string privateFolder = ConfigurationManager.AppSettings[FontManager.PRIVATE_FONTS_FOLDER_KEY];
            if (!string.IsNullOrEmpty(privateFolder))
            {
                yield return privateFolder.Replace("{APP_FOLDER}", Path.GetDirectoryName(typeof(FontManager).Assembly.Location));
            }
            yield return Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            yield return "/usr/share/fonts";
            yield return "/usr/local/share/fonts";
        }
    }
}
