/*
 * Plain RegisterTextBox register; all behaviour comes from the base class.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRLEDPWMPeriod : RegisterTextBox
    {
        public PMRLEDPWMPeriod(object paramArg) : base(paramArg) { }
    }
}
