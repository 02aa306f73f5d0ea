namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// init eeprom.
    /// </summary>
    public class PSREEPROMOBegin : RegisterTextBox
    {
        /// <summary>
        /// Initializes a new instance of the PSREEPROMOBegin class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSREEPROMOBegin(object paramArg) : base(paramArg)
        { }
    }
}
