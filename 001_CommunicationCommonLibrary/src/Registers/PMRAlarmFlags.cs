/*
 * Combo-box register control that keeps all RegisterComboBox behaviour; the constructor only
 * forwards its argument.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRAlarmFlags:RegisterComboBox
    {
        public PMRAlarmFlags(Object paramArg)
            : base(paramArg)
        {
            //change nothing
        }
    }
}
