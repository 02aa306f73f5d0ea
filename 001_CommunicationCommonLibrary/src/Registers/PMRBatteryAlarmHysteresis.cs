/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument to the base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryAlarmHysteresis : RegisterTextBox
    {
        public PMRBatteryAlarmHysteresis(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
