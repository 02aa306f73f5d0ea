/*
 * Text-box register with an empty constructor and no other members.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRLowAlarmAlertHysteresis:RegisterTextBox
    {
        public PMRLowAlarmAlertHysteresis(object paramArg) : base(paramArg)
        {
        }
    }
}
