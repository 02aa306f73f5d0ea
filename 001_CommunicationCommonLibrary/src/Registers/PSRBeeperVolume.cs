namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Beeper volume.
    /// </summary>
    public class PSRBeeperVolume : RegisterNumericUpDown
    {
        /// <summary>
        /// Initializes a new instance of the PSRBeeperVolume class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRBeeperVolume(object paramArg) : base(paramArg)
        { }
    }
}
