/*
 * Text-box register; its empty constructor only hands paramArg to the base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRHighTransmitterTemperatureThreshold : RegisterTextBox
    {
        public PMRHighTransmitterTemperatureThreshold(object paramArg) : base(paramArg)
        {
        }
    }
}
