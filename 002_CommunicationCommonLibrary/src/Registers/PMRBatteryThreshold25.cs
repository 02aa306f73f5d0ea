/*
 * Text-box register; the constructor body is empty and paramArg goes to the base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold25 : RegisterTextBox
    {
        public PMRBatteryThreshold25(object paramArg) : base(paramArg)
        {
        }
    }
}
