/*
 * Text-box register that forwards paramArg and inherits everything else.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRLowPredictiveAlertHysteresis : RegisterTextBox
    {
        public PMRLowPredictiveAlertHysteresis(object paramArg) : base(paramArg)
        {
        }
    }
}
