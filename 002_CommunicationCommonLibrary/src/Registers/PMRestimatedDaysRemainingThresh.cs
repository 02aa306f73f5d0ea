/*
 * Adds nothing to RegisterTextBox beyond forwarding the constructor argument.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRestimatedDaysRemainingThresh : RegisterTextBox
    {
        public PMRestimatedDaysRemainingThresh(object paramArg) : base(paramArg) { }
    }
}
