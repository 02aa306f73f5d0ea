/*
 * Plain RegisterTextBox register; all behaviour is inherited unchanged.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRLEDAmberIntensityGreen : RegisterTextBox
    {
        public PMRLEDAmberIntensityGreen(object paramArg) : base(paramArg) { }
    }
}
