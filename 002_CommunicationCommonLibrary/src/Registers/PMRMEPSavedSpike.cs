/*
 * Float text-box register; its constructor only passes paramArg to the base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRMEPSavedSpike : RegisterInFloatTextBox
    {
        public PMRMEPSavedSpike(object paramArg) : base(paramArg)
        {
        }
    }
}
