using System;

namespace Velberel.TrainTable.Model.CacheCD
{
    [Serializable]
    public class TableCacheIndex
    {
        /// <summary>
        /// Indica il nome del file cache
        /// </summary>
        public string CacheFileName {get; set; }

        /// <summary>
        /// Indica la data di ultima modifica a compilazione più recente eseguita dal ZIP
        /// </summary>
        public DateTime CacheLastChangedDate {get; set; }

        /// <summary>
        /// Indica il tipo di cache utilizzata
        /// </summary>
        public TableCacheIndexType Type { get; set; }

        public TableCacheIndex(string fileName, DateTime time, TableCacheIndexType type)
        {
            this.CacheFileName = fileName;
            this.CacheLastChangedDate = time;
            this.Type = type;
        }
    }
}
