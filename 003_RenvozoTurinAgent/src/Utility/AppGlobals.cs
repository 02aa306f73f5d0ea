/*
 * Holds process-wide static state and a few helper checks shared across the agent. isVeniceSensor
 * and isOTWTransmitter query the connected transmitter through QuickCommands, and
 * CheckInternetConnectivity asks WinINet whether the machine reports a connection.
 */
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Renvozo.Turin.Agent.Utility
{
    class AppGlobals
    {
        public static AgentForm agentFormPtr;

        /// <summary>
        /// Read from settings when the class is first used; DMSLogger builds every log file path
        /// from it.
        /// </summary>
        public static string sDebugErrorLogPath = Properties.Settings.Default.DebugErrorLogPath;
        public static ushort AlgorithmFormatVersion = 0;

        public static int FWVERSION = 0;
        public static string MEMORYMAPVERSION = "";

        public static bool internetConn = false;
        public static bool txConnected = false;

        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        // Function to check if the sensor is Venice or Hawaii
        public static bool isVeniceSensor()
        {
            // The version string is parsed with the en-US culture. For example, "6.1" gives 6.1
            // and returns true, while "5.9" returns false. An unparsable string leaves the value
            // at 0 and also returns false.
            string strComVersion = QuickCommands.GetCommunicationProtocolVersion();
            float fComVersion = 0.0f;
            float.TryParse(strComVersion, NumberStyles.Float, CultureInfo.CreateSpecificCulture("en-US"), out fComVersion);
            return (fComVersion >= 6);
        }

        // Function to check if the transmitter is a OTW transmitter
        public static int isOTWTransmitter()
        {
            int isOTWTrans = 0;

            // The read is bracketed by turning production mode on and back off. The result is 1
            // when the two-byte register is non-zero, and -1 when it is zero or the command does
            // not return OK, so 0 does not come back on these paths.
            QuickCommands.SetProductionModeEnabled(true);

            var response1 = QuickCommands.ReadFlashRegisterMemory("0104", 2, (CommandTimeout)4000);

            if (response1 != ResponseStatus.OK)
                isOTWTrans = -1;
            else
            {
                // The register value is decoded from the message stored on the transmitter port,
                // not from response1, which only carries the status.
                ReadTwoByteSerialFlashRegisterResponse tmpResponseData = new ReadTwoByteSerialFlashRegisterResponse(new TCPMessage(CommunicationCommonLibrary.Connection.Transmitter.Port.tcpMessage));

                if (tmpResponseData.RegValue == 0)
                    isOTWTrans = -1;
                else
                    isOTWTrans = 1;
            }

            QuickCommands.SetProductionModeEnabled(false);

            return isOTWTrans;
        }

        public static bool CheckInternetConnectivity()
        {
            int desc;
            return InternetGetConnectedState(out desc, 0);
        }
    }
}
