using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Velberel.Tests.SystemWebLastOrderer", "Velberel.Tests")]

namespace Velberel.Tests
{
    /// <summary>
    /// Under Mono, once System.Web is loaded in the tests' AppDomain (the table cache is HttpRuntime's) it takes the
    /// configuration over and the settings of the tests read empty; so the collections that load it, the program's
    /// (it cleans the cache on exit) and this one, run after all the others, one collection at a time.
    /// </summary>
    public class SystemWebLastOrderer : ITestCollectionOrderer
    {
        public const string Collection = "SystemWeb";

        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName == Collection ? 2 : c.DisplayName == "WinForms" ? 1 : 0);
        }
    }
}
