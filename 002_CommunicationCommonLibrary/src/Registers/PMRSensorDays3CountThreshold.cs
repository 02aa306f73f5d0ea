/*
 * Text-box register that overrides nothing from the RegisterTextBox base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorDays3CountThreshold : RegisterTextBox
    {
        public PMRSensorDays3CountThreshold(object paramArg) : base(paramArg)
        {
        }
    }
}
