/*
 * Combo box register control that only forwards its constructor argument to RegisterComboBox.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRTxEOLAlarm : RegisterComboBox
    {        
        public PTRTxEOLAlarm(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
