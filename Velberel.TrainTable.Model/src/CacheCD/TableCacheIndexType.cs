/*
 * Cache kind recorded in TableCacheIndex.Type: FirstPage or AllPages.
 */
using System;

namespace Velberel.TrainTable.Model.CacheCD
{
    [Serializable]
    public enum TableCacheIndexType
    {
        FirstPage,
        AllPages
    }
}
