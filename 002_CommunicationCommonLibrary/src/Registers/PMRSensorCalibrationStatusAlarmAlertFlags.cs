/*
 * Combo-box register adding nothing beyond a constructor that passes paramArg to RegisterComboBox.
 */
namespace CommunicationCommonLibrary.Registers
{
    public class PMRSensorCalibrationStatusAlarmAlertFlags : RegisterComboBox
    {
        public PMRSensorCalibrationStatusAlarmAlertFlags(object paramArg)
            : base(paramArg)
        {
        }
    }
}
