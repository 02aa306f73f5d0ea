using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Sensor hardware status alarm and alert flags, handled entirely by RegisterComboBox.
    /// </summary>
    public class PMRSensorHardwareStatusAlarmAlertFlags:RegisterComboBox
    {
        public PMRSensorHardwareStatusAlarmAlertFlags(Object paramArg)
            : base(paramArg)
        {
            //change nothing
        }
    }
}
