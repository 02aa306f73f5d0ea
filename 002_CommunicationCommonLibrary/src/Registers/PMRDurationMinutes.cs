/*
 * Adds nothing to RegisterTextBox beyond forwarding the constructor argument.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRDurationMinutes : RegisterTextBox
    {
        public PMRDurationMinutes(object paramArg) : base(paramArg) { }
    }
}
