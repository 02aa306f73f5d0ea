using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// High Glucose Alarm Repeat Interval Night Time
    /// </summary>
    public class GARHighGlucoseAlarmRepeatIntervalNightTime : RegisterNumericUpDown
    {
        /// <summary>
        /// Night repeat interval is limited to 2 through 120.
        /// </summary>
        public GARHighGlucoseAlarmRepeatIntervalNightTime(Object paramArg)
            : base(paramArg)
        {
            Minimum = 2;
            Maximum = 120;
        }
    }
}
