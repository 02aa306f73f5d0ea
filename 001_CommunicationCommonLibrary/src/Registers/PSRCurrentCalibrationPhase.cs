using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Connection.Transmitter;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Currnt calibration.
    /// </summary>
    public class PSRCurrentCalibrationPhase : RegisterComboBox
    {
        /// <summary>
        /// Initializes a new instance of the PSRCurrentCalibrationPhase class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRCurrentCalibrationPhase(object paramArg) : base(paramArg)
        { }
    }
}
