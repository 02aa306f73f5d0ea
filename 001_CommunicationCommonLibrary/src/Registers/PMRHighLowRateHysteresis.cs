/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument to the base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRHighLowRateHysteresis : RegisterTextBox
    {
        public PMRHighLowRateHysteresis(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
