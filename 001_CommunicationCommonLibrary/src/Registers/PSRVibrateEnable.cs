namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Vibrate
    /// </summary>
    public class PSRVibrateEnable : RegisterComboBox
    {
        /// <summary>
        /// Initializes a new instance of the PSRVibrateEnable class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRVibrateEnable(object paramArg) : base(paramArg)
        { }
    }
}
