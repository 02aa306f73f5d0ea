/*
 * Text-box register that only forwards paramArg to RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRPostFailureOverride : RegisterTextBox
    {
        public PMRPostFailureOverride(object paramArg) : base(paramArg)
        {
        }
    }
}
