/*
 * Float text-box register relying wholly on the RegisterInFloatTextBox base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMSPPredictThreshA : RegisterInFloatTextBox
    {
        public PMRMSPPredictThreshA(object paramArg) : base(paramArg)
        {
        }
    }
}
