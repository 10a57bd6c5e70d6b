using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;

namespace Velberel.Utils.Fonts
{
    /// <summary>
    /// Hands out shared Font objects: the same family, size and style give the same instance.
    /// Families of the private collection (the symbol fonts loaded by LoadPrivateFontsFromConfig)
    /// are taken from there, the others from the installed fonts.
    /// </summary>
    public sealed class FontManager
    {
        /// <summary>Setting naming a folder whose .ttf/.otf files are loaded as private fonts; {APP_FOLDER} stands for this assembly's folder.</summary>
        public const string PRIVATE_FONTS_FOLDER_KEY = "PrivateFontsFolder";
        private const string APPLICATION_FOLDER = "{APP_FOLDER}";

        private static readonly FontManager _instance = new FontManager();
        private readonly object _padlock = new object();
        private readonly Dictionary<string, Font> _fonts = new Dictionary<string, Font>(StringComparer.OrdinalIgnoreCase);
        private PrivateFontCollection _privateFonts;

        private FontManager()
        {
        }

        public static FontManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The private families loaded so far, null when none is loaded.
        /// </summary>
        public FontFamily[] PrivateFonts
        {
            get { return _privateFonts == null ? null : _privateFonts.Families; }
        }

        public void LoadPrivateFontsFromConfig()
        {
            string folder = ConfigurationManager.AppSettings[PRIVATE_FONTS_FOLDER_KEY];
            if (String.IsNullOrEmpty(folder))
            {
                return;
            }
            folder = folder.Replace(APPLICATION_FOLDER, Path.GetDirectoryName(typeof(FontManager).Assembly.Location));
            if (!Directory.Exists(folder))
            {
                return;
            }
            lock (_padlock)
            {
                if (_privateFonts == null)
                {
                    _privateFonts = new PrivateFontCollection();
                }
                foreach (string file in Directory.GetFiles(folder).Where(f => f.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".otf", StringComparison.OrdinalIgnoreCase)))
                {
                    _privateFonts.AddFontFile(file);
                }
                _fonts.Clear();
            }
        }

        /// <summary>
        /// A new family object of the given name (the caller owns it and may dispose it).
        /// </summary>
        public FontFamily GetFontFamily(string name)
        {
            FontFamily privateFamily = FindPrivateFamily(name);
            if (privateFamily != null)
            {
                return new FontFamily(privateFamily.Name, _privateFonts);
            }
            return new FontFamily(name);
        }

        public Font GetFont(string family, float size)
        {
            return GetFont(family, size, FontStyle.Regular);
        }

        public Font GetFont(FontFamily family, float size)
        {
            return GetFont(family.Name, size, FontStyle.Regular);
        }

        public Font GetFont(FontFamily family, float size, FontStyle style)
        {
            return GetFont(family.Name, size, style);
        }

        /// <summary>
        /// The same family and size as the given font, in another style.
        /// </summary>
        public Font GetFont(Font font, FontStyle style)
        {
            return GetFont(font.FontFamily.Name, font.Size, style);
        }

        public Font GetFont(string family, float size, FontStyle style)
        {
            string key = String.Format("{0}|{1}|{2}", family, size.ToString(System.Globalization.CultureInfo.InvariantCulture), (int)style);
            lock (_padlock)
            {
                Font font;
                if (!_fonts.TryGetValue(key, out font))
                {
                    FontFamily privateFamily = FindPrivateFamily(family);
                    font = privateFamily != null ? new Font(privateFamily, size, style) : new Font(family, size, style);
                    _fonts.Add(key, font);
                }
                return font;
            }
        }

        private FontFamily FindPrivateFamily(string name)
        {
            if (_privateFonts == null)
            {
                return null;
            }
            return _privateFonts.Families.FirstOrDefault(f => String.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
