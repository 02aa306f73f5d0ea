/*
 * Combo-box register that only hands paramArg to its RegisterComboBox base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBLEDisconnectAlarm : RegisterComboBox
    {
        public PMRBLEDisconnectAlarm(object paramArg)
            : base(paramArg)
        {
        }
    }
}
