/*
 * Uses RegisterTextBox behaviour unchanged; the constructor just forwards its argument to the
 * base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold95:RegisterTextBox
    {
        public PMRBatteryThreshold95(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
