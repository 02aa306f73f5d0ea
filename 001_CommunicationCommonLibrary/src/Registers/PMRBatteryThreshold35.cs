/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument to the base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold35 : RegisterTextBox
    {
        public PMRBatteryThreshold35(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
