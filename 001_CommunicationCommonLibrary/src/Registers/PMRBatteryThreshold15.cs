/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument to the base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold15 : RegisterTextBox
    {
        public PMRBatteryThreshold15(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
