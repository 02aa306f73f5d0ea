/*
 * Float text-box register that only forwards paramArg to RegisterInFloatTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMEPSavedDriftMetric : RegisterInFloatTextBox
    {
        public PMRMEPSavedDriftMetric(object paramArg) : base(paramArg)
        {
        }
    }
}
