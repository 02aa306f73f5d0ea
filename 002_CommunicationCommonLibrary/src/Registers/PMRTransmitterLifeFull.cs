/*
 * Adds nothing to RegisterTextBox beyond forwarding the constructor argument.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRTransmitterLifeFull : RegisterTextBox
    {
        public PMRTransmitterLifeFull(object paramArg) : base(paramArg) { }
    }
}
