/*
 * Text-box register with an empty constructor and no other members.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold85 : RegisterTextBox
    {
        public PMRBatteryThreshold85(object paramArg) : base(paramArg)
        {
        }
    }
}
