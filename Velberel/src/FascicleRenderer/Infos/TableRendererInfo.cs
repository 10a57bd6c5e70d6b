/*
 * Holds a page count and a list of per-page PageRendererInfo entries. The constructor starts the
 * list empty rather than null.
 */
using System.Collections.Generic;

namespace FascicleRenderer.Infos
{
    [System.Serializable]
    public class TableRendererInfo
    {
        #region Properties

        public int Pages { get; set; }
        public List<PageRendererInfo> PageInfo { get; set; }

        #endregion

        #region Contructor

        public TableRendererInfo()
        {
            PageInfo = new List<PageRendererInfo>();
        }

        #endregion
    }
}
