/*
 * A text-box register that only forwards paramArg to RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRLEDRedIntensity : RegisterTextBox
    {
        public PMRLEDRedIntensity(object paramArg) : base(paramArg) { }
    }
}
