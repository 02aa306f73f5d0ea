namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Blinded mode.
    /// </summary>
    public class PSRBlindedMode : RegisterComboBox
    {
        /// <summary>
        /// Initializes a new instance of the PSRBlindedMode class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRBlindedMode(object paramArg) : base(paramArg)
        { }
    }
}
