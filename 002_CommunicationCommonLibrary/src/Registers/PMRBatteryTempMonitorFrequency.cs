/*
 * Plain RegisterTextBox register; all behaviour comes from the base class.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryTempMonitorFrequency : RegisterTextBox
    {
        public PMRBatteryTempMonitorFrequency(object paramArg) : base(paramArg) { }
    }
}
