/*
 * A RegisterTextBox register with no overrides, built from paramArg alone.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRLEDAmberIntensityBlue : RegisterTextBox
    {
        public PMRLEDAmberIntensityBlue(object paramArg) : base(paramArg) { }
    }
}
