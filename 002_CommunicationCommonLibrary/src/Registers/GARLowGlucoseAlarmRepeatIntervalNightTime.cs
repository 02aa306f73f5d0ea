using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Low Glucose Alarm Repeat Interval Night Time
    /// </summary>
    public class GARLowGlucoseAlarmRepeatIntervalNightTime : RegisterNumericUpDown
    {
        /// <summary>
        /// Night repeat interval is limited to 2 through 120.
        /// </summary>
        public GARLowGlucoseAlarmRepeatIntervalNightTime(Object paramArg)
            : base(paramArg)
        {
            Minimum = 2;
            Maximum = 120;
        }
    }
}
