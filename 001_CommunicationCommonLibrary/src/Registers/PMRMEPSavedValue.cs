/*
 * Reads and writes its register as a 4-byte float through RegisterInFloatTextBox, unchanged.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class PMRMEPSavedValue:RegisterInFloatTextBox
    {
        public PMRMEPSavedValue(Object paramArg)
            : base(paramArg)
        {
            //change nothing
        }
    }
}
