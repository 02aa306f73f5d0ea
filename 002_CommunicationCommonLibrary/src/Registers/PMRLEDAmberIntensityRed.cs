/*
 * A text-box register that only passes paramArg on to RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRLEDAmberIntensityRed : RegisterTextBox
    {
        public PMRLEDAmberIntensityRed(object paramArg) : base(paramArg) { }
    }
}
