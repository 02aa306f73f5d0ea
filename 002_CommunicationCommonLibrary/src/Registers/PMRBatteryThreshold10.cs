/*
 * Text-box register; nothing is overridden, so RegisterTextBox handles every operation.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold10 : RegisterTextBox
    {
        public PMRBatteryThreshold10(object paramArg) : base(paramArg)
        {
        }
    }
}
