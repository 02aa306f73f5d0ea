/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument to the base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold10 : RegisterTextBox
    {
        public PMRBatteryThreshold10(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
