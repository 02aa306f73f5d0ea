/*
 * Text-box register whose empty constructor only passes paramArg to the base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryShutDownThreshold : RegisterTextBox
    {
        public PMRBatteryShutDownThreshold(object paramArg) : base(paramArg)
        {

        }
    }
}
