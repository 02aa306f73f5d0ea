/*
 * Text-box register that passes paramArg to RegisterTextBox and overrides nothing.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold75 : RegisterTextBox
    {
        public PMRBatteryThreshold75(object paramArg) : base(paramArg)
        {
        }
    }
}
