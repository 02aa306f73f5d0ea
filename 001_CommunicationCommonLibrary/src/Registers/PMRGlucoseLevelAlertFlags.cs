/*
 * Combo-box register control that keeps RegisterComboBox behaviour; the constructor only forwards
 * its argument.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRGlucoseLevelAlertFlags:RegisterComboBox
    {
        public PMRGlucoseLevelAlertFlags(Object paramArg)
            : base(paramArg)
        {
            //change nothing
        }
    }
}
