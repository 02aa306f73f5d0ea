namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Min.threshold.
    /// </summary>
    public class PSRMinCalibrationThreshold : RegisterNumericUpDown
    {
        /// <summary>
        /// Initializes a new instance of the PSRMinCalibrationThreshold class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRMinCalibrationThreshold(object paramArg) : base(paramArg)
        {
            // The minimum threshold uses the same range of 0 to 600 as the maximum threshold.
            Minimum = 0;
            Maximum = 600;
        }
    }
}
