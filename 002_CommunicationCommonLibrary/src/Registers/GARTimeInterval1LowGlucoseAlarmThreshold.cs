using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Time Interval 1 Low Glucose Alarm Threshold
    /// </summary>
    public class GARTimeInterval1LowGlucoseAlarmThreshold : RegisterTextBox
    {
        /// <summary>
        /// Plain text box for this register.
        /// </summary>
        public GARTimeInterval1LowGlucoseAlarmThreshold(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
