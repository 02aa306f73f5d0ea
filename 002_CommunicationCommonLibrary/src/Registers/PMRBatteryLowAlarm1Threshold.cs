/*
 * Text-box register; its constructor only forwards paramArg to RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryLowAlarm1Threshold : RegisterTextBox
    {
        public PMRBatteryLowAlarm1Threshold(object paramArg) : base(paramArg)
        {
        }
    }
}
