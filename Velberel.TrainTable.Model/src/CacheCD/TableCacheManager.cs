/*
 * Keeps per-table render data in App.Cache as TableCacheEntry objects keyed by the table's PDF
 * name. It also mirrors them to binary files in a folder under local application data.
 * AddTableEntry and GetTableEntry work on the in-memory copy. SaveTableEntryState moves an entry
 * to its own file and drops it from memory, and LoadTableEntryState brings it back, first copying
 * the file out of a FascicleSerializer's extraction path when it is missing. SaveState and
 * LoadState snapshot the whole cache into one file. An index file records each table file's last
 * write time so that TableCacheGenerationNeeded can decide whether a table must be rebuilt.
 */
using System;
using Velberel.Utils.Logger;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Velberel.TrainTable.Data;
using Velberel.Utils.Serialization;
using Velberel.Utils.WinCache;
using System.Web.Caching;
using Velberel.TrainTable.Model.Serialization;


namespace Velberel.TrainTable.Model.CacheCD
{
    public class TableCacheManager
    {
        private const string CACHE_KEY = "MAKEQUADRICACHEKEY";
        /// <summary>
        /// The snapshot file also matches the *.cache pattern, so the folder cleanups and
        /// GenerateTableCacheIndex include it.
        /// </summary>
        private const string CACHE_FILENAME = "makeQuadri.cache";
        private const string CACHE_FOLDERNAME = "MakeQuadriCache";
        private const string CACHE_TABLE_FILENAME = "{0}.cache";
        private const string CACHE_INDEX_FILENAME = "makeQuadri.idx";  
       
        private static string GetCacheKey(Quadro table)
        {
            // The same PDF table name is also used as the stem of the table's file name, which
            // lets the string overloads take either form.
            return table.PDFTableName; 
        }

        public static string GetCacheFolder()
        {
            // The folder is created on first use, so every caller can rely on it existing.
            string cacheFolderName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), CACHE_FOLDERNAME);
            if (!Directory.Exists(cacheFolderName))
            {
                Directory.CreateDirectory(cacheFolderName);
            }
 
            return cacheFolderName; 
        }

        private static string GetCacheTableFileName(Quadro table)
        {
            // For a table named T12 this gives <LocalApplicationData>\MakeQuadriCache\T12.cache.
            return Path.Combine(GetCacheFolder(), String.Format(CACHE_TABLE_FILENAME, table.PDFTableName));
        }

        private static string GetCacheTableFileName(string tableName)
        {
            return Path.Combine(GetCacheFolder(), String.Format(CACHE_TABLE_FILENAME, tableName));
        }

        private static Dictionary<object, object> CacheToDictionary()
        {
            Dictionary<object, object> cacheItems = new Dictionary<object, object>();
            System.Collections.IDictionaryEnumerator cache = App.Cache.GetEnumerator();

            // Copies every cache item, whatever its type, into a plain dictionary that can be
            // binary-serialized.
            while (cache.MoveNext())
            {
                cacheItems.Add(cache.Key, cache.Value);
            }

            return cacheItems;
        }

        private static void DictionaryToCache(Dictionary<object, object> items)
        {
            foreach (KeyValuePair<object, object> item in items)
            {
                App.Cache.Add(item.Key.ToString(), item.Value, null, 
                              System.Web.Caching.Cache.NoAbsoluteExpiration, 
                              TimeSpan.Zero, CacheItemPriority.Normal, null);
            }
        }

        private static void CleanVolatileCache()  
        {
            //To avoid thrwing exceptions 
            List<string> keys = new List<string>(); 
            // Keys are collected before any removal so that the cache is not modified while it is
            // being enumerated.
            System.Collections.IDictionaryEnumerator cache = App.Cache.GetEnumerator();

            while (cache.MoveNext())
            {
                //Save to avoid Collection was modified exception
                keys.Add(cache.Key.ToString()); 
            }

            for (int i = 0; i < keys.Count; i++)
            {
                App.Cache.Remove(keys[i]);
            }
        }

        private static void CleanVolatileCache(Quadro table)
        {
            RemoveTableEntry(table); 
        }

        /// <summary>
        /// Deletes every per-table file and the whole-cache snapshot, but leaves the .idx index in
        /// place; CleanCacheFolder also removes it.
        /// </summary>
        private static void CleanNonVolatileCache()
        {
            DirectoryInfo di = new DirectoryInfo(TableCacheManager.GetCacheFolder());
            foreach (FileInfo file in di.GetFiles("*.cache"))
            {
                file.Delete();
            }
        }

        private static void CleanNonVolatileCache(Quadro table)
        {
            string tableCacheFileName = GetCacheTableFileName(table);
            FileInfo fi = new FileInfo(tableCacheFileName);
            if (fi.Exists)
            {
                fi.Delete();
            }
        }

        public static FileInfo GetCacheTableFile(string tableName)
        {
            string fileName = TableCacheManager.GetCacheTableFileName(tableName);
            return new FileInfo(fileName);
        }

        public static void AddTableEntry(Quadro table, int page, float zoom, Object value)
        {
            // An existing entry is updated in place through OverwritePageZoomEntry and returns
            // early. Only a table with no entry reaches the Add below.
            object entity = App.Cache[GetCacheKey(table)];
            TableCacheEntry entry;         
            if (entity != null)
            {
                //If the entry exists we overwrite the value
                entry = (TableCacheEntry)entity;
                entry.OverwritePageZoomEntry(page, zoom, value); 
                return;
            }
            else
            {
                //If not, we create an entry
                entry = new TableCacheEntry(table, page, zoom, value);
            }

            App.Cache.Add(TableCacheManager.GetCacheKey(table), entry, null,
                             System.Web.Caching.Cache.NoAbsoluteExpiration,
                             TimeSpan.Zero, System.Web.Caching.CacheItemPriority.Normal, null); 
        }

        public static object RemoveTableEntry(Quadro table)
        {
            return RemoveTableEntryByKey(GetCacheKey(table)); 
        }

        public static object RemoveTableEntryByKey(string key)
        {
            // Returns whatever Remove gives back for a present key, or null when the key is
            // absent.
            object entity = App.Cache[key];
            if (entity != null)
            {
                return App.Cache.Remove(key); 
            }

            return null; 
        }

        //I remove keys from the cache by filename (that we know is unique within the cache)
        public static object RemoveTableEntryByFilename(string filename)
        {
            object result = null;
            string pdfName = filename.ToLower();
            System.Collections.IDictionaryEnumerator cache = App.Cache.GetEnumerator();
            // Matches the name case-insensitively against each entry's DataFileName or
            // RenderFileName. Every cached value is cast to TableCacheEntry, and the loop stops
            // right after the first removal.
            while (cache.MoveNext())
            {
                TableCacheEntry entry = (TableCacheEntry)cache.Value;
                if (entry.DataFileName.ToLower().Equals(pdfName) || entry.RenderFileName.ToLower().Equals(pdfName))
                {
                    result = App.Cache.Remove(cache.Key.ToString());
                    break; 
                }
            }
            return result;
        }

        public static Object GetTableEntry(string tableCacheKey, int page, float zoom)
        {
            // A missing table gives null; otherwise the page and zoom lookup is left to the entry.
            object entity = App.Cache[tableCacheKey];
            if (entity != null)
            {
                TableCacheEntry entry = (TableCacheEntry)entity;
                return entry.GetPageZoomEntry(page, zoom);
            }
            else
            {
                return null;
            }
        }

        public static Object GetTableEntry(Quadro table, int page, float zoom)
        {
            return TableCacheManager.GetTableEntry(GetCacheKey(table), page, zoom); 
        }

        public static TableCacheEntry GetTableEntry(string tableName)
        {
            // The table name is used directly as the cache key.
            object entity = App.Cache[tableName];
            if (entity != null)
            {
                return (TableCacheEntry)entity;
            }

            return null; 
        }

        public static string SaveTableEntryState(Quadro table)
        {
            // The result is the file written, or an empty string when the table is not cached or
            // serialization fails; errors are logged, not thrown.
            string result = String.Empty; 
            try
            {
                string key = TableCacheManager.GetCacheKey(table);
                object entity = App.Cache[key];

                if (entity != null)
                {

                    TableCacheEntry entry = (TableCacheEntry)entity;
                    result = TableCacheManager.GetCacheTableFileName(table);
                    SerializationHelper.BinaryFileSerialize<TableCacheEntry>(entry, result);
                    //Now it exists as a Serialized Object. We don't need it anymore in the cache
                    App.Cache.Remove(key);
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.Instance.WriteError("TableCacheManager.SaveTableEntryState", ex); 
                result = String.Empty; 
            }

            return result; 
        }

        public static void LoadTableEntryState(string tableCacheKey, FascicleSerializer serializer)
        {
            string fileName = GetCacheTableFileName(tableCacheKey);
            LoadTableEntryState(serializer, fileName, tableCacheKey);
        }


        public static void LoadTableEntryState(Quadro table, FascicleSerializer serializer)
        {
            string fileName = TableCacheManager.GetCacheTableFileName(table);
            LoadTableEntryState(serializer, fileName, TableCacheManager.GetCacheKey(table));
        }

        private static void LoadTableEntryState(FascicleSerializer serializer, string fileName, string tableCacheKey)
        {
            // A missing file is first copied from the serializer's extraction location; with no
            // serializer, only a file already on disk can be loaded.
            if (!File.Exists(fileName) && serializer != null)
            {
                ExtractTableFromZip(fileName, serializer);
            }
            if (File.Exists(fileName))
            {
                try
                {
                    // A file that fails to deserialize is logged and skipped, so the cache simply
                    // lacks the entry.
                    TableCacheEntry entry = SerializationHelper.BinaryFileDeSerialize<TableCacheEntry>(fileName);            
                    App.Cache.Add(tableCacheKey, entry, null,
                                  System.Web.Caching.Cache.NoAbsoluteExpiration,
                                  TimeSpan.Zero, CacheItemPriority.Normal, null);

                }
                catch (Exception ex)
                {
                    LoggerFactory.Instance.WriteError("TableCacheManager.LoadTableEntryState", ex);
                }
            }
        }

        private static void ExtractTableFromZip(string cacheTableFileName, FascicleSerializer serializer)
        {
            string fName = Path.GetFileName(cacheTableFileName);
            // The serializer context resolves where a file of the same name sits; nothing is
            // copied when it is not there.
            string pathInZip = serializer.Context.GetFullFilePathForDeserialize(fName);            
            if (File.Exists(pathInZip))
            {
                File.Copy(pathInZip, cacheTableFileName);              
            }
        }

        public static void CleanCache(Quadro table)
        {
            TableCacheManager.CleanVolatileCache(table);
            TableCacheManager.CleanNonVolatileCache(table);
        }

        public static void CleanCache()
        {
            TableCacheManager.CleanVolatileCache();
            TableCacheManager.CleanNonVolatileCache();
        }

        public static void SaveState()
        {
            // An empty cache writes nothing, so any earlier snapshot file stays on disk.
            if (App.Cache.Count > 0)
            {
                string fileName = Path.Combine(GetCacheFolder(), CACHE_FILENAME);
                Dictionary<object, object> entries = CacheToDictionary();
                SerializationHelper.BinaryFileSerialize<Dictionary<object, object>>(entries, fileName);
            }
        }

        public static void LoadState()
        {
            string fileName = Path.Combine(GetCacheFolder(), CACHE_FILENAME);
            if (File.Exists(fileName))
            {
                // Entries are re-added under their keys' string form.
                Dictionary<object, object> entries = SerializationHelper.BinaryFileDeSerialize<Dictionary<object, object>>(fileName);
                DictionaryToCache(entries);
            }
        }

        public static void CleanCacheFolder()
        {
            string path = GetCacheFolder();
            DirectoryInfo di = new DirectoryInfo(path);
            foreach (FileInfo file in di.GetFiles("*.cache"))
            {
                file.Delete();
            }

            foreach (FileInfo file in di.GetFiles("*.idx"))
            {
                file.Delete();
            }
        }

        public static void GenerateTableCacheIndex(TableCacheIndexType type) 
        {
            List<TableCacheIndex> indexList = new List<TableCacheIndex>();
            string path = GetCacheFolder();
            // Each .cache file in the folder, including the snapshot file, gets one index record
            // with its name, last write time and the given type.
            string[] fileList = Directory.GetFiles(path, "*.cache");
            foreach (string filename in fileList)
            {
                FileInfo fi = new FileInfo(filename);
                indexList.Add(new TableCacheIndex(fi.Name, fi.LastWriteTime, type));
            }
            SerializationHelper.BinaryFileSerialize<List<TableCacheIndex>>(indexList, Path.Combine(path, CACHE_INDEX_FILENAME)); 
        }

        public static List<TableCacheIndex> LoadTableCacheIndex() 
        {
            string fileName = Path.Combine(GetCacheFolder(), CACHE_INDEX_FILENAME);
            if (File.Exists(fileName)) 
            {
                return SerializationHelper.BinaryFileDeSerialize<List<TableCacheIndex>>(fileName);
            }
            // With no index file an empty list comes back, so every table then counts as needing
            // generation.
            return new List<TableCacheIndex>(); 
        }

        /// <summary>
        /// Returns false only when the table file exists, the index has a record for it by
        /// case-insensitive name, and either that record's date differs from the file's
        /// LastWriteTime or its type is AllPages. For example, an existing file with an AllPages
        /// record gives false, while a missing file or an absent record gives true.
        /// </summary>
        public static bool TableCacheGenerationNeeded(string tableName, List<TableCacheIndex> index) 
        {
            FileInfo fi = TableCacheManager.GetCacheTableFile(tableName);
            if (fi.Exists) 
            {
                var foundCacheIndex = index.FirstOrDefault(x => x.CacheFileName.ToLower() == fi.Name.ToLower());
                if (foundCacheIndex != null)
                {
                    if (!foundCacheIndex.CacheLastChangedDate.Equals(fi.LastWriteTime) ||
                        foundCacheIndex.Type == TableCacheIndexType.AllPages)
                    {
                        return false;
                    }
                }
            }
            return true; 
        }
    }
}
