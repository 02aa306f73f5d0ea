namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Sensor insertion.
    /// </summary>
    public class PSRSensorInsertionFlag : RegisterComboBox
    {
        /// <summary>
        /// Initializes a new instance of the PSRSensorInsertionFlag class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRSensorInsertionFlag(object paramArg) : base(paramArg)
        { }
    }
}
