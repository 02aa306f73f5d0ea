namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// BluetoothLE
    /// </summary>
    public class PSRBluetoothLEPushEnable : RegisterComboBox
    {
        /// <summary>
        /// Initializes a new instance of the PSRBluetoothLEPushEnable class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRBluetoothLEPushEnable(object paramArg) : base(paramArg)
        { }
    }
}
