/*
 * Binary-searches a list sorted by the caller's comparison, giving a match's index or the
 * insertion point.
 */
using System.Collections.Generic;

namespace ReportFramework.Utils
{
   public sealed class Search<T>
   {
      public Search()
      {
      }

      ~Search()
      {
      }

      /// <summary>
      /// Negative means item1 sorts before key, zero a match, positive after.
      /// </summary>
      public delegate int Comparer<K>(T item1, K key);

      public bool BinarySearch<K>(List<T> list, K key, Comparer<K> cmpFunc, out int index)
      {
         int top = list.Count - 1;
         int bottom = 0;
         int mid, cmp;

         mid = (top + bottom) / 2;

         while (bottom <= top)
         {
            if ((cmp = cmpFunc(list[mid], key)) == 0)
            {
               index = mid;
               return true;
            }
            else if (cmp < 0)
            {
               bottom = mid + 1;
            }
            else
            {
               top = mid - 1;
            }

            mid = (top + bottom) / 2;
         }

         // Insertion point: searching 25 in [10,20,30] ends with bottom 2; an empty list gives 0.
         index = bottom;
         return false;
      }
   }
}
