/*
 * Text-box register that adds nothing beyond passing paramArg to RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryAlarmHysteresis : RegisterTextBox
    {
        public PMRBatteryAlarmHysteresis(object paramArg) : base(paramArg)
        {
        }
    }
}
