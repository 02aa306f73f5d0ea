/*
 * Text-box register; its empty constructor only passes paramArg to the base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMelexisRegister12 : RegisterTextBox
    {
        public PMRMelexisRegister12(object paramArg)
            : base(paramArg)
        {
        }
    }
}
