/*
 * A RegisterTextBox register with no overrides, built from paramArg alone.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRLEDGreenIntensity : RegisterTextBox
    {
        public PMRLEDGreenIntensity(object paramArg) : base(paramArg) { }
    }
}
