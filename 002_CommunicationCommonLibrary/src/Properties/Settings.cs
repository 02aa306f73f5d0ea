using System.Configuration;

namespace CommunicationCommonLibrary.Properties
{
    /// <summary>
    /// Application settings of the library (the form SettingsSingleFileGenerator writes).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// 1 turns on the debug logs of CommLibraryLogger.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("0")]
        public int DebugLevel
        {
            get { return (int)this["DebugLevel"]; }
        }
    }
}
