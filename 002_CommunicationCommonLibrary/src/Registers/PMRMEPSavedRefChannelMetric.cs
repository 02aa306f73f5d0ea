/*
 * Float text-box register whose behavior comes entirely from RegisterInFloatTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMEPSavedRefChannelMetric : RegisterInFloatTextBox
    {
        public PMRMEPSavedRefChannelMetric(object paramArg) : base(paramArg)
        {

        }
    }
}
