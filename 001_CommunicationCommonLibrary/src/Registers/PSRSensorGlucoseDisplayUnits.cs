namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Sensor glucose display units.
    /// </summary>
    public class PSRSensorGlucoseDisplayUnits : RegisterComboBox
    {
        /// <summary>
        /// Initializes a new instance of the PSRSensorGlucoseDisplayUnits class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRSensorGlucoseDisplayUnits(object paramArg) : base(paramArg)
        { }
    }
}
