/*
 * Text-box register with all behavior inherited from RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorLifeFull : RegisterTextBox
    {
        public PMRSensorLifeFull(object paramArg) : base(paramArg)
        {
        }
    }
}
