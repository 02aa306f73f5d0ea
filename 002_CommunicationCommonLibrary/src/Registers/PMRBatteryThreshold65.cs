/*
 * Text-box register; RegisterTextBox supplies all behavior and this class adds none.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBatteryThreshold65 : RegisterTextBox
    {
        public PMRBatteryThreshold65(object paramArg) : base(paramArg)
        {
        }
    }
}
