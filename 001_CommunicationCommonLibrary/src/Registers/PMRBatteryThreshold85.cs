/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only forwards its argument.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold85 : RegisterTextBox
    {
        public PMRBatteryThreshold85(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
