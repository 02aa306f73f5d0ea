using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Predictive High Alert Enable
    /// </summary>
    public class GARPredictiveHighAlertEnable : RegisterComboBox
    {
        /// <summary>
        /// Combo box for the predictive high alert enable register.
        /// </summary>
        public GARPredictiveHighAlertEnable(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
