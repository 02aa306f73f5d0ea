using System;

namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Sensor calibration status alarm and alert flags, handled by RegisterComboBox.
    /// </summary>
    public class PMRSensorCalibrationStatusAlarmAlertFlags : RegisterComboBox
    {
        public PMRSensorCalibrationStatusAlarmAlertFlags(Object paramArg)
            : base(paramArg)
        {
            //change nothing
        }
    }
}
