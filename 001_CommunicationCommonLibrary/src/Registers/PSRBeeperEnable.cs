namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Beeper.
    /// </summary>
    public class PSRBeeperEnable : RegisterComboBox
    {
        /// <summary>
        /// Initializes a new instance of the PSRBeeperEnable class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRBeeperEnable(object paramArg) : base(paramArg)
        { }
    }
}
