using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Time Interval 1 High Glucose Target
    /// </summary>
    public class GARTimeInterval1HighGlucoseTarget : RegisterTextBox
    {
        /// <summary>
        /// Plain text box for this register.
        /// </summary>
        public GARTimeInterval1HighGlucoseTarget(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
