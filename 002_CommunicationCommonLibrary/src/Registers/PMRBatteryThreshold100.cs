/*
 * Text-box register that forwards paramArg and otherwise inherits everything from RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold100 : RegisterTextBox
    {
        public PMRBatteryThreshold100(object paramArg) : base(paramArg)
        {
        }
    }
}
