/*
 * Compares strings in natural order, so digit runs compare by numeric value and "a2" sorts before
 * "a10"; each string's split parts are cached per instance until Dispose empties the cache.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ReportFramework.Utils
{
    public class NaturalSortComparer<T>:IComparer<string>,IDisposable
    {
        Dictionary<string,string[]> table=new Dictionary<string,string[]>();

        public int Compare(string x, string y)
        {
            
            if (x == y)
                return 0;


            string[] x1,y1;
            if(!table.TryGetValue(x, out x1))
            {
                // Spaces are dropped and the capture group keeps digit runs, so "a10" gives "a",
                // "10", "" and "a2" gives "a", "2", "", and index 1 decides by comparing 10
                // against 2.
                x1 = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
                table.Add(x, x1);
            }

            if(!table.TryGetValue(y,out y1))
            {
                y1 = Regex.Split(y.Replace(" ", ""), "([0-9]+)");
                table.Add(y, y1);
            }

            for (int i = 0; i < x1.Length && i < y1.Length; i++)
            {
                if (x1[i] != y1[i])
                    return PartCompare(x1[i], y1[i]);
            }
            // If all shared parts match, the string with more parts sorts first: Compare("a",
            // "a1") returns 1.
            if (y1.Length > x1.Length)
                return 1;
            else if (x1.Length > y1.Length)
                return -1;
            else
                return 0;
        }

        private static int PartCompare(string left, string right)
        {
            int x, y;
            // Unless both parts parse as int, the parts compare as text with CompareTo, so digit
            // runs too large for int compare as text.
            if (!int.TryParse(left, out x))
                return left.CompareTo(right);

            if (!int.TryParse(right, out y))
                return left.CompareTo(right);

            return x.CompareTo(y);
        }

        public void Dispose()
        {
            table.Clear();
            table = null;
        }
    }
}
