/*
 * Text-box register inheriting all read, write and display logic from RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold55 : RegisterTextBox
    {
        public PMRBatteryThreshold55(object paramArg) : base(paramArg)
        {
        }
    }
}
