/*
 * A tenths-based register text box that adds no behavior and passes its constructor argument to
 * its base class.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Falling Rate Alert Threshold 1
    /// </summary>
    public class GARFallingRateAlertThreshold1 : RegisterInTenthsTextBox
    {
        public GARFallingRateAlertThreshold1(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
