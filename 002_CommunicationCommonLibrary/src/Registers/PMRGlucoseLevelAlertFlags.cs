/*
 * Combo-box register; all behavior comes from the RegisterComboBox base.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRGlucoseLevelAlertFlags : RegisterComboBox
    {
        public PMRGlucoseLevelAlertFlags(object paramArg)
            : base(paramArg)
        {
        }
    }
}
