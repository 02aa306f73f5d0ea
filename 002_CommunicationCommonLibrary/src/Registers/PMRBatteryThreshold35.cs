/*
 * Text-box register using RegisterTextBox unchanged apart from its own type name.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold35 : RegisterTextBox
    {
        public PMRBatteryThreshold35(object paramArg) : base(paramArg)
        {
        }
    }
}
