/*
 * Plain RegisterTextBox register; all behaviour comes from the base class.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRValidTeadingTimePercentage : RegisterTextBox
    {
        public PMRValidTeadingTimePercentage(object paramArg) : base(paramArg) { }
    }
}
