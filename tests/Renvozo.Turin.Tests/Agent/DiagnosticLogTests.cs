using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
using Renvozo.Turin.Agent;
using Xunit;

namespace Renvozo.Turin.Tests.Agent
{
    /// <summary>
    /// The agent's connect path and its "Upload Diagnostic Log" job against the simulated transmitter
    /// (stubs/transmitter) and the Upload.aspx stand-in (stubs/server), each started in a temporary folder.
    /// Needs the README test command's LD_PRELOAD, MONO_PATH (WMI stand-in) and LD_LIBRARY_PATH (wininet
    /// stand-in), and an X display.
    /// </summary>
    public class DiagnosticLogTests
    {

        public DiagnosticLogTests()
        {
            Assert.True((Environment.GetEnvironmentVariable("MONO_PATH") ?? "").Contains("stubs/out"),
                "MONO_PATH does not name stubs/out: without the WMI stand-in the port scanner finds no transmitter (use the README test command).");
        }

        [Fact]
        public void ScannerFindsTheTransmitterAndConnectTransmitterOpensIt()
        {
            using (new SimulatorFixture())
            {
                ST32PortScanner scanner = new ST32PortScanner();
                scanner.GetAllSerialPorts(false);
                string port = scanner.Ports.Select(p => p.Name).SingleOrDefault();

                Assert.Equal(SimulatorFixture.PortName, port);
                Assert.Equal(PortStatus.PORT_OPEN_OK, Transmitter.ConnectTransmitter(port));
                Assert.Equal("210345", QuickCommands.GetSerialNumber());
            }
        }

        /// <summary>
        /// The button's whole job: header, registers and every log of the transmitter, decoded, in the
        /// one CSV that Upload.aspx receives; the success message is shown (OK is pressed for it).
        /// </summary>
        [Fact]
        public void UploadDiagnosticLogPostsTheTransmittersRegistersAndLogs()
        {
            string received = Path.Combine(Path.GetTempPath(), "received-" + Guid.NewGuid().ToString("N"));
            int port = new Uri(System.Configuration.ConfigurationManager.AppSettings["SiteURL"]).Port;
            Process server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(SimulatorFixture.Root, "stubs", "server", "server.py")
                + "\" --port " + port + " --dir \"" + received + "\"") { UseShellExecute = false });
            try
            {
                SimulatorFixture.WaitForPort(port);
                using (new SimulatorFixture())
                using (AgentForm form = new AgentForm())
                {
                    form.Show();
                    Application.DoEvents();
                    Button upload = (Button)form.Controls.Find("btnDiagnosticlog", true)[0];
                    Assert.True(upload.Enabled, "not connected: " + form.progressBarForm.Controls["progressMsg"].Text);

                    string shown = null;
                    using (System.Windows.Forms.Timer pressOk = new System.Windows.Forms.Timer { Interval = 200 })
                    {
                        pressOk.Tick += (sender, e) =>
                        {
                            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                            {
                                shown = form.progressBarForm.Controls["progressMsg"].Text;
                                box.DialogResult = DialogResult.OK;
                            }
                        };
                        pressOk.Start();
                        upload.PerformClick();
                    }
                    // OK on the success message exits the application (Application.Exit): that closes the form.
                    Application.DoEvents();

                    string success = new ResourceManager("Renvozo.Turin.Agent.Properties.TurinAgentRes", typeof(AgentForm).Assembly)
                        .GetString("Message_CustSupportUploadSuccess");
                    Assert.Contains(success, shown);
                }

                string csv = File.ReadAllText(Directory.GetFiles(received).Single());
                Assert.Contains("READERINFO,SIM-TX 210345,210345,3,6.04.01,6.00", csv);
                Assert.Matches(@"ATCCALVALUES,[^,]+,[^,]+,(FF:){15}FF", csv);
                Assert.Contains("READERREGISTER,0x000000,Transmitter Serial Number,4,0x000335A9,210345", csv);
                Assert.Contains("READERREGISTER,0x000800,Sensor ID,4,0x0A01E240,(0x0A) 123456", csv);
                Assert.Contains("READERALARM,12/01/2026,06:40:00,1180,Low Glucose Alert Asserted,68,-1.5,70,1", csv);
                Assert.Contains("BGM,12/01/2026,07:55:00,1199,12/01/2026,07:54:00,,,12/01/2026,07:56:00,112,mg/dL,", csv);
                Assert.Contains("MEAL,12/01/2026,07:30:00,1194,45,Breakfast,,1", csv);
                Assert.Contains("READERBATTERY,12/01/2026,22:00:00,1368,1:Battery Charging Initiated,3.708,3.72,", csv);
                Assert.Contains("READERMISC,12/01/2026,12:00:00,1248,Time Zone Change Event,00:00,01:00,", csv);
                Assert.Equal(5, Regex.Matches(csv, "^RAWSENSOR,12/01/2026,", RegexOptions.Multiline).Count);
                Assert.Contains("BOOTLOADER,11/28/2026,15:20:00,12,FW Update Successful,", csv);
                Assert.Contains("GLUCOSEALGOUT,12/01/2026,08:00:00,1200,3,", csv);
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                if (Directory.Exists(received))
                {
                    Directory.Delete(received, true);
                }
            }
        }

        /// <summary>An empty log (both record-number registers 0) is not requested and is no failure.</summary>
        [Fact]
        public void AnEmptyLogIsNotRequested()
        {
            string data = Path.GetTempFileName();
            File.WriteAllText(data, File.ReadAllText(Path.Combine(SimulatorFixture.Root, "stubs", "transmitter", "transmitter.json"))
                .Replace("\"alert\": {\"first\": 1, \"records\": [", "\"alert\": {\"first\": 1, \"records\": [], \"unused\": ["));
            try
            {
                using (SimulatorFixture simulator = new SimulatorFixture(data))
                using (AgentForm form = new AgentForm())
                {
                    SetAppGlobal("FWVERSION", Helper.GetFullFirmwareVersion(""));

                    Assert.Equal(ResponseStatus.NO_DATA, form.DownloadLog(CommandID.CMD_DOWNLOAD_ALERT_LOG, ""));
                    Assert.DoesNotContain("> 80 ", simulator.Log);
                }
            }
            finally
            {
                File.Delete(data);
            }
        }

        /// <summary>
        /// A 4 KB page scan stops at the first all-0xFF record: the five sensor records fit in the first
        /// page, so only that page of the log's flash range is read.
        /// </summary>
        [Fact]
        public void PageScanStopsAtTheFirstBlankRecord()
        {
            using (SimulatorFixture simulator = new SimulatorFixture())
            using (AgentForm form = new AgentForm())
            {
                // What the button handler and performDownloadData set before a download.
                SetAppGlobal("FWVERSION", Helper.GetFullFirmwareVersion(""));
                SetAppGlobal("AlgorithmFormatVersion", QuickCommands.GetAlgorithmParameterFormatVersion(0));
                SetAppGlobal("MEMORYMAPVERSION", QuickCommands.GetMemoryMapVersion());
                MemoryAddressMap.InitializeMemoryAddressMapping(Helper.GetFullFirmwareVersion(""));
                MemoryAddressSpan span = MemoryAddressMap.GetMemoryMap(LogType.SENSORLONG);
                StringBuilder csv = new StringBuilder();

                form.SpecialDownloadLog(LogType.SENSORLONG, span.StartAddress, span.EndAddress, csv);

                Assert.Equal(5, Regex.Matches(csv.ToString(), "^RAWSENSOR,12/01/2026,", RegexOptions.Multiline).Count);
                Assert.Single(Regex.Matches(simulator.Log, @"> 29 ").Cast<Match>());
                Assert.True(span.EndAddress - span.StartAddress > 4096);
            }
        }

        /// <summary>Sets a static field of the agent's (internal) AppGlobals.</summary>
        private static void SetAppGlobal(string name, object value)
        {
            typeof(AgentForm).Assembly.GetType("Renvozo.Turin.Agent.Utility.AppGlobals").GetField(name).SetValue(null, value);
        }
    }
}
