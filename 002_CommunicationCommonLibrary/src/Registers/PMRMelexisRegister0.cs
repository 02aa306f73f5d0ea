/*
 * Text-box register with no behavior beyond that of RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMelexisRegister0 : RegisterTextBox
    {
        public PMRMelexisRegister0(object paramArg)
            : base(paramArg)
        {
        }
    }
}
