/*
 * A combo-box register control that adds no behavior of its own and passes its constructor
 * argument to RegisterComboBox.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Alarm Flags
    /// </summary>
    public class GARAlarmFlags : RegisterComboBox
    {
        public GARAlarmFlags(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
