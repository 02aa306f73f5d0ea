/*
 * Plain RegisterTextBox register; all behaviour is inherited unchanged.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRTXBuildTargetType : RegisterTextBox
    {
        public PMRTXBuildTargetType(object paramArg) : base(paramArg) { }
    }
}
