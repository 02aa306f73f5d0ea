using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Sensor replacement status alarm and alert flags, handled entirely by RegisterComboBox.
    /// </summary>
    public class PMRSensorReplacementStatusAlarmAlertFlags:RegisterComboBox
    {
        public PMRSensorReplacementStatusAlarmAlertFlags(Object paramArg)
            : base(paramArg)
        {
            //change nothing
        }
    }
}
