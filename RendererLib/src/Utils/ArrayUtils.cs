/*
 * Generic helpers for copying a contiguous range out of a list or array, joining two lists into
 * one array, and filling or testing every element of an array against one value.
 */
using System.Collections.Generic;
namespace RendererLib.Utils {
    public static class ArrayUtils {

        /// <summary>
        /// Copies count items starting at startIndex; the whole range must lie inside the source or
        /// the indexer throws, and count 0 gives an empty result.
        /// </summary>
        public static List<T> ListCopy<T>(List<T> list, int startIndex, int count) {
            List<T> copy = new List<T>(count);
            int i = 0; int j = startIndex;
            while (i < count) {
                copy.Add(list[j]);
                i++;
                j++;
            }
            return copy;
        }

        public static T[] Copy<T>(T[] array, int startIndex, int count) {
            T[] copy = new T[count];
            int i = 0; int j = startIndex;
            while (i < count) {
                copy[i] = array[j];
                i++;
                j++;
            }
            return copy;
        }

        public static T[] Copy<T>(List<T> list, int startIndex, int count) {
            T[] copy = new T[count];
            int i = 0; int j = startIndex;
            while (i < count) {
                copy[i] = list[j];
                i++;
                j++;
            }
            return copy;
        }

        /// <summary>
        /// Items of list come first, then those of list2; both lambdas advance the same captured
        /// index.
        /// </summary>
        public static T[] Merge<T>(List<T> list, List<T> list2) {
            T[] results = new T[list.Count + list2.Count];
            int index = 0;
            list.ForEach(item => results[index++] = item);
            list2.ForEach(item => results[index++] = item);
            return results;
        }

        public static void SetAll<T>(T[] array,T value) {
            for (int i = 0; i < array.Length; i++)
                array[i] = value;
        }

        public static bool HasAll<T>(T[] array, T value) {
            for (int i = 0; i < array.Length; i++)
                if (!array[i].Equals(value))
                    return false;
            return true;
        }

    }

}
