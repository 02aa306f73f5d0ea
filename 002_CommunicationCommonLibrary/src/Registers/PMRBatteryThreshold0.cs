/*
 * Text-box register with behavior taken wholly from the RegisterTextBox base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold0 : RegisterTextBox
    {
        public PMRBatteryThreshold0(object paramArg) : base(paramArg)
        {
        }
    }
}
