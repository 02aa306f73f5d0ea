/*
 * Text-box register; the constructor only forwards paramArg to the base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorDays2CountThreshold : RegisterTextBox
    {
        public PMRSensorDays2CountThreshold(object paramArg) : base(paramArg)
        {
        }
    }
}
