namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Sensor life time.
    /// </summary>
    public class PSRSensorLife : RegisterTextBox
    {
        /// <summary>
        /// Initializes a new instance of the PSRSensorLife class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRSensorLife(object paramArg) : base(paramArg)
        { }
    }
}
