/*
 * Text-box register relying on RegisterTextBox for every operation it supports.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold95 : RegisterTextBox
    {
        public PMRBatteryThreshold95(object paramArg) : base(paramArg)
        {
        }
    }
}
