namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Battery low alert.
    /// </summary>
    public class PSRReaderBatteryLowAlertSnoozeInterval : RegisterNumericUpDown
    {
        /// <summary>
        /// Initializes a new instance of the PSRReaderBatteryLowAlertSnoozeInterval class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRReaderBatteryLowAlertSnoozeInterval(object paramArg) : base(paramArg)
        {
            // This limits the snooze interval the user can enter to the range 2 to 240.
            Minimum=2;
            Maximum=240;
        }
    }
}
