using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Time Interval 1 Low Glucose Alert Threshold
    /// </summary>
    public class GARTimeInterval1LowGlucoseAlertThreshold : RegisterTextBox
    {
        /// <summary>
        /// Plain text box for this register.
        /// </summary>
        public GARTimeInterval1LowGlucoseAlertThreshold(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
