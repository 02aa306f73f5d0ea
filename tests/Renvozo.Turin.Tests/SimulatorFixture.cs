using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;
using Xunit;

namespace Renvozo.Turin.Tests
{
    /// <summary>
    /// Starts stubs/transmitter/simulator.py with its port link COM7 in a fresh temporary folder,
    /// makes that folder the current directory (the library opens the port by that relative name)
    /// and connects the library's Transmitter to it. Needs LD_PRELOAD=stubs/out/libptyshim.so.
    /// </summary>
    public sealed class SimulatorFixture : IDisposable
    {
        public const string PortName = "COM7";

        private readonly Process simulator;
        private readonly StringBuilder log = new StringBuilder();
        private readonly string previousDirectory = Environment.CurrentDirectory;

        /// <summary>The repository root (the folder that holds stubs/), found upwards from the test assembly.</summary>
        public static readonly string Root = FindRoot();

        /// <summary>The temporary folder that holds the COM7 link.</summary>
        public string Folder { get; }

        public SimulatorFixture() : this(null)
        {
        }

        /// <summary>Seeds the simulator from dataFile (its --data) instead of stubs/transmitter/transmitter.json.</summary>
        internal SimulatorFixture(string dataFile)
        {
            if (!(Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "").Contains("libptyshim.so"))
            {
                throw new InvalidOperationException("LD_PRELOAD does not name stubs/out/libptyshim.so (build it with stubs/build.sh "
                    + "and run the tests with the README test command): without it Mono cannot open the simulator's serial port.");
            }
            Folder = Path.Combine(Path.GetTempPath(), "simulator-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);

            ProcessStartInfo startInfo = new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "transmitter", "simulator.py")
                + "\" --link \"" + Path.Combine(Folder, PortName) + "\"" + (dataFile == null ? "" : " --data \"" + dataFile + "\""));
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardError = true;
            startInfo.EnvironmentVariables.Remove("LD_PRELOAD");
            simulator = Process.Start(startInfo);
            simulator.ErrorDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); };
            simulator.BeginErrorReadLine();
            for (int i = 0; i < 100 && !File.Exists(Path.Combine(Folder, PortName)); i++)
            {
                Thread.Sleep(100);
            }

            Environment.CurrentDirectory = Folder;
            PortStatus status = Transmitter.ConnectTransmitter(PortName);
            if (status != PortStatus.PORT_OPEN_OK)
            {
                Dispose();
                throw new InvalidOperationException("ConnectTransmitter(" + PortName + ") gave " + status + "; simulator log:\n" + Log);
            }
        }

        /// <summary>What the simulator has written to stderr so far (every frame it served).</summary>
        public string Log
        {
            get { lock (log) return log.ToString(); }
        }

        public void Dispose()
        {
            Transmitter.Port.Close();
            if (!simulator.HasExited)
            {
                simulator.Kill();
                simulator.WaitForExit();
            }
            Environment.CurrentDirectory = previousDirectory;
            Directory.Delete(Folder, true);
        }

        /// <summary>Waits until a stand-in server the test started listens on 127.0.0.1:port.</summary>
        public static void WaitForPort(int port)
        {
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("nothing listens on port " + port);
        }

        private static string FindRoot()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "transmitter", "simulator.py")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            return root;
        }
    }

    /// <summary>
    /// Tests that talk to the simulator share one SimulatorFixture and run one after another:
    /// mark their class [Collection("Simulator")] and take the fixture in the constructor.
    /// </summary>
    [CollectionDefinition("Simulator")]
    public class SimulatorCollection : ICollectionFixture<SimulatorFixture>
    {
    }
}
