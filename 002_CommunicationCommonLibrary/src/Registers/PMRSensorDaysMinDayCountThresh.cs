/*
 * Text-box register relying wholly on RegisterTextBox for reading and writing.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorDaysMinDayCountThresh : RegisterTextBox
    {
        public PMRSensorDaysMinDayCountThresh(object paramArg) : base(paramArg)
        {
        }
    }
}
