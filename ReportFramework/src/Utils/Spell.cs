/*
 * Hyphenates a single word with NHunspell's Hyphen class, using a dictionary file chosen from a
 * language id and looked up under Spell/SpellDict next to this assembly. Each call loads the
 * dictionary and disposes it afterwards.
 */
using System;
using System.Reflection;
using NHunspell;
using System.IO;

namespace ReportFramework.Utils
{
    public static class Spell
    {
        public const string SPELL_DICT_IT_RESNAME = "hyph_it_IT.dic";
        public const string SPELL_DICT_DE_RESNAME = "hyph_de_DE.dic";
        public const string SPELL_DLL_RESNAME = "ReportFramework.Spell.NHunspell.dll";
        public const string SPELL_HYPEN_CLASSNAME = "Hyphen";

        public static void InitializeLibrary()
        {
        }

        public static string[] Hypenate(string langId, string word)
        {
            using (NHunspell.Hyphen hyphen = new NHunspell.Hyphen(DictFileFromLangId(langId)))
            {
                HyphenResult result = hyphen.Hyphenate(word);
                // The hyphenated form marks breaks with '='. For example, "pa=ro=la" splits into
                // "pa", "ro" and "la".
                return result.HyphenatedWord.Split('=');
            }
        }

        private static string DictFileFromLangId(string langId)
        {
            langId = langId.ToLower();

            string spellPath = Path.Combine("Spell", "SpellDict");
            string assemblyDir = Path.Combine(Path.GetDirectoryName(typeof(Spell).Assembly.Location), spellPath);

            // Matching is by substring of the lowercased id, with Italian tested first. So "it-IT"
            // and "de-DE" get their own files, and any id containing "it" wins even if it also
            // contains "de".
            if (langId.Contains("it"))
                return Path.Combine(assemblyDir, SPELL_DICT_IT_RESNAME);

            if (langId.Contains("de"))
                return Path.Combine(assemblyDir, SPELL_DICT_DE_RESNAME);

            // Ids containing neither substring end here, with no file name attached to the
            // exception.
            throw new FileNotFoundException();
        }
    }
}
