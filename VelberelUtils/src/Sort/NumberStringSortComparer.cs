using System;
using System.Collections.Generic;

namespace Velberel.Utils.Sort
{
    /// <summary>
    /// Orders strings by the number they start with, then by the rest of the text
    /// ("99" before "100", "100" before "100 corsa 2"); strings without a leading number come last, by text.
    /// </summary>
    public class NumberStringSortComparer<T> : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            long nx, ny;
            bool hasX = TryLeadingNumber(x, out nx);
            bool hasY = TryLeadingNumber(y, out ny);
            if (hasX && hasY && nx != ny)
            {
                return nx.CompareTo(ny);
            }
            if (hasX != hasY)
            {
                return hasX ? -1 : 1;
            }
            return String.CompareOrdinal(x, y);
        }

        private static bool TryLeadingNumber(string s, out long number)
        {
            int i = 0;
            while (s != null && i < s.Length && i < 18 && Char.IsDigit(s[i]))
            {
                i++;
            }
            number = 0;
            return i > 0 && long.TryParse(s.Substring(0, i), out number);
        }
    }
}
