/*
 * Reads and writes its register as a 4-byte float through RegisterInFloatTextBox, with nothing
 * changed.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRMEPSavedRefChannelMetric:RegisterInFloatTextBox
    {
        public PMRMEPSavedRefChannelMetric(Object paramArg)
            : base(paramArg)
        {
            //change nothing
        }
    }
}
