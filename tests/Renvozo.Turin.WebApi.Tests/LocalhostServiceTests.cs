using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Util;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Renvozo.Turin.Agent;
using Xunit;

namespace Renvozo.Turin.Tests.Agent
{
    /// <summary>
    /// The agent's local web API as a web page calls it: AgentForm runs on its own UI thread and opens
    /// the host on DefaultPort, the tests send HTTP GETs (with an Origin header) to it. Message boxes the
    /// service shows are read and closed through the WinForms API. Needs the README test command's
    /// LD_PRELOAD, MONO_PATH and LD_LIBRARY_PATH and an X display.
    /// </summary>
    [Collection("WebApi")]
    public class LocalhostServiceTests : IClassFixture<LocalhostServiceTests.HostedAgent>
    {
        private const string User = "patient@example.com";
        private const string Password = "Secret123";

        private static readonly ResourceManager Res = new ResourceManager("Renvozo.Turin.Agent.Properties.TurinAgentRes", typeof(AgentForm).Assembly);

        private readonly HostedAgent agent;

        public LocalhostServiceTests(HostedAgent agent)
        {
            this.agent = agent;
        }

        [Fact]
        public void GetAgentInfoAnswersTheVersionWithCorsHeaders()
        {
            string body;
            using (HttpWebResponse response = agent.Send("GET", "GetAgentInfo"))
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                Assert.Equal("*", response.Headers["Access-Control-Allow-Origin"]);
                body = reader.ReadToEnd();
            }

            JObject info = JObject.Parse(body);
            Assert.True((bool)info["Success"]);
            Assert.Equal("v" + typeof(AgentForm).Assembly.GetName().Version, (string)info["AgentVersion"]);
        }

        /// <summary>
        /// The whole job: sign-in, the transmitter's logs read through the OBRIDEX reader, the upload; the
        /// server's counts (the simulator's sensor, blood glucose, patient and alert records; 5 slots) are shown.
        /// </summary>
        [Fact]
        public void ReadAndUploadDeviceDataUploadsTheTransmittersRecords()
        {
            JObject logs = (JObject)JObject.Parse(File.ReadAllText(Path.Combine(SimulatorFixture.Root, "stubs", "transmitter", "transmitter.json")))["logs"];
            int records = new[] { "sensor_glucose", "blood_glucose", "patient", "alert" }.Sum(log => ((JArray)logs[log]["records"]).Count);
            int uploads = Directory.GetFiles(agent.Received, "DeviceEvents_*.json").Length;

            Task<string> call = Task.Run(() => agent.Get(ReadAndUpload(Password, "OBRIDEXMeter")));

            Assert.Equal(string.Format(Res.GetString("Message_Format_EventsUploadSummary"), records, 5), agent.CloseMessageBox());
            Assert.Equal("true", call.Result);
            Assert.Equal(uploads + 1, Directory.GetFiles(agent.Received, "DeviceEvents_*.json").Length);
        }

        [Fact]
        public void ReadAndUploadDeviceDataWithAWrongPasswordShowsInvalidCredentialsAndAnswersFalse()
        {
            Task<string> call = Task.Run(() => agent.Get(ReadAndUpload("wrong", "OBRIDEXMeter")));

            Assert.Equal(Res.GetString("Invalid_Username_Password"), agent.CloseMessageBox());
            Assert.Equal("false", call.Result);
        }

        [Fact]
        public void ReadAndUploadDeviceDataWithAnUnknownDeviceTypeAnswersFalse()
        {
            int files = Directory.GetFiles(agent.Received).Length;

            Assert.Equal("false", agent.Get(ReadAndUpload(Password, "Pump")));
            Assert.Equal(files, Directory.GetFiles(agent.Received).Length);
        }

        /// <summary>
        /// DownloadDeviceData connects to the transmitter (the simulator sees a ping) and answers true.
        /// </summary>
        [Fact]
        public void DownloadDeviceDataConnectsTheTransmitterAndAnswersTrue()
        {
            int pings = agent.CountPings();

            string answer = agent.Get("DownloadDeviceData?userName=" + Uri.EscapeDataString(User) + "&pw=" + Password
                + "&deviceType=OBRIDEXMeter&siteUrl=" + Uri.EscapeDataString(ConfigurationManager.AppSettings["USIAMToken"]));

            Assert.Equal("true", answer);
            Assert.True(agent.CountPings() > pings);
        }

        private static string ReadAndUpload(string pw, string deviceType)
        {
            return "ReadAndUploadDeviceData?userName=" + Uri.EscapeDataString(User) + "&pw=" + pw + "&deviceType=" + deviceType
                + "&serverUploadURL=" + Uri.EscapeDataString(ConfigurationManager.AppSettings["RestApiUploadURL"]) + "&updateMeterDateTime=false";
        }

        /// <summary>
        /// The sign-in and upload server stand-in (stubs/server) on the port of RestApiUploadURL with a
        /// temporary folder (the test App.config keeps its ports apart from the start command's), the
        /// simulated transmitter, and AgentForm started the way Program does, on a UI thread of its own.
        /// </summary>
        public sealed class HostedAgent : IDisposable
        {
            private readonly Process server;
            private readonly SimulatorFixture simulator;
            private readonly Thread uiThread;
            private readonly int apiPort = int.Parse(ConfigurationManager.AppSettings["DefaultPort"]);
            private AgentForm form;

            public string Received { get; } = Path.Combine(Path.GetTempPath(), "received-" + Guid.NewGuid().ToString("N"));

            public HostedAgent()
            {
                // Under Mono the first URL encoding of System.Web (RestSharp's query parameters) looks its
                // encoder up in the web configuration, which in the test's AppDomain empties the appSettings
                // the agent reads (the agent's own process is not affected); the default encoder set first avoids it.
                HttpEncoder.Current = new HttpEncoder();
                int serverPort = new Uri(ConfigurationManager.AppSettings["RestApiUploadURL"]).Port;
                simulator = new SimulatorFixture();
                server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(SimulatorFixture.Root, "stubs", "server", "server.py")
                    + "\" --port " + serverPort + " --dir \"" + Received + "\"") { UseShellExecute = false });
                using (ManualResetEventSlim loaded = new ManualResetEventSlim())
                {
                    uiThread = new Thread(() =>
                    {
                        form = new AgentForm();
                        form.Load += (sender, e) => loaded.Set();
                        Application.Run(form);
                    });
                    uiThread.IsBackground = true;
                    uiThread.SetApartmentState(ApartmentState.STA);
                    uiThread.Start();
                    loaded.Wait(30000);
                }
                // Under Mono the service's calls run on pool threads, not on the window's thread as on
                // Windows, so the window's 2 s port check would share the serial port with them: it is stopped.
                form.Invoke(new MethodInvoker(() => ((System.Windows.Forms.Timer)typeof(AgentForm)
                    .GetField("timerReaderConnected", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Enabled = false));
                try
                {
                    SimulatorFixture.WaitForPort(serverPort);
                    SimulatorFixture.WaitForPort(apiPort);
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }

            public void Dispose()
            {
                try
                {
                    if (form != null && form.IsHandleCreated)
                    {
                        form.Invoke(new MethodInvoker(form.Close));
                        uiThread.Join(10000);
                    }
                }
                finally
                {
                    simulator.Dispose();
                    server.Kill();
                    server.WaitForExit();
                    if (Directory.Exists(Received))
                    {
                        Directory.Delete(Received, true);
                    }
                }
            }

            public int CountPings()
            {
                return simulator.Log.Split('\n').Count(line => line.Trim() == "[transmitter] > 01");
            }

            /// <summary>
            /// Waits for the message box the service shows, returns its text and closes it on its own thread.
            /// </summary>
            public string CloseMessageBox()
            {
                for (int i = 0; i < 1200; i++)
                {
                    Form box = (Form)form.Invoke(new Func<Form>(() =>
                        Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")));
                    if (box != null)
                    {
                        string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                        box.Invoke(new MethodInvoker(box.Close));
                        return text;
                    }
                    Thread.Sleep(100);
                }
                throw new TimeoutException("no message box was shown");
            }

            public string Get(string pathAndQuery)
            {
                using (HttpWebResponse response = Send("GET", pathAndQuery))
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }

            public HttpWebResponse Send(string method, string pathAndQuery)
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + apiPort + "/" + pathAndQuery);
                request.Method = method;
                request.Headers["Origin"] = "http://page.example";
                request.Timeout = 120000;
                request.KeepAlive = false;
                return (HttpWebResponse)request.GetResponse();
            }
        }
    }
}
