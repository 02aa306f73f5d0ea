/*
 * Combo-box register that only forwards paramArg to RegisterComboBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorHardwareStatusAlarmAlertFlags : RegisterComboBox
    {
        public PMRSensorHardwareStatusAlarmAlertFlags(object paramArg)
            : base(paramArg)
        {
        }
    }
}
