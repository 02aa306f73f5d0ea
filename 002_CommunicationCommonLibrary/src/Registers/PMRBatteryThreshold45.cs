/*
 * Text-box register whose only code is a constructor forwarding paramArg.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold45 : RegisterTextBox
    {
        public PMRBatteryThreshold45(object paramArg) : base(paramArg)
        {
        }
    }
}
