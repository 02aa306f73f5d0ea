namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// eeprom.
    /// </summary>
    public class PSREEPROM : RegisterTextBox
    {
        /// <summary>
        /// Initializes a new instance of the PSREEPROM class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSREEPROM(object paramArg) : base(paramArg)
        { }
    }
}
