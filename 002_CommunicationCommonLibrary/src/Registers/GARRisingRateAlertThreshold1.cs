/*
 * A tenths-based register text box that adds no behavior and passes its constructor argument to
 * its base class.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Rising Rate Alert Threshold 1
    /// </summary>
    public class GARRisingRateAlertThreshold1 : RegisterInTenthsTextBox
    {
        public GARRisingRateAlertThreshold1(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
