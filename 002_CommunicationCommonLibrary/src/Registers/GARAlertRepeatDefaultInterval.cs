/*
 * A numeric up-down register control whose constructor limits the value to the range 2 through
 * 120.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Alert Repeat Default Interval
    /// </summary>
    public class GARAlertRepeatDefaultInterval : RegisterNumericUpDown
    {
        public GARAlertRepeatDefaultInterval(Object paramArg)
            : base(paramArg)
        {
            Minimum = 2;
            Maximum = 120;
        }
    }
}
