/*
 * Combo-box register that adds nothing beyond passing paramArg to RegisterComboBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRTransmitterBatteryAlertFlags : RegisterComboBox
    {
        public PMRTransmitterBatteryAlertFlags(object paramArg)
            : base(paramArg)
        {
        }
    }
}
