/*
 * A numeric up-down register control whose constructor limits the value to the range 2 through
 * 120, inclusive.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Low Glucose Alarm Repeat Interval
    /// </summary>
    public class GARLowGlucoseAlarmRepeatInterval : RegisterNumericUpDown
    {
        public GARLowGlucoseAlarmRepeatInterval(Object paramArg)
            : base(paramArg)
        {
            Minimum = 2;
            Maximum = 120;
        }
    }
}
