using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Transmitter status alert flags; all behaviour comes from RegisterComboBox.
    /// </summary>
    public class PMRTransmitterStatusAlertFlags:RegisterComboBox
    {
        public PMRTransmitterStatusAlertFlags(Object paramArg)
            : base(paramArg)
        {
            //change nothing
        }
    }
}
