using System;
using CommunicationCommonLibrary.Util;


namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Daily calibration phase expiration period, edited as a two-byte unsigned number.
    /// </summary>
    public class PMRDailyCalibrationPhaseExpirationPeriod : RegisterNumericUpDown
    {
        public PMRDailyCalibrationPhaseExpirationPeriod(Object paramArg)
            : base(paramArg)
        {
            Maximum = 65535;//upper limit of the 2 byte NV memory value
        }
    }
}
