/*
 * Reads and writes its register as a 4-byte float through RegisterInFloatTextBox, unchanged.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRMEPSavedSpike:RegisterInFloatTextBox
    {
        public PMRMEPSavedSpike(Object paramArg)
            : base(paramArg)
        {
            //change nothing
        }
    }
}
