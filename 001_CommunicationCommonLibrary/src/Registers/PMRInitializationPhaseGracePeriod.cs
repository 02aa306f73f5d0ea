using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Initialization phase grace period, edited as a two-byte unsigned number.
    /// </summary>
    public class PMRInitializationPhaseGracePeriod:RegisterNumericUpDown
    {
        public PMRInitializationPhaseGracePeriod(Object paramArg) : base(paramArg)
        {
            Maximum = 65535;//upper limit of the 2 byte NV memory value
        }
    }
}
