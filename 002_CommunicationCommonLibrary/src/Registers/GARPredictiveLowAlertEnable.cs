using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Predictive Low Alert Enable
    /// </summary>
    public class GARPredictiveLowAlertEnable : RegisterComboBox
    {
        /// <summary>
        /// Combo box for the predictive low alert enable register.
        /// </summary>
        public GARPredictiveLowAlertEnable(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
