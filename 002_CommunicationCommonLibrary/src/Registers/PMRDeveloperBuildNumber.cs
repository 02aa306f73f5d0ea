/*
 * A text-box register that only forwards paramArg to RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRDeveloperBuildNumber : RegisterTextBox
    {
        public PMRDeveloperBuildNumber(object paramArg) : base(paramArg) { }
    }
}
