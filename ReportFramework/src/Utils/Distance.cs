/*
 * Two string similarity measures. LD counts edits using a dynamic programming table. JaroWinkler
 * scores matched characters and transpositions as a float from 0 to 1.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace ReportFramework.Utils
{
    public class Distance
    {
        /// <summary>
        /// Levenshtein distance algorithm 
        /// </summary>
        public static int LD(string s, string t)
        {
            // d[i, j] holds the edit distance between the first i characters of s and the first j
            // of t. For example, kitten and sitting give 3.
            int n = s.Length;
            int m = t.Length;
            int[,] d = new int[n + 1, m + 1];
            // An empty string needs one insertion per character of the other string.
            if (n == 0) return m;
            if (m == 0) return n;
            for (int i = 0; i <= n; d[i, 0] = i++) ;
            for (int j = 0; j <= m; d[0, j] = j++) ;
            int cost;
            for (int i = 1; i <= n; i++)
                for (int j = 1; j <= m; j++)
                {
                    cost = (t.Substring(j - 1, 1) == s.Substring(i - 1, 1) ? 0 : 1);
                    // Takes the cheapest of deletion, insertion or substitution; substitution is
                    // free when the characters match.
                    d[i, j] = Math.Min(Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + cost);
                }
            return d[n, m];
        }

        /// <summary>
        /// Jaro Winker distance algorithm
        /// </summary>
        public static float JaroWinkler(string str1, string str2)
        {
            float ret = 0;

            float len1, len2;
            string shorter;
            // Swaps the strings so str1 is the shorter one; matches are searched for each of its
            // characters.
            if (str1.Length > str2.Length)
            {
                shorter = str1; str1 = str2; str2 = shorter;
            }
            len1 = str1.Length;
            len2 = str2.Length;
            
            // The window is half the longer length minus one: length 6 gives 2. Lengths 1 to 3
            // give 0, so only characters at the same position can match.
            int sharedRange = (int)(len2 / 2 - 1);  // Chars match if in this range
            List<KeyValuePair<int, char>> shared1 = new List<KeyValuePair<int, char>>();
            List<KeyValuePair<int, char>> shared2 = new List<KeyValuePair<int, char>>();

            int i, j;
            for (i = 0; i < len1; i++)
                for (j = 0; j < len2; j++)
                {
                    int sharedDistance = Math.Abs(j - i);
                    // Each str2 character is matched at most once, and each str1 character takes
                    // the first free match inside the window.
                    if (sharedDistance <= sharedRange && str1[i] == str2[j] && !shared2.Any(p => p.Key == j))
                    {
                        shared1.Add(new KeyValuePair<int, char>(i, str1[i]));
                        shared2.Add(new KeyValuePair<int, char>(j, str2[j]));
                        ret++;
                        break;
                    }
                }
            // Order shared chars by the order they occur in their strings
            shared1 = shared1.OrderBy(s => s.Key).ToList();
            shared2 = shared2.OrderBy(s => s.Key).ToList();

            // Count transpositions between sharedX and sharedY
            int transpositions = 0;
            // Each pair that differs after sorting counts as half a transposition. MARTHA against
            // MARHTA has six matches and two differing pairs, so t is 1.
            for (int s = 0; s < shared1.Count; s++)
            {
                var ss1 = shared1[s];
                if (ss1.Value != shared2[s].Value)
                    transpositions++;
            }
            float t = transpositions / 2f;
            // With no matches the result is 0, which also avoids dividing by zero below.
            if (ret == 0) return 0;

            // Averages the match ratio of each string and the share of matches in order. For
            // MARTHA and MARHTA this is (1 + 1 + 5/6) / 3 ≈ 0.944.
            float weight = (ret / len1 + ret / len2 + (ret - t) / ret) / 3;
            return weight;
        }
    }
}
