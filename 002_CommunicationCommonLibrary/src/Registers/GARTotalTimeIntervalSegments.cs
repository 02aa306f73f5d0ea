/*
 * A numeric up-down register control whose constructor limits the value to the range 1 through 8,
 * inclusive.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// NumericUpDown
    /// </summary>
    public class GARTotalTimeIntervalSegments : RegisterNumericUpDown
    {
        public GARTotalTimeIntervalSegments(Object paramArg)
            : base(paramArg)
        {
            Minimum = 1;
            Maximum = 8;
        }
    }
}
