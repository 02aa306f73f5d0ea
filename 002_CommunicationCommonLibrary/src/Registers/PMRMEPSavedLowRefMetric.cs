/*
 * Float text-box register with no members beyond its constructor.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMEPSavedLowRefMetric : RegisterInFloatTextBox
    {
        public PMRMEPSavedLowRefMetric(object paramArg) : base(paramArg)
        {
        }
    }
}
