/*
 * Combo-box register whose behavior comes entirely from RegisterComboBox, with no overrides.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRTransmitterStatusAlertFlags : RegisterComboBox
    {
        public PMRTransmitterStatusAlertFlags(object paramArg)
            : base(paramArg)
        {
        }
    }
}
