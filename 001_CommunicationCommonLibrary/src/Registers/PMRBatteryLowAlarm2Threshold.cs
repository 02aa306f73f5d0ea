/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument to the base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryLowAlarm2Threshold : RegisterTextBox
    {
        public PMRBatteryLowAlarm2Threshold(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
