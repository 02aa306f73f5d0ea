/*
 * Text-box register that only forwards paramArg to RegisterTextBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRClinicalModeDuration : RegisterTextBox
    {
        public PMRClinicalModeDuration(object paramArg) : base(paramArg)
        {
        }
    }
}
