using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Falling Rate Alert Enable
    /// </summary>
    public class GARFallingRateAlertEnable : RegisterComboBox
    {
        /// <summary>
        /// Combo box for the falling rate alert enable register.
        /// </summary>
        public GARFallingRateAlertEnable(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
