/*
 * Adds nothing to RegisterTextBox beyond forwarding the constructor argument.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryTempMonitorWarning : RegisterTextBox
    {
        public PMRBatteryTempMonitorWarning(object paramArg) : base(paramArg) { }
    }
}
