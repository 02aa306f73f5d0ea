/*
 * Text-box register whose behavior comes entirely from RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorDays0CountThreshold : RegisterTextBox
    {
        public PMRSensorDays0CountThreshold(object paramArg) : base(paramArg)
        {
        }
    }
}
