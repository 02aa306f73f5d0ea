/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument to the base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold55 : RegisterTextBox
    {
        public PMRBatteryThreshold55(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
