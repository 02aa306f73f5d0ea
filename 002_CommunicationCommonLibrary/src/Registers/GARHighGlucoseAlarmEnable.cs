using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// High Glucose Alarm Enable
    /// </summary>
    public class GARHighGlucoseAlarmEnable : RegisterComboBox
    {
        /// <summary>
        /// Combo box for the high glucose alarm enable register.
        /// </summary>
        public GARHighGlucoseAlarmEnable(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
