/*
 * A date-time register control that adds nothing to RegisterDateTime. Its constructor passes its
 * argument straight to the base.
 */
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Connection.Transmitter;
using System.Windows.Forms;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Start date.
    /// </summary>
    public class PSRStartDateCurrentCalibrationPhase : RegisterDateTime { 

    public PSRStartDateCurrentCalibrationPhase(object paramArg) : base(paramArg)
    { }
}
}
