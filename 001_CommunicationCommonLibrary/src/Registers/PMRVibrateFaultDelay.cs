using System;

using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Vibrate fault delay register; all behaviour comes from the RegisterTextBox base.
    /// </summary>
    public class PMRVibrateFaultDelay : RegisterTextBox
    {
        public PMRVibrateFaultDelay(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
