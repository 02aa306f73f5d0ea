/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument on to the
 * base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRHighPredictiveAlertHysteresis : RegisterTextBox
    {
        public PMRHighPredictiveAlertHysteresis(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
