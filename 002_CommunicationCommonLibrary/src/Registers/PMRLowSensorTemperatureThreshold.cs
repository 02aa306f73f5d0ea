/*
 * Text-box register adding no fields or overrides to the RegisterTextBox base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRLowSensorTemperatureThreshold : RegisterTextBox
    {
        public PMRLowSensorTemperatureThreshold(object paramArg) : base(paramArg)
        {
        }
    }
}
