/*
 * Adds nothing to RegisterInFloatTextBox beyond forwarding the constructor argument.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMSPPredictThreshC : RegisterInFloatTextBox
    {
        public PMRMSPPredictThreshC(object paramArg) : base(paramArg) { }
    }
}
