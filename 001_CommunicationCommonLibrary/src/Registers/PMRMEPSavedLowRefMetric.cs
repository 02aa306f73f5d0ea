/*
 * Reads and writes its register as a 4-byte float through RegisterInFloatTextBox, unchanged.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRMEPSavedLowRefMetric:RegisterInFloatTextBox
    {
        public PMRMEPSavedLowRefMetric(Object paramArg)
            : base(paramArg)
        {
            //change nothing
        }
    }
}
