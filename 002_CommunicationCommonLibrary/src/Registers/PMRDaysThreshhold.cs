/*
 * Plain RegisterTextBox register; everything comes from the base class.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRDaysThreshhold : RegisterTextBox
    {
        public PMRDaysThreshhold(object paramArg) : base(paramArg) { }
    }
}
