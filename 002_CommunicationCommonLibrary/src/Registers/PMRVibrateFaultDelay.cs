/*
 * Text-box register that only forwards paramArg to RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRVibrateFaultDelay : RegisterTextBox
    {
        public PMRVibrateFaultDelay(object paramArg) : base(paramArg)
        {
        }
    }
}
