using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Renvozo.Turin.Agent.Properties;

namespace Renvozo.Turin.Agent.Utility
{
    /// <summary>
    /// Keeps the line "127.0.0.1 &lt;AgentHostName&gt;" in the hosts file named by the HostsFilePath
    /// setting, so the web page reaches the local web API by that host name.
    /// </summary>
    public static class HostsHelper
    {
        private const string LoopbackAddress = "127.0.0.1";

        private static string HostsFilePath
        {
            get { return ConfigurationManager.AppSettings["HostsFilePath"]; }
        }

        private static string AgentHostName
        {
            get { return ConfigurationManager.AppSettings["AgentHostName"]; }
        }

        /// <summary>
        /// True when a line of the hosts file maps the loopback address to the agent host name.
        /// Text after '#' is a comment.
        /// </summary>
        public static bool IsAgentHostRegistered()
        {
            if (!File.Exists(HostsFilePath))
            {
                return false;
            }

            foreach (string line in File.ReadAllLines(HostsFilePath))
            {
                string[] fields = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length > 1 && fields[0] == LoopbackAddress &&
                    fields.Skip(1).Any(f => string.Equals(f, AgentHostName, StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends the agent host line unless it is already there. A failure is logged, and shown
        /// to the user unless silent (the installer's /port run).
        /// </summary>
        public static void RegisterAgentHost(bool silent)
        {
            try
            {
                if (IsAgentHostRegistered())
                {
                    return;
                }
                File.AppendAllText(HostsFilePath, Environment.NewLine + LoopbackAddress + " " + AgentHostName + Environment.NewLine);
                Log.Logger.Info("Registered agent host " + AgentHostName + " in " + HostsFilePath);
            }
            catch (Exception ex)
            {
                Log.Logger.Error("RegisterAgentHost", ex);
                if (!silent)
                {
                    MessageBox.Show(TurinAgentRes.Message_CannotEditHosts, TurinAgentRes.Message_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Starts this program again with /hosts; on Windows elevated ("runas"), since only an
        /// administrator may edit the hosts file.
        /// </summary>
        public static void InvokeRegisterAgentHost()
        {
            bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            ProcessStartInfo startInfo = new ProcessStartInfo(Application.ExecutablePath, "/hosts");
            startInfo.UseShellExecute = windows;
            if (windows)
            {
                startInfo.Verb = "runas";
            }
            try
            {
                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                Log.Logger.Error("InvokeRegisterAgentHost", ex);
            }
        }
    }
}
