/*
 * A text-box register that only forwards paramArg to RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRTxExpiryDaysRemaining : RegisterTextBox
    {
        public PMRTxExpiryDaysRemaining(object paramArg) : base(paramArg) { }
    }
}
