/*
 * Register shown as a combo box; all behavior comes from RegisterComboBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRAlarmFlags : RegisterComboBox
    {
        public PMRAlarmFlags(object paramArg)
            : base(paramArg)
        {
        }
    }
}
