using System.IO;
using System.Linq;
using System.Reflection;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Renvozo.Turin.Agent;
using Renvozo.Turin.Agent.Utility;
using Xunit;

namespace Renvozo.Turin.Tests.Agent
{
    /// <summary>
    /// /port and /hosts against the hosts file the test App.config names (hosts.test beside the tests).
    /// </summary>
    public class CommandLineTests
    {
        private const string HostsFile = "hosts.test";
        private const string AgentLine = "127.0.0.1 turinagent.localhost";

        [Fact]
        public void RegisterAgentHost_AddsTheLineOnce()
        {
            File.WriteAllText(HostsFile, "127.0.0.1 localhost\n");

            HostsHelper.RegisterAgentHost(true);
            HostsHelper.RegisterAgentHost(false);

            Assert.True(HostsHelper.IsAgentHostRegistered());
            Assert.Equal(1, File.ReadAllLines(HostsFile).Count(l => l == AgentLine));
        }

        [Fact]
        public void RegisterAgentHost_LeavesARegisteredFileAsIs()
        {
            const string registered = "127.0.0.1\tlocalhost TurinAgent.localhost # agent\n";
            File.WriteAllText(HostsFile, registered);

            HostsHelper.RegisterAgentHost(false);

            Assert.Equal(registered, File.ReadAllText(HostsFile));
        }

        /// <summary>
        /// /port abc: the host is registered first, then the port error is logged and Main returns.
        /// </summary>
        [Fact]
        public void PortWithInvalidNumber_RegistersHostAndLogsError()
        {
            File.WriteAllText(HostsFile, "");
            Logger logger = (Logger)Log.Logger.Logger;
            MemoryAppender memory = new MemoryAppender();
            logger.AddAppender(memory);
            // The test config has no log4net section, and an unconfigured repository logs nothing.
            logger.Repository.Configured = true;
            try
            {
                typeof(AgentForm).Assembly.GetType("Renvozo.Turin.Agent.Program")
                    .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { new[] { "/port", "abc" } });
            }
            finally
            {
                logger.RemoveAppender(memory);
            }

            Assert.Contains(memory.GetEvents(), e => e.RenderedMessage == "Invalid port specified for the /port option:abc");
            Assert.Contains(AgentLine, File.ReadAllLines(HostsFile));
        }
    }
}
