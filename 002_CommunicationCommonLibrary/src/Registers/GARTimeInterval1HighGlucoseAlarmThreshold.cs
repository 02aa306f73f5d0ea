using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Time Interval 1 High Glucose Alarm Threshold
    /// </summary>
    public class GARTimeInterval1HighGlucoseAlarmThreshold : RegisterTextBox
    {
        /// <summary>
        /// Plain text box for this register.
        /// </summary>
        public GARTimeInterval1HighGlucoseAlarmThreshold(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
