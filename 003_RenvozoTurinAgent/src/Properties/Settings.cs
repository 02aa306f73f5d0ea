using System.Configuration;

namespace Renvozo.Turin.Agent.Properties
{
    /// <summary>
    /// Application settings (applicationSettings section of the .config).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Folder of the DMSLogger debug and error logs.</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("DebugErrorLogs")]
        public string DebugErrorLogPath
        {
            get { return (string)this["DebugErrorLogPath"]; }
        }

        /// <summary>1 = debug log, 2 = simple log.</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("2")]
        public int DebugLevel
        {
            get { return (int)this["DebugLevel"]; }
        }
    }
}
