/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument to the base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryPowerSaveThreshold : RegisterTextBox
    {
        public PMRBatteryPowerSaveThreshold(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
