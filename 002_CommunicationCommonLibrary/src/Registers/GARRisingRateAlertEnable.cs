using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Rising Rate Alert Enable
    /// </summary>
    public class GARRisingRateAlertEnable : RegisterComboBox
    {
        /// <summary>
        /// Combo box for the rising rate alert enable register.
        /// </summary>
        public GARRisingRateAlertEnable(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
