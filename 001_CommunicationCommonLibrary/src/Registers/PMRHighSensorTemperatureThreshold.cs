/*
 * Uses RegisterTextBox behaviour unchanged; the constructor only passes its argument on to the
 * base.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRHighSensorTemperatureThreshold : RegisterTextBox
    {
        public PMRHighSensorTemperatureThreshold(Object paramArg)
            : base(paramArg)
        {

        }
    }
}
