using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Configuration;
using System.Net.Sockets;
using Renvozo.Turin.Utility;
using Xunit;

namespace Renvozo.Turin.Tests.Data
{
    public class EmailTests
    {
        [Fact]
        public void SendEmail_DeliversTheMessageToTheSmtpServer()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var sink = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" {1} \"{2}\"", Path.Combine(SimulatorFixture.Root, "stubs", "smtp", "smtp_sink.py"), port, folder)) { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                Assert.StartsWith("listening", sink.StandardOutput.ReadLine());
                // App.config sets host 127.0.0.1; the free port is set on the section read from it,
                // which Mono leaves writable and SmtpClient reads when it is constructed.
                ((SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).Network.Port = port;

                Email.SendEmail("dms@example.org", "pat@example.org", "Weekly report", "Average glucose 123 mg/dl");

                string message = File.ReadAllText(Directory.GetFiles(folder).Single());
                Assert.Contains("X-Envelope-To: <pat@example.org>", message);
                Assert.Contains("Subject: Weekly report", message);
                Assert.Contains("Average glucose 123 mg/dl", message);
            }
            finally
            {
                sink.Kill();
                sink.WaitForExit();
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
