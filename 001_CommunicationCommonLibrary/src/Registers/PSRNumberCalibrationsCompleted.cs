namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Number of calibration.
    /// </summary>
    public class PSRNumberCalibrationsCompleted : RegisterNumericUpDown
    {
        /// <summary>
        /// Initializes a new instance of the PSRNumberCalibrationsCompleted class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRNumberCalibrationsCompleted(object paramArg) : base(paramArg)
        { }
    }
}
