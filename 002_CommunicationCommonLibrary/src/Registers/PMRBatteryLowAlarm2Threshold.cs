/*
 * Text-box register; all reading, writing and display are inherited from RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryLowAlarm2Threshold : RegisterTextBox
    {
        public PMRBatteryLowAlarm2Threshold(object paramArg) : base(paramArg)
        {
        }
    }
}
