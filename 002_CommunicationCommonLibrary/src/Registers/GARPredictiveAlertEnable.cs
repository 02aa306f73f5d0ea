using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Predictive Alert Enable Combobox
    /// </summary>
    public class GARPredictiveAlertEnable : RegisterComboBox
    {
        /// <summary>
        /// Combo box for the predictive alert enable register.
        /// </summary>
        public GARPredictiveAlertEnable(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
