using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("Renvozo.Turin.Tests.WebApiLastOrderer", "Renvozo.Turin.Tests")]

namespace Renvozo.Turin.Tests
{
    /// <summary>
    /// Runs the "WebApi" collection after the others: under Mono its service calls run on pool
    /// threads and touch the window from there, which can leave a later window of the same test
    /// process unable to finish a download. The program runs one window per process.
    /// </summary>
    public class WebApiLastOrderer : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(collection => collection.DisplayName == "WebApi" ? 1 : 0);
        }
    }
}
