namespace CommunicationCommonLibrary.Registers
{
    /// <summary>
    /// Vibrate amplitude.
    /// </summary>
    public class PSRVibrateAmplitude : RegisterNumericUpDown
    {
        /// <summary>
        /// Initializes a new instance of the PSRVibrateAmplitude class.
        /// </summary>
        /// <param name="paramArg">items</param>
        public PSRVibrateAmplitude(object paramArg) : base(paramArg)
        { }
    }
}
