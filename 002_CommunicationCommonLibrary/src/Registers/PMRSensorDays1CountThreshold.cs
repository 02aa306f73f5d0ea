/*
 * Text-box register with no members beyond its empty constructor.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorDays1CountThreshold : RegisterTextBox
    {
        public PMRSensorDays1CountThreshold(object paramArg) : base(paramArg)
        {
        }
    }
}
