/*
 * Text-box register that overrides nothing and relies on RegisterTextBox throughout.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRHighSensorTemperatureThreshold : RegisterTextBox
    {
        public PMRHighSensorTemperatureThreshold(object paramArg) : base(paramArg)
        {
        }
    }
}
