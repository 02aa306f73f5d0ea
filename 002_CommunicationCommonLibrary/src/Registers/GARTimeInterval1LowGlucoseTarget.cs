using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Time Interval 1 Low Glucose Target
    /// </summary>
    public class GARTimeInterval1LowGlucoseTarget : RegisterTextBox
    {
        /// <summary>
        /// Plain text box for this register.
        /// </summary>
        public GARTimeInterval1LowGlucoseTarget(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
