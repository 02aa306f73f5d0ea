/*
 * Adds nothing to RegisterTextBox beyond forwarding the constructor argument.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRLoaderVersionNumber : RegisterTextBox
    {
        public PMRLoaderVersionNumber(object paramArg) : base(paramArg) { }
    }
}
