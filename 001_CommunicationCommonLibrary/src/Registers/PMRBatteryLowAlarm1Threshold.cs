/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument to the base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryLowAlarm1Threshold : RegisterTextBox
    {
        public PMRBatteryLowAlarm1Threshold(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
