/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument to the base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold45 : RegisterTextBox
    {
        public PMRBatteryThreshold45(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
