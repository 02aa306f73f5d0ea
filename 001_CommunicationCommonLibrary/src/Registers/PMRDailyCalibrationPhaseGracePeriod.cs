using System;
using CommunicationCommonLibrary.Util;


namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Daily calibration phase grace period, edited as a two-byte unsigned number.
    /// </summary>
    public class PMRDailyCalibrationPhaseGracePeriod:RegisterNumericUpDown
    {
        public PMRDailyCalibrationPhaseGracePeriod(Object paramArg)
            : base(paramArg)
        {
            Maximum = 65535;//upper limit of the 2 byte NV memory value
        }
    }
}
