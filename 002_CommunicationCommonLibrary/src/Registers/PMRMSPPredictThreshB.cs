/*
 * A float text-box register that only forwards paramArg to its base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMSPPredictThreshB : RegisterInFloatTextBox
    {
        public PMRMSPPredictThreshB(object paramArg) : base(paramArg) { }
    }
}
