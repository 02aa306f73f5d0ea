using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Time Interval 1 High Glucose Alert Threshold
    /// </summary>
    public class GARTimeInterval1HighGlucoseAlertThreshold : RegisterTextBox
    {
        /// <summary>
        /// Plain text box for this register.
        /// </summary>
        public GARTimeInterval1HighGlucoseAlertThreshold(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
