using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Sensor life full register; all behaviour comes from the RegisterTextBox base.
    /// </summary>
    public class PMRSensorLifeFull : RegisterTextBox
    {
        public PMRSensorLifeFull(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
