/*
 * Float text-box register that overrides nothing from RegisterInFloatTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMEPSavedValue : RegisterInFloatTextBox
    {
        public PMRMEPSavedValue(object paramArg) : base(paramArg)
        {
        }
    }
}
