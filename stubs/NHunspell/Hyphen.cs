// Stand-in for NHunspell's Hyphen (NHunspell is not served by any registry and needs Windows dlls):
// hands on to libhyphen (Debian package libhyphen0) with Liang-pattern dictionaries such as those of
// the hyphen-it and hyphen-de packages. Only the members that ReportFramework calls.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace NHunspell
{
    /// <summary>
    /// Hyphenates words with a hyphenation dictionary.
    /// </summary>
    public class Hyphen : IDisposable
    {
        private const string LibHyphen = "libhyphen.so.0";

        private IntPtr _dict;
        private readonly Encoding _encoding;

        /// <summary>
        /// Loads a hyphenation dictionary (hyph_xx_YY.dic).
        /// </summary>
        /// <param name="dictFile">path of the dictionary</param>
        public Hyphen(string dictFile)
        {
            if (!File.Exists(dictFile))
                throw new FileNotFoundException("Hyphenation dictionary not found", dictFile);

            // the first line of the dictionary names its character set
            string charset;
            using (StreamReader reader = new StreamReader(dictFile, Encoding.ASCII))
                charset = (reader.ReadLine() ?? string.Empty).Trim();
            _encoding = charset.Equals("UTF-8", StringComparison.OrdinalIgnoreCase)
                ? new UTF8Encoding(false)
                : Encoding.GetEncoding(charset);

            _dict = hnj_hyphen_load(dictFile);
            if (_dict == IntPtr.Zero)
                throw new InvalidOperationException("Cannot load hyphenation dictionary " + dictFile);
        }

        /// <summary>
        /// Hyphenates a word.
        /// </summary>
        /// <param name="word">the word</param>
        /// <returns>the result, whose HyphenatedWord marks the break points with '='</returns>
        public HyphenResult Hyphenate(string word)
        {
            if (_dict == IntPtr.Zero)
                throw new ObjectDisposedException("Hyphen");
            if (string.IsNullOrEmpty(word))
                return new HyphenResult(word);

            byte[] bytes = _encoding.GetBytes(word.ToLowerInvariant());
            byte[] hyphens = new byte[bytes.Length + 5];
            byte[] hyphenated = new byte[bytes.Length * 3 + 1];
            IntPtr rep = IntPtr.Zero, pos = IntPtr.Zero, cut = IntPtr.Zero;

            hnj_hyphen_hyphenate2(_dict, bytes, bytes.Length, hyphens, hyphenated, ref rep, ref pos, ref cut);
            FreeNonStandard(rep, pos, cut, bytes.Length);

            // hyphens[i] odd: a break after the i-th character (libhyphen counts characters for UTF-8 dictionaries)
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < word.Length; i++)
            {
                result.Append(word[i]);
                if (i < word.Length - 1 && (hyphens[i] & 1) == 1)
                    result.Append('=');
            }
            return new HyphenResult(result.ToString());
        }

        private static void FreeNonStandard(IntPtr rep, IntPtr pos, IntPtr cut, int length)
        {
            if (rep != IntPtr.Zero)
            {
                for (int i = 0; i < length; i++)
                {
                    IntPtr entry = Marshal.ReadIntPtr(rep, i * IntPtr.Size);
                    if (entry != IntPtr.Zero)
                        hnj_free(entry);
                }
                hnj_free(rep);
            }
            if (pos != IntPtr.Zero)
                hnj_free(pos);
            if (cut != IntPtr.Zero)
                hnj_free(cut);
        }

        public void Dispose()
        {
            if (_dict != IntPtr.Zero)
            {
                hnj_hyphen_free(_dict);
                _dict = IntPtr.Zero;
            }
        }

        [DllImport(LibHyphen, CharSet = CharSet.Ansi)]
        private static extern IntPtr hnj_hyphen_load(string fileName);

        [DllImport(LibHyphen)]
        private static extern void hnj_hyphen_free(IntPtr dict);

        [DllImport(LibHyphen)]
        private static extern int hnj_hyphen_hyphenate2(IntPtr dict, byte[] word, int wordSize, byte[] hyphens,
            byte[] hyphenatedWord, ref IntPtr rep, ref IntPtr pos, ref IntPtr cut);

        [DllImport(LibHyphen)]
        private static extern void hnj_free(IntPtr p);
    }

    /// <summary>
    /// Result of <see cref="Hyphen.Hyphenate"/>.
    /// </summary>
    public class HyphenResult
    {
        public HyphenResult(string hyphenatedWord)
        {
            HyphenatedWord = hyphenatedWord;
        }

        /// <summary>
        /// The word with '=' at each break point.
        /// </summary>
        public string HyphenatedWord { get; private set; }
    }
}
