/*
 * A numeric up-down register control whose constructor limits the value to the range 5 through 60,
 * inclusive.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// NumericUpDown
    /// </summary>
    public class GARPredictiveRisingRateAlertTimeInterval1 : RegisterNumericUpDown
    {
        public GARPredictiveRisingRateAlertTimeInterval1(Object paramArg)
            : base(paramArg)
        {
            Minimum = 5;
            Maximum = 60;
        }
    }
}
