using System.Web;
using System.Web.Caching;

namespace Velberel.Utils.WinCache
{
    /// <summary>
    /// The process-wide cache of the application.
    /// </summary>
    public static class App
    {
        public static Cache Cache
        {
            get { return HttpRuntime.Cache; }
        }
    }
}
