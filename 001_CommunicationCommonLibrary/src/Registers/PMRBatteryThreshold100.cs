/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument to the base.
 */
using System;
using CommunicationCommonLibrary.Util;


namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold100 : RegisterTextBox
    {
        public PMRBatteryThreshold100(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
