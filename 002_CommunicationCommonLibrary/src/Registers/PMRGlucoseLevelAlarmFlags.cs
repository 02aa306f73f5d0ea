/*
 * Combo-box register that adds nothing to RegisterComboBox beyond its constructor.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRGlucoseLevelAlarmFlags : RegisterComboBox
    {
        public PMRGlucoseLevelAlarmFlags(object paramArg)
            : base(paramArg)
        {
        }
    }
}
