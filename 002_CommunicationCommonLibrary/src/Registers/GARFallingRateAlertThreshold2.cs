/*
 * A tenths-based register text box that adds no behavior and passes its constructor argument to
 * its base class.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Falling rate Alert Threshold 2
    /// </summary>
    public class GARFallingRateAlertThreshold2 : RegisterInTenthsTextBox
    {
        public GARFallingRateAlertThreshold2(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
