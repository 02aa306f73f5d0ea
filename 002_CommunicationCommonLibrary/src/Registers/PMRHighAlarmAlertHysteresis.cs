/*
 * Text-box register that only forwards paramArg to RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRHighAlarmAlertHysteresis : RegisterTextBox
    {
        public PMRHighAlarmAlertHysteresis(object paramArg) : base(paramArg)
        {
        }
    }
}
