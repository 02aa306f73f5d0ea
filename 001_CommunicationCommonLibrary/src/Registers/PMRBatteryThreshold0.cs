/*
 * Uses RegisterTextBox behaviour unchanged; the constructor just passes its argument to the base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold0 : RegisterTextBox
    {
        public PMRBatteryThreshold0(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
