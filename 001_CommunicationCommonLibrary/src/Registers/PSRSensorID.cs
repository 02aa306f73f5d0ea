using System.Windows.Forms;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// sensorid
    /// </summary>
    public class PSRSensorID : RegisterSensorIDTextBox
    {
        /// <summary>
        /// Initializes a new instance of the PSRSensorID class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRSensorID(object paramArg) : base(paramArg)
        { }
    }
}
