using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("Renvozo.Turin.Tests.WebApiFirstOrderer", "Renvozo.Turin.Tests")]

namespace Renvozo.Turin.Tests
{
    /// <summary>
    /// Runs the "WebApi" collection before the others: every shown AgentForm opens the local web
    /// API on DefaultPort, and under Mono a preflight to a host opened again on a port that an
    /// earlier host of the same process used goes unanswered. The program opens its host once.
    /// </summary>
    public class WebApiFirstOrderer : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(collection => collection.DisplayName == "WebApi" ? 0 : 1);
        }
    }
}
