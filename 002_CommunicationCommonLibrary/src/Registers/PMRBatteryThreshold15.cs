/*
 * Text-box register adding no fields or overrides to RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold15 : RegisterTextBox
    {
        public PMRBatteryThreshold15(object paramArg) : base(paramArg)
        {
        }
    }
}
