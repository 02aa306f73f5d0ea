namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Max.threshold.
    /// </summary>
    public class PSRMaxCalibrationThreshold : RegisterNumericUpDown
    {
        /// <summary>
        /// Initializes a new instance of the PSRMaxCalibrationThreshold class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRMaxCalibrationThreshold(object paramArg) : base(paramArg)
        {
            // The maximum threshold uses the same range of 0 to 600 as the minimum threshold.
            Minimum = 0;
            Maximum = 600;
        }
    }
}
