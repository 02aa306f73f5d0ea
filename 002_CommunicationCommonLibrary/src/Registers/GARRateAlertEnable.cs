using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// GAR Rate Alarats Enable ComboBox
    /// </summary>
    public class GARRateAlertEnable : RegisterComboBox
    {
        /// <summary>
        /// Combo box for the rate alert enable register.
        /// </summary>
        public GARRateAlertEnable(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
