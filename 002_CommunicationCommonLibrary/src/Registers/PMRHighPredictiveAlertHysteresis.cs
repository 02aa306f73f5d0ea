/*
 * Text-box register whose behavior is inherited entirely from RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRHighPredictiveAlertHysteresis : RegisterTextBox
    {
        public PMRHighPredictiveAlertHysteresis(object paramArg) : base(paramArg)
        {
        }
    }
}
