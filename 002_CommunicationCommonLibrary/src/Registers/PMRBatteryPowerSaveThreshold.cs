/*
 * Text-box register that relies entirely on RegisterTextBox for its behavior.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryPowerSaveThreshold : RegisterTextBox
    {
        public PMRBatteryPowerSaveThreshold(object paramArg) : base(paramArg)
        {
        }
    }
}
