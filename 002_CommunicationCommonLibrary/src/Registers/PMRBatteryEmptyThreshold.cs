/*
 * Text-box register with no members of its own beyond the constructor.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryEmptyThreshold : RegisterTextBox
    {
        public PMRBatteryEmptyThreshold(object paramArg) : base(paramArg)
        {
        }
    }
}
