/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument on to the
 * base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRLowSensorTemperatureThreshold : RegisterTextBox
    {
        public PMRLowSensorTemperatureThreshold(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
