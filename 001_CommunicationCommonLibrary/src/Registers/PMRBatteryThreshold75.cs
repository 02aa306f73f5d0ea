/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only forwards its argument.
 */
using System;


namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold75 : RegisterTextBox
    {
        public PMRBatteryThreshold75(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
