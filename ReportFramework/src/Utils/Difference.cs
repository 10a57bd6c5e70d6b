/*
 * Computes an ordered list of differences between two sequences. It finds their longest run of
 * equal consecutive items, marks that run unchanged, and recurses on the parts to its left and
 * right. Whatever has no common run left is emitted as deleted from the first sequence or inserted
 * into the second. Items count as equal when CompareTo returns 0.
 */
using System;
using System.Collections.Generic;

namespace ReportFramework.Utils
{
    /// <summary>
    /// Description of DiffItem (can be a single difference, or multiple diffs).
    /// </summary>
    public class DiffItem<T>
    {
        public IList<T> Values;   
        public DiffType DiffType;
        
        public DiffItem(T Value, DiffType DiffType) 
        {
            Values = new List<T>();
            Values.Add(Value);
            this.DiffType = DiffType;
        }
        public DiffItem(IList<T> Values, DiffType DiffType) 
        {
            // Keeps the caller's list itself, so later changes to that list show in this item.
            this.Values = Values;
            this.DiffType = DiffType;
        }

        public override string ToString()
        {
            // Produces text such as "Deleted |1 2 |".
            string s = this.DiffType.ToString() + " |";
			
            foreach (T v in this.Values)
            {
				object o = v;
				s += o.ToString() + " ";
            }

            return s + "|";
        }
    }

    /// <summary>
    /// Set of methods for finding the difference between objects
    /// </summary> 
    public class Difference
    {

        /// <summary>
        /// Find the difference between 2 collections
        /// </summary> 
        public static List<DiffItem<T>> GetDiff<T>(IList<T> a, IList<T> b) where T : IComparable<T>
        {
            int startA, startB, length;
            LongestCommonSubstring(a, b, out startA, out startB, out length);
            
            List<DiffItem<T>> diffs = new List<DiffItem<T>>();
            
            if (length == 0)
            {
                //no common substrings - so everything changed (everthing deleted, everything inserted)
                if (a.Count > 0)
                {
                    diffs.Add( new DiffItem<T>(a, DiffType.Deleted) );
                }
                if (b.Count >0 )
                {
                    diffs.Add( new DiffItem<T>(b, DiffType.Inserted) );
                }
                return diffs;
            }

            //found a common substring, then left and right substrings could have changed - recurse

            //add the common sub list
            DiffItem<T> item = new DiffItem<T>(Sublist(b, startB, startB + length - 1), DiffType.Unchanged);

            // The unchanged values are taken from b; they compare equal to the matching items in
            // a.
            diffs.Add(item);

            //get diffs on left
            IList<T> lA = Sublist(a, 0, startA - 1);
            IList<T> lB = Sublist(b, 0, startB - 1); 
            // Left diffs go before the common run and right diffs after it, which keeps the result
            // in sequence order. For a = 1,2,3,4 and b = 1,3,4,5, the common run is 3,4. The left
            // side then gives Unchanged 1 and Deleted 2, and the right side gives Inserted 5.
            diffs.InsertRange(0, GetDiff<T>(lA, lB));

            //get diffs on right
            IList<T> rA = Sublist(a, startA + length, a.Count - 1);
            IList<T> rB = Sublist(b, startB + length, b.Count - 1); 
            diffs.AddRange(GetDiff<T>(rA, rB));


            return diffs;
        }
        
        /// <summary>
        /// Copies items from start to end inclusive, stopping at the end of the list; an end below
        /// start gives an empty list, as happens when the common run begins at index 0.
        /// </summary>
        private static IList<T> Sublist<T>(IList<T> list, int start, int end)
        {
            List<T> sublist = new List<T>();
            for (int i = start; i <= end && i < list.Count ; i++)
            {
                sublist.Add(list[i]);
            }
            return sublist;
        }

        public static void LongestCommonSubstring<T>(IList<T> a, IList<T> b, out int startInA, out int startInB, out int length) where T : IComparable<T>
        {
            startInA = 0;
            startInB = 0;
            length = 0;

            if (a == null || a.Count == 0 || b == null || b.Count == 0)
            {
                return;
            }

            // num[i, j] holds the length of the equal run ending at a[i] and b[j]; memory grows
            // with a.Count times b.Count.
            int[,] num = new int[a.Count, b.Count];

            for (int i = 0; i < a.Count; i++)
            {
                for (int j = 0; j < b.Count; j++)
                {
                    if (a[i].CompareTo(b[j]) != 0)
                    {
                        num[i, j] = 0;
                    }
                    else
                    {
                        if (i == 0 || j == 0)
                        {
                            num[i, j] = 1;
                        }
                        else
                        {
                            num[i, j] = 1 + num[i - 1, j - 1];
                        }
                    }

                    // Only a strictly longer run replaces the best one, so among runs of equal
                    // length the first found, scanning a and then b, is kept; each start index is
                    // the run's end minus its length plus 1.
                    if (num[i, j] > length)
                    {
                        length = num[i, j];
                        startInA = i - num[i, j] + 1;
                        startInB = j - num[i, j] + 1;
                    }
                }
            }
            return;
        }
    }
}
