/*
 * Adds nothing to RegisterTextBox beyond forwarding the constructor argument.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRLEDBlueIntensity : RegisterTextBox
    {
        public PMRLEDBlueIntensity(object paramArg) : base(paramArg) { }
    }
}
