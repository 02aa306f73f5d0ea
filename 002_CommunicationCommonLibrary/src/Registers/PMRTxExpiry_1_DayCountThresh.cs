/*
 * A RegisterTextBox register with no overrides, built from paramArg alone.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRTxExpiry_1_DayCountThresh : RegisterTextBox
    {
        public PMRTxExpiry_1_DayCountThresh(object paramArg) : base(paramArg) { }
    }
}
