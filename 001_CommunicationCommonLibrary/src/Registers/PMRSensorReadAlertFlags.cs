using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Sensor read alert flags, handled entirely by the RegisterComboBox base.
    /// </summary>
    public class PMRSensorReadAlertFlags:RegisterComboBox
    {
        public PMRSensorReadAlertFlags(Object paramArg)
            : base(paramArg)
        {
            //change nothing
        }
    }
}
