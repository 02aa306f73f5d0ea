using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Initialization phase expiration period, edited as a two-byte unsigned number in the control.
    /// </summary>
    public class PMRInitializationPhaseExpirationPeriod:RegisterNumericUpDown
    {
        public PMRInitializationPhaseExpirationPeriod(Object paramArg)
            : base(paramArg)
        {
            Maximum = 65535;//upper limit of the 2 byte NV memory value
        }
    }
}
