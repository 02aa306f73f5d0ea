/*
 * A tenths-based register text box that adds no behavior and passes its constructor argument to
 * its base class.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Rising Rate Alert Threshold 2
    /// </summary>
    public class GARRisingRateAlertThreshold2 : RegisterInTenthsTextBox
    {
        public GARRisingRateAlertThreshold2(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
