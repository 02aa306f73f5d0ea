using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Util;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Sensor insertion.
    /// </summary>
    public class PSRSensorInsertionDate : RegisterDateTime
    {
        /// <summary>
        /// Initializes a new instance of the PSRSensorInsertionDate class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRSensorInsertionDate(object paramArg) : base(paramArg)
        {
        }
    }
}
