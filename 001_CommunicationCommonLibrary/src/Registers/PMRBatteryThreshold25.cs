/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument to the base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold25 : RegisterTextBox
    {
        public PMRBatteryThreshold25(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
