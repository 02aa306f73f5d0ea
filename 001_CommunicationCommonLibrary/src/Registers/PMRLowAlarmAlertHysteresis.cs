/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument to the base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRLowAlarmAlertHysteresis : RegisterTextBox
    {
        public PMRLowAlarmAlertHysteresis(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
