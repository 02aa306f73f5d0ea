using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Connection.Transmitter;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Cali
    /// the cali.
    /// </summary>
    public class PSRMostRecentCalibrationDate : RegisterDateTime
    {
        /// <summary>
        /// Initializes a new instance of the PSRMostRecentCalibrationDate class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRMostRecentCalibrationDate(object paramArg) : base(paramArg)
        {
        }
    }
}
