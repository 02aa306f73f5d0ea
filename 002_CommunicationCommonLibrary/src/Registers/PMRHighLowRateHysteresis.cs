/*
 * Text-box register with no members beyond a constructor passing paramArg.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRHighLowRateHysteresis : RegisterTextBox
    {
        public PMRHighLowRateHysteresis(object paramArg) : base(paramArg)
        {
        }
    }
}
