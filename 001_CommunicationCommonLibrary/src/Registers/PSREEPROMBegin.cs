namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// eeprom.
    /// </summary>
    public class PSREEPROMBegin : RegisterTextBox
    {
        /// <summary>
        /// Initializes a new instance of the PSREEPROMBegin class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSREEPROMBegin(object paramArg) : base(paramArg)
        { }
    }
}
