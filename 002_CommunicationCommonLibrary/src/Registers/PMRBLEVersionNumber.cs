/*
 * A text-box register that only passes paramArg on to RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRBLEVersionNumber : RegisterTextBox
    {
        public PMRBLEVersionNumber(object paramArg) : base(paramArg) { }
    }
}
