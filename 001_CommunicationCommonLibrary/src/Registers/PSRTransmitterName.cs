namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Transmitter name.
    /// </summary>
    public class PSRTransmitterName : RegisterAscii
    {
        /// <summary>
        /// Initializes a new instance of the PSRTransmitterName class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRTransmitterName(object paramArg) : base(paramArg)
        { }
    }
}
