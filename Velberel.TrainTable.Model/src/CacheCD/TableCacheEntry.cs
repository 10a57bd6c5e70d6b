/*
 * Serializable cache record for one table, holding the names of its data and render files plus
 * values stored per page and zoom. Both file names come from the table's PDF name. Each page-zoom
 * value sits in a private dictionary keyed by a "page_zoom" string, which every access method
 * builds with the same format.
 */
using System.Collections.Generic;
using Velberel.TrainTable.Model;

namespace Velberel.TrainTable.Model.CacheCD
{
  [System.Serializable]
  public class TableCacheEntry
  {

    #region Constants

    /// <summary>
    /// Keys are formatted with the current culture, so page 3 at zoom 1.5 gives "3_1.5" where the
    /// decimal separator is a dot. A lookup must format the same page and zoom under the same
    /// culture to find the entry.
    /// </summary>
    private const string PAGEZOOM_KEY_FORMAT = "{0}_{1}";

    #endregion

    #region Properties

    public string TableName { get; set; }

    public string DataFileName { get; set; }

    public string RenderFileName { get; set; }

    private Dictionary<string, object> PageZoomEntries { get; set; }

    #endregion

    public TableCacheEntry(Quadro table)
    {
      PageZoomEntries = new Dictionary<string, object>();
      TableName = table.PDFTableName;
      // For a table named T this gives "T_data.xml" and "T_render.xml".
      DataFileName = string.Format("{0}_data.xml", table.PDFTableName);
      RenderFileName = string.Format("{0}_render.xml", table.PDFTableName);
    }

    public TableCacheEntry(Quadro table, int page, float zoom, object value)
        : this(table)
    {
      AddPageZoomEntry(page, zoom, value);
    }

    public void AddPageZoomEntry(int page, float zoom, object value)
    {
      string index = string.Format(PAGEZOOM_KEY_FORMAT, page, zoom);
      // A duplicate key keeps the first value stored; OverwritePageZoomEntry is the way to replace
      // it.
      if (!PageZoomEntries.ContainsKey(index))
      {
        PageZoomEntries.Add(index, value);
      }
    }

    public bool RemovePageZoomEntry(int page, float zoom, object value)
    {
      string index = string.Format(PAGEZOOM_KEY_FORMAT, page, zoom);
      // Returns false when the key is absent instead of throwing.
      return PageZoomEntries.ContainsKey(index) ? PageZoomEntries.Remove(index) : false;
    }

    public void OverwritePageZoomEntry(int page, float zoom, object value)
    {
      string index = string.Format(PAGEZOOM_KEY_FORMAT, page, zoom);
      if (!PageZoomEntries.ContainsKey(index))
      {
        PageZoomEntries.Add(index, value);
      }
      else
      {
        PageZoomEntries.Remove(index);
        PageZoomEntries.Add(index, value);
      }
    }

    public object GetPageZoomEntry(int page, float zoom)
    {
      string index = string.Format(PAGEZOOM_KEY_FORMAT, page, zoom);
      // A missing key and a stored null both come back as null.
      return PageZoomEntries.ContainsKey(index) ? PageZoomEntries[index] : null;
    }

  }
}
