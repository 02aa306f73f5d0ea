using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Transmitter battery alert flags; all behaviour comes from RegisterComboBox.
    /// </summary>
    public class PMRTransmitterBatteryAlertFlags:RegisterComboBox
    {
        public PMRTransmitterBatteryAlertFlags(Object paramArg)
            : base(paramArg)
        {
            //change nothing
        }
    }
}
