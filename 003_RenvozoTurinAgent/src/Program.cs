/*
 * Starts the agent in one of two ways: with a command-line argument it performs a one-off
 * registration and exits, and without one it runs the agent window in a single instance. Main
 * first fixes the thread culture and logs the assembly version. It then either dispatches on
 * args[0] or takes a named global mutex. Only the process that created the mutex builds the
 * AgentForm and runs its message loop; a later launch brings an existing process's window forward
 * and ends.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Renvozo.Turin.Agent
{
    internal static class Program
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Assigned just before Application.Run starts the message loop for that form.
        /// </summary>
        public static AgentForm AgentForm { get; set; } = null;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Pins the main thread's culture so that number and date formatting and parsing on it
            // do not follow the machine's regional settings.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

            Log.Logger.Info("Starting the Calviria Agent " + Assembly.GetExecutingAssembly().GetName().Version);

            if (args.Length > 0)
            {
                // /port first registers the agent host entry with true and then reads the port
                // number from the second argument. A non-numeric value is logged and ends the run
                // before any port is registered.
                if (args[0].ToLower().Equals("/port"))
                {
                    Utility.HostsHelper.RegisterAgentHost(true);

                    int port;
                    if (!int.TryParse(args[1], out port))
                    {
                        Log.Logger.Error("Invalid port specified for the /port option:" + args[1]);
                        return;
                    }
                    Utility.PortHelper.RegisterPort(port);
                }
                if (args[0].ToLower().Equals("/hosts"))
                {
                    Utility.HostsHelper.RegisterAgentHost(false);
                }

                // Every argument run ends here, so an unrecognised first argument only produces
                // the startup log line.
                return;
            }
            else
            {
                bool runningMultipleInstances = false;

                // The out flag is true only when this call created the mutex, so despite its name
                // it marks the first instance. The Global\ prefix makes the name shared across
                // sessions.
                using (var mutex = new Mutex(true, @"Global\RenvozoTuringAgentMutex",
                    out runningMultipleInstances))
                {
                    if (runningMultipleInstances)
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        AgentForm = new AgentForm();
                        Application.Run(AgentForm);
                    }
                    else
                    {
                        var currentProcess = Process.GetCurrentProcess();
                        var runningProcesses =
                            Process.GetProcessesByName(currentProcess.ProcessName);

                        // Looks for processes with the same name and stops at the first one that
                        // is not this process.
                        foreach (var process in runningProcesses)
                        {
                            if (process.Id != currentProcess.Id)
                            {
                                //Aleady running, we bring the app to the front
                                SetForegroundWindow(process.MainWindowHandle);

                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
