namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Calibration alert.
    /// </summary>
    public class PSRSensorCalibrationAlertRepeatInterval : RegisterNumericUpDown
    {
        /// <summary>
        /// Initializes a new instance of the PSRSensorCalibrationAlertRepeatInterval class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRSensorCalibrationAlertRepeatInterval(object paramArg) : base(paramArg)
        {
            // This limits the repeat interval the user can enter to the range 2 to 240, the same
            // as the battery snooze interval.
            Minimum=2;
            Maximum=240;
        }
    }
}
