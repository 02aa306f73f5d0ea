using System.Text;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace Renvozo.Turin.Agent
{
    /// <summary>
    /// Holds the log4net logger named "File", which is configured on first use.
    /// </summary>
    public class Log
    {
        private static ILog _logger;

        public static ILog Logger
        {
            get
            {
                // The first call to Logger reads the log4net settings from the application config,
                // so later reads of the property do no configuration.
                if (_logger == null)
                {
                    XmlConfigurator.Configure();
                    _logger = LogManager.GetLogger("File");
                }
                return _logger;
            }
        }

        /// <summary>
        /// Converts an array of bytes into a string representation of its contents, 
        /// in hex format, for the sake of printing it in debug logs.
        /// </summary>
        /// <param name="data">The array to pring into the log</param>
        /// <returns>The string representation</returns>
        public static string DebugArrayToString(byte[] data)
        {
            // Example: {0x0A, 0xFF} gives "0A FF " with a trailing space, an empty array gives "",
            // and null gives "null".
            var s = new StringBuilder();
            if (data == null)
                s.Append("null");
            else
                foreach (var b in data)
                    s.Append(b.ToString("X2") + " ");

            return s.ToString();
        }
    }
}
