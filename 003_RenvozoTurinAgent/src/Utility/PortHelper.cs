using System.Configuration;
using System.Windows.Forms;

namespace Renvozo.Turin.Agent.Utility
{
    /// <summary>
    /// The installer's /port N: stores N as DefaultPort, the port of the local web API, in the
    /// executable's .config file.
    /// </summary>
    public static class PortHelper
    {
        public static void RegisterPort(int port)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
            config.AppSettings.Settings["DefaultPort"].Value = port.ToString();
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            Log.Logger.Info("Registered local web API port " + port);
        }
    }
}
